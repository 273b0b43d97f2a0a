/*
 * Searches the visual tree upward from an element for the nearest ancestor whose DataContext has a
 * given type, returning null if none is found.
 */
using System.Windows;
using System.Windows.Media;

namespace SylaNex.ToothWorkSelection.Views {
    public static class DependencyObjectExtensions {
        public static T GetParentVM<T>(this DependencyObject obj) where T : class {
            do {
                // Moves to the parent before testing, so the starting element's own DataContext is
                // never checked.
                obj = VisualTreeHelper.GetParent(obj);
                var fe = obj as FrameworkElement;
                if (fe != null && fe.DataContext is T) {
                    return (T)fe.DataContext;
                }
            } while (obj != null);

            return null;
        }
    }
}
