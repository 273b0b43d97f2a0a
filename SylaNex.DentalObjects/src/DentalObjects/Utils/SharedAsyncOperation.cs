/*
 * Coalesces concurrent requests for the same asynchronous result. While one factory task is in
 * flight, every RunAsync call awaits that same task instead of starting another. RunAsync creates
 * the task and its CancellationTokenSource under _lock, and a continuation clears _currentTask and
 * disposes the source once the task finishes, so the next call starts a fresh run. Each caller's
 * token limits only its own wait through WaitAsync and is not passed to the factory.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SylaNex.DentalObjects.Utils
{
    public sealed class SharedAsyncOperation<T>
    {
        readonly Func<CancellationToken, Task<T>> _factory;
        /// <summary>
        /// The shared in-flight task, or null when none is running. It is read and written only
        /// under _lock.
        /// </summary>
        Task<T>? _currentTask;
        readonly object _lock = new();

        public SharedAsyncOperation(Func<CancellationToken, Task<T>> factory)
        {
            _factory = factory;
        }

        public async Task<T> RunAsync(CancellationToken cancellationToken = default)
        {
            Task<T> factoryTask;
            CancellationTokenSource cts;
            Task<T> currentTask;

            lock (_lock)
            {
                if (_currentTask is null)
                {
                    cts = new CancellationTokenSource();
                    try
                    {
                        // A factory that throws synchronously leaves _currentTask null, so the
                        // exception reaches only this caller and the next call tries again.
                        factoryTask = _factory(cts.Token);
                    }
                    catch
                    {
                        cts.Dispose();
                        throw;
                    }
                    _currentTask = factoryTask;
                    currentTask = factoryTask;
                    // If factoryTask is already complete, this continuation runs inline on this
                    // thread inside the lock. Monitor locks are re-entrant, so it clears
                    // _currentTask at once, and this caller still gets the finished task through
                    // currentTask.
                    factoryTask.ContinueWith(_ =>
                    {
                        lock (_lock)
                        {
                            // The field is cleared only while it still holds this run's task,
                            // never a later run's.
                            if (ReferenceEquals(_currentTask, factoryTask))
                            {
                                _currentTask = null;
                            }
                        }
                        cts.Dispose();
                    }, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
                }
                else
                {
                    currentTask = _currentTask;
                }
            }
        
            // The await happens outside the lock, so no caller holds _lock while waiting.
            return await WaitAsync(currentTask, cancellationToken).ConfigureAwait(false);
        }


        // NB: cancellable wait wrapper with proper resource cleanup 
        private static async Task<T> WaitAsync(Task<T> task, CancellationToken cancellationToken)
        {
            // No race is needed when the task is already done or the token can never fire. Results
            // and faults come straight from the shared task.
            if (task.IsCompleted || !cancellationToken.CanBeCanceled)
            {
                return await task.ConfigureAwait(false);
            }

            var tcs = new TaskCompletionSource<object?>(TaskCreationOptions.RunContinuationsAsynchronously);
            // NB: the reference to the task in TCS should be dropped to be GC-friendly
            // Instead we use awaiting the Task in Cancel Task if it is the case
            using var registration = cancellationToken.Register(s => ((TaskCompletionSource<object?>)s!).TrySetResult(null), tcs);

            if (await Task.WhenAny(task, tcs.Task).ConfigureAwait(false) == task)
            {
                return await task.ConfigureAwait(false);
            }
            else
            {
                // Only this caller stops waiting; the shared task keeps running for the other
                // callers.
                throw new OperationCanceledException(cancellationToken);
            }
        }
    }
}
