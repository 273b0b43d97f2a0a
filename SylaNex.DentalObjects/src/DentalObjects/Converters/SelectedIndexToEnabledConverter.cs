/*
 * Enables a control only when a bound selected index is not -1.
 */
using System;
using System.Windows.Data;

namespace SylaNex.DentalObjects.Converters
{
    public class SelectedIndexToEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed int; for example, -1 gives false and 0 gives true.
            return ((int)value) != -1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
