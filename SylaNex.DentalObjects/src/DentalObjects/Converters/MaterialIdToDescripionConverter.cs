/*
 * Turns a material id string into its translated description via Material.Translate and passes any
 * other value through unchanged. Converting back yields null.
 */
using SylaNex.Base.WorkParameters.Model.Materials;
using System;
using System.Windows.Data;

namespace SylaNex.DentalObjects.Converters
{
    public class MaterialIdToDescripionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-string values, including null, are returned as given.
            if (value is string)
            {
                return Material.Translate((string)value);
            }
            else
            {
                return value;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null; //We are just wokring with local strings no need for translation back 
        }
    }
}
