using System.Windows;
using System.Windows.Interop;

namespace DentalConfig.Utils
{
    /// <summary> The monitor a WPF window is shown on. </summary>
    public class WPFScreen
    {
        private readonly System.Windows.Forms.Screen _screen;

        private WPFScreen(System.Windows.Forms.Screen screen)
        {
            _screen = screen;
        }

        /// <summary> The screen of the window; null without a window. </summary>
        public static WPFScreen GetScreenFrom(Window window)
        {
            if (window == null)
            {
                return null;
            }
            return new WPFScreen(System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(window).Handle));
        }

        /// <summary> The screen's bounds in device pixels. </summary>
        public Rect DeviceBounds
        {
            get
            {
                var bounds = _screen.Bounds;
                return new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            }
        }
    }
}
