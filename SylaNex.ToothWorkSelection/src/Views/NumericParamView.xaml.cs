/*
 * A slider view for a numeric parameter, set up whenever its DataContext becomes a
 * NumericParamViewModel. The setup configures the slider from the parameter's range, step and
 * unit, then registers the view on the view model. Each slider move recolors the background
 * through the view model's color resolver and then writes the value back. The foreground is bound
 * to the background so that text keeps its contrast.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using static SylaNex.Config;
using SylaNex.ToothWorkSelection.ViewModels;
using System.Windows.Media;
using DentalGUIHelper;
using System.Windows.Data;


namespace SylaNex.ToothWorkSelection.Views {
    /// <summary>
    /// Interaktionslogik für NumericParamView.xaml
    /// </summary>
    public partial class NumericParamView : UserControl {
        public NumericParamView() {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Does nothing unless the new DataContext is a NumericParamViewModel with a non-null
        /// Parameter.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            var vm = DataContext as NumericParamViewModel;
            if (vm == null) return;

            var p = vm.Parameter;
            if (p == null) return;

            // Gives the view model a reference back to this view.
            vm.AssociatedControl = this;

            ValueSlider.ConfigureSlider(
                p.MinValue,
                p.MaxValue,
                vm.Value,
                false,
                p.StepSize);
            ValueSlider.Unit = vm.Parameter.Unit;
            ValueSlider.ValueChanged += ValueSlider_ValueChanged;

            // The view is collapsed for hidden parameters, and for every parameter when the
            // application is set to scanning only.
            if (WorkTypeParameterHelperClass.IsHiddenFromUser(vm.Parameter) || ApplicationSettings.UseForScanningOnly) {
                Visibility = Visibility.Collapsed;
            }

            //set initial highlight colors
            SetBackgroundFromValue(vm, vm.Value);
            // This binding is set once, after which later Background changes update the foreground
            // automatically.
            SetForegroundContrastToBackground();

            // A range with no width, such as 2 to 2, leaves nothing to choose, so the view is
            // disabled.
            if (p.MinValue == p.MaxValue) IsEnabled = false;
        }

        /// <summary>
        /// Recolors from the slider's current value first, then pushes the new value into the view
        /// model.
        /// </summary>
        void ValueSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double?> e) {
            var vm = DataContext as NumericParamViewModel;
            SetBackgroundFromValue(vm, ValueSlider.Value.Value);
            vm.Value = e.NewValue.Value;
        }

        /// <summary>
        /// A fully transparent highlight brush (alpha 0) clears the local Background instead of
        /// setting it. This lets any styled or inherited background show through.
        /// </summary>
        private void SetBackgroundFromValue(NumericParamViewModel paramContainer, double value) {
            var c = paramContainer.ColorResolver.ColorBrushForHighlight(value);
            if (c.Color.A > 0)
                Background = c;
            else
                ClearValue(BackgroundProperty);
        }


        /// <summary>
        /// Binds the Background of this view as the source, and the converter maps it to one of two
        /// contrast colors. Both the view and ParamLabel share this one binding.
        /// </summary>
        private void SetForegroundContrastToBackground() {
            var backgroundBinding = new Binding("Background") { Source = this };
            backgroundBinding.Converter = new ColorToContrastColorConverter {
                LightContrastColor = "MaterialDesignColorToothWorkRightDarkForeground",
                DarkConstrastColor = "MaterialDesignColorToothWorkRightLightForeground"
            };

            SetBinding(Control.ForegroundProperty, backgroundBinding);
            ParamLabel.SetBinding(Control.ForegroundProperty, backgroundBinding);
        }


        internal ValueSlider ValueSlider {
            get { return valueSlider; }
        }


        /// <summary>
        /// Counts the characters after the invariant-culture decimal point. For 2.25 the string is
        /// "2.25", the point is at index 1, and the result is 4 - 2 = 2.
        /// </summary>
        private int NumberDecimalPlaces(double dec) {
            string s = Convert.ToString(dec, System.Globalization.NumberFormatInfo.InvariantInfo);
            int nrLeadingChars = 0;
            if (s.Contains(".")) {
                nrLeadingChars = s.IndexOf('.') + 1;
            }
            return s.Length - nrLeadingChars;
        }
    }
}
