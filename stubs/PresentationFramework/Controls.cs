// Stand-in for the element and window classes of WPF's PresentationFramework (FrameworkElement, Control, ContentControl,
// UserControl, Window) and the enum WindowStyle, in WPF's class hierarchy: empty shells with only the members that the
// iTero converter uses on its hidden window, so that the method that builds a tooth work loads where the Windows desktop
// runtime is missing. Nothing is laid out or shown: Show and Close do nothing.
namespace System.Windows
{
    public enum WindowStyle
    {
        None = 0,
        SingleBorderWindow = 1,
        ThreeDBorderWindow = 2,
        ToolWindow = 3
    }

    public class FrameworkElement : UIElement
    {
        public double Width { get; set; }

        public double Height { get; set; }
    }

    public class Window : Controls.ContentControl
    {
        public bool ShowInTaskbar { get; set; }

        public bool ShowActivated { get; set; }

        public WindowStyle WindowStyle { get; set; }

        public double Top { get; set; }

        public void Show()
        {
        }

        public void Close()
        {
        }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : ContentControl
    {
    }
}
