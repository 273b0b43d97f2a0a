/*
 * Picks a data template for a value-mapping option based on where it is shown. Inside a
 * ComboBoxItem it uses the drop-down templates; otherwise it uses the selected-item templates. The
 * choice between colorful and minimalistic is delegated to a new ToothWorkTypeDataTemplateSelector
 * given the matching pair.
 */
using System.Windows;
using System.Windows.Controls;
using DentalConfig.UI;

namespace SylaNex.ToothWorkSelection.Views
{
    public class ValueMappingOptionTemplateSelector: DataTemplateSelector
    {
        public DataTemplate ColorfulSelectedDataTemplate { get; set; }
        public DataTemplate ColorfulDropDownDataTemplate { get; set; }
        public DataTemplate MinimalisticSelectedDataTemplate { get; set; }
        public DataTemplate MinimalisticDropDownDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The selected item of a closed combo box is not inside a ComboBoxItem, so a null
            // result marks that case.
            var cell = container.GetVisualParent<ComboBoxItem>();

            var selector = new ToothWorkTypeDataTemplateSelector();

            if (cell == null)
            {
                selector.ColorfulDataTemplate = ColorfulSelectedDataTemplate;
                selector.MinimalisticDataTemplate = MinimalisticSelectedDataTemplate;
            }
            else
            {
                selector.ColorfulDataTemplate = ColorfulDropDownDataTemplate;
                selector.MinimalisticDataTemplate = MinimalisticDropDownDataTemplate;
            }

            return selector.SelectTemplate(item, container);
        }
    }
}
