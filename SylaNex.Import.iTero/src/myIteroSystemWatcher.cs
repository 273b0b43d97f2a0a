/*
 * Announces each file ending in Constants.MyiTeroWatchFileExtension in the caller's directory
 * through OnProjectArrived on the WPF dispatcher, with no extension list or other filter. It uses
 * the same ScanImport01 pulse and full-scan intervals as the iTero watchers.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using SylaNex.Import.Common;
using SylaNex.ScanImport01.Common;

namespace SylaNex.Import.iTero
{
    /// <summary>
    /// watches the myITeroConnectors watch dir file watch marker files
    /// </summary>
    public class myIteroSystemWatcher : AProjectFileWatcher<ProjectArrivedEventArgs>
    {
        /// <summary>
        /// The directory comes from the caller, not from ScanImport01WatchDir, and the pattern is
        /// "*" followed by the extension constant.
        /// </summary>
        public myIteroSystemWatcher(string watchDir)
            : base("myIteroConnector", watchDir, "*" + Constants.MyiTeroWatchFileExtension, false,
            Config.ApplicationSettings.ScanImport01PulseIntervallSeconds, Config.ApplicationSettings.ScanImport01FullScanPeriodSeconds)
        {
        }
        
        protected override void EnqueueProject(string fileName)
        {
            try
            {
                // Background priority queues the raise behind pending UI work. This try covers
                // only the queuing, not OnProjectArrived itself.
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
