/*
 * Lock-file based iTero watcher whose wildcard is the configured ScanImport01WatchFilter.
 */
using System.Windows;
using SylaNex.DentalObjects;
using SylaNex.Import.Common;

namespace SylaNex.Import.iTero
{
    public class IteroLockSystemWatcher : IteroLockSystemWatcherBase
    {
        public IteroLockSystemWatcher()
            : base(Config.ApplicationSettings.ScanImport01WatchFilter)
        {
        }
    }
}
