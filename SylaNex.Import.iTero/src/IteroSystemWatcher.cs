/*
 * File-event based iTero watcher whose wildcard is the configured ScanImport01WatchFilter.
 */
using DentalConfig;
using SylaNex.DentalObjects;
using SylaNex.Import.Common;

namespace SylaNex.Import.iTero
{
    public class IteroSystemWatcher : IteroSystemWatcherBase
    {
        public IteroSystemWatcher()
            : base(Config.ApplicationSettings.ScanImport01WatchFilter)
        {
        }
    }
}
