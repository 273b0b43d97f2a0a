/*
 * Applies the same extension filter as the lock-file direct watcher, but is built on the
 * file-event based AProjectFileWatcher with the wildcard "*". Each file with an accepted extension
 * is announced through OnProjectArrived on the WPF dispatcher.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using DentalConfig;
using SylaNex.Import.Common;
using SylaNex.DentalObjects;

namespace SylaNex.Import.iTero
{
    public class IteroDirectSystemWatcher : AProjectFileWatcher<ProjectArrivedEventArgs>
    {
        /// <summary>
        /// The directory, wildcard and pulse and full-scan intervals all come from configuration,
        /// not from the caller.
        /// </summary>
        public IteroDirectSystemWatcher()
            : base(ImportHelper.ITERO_ID, Config.ApplicationSettings.ScanImport01WatchDir, "*", true,
            Config.ApplicationSettings.ScanImport01PulseIntervallSeconds, Config.ApplicationSettings.ScanImport01FullScanPeriodSeconds)
        {
        }

        protected override void EnqueueProject(string fileName)
        {
            try
            {
                string ext = Path.GetExtension(fileName);
                
                // Matching ignores case. Path.GetExtension returns the dot as well, so the list
                // entries must include it, as in ".zip".
                if (!Config.ApplicationSettings.ScanImport01DirectModeExtensions.Contains(ext, StringComparer.InvariantCultureIgnoreCase))
                {
                    Logger.InfoFormat("Skipping file {0} as it does not have required extension.", fileName);
                    return;
                }
                
                Logger.InfoFormat("Prescription archive arrived: {0}.", fileName);
                // Queued at Background priority. This try covers only the queuing, not the later
                // OnProjectArrived call on the UI thread.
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
