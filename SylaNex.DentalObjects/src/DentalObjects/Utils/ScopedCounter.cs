using System;
using System.Threading;

namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// Thread-safe count of the scopes currently open: Increment() counts one up until the
    /// returned object is disposed.
    /// </summary>
    public class ScopedCounter
    {
        private int _counter;

        public int Counter => Volatile.Read(ref _counter);

        public IDisposable Increment()
        {
            Interlocked.Increment(ref _counter);
            return new Scope(this);
        }

        private sealed class Scope : IDisposable
        {
            private ScopedCounter _owner;

            public Scope(ScopedCounter owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                var owner = Interlocked.Exchange(ref _owner, null);
                if (owner != null)
                {
                    Interlocked.Decrement(ref owner._counter);
                }
            }
        }
    }
}
