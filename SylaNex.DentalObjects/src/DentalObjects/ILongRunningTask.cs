/*
 * Describes a task that reports a progress percent, status text, a temporary error flag and a
 * Waiting, Running or Finished status. It exposes Cancel with IsCancelable, and raises both
 * property-change notifications and StatusChanged through the delegate declared here.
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

    public delegate void LongRunningTaskChangedEventHandler(object sender, LongRunningTaskStatusChangedEventArgs e);

    public interface ILongRunningTask : INotifyPropertyChanged
    {
        bool IsCancelable { get; }
        double ProgressPercent { get; }
        bool HasTemporaryError { get; }
        LongRunningTaskStatus Status { get; }
        string ProgressStatusText { get; }
        void Cancel();
        event LongRunningTaskChangedEventHandler StatusChanged;
    }
}
