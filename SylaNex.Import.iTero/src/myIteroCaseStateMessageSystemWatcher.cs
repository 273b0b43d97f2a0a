/*
 * Watches a directory given by the caller for files with the myiTero case state message extension,
 * using its own pulse and full-scan intervals from configuration. Every matching file is announced
 * through OnProjectArrived on the WPF dispatcher, with no further filtering.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using SylaNex.Import.Common;
using SylaNex.ScanImport01.Common;

namespace SylaNex.Import.iTero
{
    public class myIteroCaseStateMessageSystemWatcher : AProjectFileWatcher<ProjectArrivedEventArgs>
    {
        /// <summary>
        /// The pattern is "*" followed by Constants.MyiTeroCaseStateMessageExtension. Unlike the
        /// iTero watchers, this one takes its directory from the caller.
        /// </summary>
        public myIteroCaseStateMessageSystemWatcher(string watchDir)
            : base("myIteroConnectorCaseStateMessage", watchDir, "*"+ Constants.MyiTeroCaseStateMessageExtension, false,
            Config.ApplicationSettings.ScanImport01CaseStateMessagePulseIntervallSeconds, Config.ApplicationSettings.ScanImport01CaseStateMessageFullScanPeriodSeconds)
        {
        }
        
        protected override void EnqueueProject(string fileName)
        {
            try
            {
                // Only the queuing is inside the try. Exceptions thrown later by OnProjectArrived
                // on the UI thread are not caught here.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    OnProjectArrived(new ProjectArrivedEventArgs(fileName));
                }));
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Could not proceed file '{0}'. Error: {1}", fileName, ex);
            }
        }

    }
}
