// Stand-in for System.Windows.Media.Color of WPF's PresentationCore: the colour type of a settings property.
namespace System.Windows.Media;

public struct Color
{
    public byte A { get; set; }

    public byte R { get; set; }

    public byte G { get; set; }

    public byte B { get; set; }
}
