/*
 * Maps a material filter entry's enabled flag to a visibility. A true value always shows the
 * entry. False, null or a non-boolean value hides the entry only when the
 * HideDisabledMaterialFilters application setting is true; otherwise it stays visible.
 */
using System;
using System.Windows;
using System.Windows.Data;
using DentalConfig;
using System.Globalization;

namespace SylaNex.DentalObjects.Converters
{
    public class BooleanToVisibilityMaterialFilterEntryConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return ((value as bool?) == true) ? Visibility.Visible : (Config.ApplicationSettings.HideDisabledMaterialFilters == true) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
