using System;
using System.Threading;
using SylaNex.DentalObjects;
using SylaNex.Import.iTero;
using SylaNex.ScanImport01.Plugin;

namespace SylaNexStart;

public static partial class Program
{
    /// <summary>
    /// Starts the iTero import (ScanImport01) once settings, database and work-parameter
    /// definitions are up, and keeps it running until Enter or Ctrl+C.
    /// </summary>
    static void RunITeroImport()
    {
        // the import logs each case to the console (log4net, warnings and up from other loggers)
        var logs = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(System.Reflection.Assembly.GetEntryAssembly());
        log4net.Config.BasicConfigurator.Configure(logs);
        logs.Root.Level = log4net.Core.Level.Warn;
        ((log4net.Repository.Hierarchy.Logger)logs.GetLogger("ScanImport01")).Level = log4net.Core.Level.Info;
        ScanImport01Plugin.Initialize();
        var labModel = new LabModel();
        labModel.UpdateWorkParams(SylaNex.DataAccess.Model.WorkParamsInfo.Default);
        labModel.InitDefault();
        using var service = new ScanImport01ImportService(labModel, labModel.DefaultLaboratory);
        if (!service.Start())
        {
            Console.WriteLine("iTero import not started (ScanImport01Enabled/ScanImport01AutoImportEnabled off or no watcher)");
            return;
        }
        Console.WriteLine("iTero import watching {0}. Press Enter or Ctrl+C to stop.", SylaNex.Config.ApplicationSettings.ScanImport01WatchDir);
        WaitForEnterOrCtrlC();
    }

    static void WaitForEnterOrCtrlC()
    {
        var stop = new ManualResetEventSlim();
        Console.CancelKeyPress += (s, e) =>
        {
            e.Cancel = true;
            stop.Set();
        };
        // without a console (input at its end) only Ctrl+C stops
        new Thread(() =>
        {
            if (Console.ReadLine() != null)
                stop.Set();
        }) { IsBackground = true }.Start();
        stop.Wait();
    }
}
