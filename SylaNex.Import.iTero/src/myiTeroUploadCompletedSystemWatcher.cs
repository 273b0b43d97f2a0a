/*
 * Watches a directory given by the caller for files ending in
 * Constants.MyiTeroUploadFileExtension. Each one is announced through OnProjectArrived on the WPF
 * dispatcher, with no filtering beyond the pattern, using the upload-completed pulse and full-scan
 * intervals from configuration.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using SylaNex.Import.Common;
using SylaNex.ScanImport01.Common;

namespace SylaNex.Import.iTero
{
    public class myiTeroUploadCompletedSystemWatcher : AProjectFileWatcher<ProjectArrivedEventArgs>
    {
        /// <summary>
        /// The interval settings are separate from those used by the project and case state
        /// watchers.
        /// </summary>
        public myiTeroUploadCompletedSystemWatcher(string watchDir)
            : base("myIteroUploadCompleted", watchDir, "*" + Constants.MyiTeroUploadFileExtension, false,
            Config.ApplicationSettings.ScanImport01UploadCompletedPulseIntervallSeconds, Config.ApplicationSettings.ScanImport01UploadCompletedFullScanPeriodSeconds)
        {
        }
        
        protected override void EnqueueProject(string fileName)
        {
            try
            {
                // The raise is queued at Background priority. Only failures while queuing reach
                // the catch below.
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
