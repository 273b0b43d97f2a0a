/*
 * Shows a practice id as text, blanking the 0 id and passing every other value through unchanged;
 * converting back throws.
 */
using System;
using System.Windows.Data;

namespace SylaNex.DentalObjects.Converters
{
    public class PracticeId2TextConverter : IValueConverter
    {
        public const String TODAY = "Today";
        public const String THIS_WEEK = "ThisWeek";
        public const String LAST_WEEK = "LastWeek";
        public const String OLDER = "Older";

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Only a boxed int is inspected; for example, 0 gives an empty string and 42 is
            // returned as 42.
            if (value is int)
            {
                int id = (int)value;

                if (id == 0)
                {
                    return "";
                }
                else
                {
                    return id;
                }
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();

        }
    }
}
