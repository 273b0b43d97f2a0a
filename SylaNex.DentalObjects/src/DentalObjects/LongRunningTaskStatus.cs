/*
 * Defines the status and finish kinds of a long-running task and the observable contract such a
 * task exposes. The contract covers progress percent, status text, a temporary-error flag,
 * cancellation and a StatusChanged event on top of property change notification.
 */
using System.ComponentModel;

namespace SylaNex.DentalObjects
{
    public enum LongRunningTaskStatus
    {
        Waiting,
        Running,
        Finished
    }

    /// <summary>
    /// Unknown is first, so it is the value before any finish kind is set.
    /// </summary>
    public enum LongRunningTaskFinishingType
    {
        Unknown,
        Cancelled,
        Done,
        Failed
    }

    public interface ILongRunningTask : INotifyPropertyChanged
    {
        /// <summary>
        /// Read before calling Cancel to know whether cancellation is supported.
        /// </summary>
        bool IsCancelable { get; }
        double ProgressPercent { get; }
        bool HasTemporaryError { get;  }
        LongRunningTaskStatus Status { get; }
        string ProgressStatusText { get; }
        void Cancel();
        event LongRunningTaskChangedEventHandler StatusChanged;
    }

    /// <summary>
    /// Handler type for StatusChanged; the event arguments carry the status change.
    /// </summary>
    public delegate void LongRunningTaskChangedEventHandler(object sender, LongRunningTaskStatusChangedEventArgs e);
}
