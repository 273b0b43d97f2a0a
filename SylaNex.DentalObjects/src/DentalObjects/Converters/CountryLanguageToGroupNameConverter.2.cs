using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DentalConfig.Utils;

namespace SylaNex.DentalObjects.Converters;

/// <summary>
/// Convber to group items in the language/country combo box
/// </summary>
public class CountryLanguageToGroupNameConverter : IValueConverter
{
    /// <summary>
    /// Build the group name based on a filelist specified in the file "fileName"
    /// </summary>
    /// <param name="fileName"></param>
    public CountryLanguageToGroupNameConverter(string fileName)
    {
        if (File.Exists(fileName))
        {
            try
            {
                // Any read error is swallowed and leaves the list empty, so every item is then put
                // in the Normal group.
                _keysSorted = File.ReadAllLines(fileName).Select(item => item.Trim()).ToList();

                _keysSorted.Sort();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Keys which are in this list are sorted alphabeta (others are shown before)
    /// </summary>
    private List<string> _keysSorted = new();

    #region IValueConverter Member

    /// <summary>
    /// Convert countrylanguage to ordering
    /// </summary>
    /// <param name="value">Value to convert</param>
    /// <param name="targetType">what is my target output type?</param>
    /// <param name="parameter">Is there a special parameter?</param>
    /// <param name="culture">The current culture to use for the computation</param>
    /// <returns>A converted value</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Throws InvalidCastException for non-string values; Contains is a case-sensitive ordinal
        // comparison on the trimmed lines.
        var current = (string)value;

        if (_keysSorted.Contains(current))
        {
            // Items listed in the file go to the None group; everything else goes to Normal.
            return CountryLanguageGroupOrderSeparator.None;
        }

        return CountryLanguageGroupOrderSeparator.Normal;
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
