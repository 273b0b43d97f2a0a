// Stand-in for System.Windows.UIElement and the enum System.Windows.Visibility of WPF's PresentationCore: an empty shell
// with the one member that the iTero converter sets on its hidden window (Visibility), so that the method that builds
// a tooth work loads where the Windows desktop runtime is missing. Nothing is laid out or shown.
namespace System.Windows;

public enum Visibility
{
    Visible = 0,
    Hidden = 1,
    Collapsed = 2
}

public class UIElement
{
    public Visibility Visibility { get; set; }
}
