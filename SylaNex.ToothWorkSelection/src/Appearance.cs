/*
 * Supplies the brush for advanced work types from application resources, falling back to gray.
 */
using System.Windows;
using System.Windows.Media;

namespace SylaNex.ToothWorkSelection
{

    public class Appearance
    {

        public static Brush ForegroundColorForAdvancedWorkTypes()
        {
            var brush = Application.Current.TryFindResource("ForegroundColorForAdvancedWorkTypes") as Brush;
            // Null when the resource key is missing or the resource is not a Brush.
            if (brush == null)
            {
                brush = Brushes.Gray;
            }
            return brush;
        }

    }

}
