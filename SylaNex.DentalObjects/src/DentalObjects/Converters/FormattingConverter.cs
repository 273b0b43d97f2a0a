using System;
using System.Windows.Data;
using System.Globalization;

namespace SylaNex.DentalObjects.Converters
{
    /// <summary>
    /// Converter class that converts the bound object to a string.
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class FormattingConverter : IValueConverter
    {
        /// <summary>
        /// Converts the bound object to a string.
        /// </summary>
        /// <param name="value">The bound object.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">format string used to format the value.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>The formatted string</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is a composite format. "{0:F1} mm" with 2.345 gives "2.3 mm", or "2,3
            // mm" in a German culture. Without a format, null gives an empty string.
            var formatString = parameter as string;
            if (formatString != null)
            {
                return String.Format(culture, formatString, value);
            }
            else
            {
                return value?.ToString() ?? "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: ConvertBack always yields null.
            return null;
        }
    }
}
