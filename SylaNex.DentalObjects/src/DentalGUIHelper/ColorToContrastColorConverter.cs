using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Application = System.Windows.Application;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;

namespace DentalGUIHelper
{
    /// <summary>
    /// Converts a background brush into a foreground brush that stands out on it: the brush
    /// resource named by LightContrastColor on light backgrounds, the one named by
    /// DarkConstrastColor on dark ones (black or white where the resource is missing).
    /// </summary>
    public class ColorToContrastColorConverter : IValueConverter
    {
        public string LightContrastColor { get; set; }

        public string DarkConstrastColor { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = (value as SolidColorBrush)?.Color ?? Colors.White;
            // Transparent backgrounds show the light styled background behind them.
            var isLight = color.A < 128 || 0.299 * color.R + 0.587 * color.G + 0.114 * color.B >= 128;
            var key = isLight ? LightContrastColor : DarkConstrastColor;
            var brush = key == null ? null : Application.Current?.TryFindResource(key) as Brush;
            return brush ?? (isLight ? Brushes.Black : Brushes.White);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
