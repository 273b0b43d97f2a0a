using System.Windows;
using System.Windows.Media;

namespace DentalConfig
{
    /// <summary> System facts of the screen a window is shown on. </summary>
    public static class SolverenSystemHelper
    {
        /// <summary> The DPI of the window's screen (96 per logical inch at 100 % scaling). </summary>
        public static void GetDPISettingsForWindow(out double dpiX, out double dpiY, Window window)
        {
            DpiScale dpi = window != null ? VisualTreeHelper.GetDpi(window) : new DpiScale(1, 1);
            dpiX = dpi.PixelsPerInchX;
            dpiY = dpi.PixelsPerInchY;
        }
    }
}
