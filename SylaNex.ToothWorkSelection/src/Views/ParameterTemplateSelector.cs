/*
 * Selects a WPF DataTemplate for each parameter view model. It maps the view model type, and for
 * text and enum parameters its display hint, to a resource key. That key is then looked up from
 * the container. Templates whose keys appear in a configurable comma-separated list are wrapped,
 * so that a single item is laid out like a member of a parameter group. When no key or
 * DataTemplate is found, selection falls back to the base selector.
 */
using System;
using SylaNex.ToothWorkSelection.ViewModels;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace SylaNex.ToothWorkSelection.Views {
    public class ParameterTemplateSelector : DataTemplateSelector {
        /// <summary>
        /// Holds the resource keys whose templates get wrapped; null means that no template is
        /// wrapped.
        /// </summary>
        string[] _displayAsInParamGroupTemplates;

        /// <summary>
        /// Set as a comma-separated string and split without trimming. For example, "A, B" stores "
        /// B", which matches only a key with a leading space. The getter joins the keys again with
        /// commas.
        /// </summary>
        public string DisplayAsInParamGroupTemplates {
            get { return _displayAsInParamGroupTemplates == null ? null : String.Join(",", _displayAsInParamGroupTemplates); }
            set { _displayAsInParamGroupTemplates = value != null ? value.Split(',') : null; }
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var resourceId = GetResourceId(item);
            if (resourceId != null) {
                // FindResource searches upward from the container. The as-cast turns a resource of
                // another type into null, which then falls through to the base selector.
                var template = ((FrameworkElement)container).FindResource(resourceId) as DataTemplate;
                if (template != null) {
                    if (_displayAsInParamGroupTemplates != null && _displayAsInParamGroupTemplates.Contains(resourceId)) {
                        // Wrapping builds a new template each time because the wrapper holds this
                        // specific item as its content.
                        template = WrapTemplate(template, item);
                    }
                    return template;
                }
            }

            // Reached when the item has no known type or the resource is not a DataTemplate.
            return base.SelectTemplate(item, container);
        }

        string GetResourceId(object item) {
            if (item is TextParamViewModel) {
                var param = ((TextParamViewModel)item);

                // Any display hint not listed here falls back to the generic textual template.
                switch (param.TemplateSelectorHint) {
                    case ParameterDisplayMode.BooleanParam:
                        return "BooleanItemTemplate";
                    case ParameterDisplayMode.ChunkyDropDown:
                        return "ChunkyDropDownItemTemplate";
                    case ParameterDisplayMode.SimpleDropDown:
                        return "SimpleDropDownItemTemplate";
                    case ParameterDisplayMode.DependentParamColorPicker:
                        return "DependentParamColorPickerTemplate";
                    case ParameterDisplayMode.DependentParamColorDropdown:
                        return "DependentParamColorDropdownTemplate";
                    case ParameterDisplayMode.DependentParamColorPickerDropdown:
                        return "DependentParamColorPickerDropdownTemplate";
                    case ParameterDisplayMode.MaterialDropdown:
                        return "MaterialDropDownItemTemplate";
                    default:
                        return "TextualParamTemplate";
                }
            } else if (item is NumericParamViewModel) {
                return "NumericParamTemplate";
            } else if (item is EnumParamViewModel) {
                var enumParam = item as EnumParamViewModel;
                // An enum parameter with the BooleanParam hint is shown like a boolean, and any
                // other enum uses the enum template.
                if (enumParam.TemplateSelectorHint == ParameterDisplayMode.BooleanParam) {
                    return "EnumAsBoolParamTemplate";
                } else {
                    return "EnumParamTemplate";
                }
            } else if (item is ParamGroupViewModel) {
                return "ParamGroupTemplate";
            } else if (item is ReadOnlyTextParamViewModel) {
                return "ReadOnlyTextParamTemplate";
            }

            // Null tells SelectTemplate to use the base selector.
            return null;
        }

        /// <summary>
        /// Puts a ContentPresenter, which shows the item with the found template, inside a
        /// UniformGrid that has ParamGroupView.ColumnsCount columns. With 3 columns and only this
        /// one child, the item fills the first cell, which is one third of the width, so its size
        /// matches items inside a group.
        /// </summary>
        DataTemplate WrapTemplate(DataTemplate template, object item) {
            var innerFe = new FrameworkElementFactory(typeof(ContentPresenter));
            innerFe.SetValue(ContentPresenter.ContentProperty, item);
            innerFe.SetValue(ContentPresenter.ContentTemplateProperty, template);
            // Applies the same 4-unit margin that items in a group get.
            innerFe.SetValue(ContentPresenter.MarginProperty, ParamGroupView.ItemContainerMargin);

            var outerFe = new FrameworkElementFactory(typeof(UniformGrid));
            outerFe.SetValue(UniformGrid.ColumnsProperty, ParamGroupView.ColumnsCount);
            outerFe.AppendChild(innerFe);

            return new DataTemplate() { VisualTree = outerFe };
        }
    }
}
