using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SylaNex.DentalObjects.Behavior
{
    /// <summary>
    /// Stops the attached element from consuming the mouse wheel and re-raises the event on its
    /// parent, so an enclosing ScrollViewer keeps scrolling.
    /// </summary>
    public class BubbleMouseWheelEventToParentBehaviour : Behavior<UIElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.PreviewMouseWheel += PreviewMouseWheel;
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.PreviewMouseWheel -= PreviewMouseWheel;
            base.OnDetaching();
        }

        private void PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the preview handled suppresses the element's own wheel handling. The copy
            // keeps the same device, timestamp and delta.
            e.Handled = true;
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) { RoutedEvent = UIElement.MouseWheelEvent, Source = sender };

            // The || check for TemplatedParent covers the case where this behavior is used for a
            // TextBox inside a ScrollViewer (in a control template), because the ScrollViewer is
            // not the logical parent of the control template.
            var parent = (sender as FrameworkElement)?.Parent as UIElement ?? (sender as FrameworkElement)?.TemplatedParent as UIElement;
            // With neither a logical nor a templated parent, the wheel event is swallowed.
            if (parent == null)
            {
                return;
            }

            parent.RaiseEvent(eventArg);
        }
    }
}
