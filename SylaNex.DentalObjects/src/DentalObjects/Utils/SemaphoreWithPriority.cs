/*
 * Implements a counting semaphore that releases blocked callers by priority, with an aging rule so
 * lower priorities are not starved. Wait and WaitAsync call GetWaiter, which either takes a free
 * slot from _currentCount or queues a per-call Waiter in _waiters. Release hands the slot directly
 * to one queued Waiter, or returns it to the count when nobody is queued. All shared state is
 * touched only under _lock. A caller that times out or is cancelled races Release through
 * TryRemoveWaiter to decide who owns the slot.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SylaNex.DentalObjects.Utils
{
    public class SemaphoreWithPriority
    {
        /// <summary>
        /// Free slots. Release increments this only when no waiter is queued, and GetWaiter queues
        /// only when it is zero, so a positive count implies an empty queue.
        /// </summary>
        private int _currentCount;
        private readonly object _lock = new object();
        /// <summary>
        /// The reversed comparer sorts priorities descending, so enumeration visits the highest
        /// priority first. Each list holds its newest waiter at the front and its oldest at the
        /// back.
        /// </summary>
        private readonly SortedDictionary<int, LinkedList<Waiter>> _waiters
            = new SortedDictionary<int, LinkedList<Waiter>>(Comparer<int>.Create((a, b) => b.CompareTo(a)));

        public SemaphoreWithPriority(int initialCount)
        {
            ArgumentOutOfRangeException.ThrowIfNegative(initialCount);
            _currentCount = initialCount;
        }

        /// <summary>
        /// Returns true when a slot was obtained, either at once or after being released. The
        /// timeout follows SemaphoreSlim.Wait, so -1 waits indefinitely.
        /// </summary>
        public bool Wait(int timeout, int priority)
        {
            var waiter = GetWaiter(priority);
            if (waiter is not null)
            {
                bool success = waiter.Wait(timeout);
                // A timeout can race with Release. If the waiter is no longer queued, Release has
                // already removed and signalled it, so the slot belongs to this caller and the
                // call counts as a success instead of losing the slot.
                if (!success)
                    success = !TryRemoveWaiter(waiter);
                waiter.Dispose();
                return success;
            }
            return true;
        }

        public async Task<bool> WaitAsync(int timeout, int priority, CancellationToken cancellationToken = default)
        {
            var waiter = GetWaiter(priority);
            if (waiter is not null)
            {
                try
                {
                    bool success = await waiter.WaitAsync(timeout, cancellationToken).ConfigureAwait(false);
                    if (!success)
                        success = !TryRemoveWaiter(waiter);
                    return success;
                }
                catch
                {
                    // On cancellation or any other exception the same race applies. Because the
                    // caller is giving up, a slot that Release already handed over is passed on
                    // with Release rather than being lost.
                    if (!TryRemoveWaiter(waiter))
                    {
                        Release();
                    }
                    throw;
                }
                finally
                {
                    waiter.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Waiters below the top priority level that have been queued at least this long may
        /// overtake it in Release.
        /// </summary>
        static readonly TimeSpan _agingThreshold = TimeSpan.FromSeconds(5);

        public void Release()
        {
            lock (_lock)
            {
                LinkedList<Waiter>? candidateList = null;
                LinkedList<Waiter>? agedCandidateList = null;
                LinkedListNode<Waiter>? agedCandidateNode = null;

                // TickCount64 is in milliseconds, matching EnqueuedAtTicks and the threshold
                // compared below.
                var now = Environment.TickCount64;
                var thresholdMs = _agingThreshold.TotalMilliseconds;

                foreach (var kvp in _waiters)
                {
                    var list = kvp.Value;
                    if (list.Count == 0)
                        continue;

                    // The first non-empty list is the highest priority present. It is the default
                    // choice and is not itself checked for age.
                    if (candidateList == null)
                    {
                        candidateList = list;
                        continue;
                    }

                    var node = list.Last!;

                    // Only the oldest waiter of each lower level competes for aging. With the 5000
                    // ms threshold, a priority -1 waiter queued 6000 ms ago beats a fresh priority
                    // 0 waiter, while one queued 3000 ms ago does not.
                    if (now - node.Value.EnqueuedAtTicks < thresholdMs)
                        continue;

                    // Among several aged waiters, the earliest enqueued wins, whatever its
                    // priority.
                    if (agedCandidateNode == null || node.Value.EnqueuedAtTicks < agedCandidateNode.Value.EnqueuedAtTicks)
                    {
                        agedCandidateList = list;
                        agedCandidateNode = node;
                    }
                }

                LinkedList<Waiter>? selectedList;
                LinkedListNode<Waiter>? selectedNode;

                if (agedCandidateNode != null)
                {
                    selectedList = agedCandidateList;
                    selectedNode = agedCandidateNode;
                }
                else if (candidateList != null)
                {
                    selectedList = candidateList;
                    selectedNode = candidateList.Last!;
                }
                else
                {
                    // Nobody is waiting, so the slot goes back to the free count.
                    _currentCount++;
                    return;
                }

                var waiter = selectedNode!.Value;
                // Removing the node before signalling, under the lock, is what lets
                // TryRemoveWaiter tell a released waiter from a still-queued one.
                selectedList!.Remove(selectedNode);
                waiter.Release();
            }
        }

        /// <summary>
        /// Returns null when a slot was taken at once. Otherwise the returned waiter is already
        /// queued, and the caller must wait on it and dispose it.
        /// </summary>
        Waiter? GetWaiter(int priority)
        {
            lock (_lock)
            {
                if (_currentCount > 0)
                {
                    _currentCount--;
                    return null;
                }

                var waiter = new Waiter(priority);
                Enqueue(waiter);
                return waiter;
            }
        }

        void Enqueue(Waiter waiter)
        {
            waiter.EnqueuedAtTicks = Environment.TickCount64;

            if (!_waiters.TryGetValue(waiter.Priority, out var queue))
            {
                queue = new LinkedList<Waiter>();
                _waiters[waiter.Priority] = queue;
            }

            // Adding at the front keeps each list newest-first, so Last is the longest waiter and
            // arrival order holds within a priority.
            queue.AddFirst(waiter);
        }

        /// <summary>
        /// True means the waiter was still queued and is now withdrawn. False means Release reached
        /// it first.
        /// </summary>
        bool TryRemoveWaiter(Waiter waiter)
        {
            lock (_lock)
            {
                foreach (var kvp in _waiters)
                {
                    if (kvp.Value.Remove(waiter))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// One-shot signal for a single blocked caller. It is backed by a SemaphoreSlim with count
        /// 0 and maximum 1, so one Release wakes it.
        /// </summary>
        private class Waiter : IDisposable
        {
            readonly SemaphoreSlim _semaphore;

            public Waiter(int priority)
            {
                Priority = priority;
                _semaphore = new SemaphoreSlim(0, 1);
            }

            public int Priority { get; }
            public bool IsCompleted { get; private set; }
            public long EnqueuedAtTicks { get; set; }

            public void Release()
            {
                IsCompleted = true;
                _semaphore.Release();
            }

            public bool Wait(int timeout)
                => _semaphore.Wait(timeout);

            public Task<bool> WaitAsync(int timeout, CancellationToken cancellationToken)
                => _semaphore.WaitAsync(timeout, cancellationToken);

            public void Dispose()
            {
                _semaphore.Dispose();
            }
        }
    }
}
