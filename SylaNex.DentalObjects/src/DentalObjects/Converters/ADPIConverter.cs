using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DentalConfig;

namespace SylaNex.DentalObjects.Converters;

/// <summary>
/// Receives the object received in the xaml binding section and transforms with value to fit the current DIP since
/// most monitoring resolutions are scale for 96 dip size in windows default settings.
/// </summary>
[ValueConversion(typeof(double), typeof(double))]
public abstract class ADPIConverter : IValueConverter
{
    public abstract bool IsApplicableForScreenWidth(double width);

    #region IValueConverter Member

    /// <summary>
    /// Convert an input value to the relative resolved input.
    /// </summary>
    /// <param name="value">Value to convert</param>
    /// <param name="targetType">what is my target output type?</param>
    /// <param name="parameter">Is there a special parameter?</param>
    /// <param name="culture">The current culture to use for the computation</param>
    /// <returns>A converted value</returns>
    public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        //null not possible to handle
        if (parameter == null)
            return null;

        //if setting denies scaling than ignore
        if (ConfigBase.ApplicationSettings.IgnoreDPIScalingFactor)
        {
            // Returns the converter parameter, not the bound value: the parameter carries the size
            // and the value is only used to find the window.
            return parameter;
        }

        //attempt to find the owner window
        var owner = value as Window;
        if (owner == null)
        {
            // Requires a running Application; falls back to the main window when the binding
            // supplies no Window.
            owner = Application.Current.MainWindow;
        }

        //get the current screen
        var screen = DentalConfig.Utils.WPFScreen.GetScreenFrom(owner);

        if (screen != null)
        {
            var bounds = screen.DeviceBounds;

            // If no screen is found, the width check is skipped and scaling applies.
            if (!IsApplicableForScreenWidth(bounds.Width))
            {
                return parameter;
            }
        }

        double val = 0.0;

        // Parameters that do not parse, and zero, are returned unscaled.
        double.TryParse(parameter.ToString(), out val);

        if (val == 0.0)
        {
            return parameter;
        }

        double dpiY, dpiX;

        //get the dpi per window and monitor
        DentalConfig.SolverenSystemHelper.GetDPISettingsForWindow(out dpiX, out dpiY, owner);

        try
        {
            //Normalize resolution for current setting.
            return val / (dpiX / 96.0);
        }
        catch{}

        //use default param if any of these issues happens
        return parameter;
    }

    /// <summary>
    /// ConvertBack
    /// </summary>
    /// <param name="value">Value to convert</param>
    /// <param name="targetType">what is my target output type?</param>
    /// <param name="parameter">Is there a special parameter?</param>
    /// <param name="culture">The current culture to use for the computation</param>
    /// <returns>A converted value</returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }

    #endregion
}
