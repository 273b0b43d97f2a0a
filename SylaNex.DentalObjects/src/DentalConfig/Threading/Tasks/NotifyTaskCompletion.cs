using System.ComponentModel;
using System.Threading.Tasks;

namespace DentalConfig.Threading.Tasks
{
    /// <summary>
    /// Reports through PropertyChanged when a task has run to completion.
    /// </summary>
    public interface INotifyTaskCompletion : INotifyPropertyChanged
    {
        bool IsCompleted { get; }
    }

    public class NotifyTaskCompletion : INotifyTaskCompletion
    {
        private readonly Task _task;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary> True once the task has run to completion; a failed task never completes here. </summary>
        public bool IsCompleted => _task.Status == TaskStatus.RanToCompletion;

        private NotifyTaskCompletion(Task task)
        {
            _task = task;
            _ = RaiseWhenCompletedAsync();
        }

        /// <summary>
        /// Completes once the first task and then the second have both run to completion; a failure of the first leaves the
        /// second unawaited. PropertyChanged is raised on the caller's synchronization context.
        /// </summary>
        public static INotifyTaskCompletion ConditionalAwaitResult(Task first, Task second)
        {
            return new NotifyTaskCompletion(AwaitInTurnAsync(first, second));
        }

        private static async Task AwaitInTurnAsync(Task first, Task second)
        {
            await first;
            await second;
        }

        private async Task RaiseWhenCompletedAsync()
        {
            try
            {
                await _task;
            }
            catch
            {
                return;
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsCompleted)));
        }
    }
}
