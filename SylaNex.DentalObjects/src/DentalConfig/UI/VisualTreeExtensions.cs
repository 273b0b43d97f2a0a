using System.Windows;
using System.Windows.Media;

namespace DentalConfig.UI
{
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The nearest element of type T above the given one in the visual tree, or null.
        /// </summary>
        public static T GetVisualParent<T>(this DependencyObject element) where T : DependencyObject
        {
            var parent = element == null ? null : VisualTreeHelper.GetParent(element);
            while (parent != null && parent is not T)
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as T;
        }
    }
}
