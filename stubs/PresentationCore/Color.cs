// Stand-in for System.Windows.Media.Color of WPF's PresentationCore: the colour type of a settings property and
// of the work-type colours that the lab model loads.
namespace System.Windows.Media;

public struct Color
{
    public byte A { get; set; }

    public byte R { get; set; }

    public byte G { get; set; }

    public byte B { get; set; }

    public static Color FromArgb(byte a, byte r, byte g, byte b)
    {
        return new Color { A = a, R = r, G = g, B = b };
    }
}
