using System.Windows;

namespace DentalConfig
{
    public delegate void RequestClosingEvent(UIElement control);

    /// <summary>
    /// A control shown in a tool window: it asks its window to close (RequestClosing) and confirms whether it may close.
    /// </summary>
    public interface IDentalToolWindowConfirmOrRequestClosing
    {
        event RequestClosingEvent RequestClosing;

        bool ConfirmClosing();
    }
}
