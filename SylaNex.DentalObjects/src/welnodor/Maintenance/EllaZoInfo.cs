using log4net;

namespace welnodor.Maintenance
{
    /// <summary>
    /// Usage statistics of the work-parameter definitions: each use is written to the application log (no statistics
    /// service is contacted).
    /// </summary>
    public static class EllaZoInfo
    {
        private static readonly ILog _logger = LogManager.GetLogger("Statistics");

        public static void StatisticsLogUsage(string usage)
        {
            _logger.Info("Usage: " + usage);
        }
    }
}
