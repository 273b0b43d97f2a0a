using System.Windows;
using SylaNex.DentalObjects;
using SylaNex.Import.Common;

namespace SylaNex.Import.iTero
{
    /// <summary>
    /// base class for all iTero scan import file system stable project readiness watchers
    /// </summary>
    public abstract class IteroLockSystemWatcherBase : AProjectLockWatcher
    {
        /// <summary>
        /// Every lock-based iTero watcher shares the configured watch directory, lock file name and
        /// timing. Subclasses choose only the wildcard.
        /// </summary>
        public IteroLockSystemWatcherBase(string wildCard)
            : base(ImportHelper.ITERO_ID, Config.ApplicationSettings.ScanImport01WatchDir, Config.ApplicationSettings.ScanImport01LockFileName, wildCard, true,
            Config.ApplicationSettings.ScanImport01PulseIntervallSeconds, Config.ApplicationSettings.ScanImport01FullScanPeriodSeconds, null)
        {
        }
    }
}
