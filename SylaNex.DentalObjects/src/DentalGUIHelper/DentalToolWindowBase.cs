using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DentalConfig;

namespace DentalGUIHelper
{
    /// <summary>
    /// A tool window owned by the main window that shows one user control; a control that must confirm its closing
    /// (IDentalToolWindowConfirmOrRequestClosing) can keep the window open.
    /// </summary>
    public class DentalToolWindowBase : Window
    {
        public DentalToolWindowBase(Window owner, UserControl content, string title)
        {
            Owner = owner;
            Content = content;
            Title = title;
            ShowInTaskbar = false;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (Content is IDentalToolWindowConfirmOrRequestClosing control && !control.ConfirmClosing())
            {
                e.Cancel = true;
            }
            base.OnClosing(e);
        }
    }

    public static class UIHelper
    {
        /// <summary>
        /// Brings the window of type T owned by the owner that shows a control of the given type to the front and returns
        /// it; null when there is none.
        /// </summary>
        public static T BringToolWindowToForegroundIfExistsAndReturn<T>(Type contentType, Window owner) where T : Window
        {
            if (owner == null)
            {
                return null;
            }
            var window = owner.OwnedWindows.OfType<T>().FirstOrDefault(w => w.Content != null && w.Content.GetType() == contentType);
            if (window != null)
            {
                if (window.WindowState == WindowState.Minimized)
                {
                    window.WindowState = WindowState.Normal;
                }
                window.Activate();
            }
            return window;
        }
    }

    /// <summary>
    /// Keeps a borderless window, when maximized, within the working area of its screen (the task bar stays visible).
    /// </summary>
    public static class MaximizeBehavior
    {
        public static void Attach(Window window)
        {
            window.StateChanged += (s, e) =>
            {
                if (window.WindowState == WindowState.Maximized)
                {
                    var workArea = SystemParameters.WorkArea;
                    window.MaxWidth = workArea.Width;
                    window.MaxHeight = workArea.Height;
                }
            };
        }
    }
}
