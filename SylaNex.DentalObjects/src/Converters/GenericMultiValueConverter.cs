/*
 * Wraps caller-supplied delegates as a WPF multi-binding converter. Convert passes every argument
 * straight to the forward function. ConvertBack uses the optional reverse function and throws
 * NotImplementedException when none was given, so a converter built with only the forward function
 * suits one-way bindings only.
 */
using System;
using System.Windows.Data;

namespace SylaNex.Converters
{
    /// <summary>
    /// Multi-value converter that delegates to the given conversion functions
    /// </summary>
    public class GenericMultiValueConverter : IMultiValueConverter
    {

        private Func<object[], Type, object, System.Globalization.CultureInfo, object> convert;

        private Func<object, Type[], object, System.Globalization.CultureInfo, object[]> convertBack =
                null;

        /// <summary>
        /// Leaves the reverse function null, so every ConvertBack call throws.
        /// </summary>
        public GenericMultiValueConverter(Func<object[], Type, object, System.Globalization.CultureInfo, object> convert)
            : this(convert, null)
        { 
        }

        public GenericMultiValueConverter(Func<object[], Type, object, System.Globalization.CultureInfo, object> convert, 
            Func<object, Type[], object, System.Globalization.CultureInfo, object[]> convertBack)
        {
            // Neither delegate is checked here; a null one is stored as given.
            this.convert = convert;
            this.convertBack = convertBack;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return convert(values, targetType, parameter, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            if (convertBack == null)
                throw new NotImplementedException();

            return convertBack(value, targetTypes, parameter, culture);
        }
    }
}
