/*
 * Two converters are meant to be chained to decide which country-language names get a group
 * separator. The first looks a name up in a list of keys read from a text file, one trimmed key
 * per line. It returns CountryLanguageGroupOrderSeparator.None for listed names and Normal for all
 * others. The second converter turns None into Collapsed and anything else into Visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using DentalConfig;
using System.IO;
using System.Windows;

namespace SylaNex.DentalObjects.Converters
{
    public class CountryLanguageToGroupNameConverter : IValueConverter
    {
        List<string> _keysSorted = new List<string>();

        public CountryLanguageToGroupNameConverter(string fileName)
        {
            // A missing or unreadable file leaves the list empty, so every name converts to
            // Normal.
            if (File.Exists(fileName))
            {
                try
                {
                    _keysSorted = File.ReadAllLines(fileName).Select(item => item.Trim()).ToList();
                    _keysSorted.Sort();
                }
                catch
                {
                    // If keys do not exist in file, then the configurtions will not be loaded for that language.
                }
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string countryLanguageName = (string)value;

            // The value is cast, so a non-string value throws. A null value is not found and gives
            // Normal. Matching is exact and case-sensitive against the trimmed file lines.
            if (_keysSorted.Contains(countryLanguageName))
            {
                return CountryLanguageGroupOrderSeparator.None;
            }
            else
            {
                return CountryLanguageGroupOrderSeparator.Normal;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


    public class CountryLanguageToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {


            try
            {
                // Values are compared by their text, so both the enum value None and the string
                // "None" collapse. A null value throws inside the try and falls through to
                // Visible.
                if (value.ToString() == CountryLanguageGroupOrderSeparator.None.ToString())
                {
                    return Visibility.Collapsed;
                }

            }
            catch
            {
            }

            return Visibility.Visible;


        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
