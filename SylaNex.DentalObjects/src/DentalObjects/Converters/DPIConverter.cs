/*
 * Scales a size in device-independent units by 96 divided by the window's horizontal DPI, so the
 * element keeps its pixel size on the screen. The abstract base does the conversion, and each
 * subclass decides by screen width whether scaling applies. The size comes from the converter
 * parameter. The bound value only selects the window, falling back to the application's main
 * window. Whenever the setting, the screen width or the input rules out scaling, the parameter is
 * returned unchanged.
 */
using System;
using System.Windows;
using System.Windows.Data;
using DentalConfig;
using DentalConfig.Utils;
using System.Globalization;
namespace SylaNex.DentalObjects.Converters
{
    /// <summary>
    /// This converter lets controls use their original pixel size regardless of the screen resolution, provided that one target
    /// monitor has a DPI of 96. Those controls will look smaller when the windows is moved to a screen with higher resolution and visa versa.
    /// </summary>
    [ValueConversion(typeof(double), typeof(double))]
    public abstract class ADPIConverter : IValueConverter
    {

        /// <summary>
        /// Receives the pixel width of the screen's device bounds. Returning false makes Convert
        /// pass the parameter through unscaled.
        /// </summary>
        public abstract bool IsApplicableForScreenWidth(double width);

        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter == null) return null;

            if (DentalConfig.ConfigBase.ApplicationSettings.IgnoreDPIScalingFactor)
            {
                return parameter;
            }
            // A bound value that is not a Window leaves window null, so the main window's screen
            // and DPI are used instead.
            Window window = value as Window;

            if (window == null)
            {
                Application currentApplication = Application.Current;
                window = currentApplication.MainWindow;
            }
            WPFScreen screen = WPFScreen.GetScreenFrom(window);

            // Without a screen, the width test is skipped and scaling goes ahead.
            if (screen != null)
            {
                var workingArea = screen.DeviceBounds;
                if (!IsApplicableForScreenWidth(workingArea.Width))
                {
                    return parameter;
                }
            }

            double input = 0;
            // Unparsable text and a value of zero both leave input at 0, so the original parameter
            // object is returned as is.
            double.TryParse(parameter.ToString(), out input);
            if (input == 0)
            {
                return parameter;
            }
            double dpiX;
            double dpiY;
            SolverenSystemHelper.GetDPISettingsForWindow(out dpiX, out dpiY, window);

            try
            {
                // For example, a parameter of 120 on a 144 DPI monitor gives 120 / 1.5 = 80. At 96
                // DPI it stays 120.
                return input / (dpiX / 96.0);
            }
            catch
            {
            }

            return parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    [ValueConversion(typeof(double), typeof(double))]
    public class DPIWidthAwareConverter : ADPIConverter
    {
        public override bool IsApplicableForScreenWidth(double width)
        {
            // Only screens narrower than 2500 device pixels are scaled. Wider screens keep the
            // unscaled size.
            return width < 2500;
        }

    }

    [ValueConversion(typeof(double), typeof(double))]
    public class DPIWidthAwareConverterWP : ADPIConverter
    {
        public override bool IsApplicableForScreenWidth(double width)
        {
            return width < 2500;
        }

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Passes the bound value as the size to scale. A numeric value is not a Window, so the
            // main window decides the DPI.
            return base.Convert(value, targetType, value, culture);
        }

    }


    public class DPIConverter : ADPIConverter
    {

        public override bool IsApplicableForScreenWidth(double width)
        {
            // Every screen width qualifies, so scaling always applies unless the setting or the
            // input prevents it.
            return true;
        }

    }

}
