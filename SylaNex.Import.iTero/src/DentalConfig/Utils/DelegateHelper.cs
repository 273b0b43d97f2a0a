using System;
using System.Threading;

namespace DentalConfig.Utils
{
    public static class DelegateHelper
    {
        /// <summary>
        /// Runs the action until it completes without an exception, at most maxRetries times, with a
        /// short pause between tries; the result holds the last error when all tries failed.
        /// </summary>
        public static OpResult ExecuteActionUntilCompleteOrTriesExceeded(Action action, string name, int maxRetries)
        {
            Exception last = null;
            for (int i = 0; i < Math.Max(1, maxRetries); i++)
            {
                try
                {
                    action();
                    return OpResult.FromSuccess();
                }
                catch (Exception e)
                {
                    last = e;
                    Thread.Sleep(50);
                }
            }
            return OpResult.FromError(name + ": " + last?.Message);
        }
    }
}
