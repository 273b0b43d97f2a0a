using System;
using System.Threading;

namespace DentalConfig
{
    /// <summary>
    /// Runs the given action once, when disposed.
    /// </summary>
    public sealed class DisposableAction : IDisposable
    {
        private Action _action;

        public DisposableAction(Action action)
        {
            _action = action;
        }

        public void Dispose()
        {
            Interlocked.Exchange(ref _action, null)?.Invoke();
        }
    }
}
