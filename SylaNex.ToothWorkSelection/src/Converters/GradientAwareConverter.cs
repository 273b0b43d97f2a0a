/*
 * Picks a value from a brush for WPF bindings. A gradient with several stops yields a solid brush
 * in a contrast color looked up by key in the application resources. A single-stop gradient, or
 * any value that isn't a gradient, is handed to an inner converter instead.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace SylaNex.ToothWorkSelection.Converters
{
    internal class GradientAwareConverter : IValueConverter
    {
        /// <summary>
        /// Specifies a color that contrasts with the gradient.  For example, if the gradient
        /// is an orange-turquoise gradient, then the GradientContrastColor might be a blue.
        /// </summary>
        public string GradientContrastColor { get; set; }

        /// <summary>
        /// An IValueConverter to convert the color of the gradient into a final value.
        /// </summary>
        public IValueConverter InnerConverter { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is GradientBrush brush)
            {
                // This branch needs at least two stops, a non-empty key and a Color resource under
                // that key. If any of these fails, a multi-stop brush returns null and doesn't
                // fall back to the inner converter.
                if (brush.GradientStops.Count > 1 &&
                    !string.IsNullOrEmpty(GradientContrastColor) && TryGetColorResource(GradientContrastColor, out var gradientContrastColor))
                {
                    return new SolidColorBrush(gradientContrastColor);
                }
                else if (brush.GradientStops.Count == 1 && InnerConverter != null)
                {
                    return InnerConverter.Convert(brush.GradientStops.First().Color, targetType, parameter, culture);
                }
            }
            else if (InnerConverter != null)
            {
                return InnerConverter.Convert(value, targetType, parameter, culture);
            }

            // Reached for a gradient without stops, a multi-stop gradient whose contrast color
            // isn't found, or whenever InnerConverter is unset.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private bool TryGetColorResource(string keyword, out Color color)
        {
            var currentApp = Application.Current;
            if (currentApp != null)
            {
                object val = null;

                // The resource must itself be a Color; a brush stored under the key is not
                // accepted. Without a current Application, the method reports false with
                // Transparent.
                if (null != (val = currentApp.TryFindResource(keyword)))
                {
                    if (val is Color c)
                    {
                        color = c;
                        return true;
                    }
                }
            }

            color = Colors.Transparent;
            return false;
        }
    }
}
