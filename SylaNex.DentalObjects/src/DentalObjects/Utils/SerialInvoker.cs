/*
 * Runs delegates one at a time, each holding the only slot of a single-count
 * SemaphoreWithPriority. Each Invoke overload waits for the slot through WaitCore or WaitCoreAsync
 * at normal or background priority, runs the delegate, and releases the slot in a finally block. A
 * wait that runs out of time raises TimeoutException.
 */
using System;
using System.Threading.Tasks;


namespace SylaNex.DentalObjects.Utils
{
    public class SerialInvoker
    {
        /// <summary>
        /// Background calls queue below normal ones because the semaphore serves higher numbers
        /// first. A background call waiting past the aging threshold can still go ahead of normal
        /// calls.
        /// </summary>
        public const int _BackgroundPriority = -1;
        public const int _NormalPriority = 0;
        /// <summary>
        /// A count of 1 makes this a mutual-exclusion lock with no notion of owner. A nested Invoke
        /// from inside an invoked delegate therefore waits on the slot the outer call still holds.
        /// </summary>
        readonly SemaphoreWithPriority _locker = new SemaphoreWithPriority(1);

        public void Invoke(Action action, int millisecondsTimeout = -1, bool backgroundPriority = false)
        {
            // The wait stays outside the try, so a timeout throws before the finally and never
            // releases a slot this call did not get.
            WaitCore(millisecondsTimeout, backgroundPriority);
            try
            {
                action();                
            }
            finally
            {
                _locker.Release();
            }
        }


        public T Invoke<T>(Func<T> func, int millisecondsTimeout = -1, bool backgroundPriority = false)
        {
            WaitCore(millisecondsTimeout, backgroundPriority);

            try
            {
                return func();
            }
            finally
            {
                _locker.Release();
            }
        }


        public async Task InvokeAsync(Action action, int millisecondsTimeout = -1, bool backgroundPriority = false, System.Threading.CancellationToken cancellationToken = default)
        {
            // There is no ConfigureAwait here, so the delegate resumes on the caller's captured
            // context when one exists.
            await WaitCoreAsync(millisecondsTimeout, backgroundPriority, cancellationToken);
            try
            {
                action();                
            }
            finally
            {
                _locker.Release();
            }
        }


        public async Task<T> InvokeAsync<T>(Func<T> func, int millisecondsTimeout = -1, bool backgroundPriority = false, System.Threading.CancellationToken cancellationToken = default)
        {
            await WaitCoreAsync(millisecondsTimeout, backgroundPriority, cancellationToken);
            try
            {
                return func();
            }
            finally
            {
                _locker.Release();
            }
        }


        void WaitCore(int millisecondsTimeout, bool backgroundPriority)
        {
            var priority = GetPriority(backgroundPriority);
            var isLockObtained = _locker.Wait(millisecondsTimeout, priority);

            if (!isLockObtained)
            {
                // The slot was not obtained, so no Release follows. A timeout of -1 never reaches
                // this line because it waits indefinitely.
                throw new System.TimeoutException($"{nameof(SerialInvoker)} - timeout expired");
            }
        }

        async Task WaitCoreAsync(int millisecondsTimeout, bool backgroundPriority, System.Threading.CancellationToken cancellationToken)
        {
            var priority = GetPriority(backgroundPriority);
            // Cancellation surfaces as an exception from WaitAsync, which has already handed back
            // any slot it was granted.
            var isLockObtained = await _locker.WaitAsync(millisecondsTimeout, priority, cancellationToken);

            if (!isLockObtained)
            {
                throw new System.TimeoutException($"{nameof(SerialInvoker)} - timeout expired");
            }
        }

        private static int GetPriority(bool background)
            => background ? _BackgroundPriority : _NormalPriority;
    }
}
