/*
 * Watches the configured ScanImport01 watch directory through the lock-file based
 * AProjectLockWatcher, using the wildcard "*". Only files whose extension is in
 * ScanImport01DirectModeExtensions are passed on, and each accepted file is announced through
 * OnProjectArrived on the WPF dispatcher.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using SylaNex.DentalObjects;
using SylaNex.Import.Common;

namespace SylaNex.Import.iTero
{
    public class IteroDirectLockSystemWatcher : AProjectLockWatcher
    {
        /// <summary>
        /// Every argument comes from Config.ApplicationSettings, including the lock file name, so
        /// all instances are configured alike.
        /// </summary>
        public IteroDirectLockSystemWatcher()
            : base(ImportHelper.ITERO_ID, Config.ApplicationSettings.ScanImport01WatchDir, Config.ApplicationSettings.ScanImport01LockFileName, "*", true,
            Config.ApplicationSettings.ScanImport01PulseIntervallSeconds, Config.ApplicationSettings.ScanImport01FullScanPeriodSeconds, null)
        {
        }
        
        protected override void EnqueueProject(string fileName)
        {
            try
            {
                string ext = Path.GetExtension(fileName);
                
                // The comparison ignores case, so "scan.ZIP" matches a listed ".zip". A name
                // without an extension gives "" and is skipped unless "" is listed.
                if (!Config.ApplicationSettings.ScanImport01DirectModeExtensions.Contains(ext, StringComparer.InvariantCultureIgnoreCase))
                {
                    Logger.InfoFormat("Skipping file {0} as it does not have required extension.", fileName);
                    return;
                }

                Logger.InfoFormat("Prescription archive arrived: {0}.", fileName);
                // BeginInvoke only queues the raise at Background priority and returns at once.
                // Exceptions thrown later inside the lambda on the UI thread are not caught by
                // this try.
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
