/*
 * Turns a bound value into display text for WPF: a string is looked up in the translation table
 * under its text plus ".MaterialDescription", any other value becomes its ToString result, and
 * converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using DentalConfig;
using DentalConfig.Utils;
using SylaNex.DentalObjects;
using SylaNex.DentalObjects.WorkParams;
using System.Linq;
using System.Windows.Data;

namespace SylaNex.Import.iTero.Converter
{
  /// <summary>
  /// simple converter to convert from string to string, appending .MaterialDescription so the material description is used
  /// </summary>
  internal class String2MaterialNameConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A null value passes through unchanged.
      if (value == null)
        return value;

      if (value is string)
      {
        string t = value.ToString();
        // t is both the key base and the output, so the result is whatever TryTranslate leaves in
        // it.
        ConfigBase.Translation.TryTranslate(t + ".MaterialDescription", ref t);
        return t;
      }
      else return value.ToString();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
