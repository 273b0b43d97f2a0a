// Stand-in for the image and brush types of WPF's PresentationCore (System.Windows.Media), as far as the work-parameter
// definitions name them while they load (material images, value backgrounds, parameter colours); no image is decoded
// or drawn here.
namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }

    public abstract class Brush
    {
    }

    public sealed class LinearGradientBrush : Brush
    {
    }

    public static class Colors
    {
        public static Color Red => new Color { A = 255, R = 255 };

        public static Color Yellow => new Color { A = 255, R = 255, G = 255 };

        public static Color White => new Color { A = 255, R = 255, G = 255, B = 255 };
    }
}

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
    }

    public sealed class BitmapImage : BitmapSource
    {
    }
}
