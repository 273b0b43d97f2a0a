/*
 * A user control that pairs a snapping Slider with a text of the value and its unit. The Value
 * property is the one store, kept in step with the slider both ways. It raises the bubbling
 * ValueChanged routed event on each real change.
 */
using System.Windows;
using System.Windows.Controls;

namespace DentalGUIHelper
{
    /// <summary>
    /// Slider for a numeric value between a minimum and a maximum in steps, with the value and its
    /// unit shown beside it. Every change of Value, from the slider or from code, raises
    /// ValueChanged.
    /// </summary>
    public class ValueSlider : System.Windows.Controls.UserControl
    {
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(ValueChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double?>), typeof(ValueSlider));

        /// <summary>
        /// With snapping on and TickFrequency set to the step, dragged values land on steps counted
        /// from Minimum.
        /// </summary>
        private readonly Slider _slider = new Slider { IsSnapToTickEnabled = true, VerticalAlignment = VerticalAlignment.Center };
        private readonly TextBlock _valueText = new TextBlock { MinWidth = 60, Margin = new Thickness(8, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
        /// <summary>
        /// Null means no value: the text is empty and the slider keeps its last position.
        /// </summary>
        private double? _value;
        private string _unit;

        public ValueSlider()
        {
            var panel = new DockPanel();
            // The text is docked right and added first, so the slider, as the DockPanel's last
            // child, fills the remaining width.
            DockPanel.SetDock(_valueText, Dock.Right);
            panel.Children.Add(_valueText);
            panel.Children.Add(_slider);
            Content = panel;
            // User moves reach Value here. When Value itself moved the slider, this event carries
            // the value already stored, so the equality check stops a second ValueChanged.
            _slider.ValueChanged += (sender, e) => Value = e.NewValue;
        }

        public event RoutedPropertyChangedEventHandler<double?> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// Sets range, step and start value without raising ValueChanged; a read-only slider
        /// only shows its value.
        /// </summary>
        public void ConfigureSlider(double minValue, double maxValue, double value, bool readOnly, double stepSize)
        {
            // Storing _value first means the slider's change event, when it reports this same
            // value, finds it equal and raises nothing.
            _value = value;
            _slider.Minimum = minValue;
            _slider.Maximum = maxValue;
            _slider.TickFrequency = stepSize;
            _slider.SmallChange = stepSize;
            _slider.LargeChange = stepSize;
            _slider.Value = value;
            _slider.IsEnabled = !readOnly;
            UpdateValueText();
        }

        public string Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                UpdateValueText();
            }
        }

        public double? Value
        {
            get { return _value; }
            set
            {
                // Equal values, null to null included, return early. This ends the round trip with
                // the slider's handler.
                if (value == _value)
                {
                    return;
                }

                var oldValue = _value;
                _value = value;
                // The slider has no empty state, so null leaves it where it was.
                if (value.HasValue)
                {
                    _slider.Value = value.Value;
                }
                UpdateValueText();
                RaiseEvent(new RoutedPropertyChangedEventArgs<double?>(oldValue, value, ValueChangedEvent));
            }
        }

        private void UpdateValueText()
        {
            // At most three decimals, with trailing zeros dropped, in the current culture. 2.5
            // with "mm" shows "2.5 mm". With no unit, TrimEnd removes the space, so 3 shows "3".
            _valueText.Text = _value.HasValue ? (_value.Value.ToString("0.###") + " " + _unit).TrimEnd() : string.Empty;
        }
    }
}
