using System;
using System.Text;

namespace DentalConfig.Utils
{
    public static class ExceptionHelper
    {
        /// <summary>
        /// The message of the exception followed by the messages of all inner exceptions, one per line.
        /// </summary>
        public static string GetExceptionMessageIncludingInnerExceptions(this Exception exception)
        {
            var sb = new StringBuilder();
            for (var ex = exception; ex != null; ex = ex.InnerException)
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.Append(ex.Message);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The exception itself or the first of its inner exceptions that is a T, else null.
        /// </summary>
        public static T FindInnerExceptionOfType<T>(this Exception exception) where T : Exception
        {
            for (var ex = exception; ex != null; ex = ex.InnerException)
            {
                if (ex is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// True when the exception, or one of its inner exceptions, tells that the operation was cancelled.
        /// </summary>
        public static bool IsOperationCancelledExceptionOrSimilarCause(this Exception exception)
        {
            return exception.FindInnerExceptionOfType<OperationCanceledException>() != null;
        }
    }
}
