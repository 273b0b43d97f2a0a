// Stand-in for the alignment enums of WPF's PresentationFramework (System.Windows), as settings fields use them.
namespace System.Windows;

public enum HorizontalAlignment
{
    Left,
    Center,
    Right,
    Stretch
}

public enum VerticalAlignment
{
    Top,
    Center,
    Bottom,
    Stretch
}
