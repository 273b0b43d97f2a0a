using System.Windows;
using DentalConfig;
using SylaNex.DentalObjects;
using SylaNex.Import.Common;

namespace SylaNex.Import.iTero
{
    /// <summary>
    /// base class for all iTero scan import file system event project readiness watchers
    /// </summary>
    public abstract class IteroSystemWatcherBase : AProjectFileWatcher<ProjectArrivedEventArgs>
    {
        /// <summary>
        /// Shared base for event-driven iTero watchers. It fixes the directory and timing from
        /// configuration and takes the wildcard from the subclass.
        /// </summary>
        public IteroSystemWatcherBase(string wildCard)
            : base(ImportHelper.ITERO_ID, Config.ApplicationSettings.ScanImport01WatchDir, wildCard, true,
            Config.ApplicationSettings.ScanImport01PulseIntervallSeconds, Config.ApplicationSettings.ScanImport01FullScanPeriodSeconds)
        {
        }
    }
}
