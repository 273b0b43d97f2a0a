using System;
using log4net;

namespace DentalConfig
{
    /// <summary>
    /// Records session events and handled exceptions in the application log.
    /// </summary>
    public static class ErrorReporting
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ErrorReporting));

        public static void AddSessionEvent(string sessionEvent)
        {
            _logger.Info(sessionEvent);
        }

        /// <summary>
        /// Logs the exception with the additional information; silent reports are logged as warnings.
        /// </summary>
        public static void HandleException(Exception exception, bool silent = false, string additionalInfo = null)
        {
            string message = string.IsNullOrEmpty(additionalInfo) ? exception.Message : additionalInfo;
            if (silent)
            {
                _logger.Warn(message, exception);
            }
            else
            {
                _logger.Error(message, exception);
            }
        }
    }
}
