/*
 * Chooses the template for a single value of a textual parameter based on the TextParamViewModel
 * found on an ancestor element. Material dropdowns use a fixed material template, and all other
 * hints are handed to the "TextValueTemplateSelector" resource.
 */
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.ToothWorkSelection.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace SylaNex.ToothWorkSelection.Views {
    public class TextualParamValueTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            // Expects an ancestor whose DataContext is a TextParamViewModel, found by walking up
            // from the container.
            var paramVM = container.GetParentVM<TextParamViewModel>();
            if (paramVM.TemplateSelectorHint == ParameterDisplayMode.MaterialValueDropdown) {
                return (DataTemplate)((FrameworkElement)container).FindResource("MaterialTemplate");
            } else {
                var defaultSelector = (DataTemplateSelector)((FrameworkElement)container).FindResource("TextValueTemplateSelector");
                return defaultSelector.SelectTemplate(item, container);
            }
        }
    }
}
