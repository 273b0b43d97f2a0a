/*
 * A WPF tooltip control that shows a work type name, a material name and a two-column grid of
 * parameter name/value pairs. It sets its own DataContext, so XAML bindings resolve against its
 * dependency properties. Each assignment to ParameterNameValueList rebuilds the grid from scratch
 * and switches the separator on or off. The getter returns the control's own dictionary, filled
 * with copies of the pairs, not the dictionary that was passed in.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SylaNex.ToothWorkSelection.Views.ToolTip;

namespace SylaNex.ToothWorkSelection.ToothWorkSelection.Views.ToolTip
{
    /// <summary>
    /// Interaction logic for ToothWorkToolTip.xaml
    /// </summary>
    public partial class ToothWorkToolTipControl : UserControl, IToothWorkToolTipControl
    {
        public static readonly DependencyProperty WorkTypeNameProperty = DependencyProperty.Register("WorkTypeName", typeof(string), typeof(ToothWorkToolTipControl));
        public static readonly DependencyProperty MaterialNameProperty = DependencyProperty.Register("MaterialName", typeof(string), typeof(ToothWorkToolTipControl));
        /// <summary>
        /// Registered without metadata, so until the parameter list is first set this defaults to
        /// Visibility.Visible, the enum's zero value.
        /// </summary>
        public static readonly DependencyProperty SeparatorVisibilityProperty = DependencyProperty.Register("SeparatorVisibility", typeof(Visibility), typeof(ToothWorkToolTipControl));
        
        /// <summary>
        /// Holds copies of the assigned pairs; later changes to the caller's dictionary are not
        /// reflected here or in the grid.
        /// </summary>
        private IDictionary<string, string> _parameterNameValueList = new Dictionary<string, string>();

        public ToothWorkToolTipControl()
        {
            InitializeComponent();

            // Without this, bindings that have no explicit source would not find WorkTypeName,
            // MaterialName or SeparatorVisibility.
            DataContext = this;
        }

        public string WorkTypeName
        {
            get { return (string) GetValue(WorkTypeNameProperty); }
            set { SetValue(WorkTypeNameProperty, value); }
        }

        public string MaterialName
        {
            get { return (string) GetValue(MaterialNameProperty); }
            set { SetValue(MaterialNameProperty, value); }
        }

        public IDictionary<string, string> ParameterNameValueList
        {
            get { return _parameterNameValueList; }
            set
            {
                // Old pairs and the old grid are cleared first, so each assignment replaces the
                // content instead of appending to it.
                _parameterNameValueList.Clear();
                ParameterContainer.Children.Clear();

                // This runs before the empty check, so null or an empty list leaves no separator,
                // no grid and an empty, never null, getter result.
                SeparatorVisibility = Visibility.Collapsed;
                if (value == null || value.Count == 0)
                    return;

                SeparatorVisibility = Visibility.Visible;

                
                Grid parameterGrid = new Grid();

                // Default column widths are star-sized, so names and values share the width
                // equally.
                var col1Definition = new ColumnDefinition();
                var col2Definition = new ColumnDefinition();
                parameterGrid.ColumnDefinitions.Add(col1Definition);
                parameterGrid.ColumnDefinitions.Add(col2Definition);

                ParameterContainer.Children.Add(parameterGrid);
                
                int rowIdx = 0;
                foreach (var keyValuePair in value)
                {
                    _parameterNameValueList.Add(keyValuePair);

                    var rowDefinition = new RowDefinition();
                    // Auto height lets each row size to its labels.
                    rowDefinition.Height = GridLength.Auto;
                    parameterGrid.RowDefinitions.Add(rowDefinition);

                    var keyLabel = new Label();
                    keyLabel.Content = keyValuePair.Key;

                    var valueLabel = new Label();
                    valueLabel.Content = keyValuePair.Value;

                    // Add order does not matter for placement; the attached Grid row and column
                    // below decide it.
                    parameterGrid.Children.Add(valueLabel);
                    parameterGrid.Children.Add(keyLabel);

                    // For example, the second pair gets rowIdx 1, placing its key at row 1, column
                    // 0 and its value at row 1, column 1.
                    Grid.SetRow(keyLabel, rowIdx);
                    Grid.SetColumn(keyLabel, 0);

                    Grid.SetRow(valueLabel, rowIdx);
                    Grid.SetColumn(valueLabel, 1);

                    rowIdx++;
                }

                parameterGrid.InvalidateVisual();
                ParameterContainer.InvalidateVisual();
            }
        }

        public Visibility SeparatorVisibility
        {
            get { return (Visibility) GetValue(SeparatorVisibilityProperty); }
            set { SetValue(SeparatorVisibilityProperty, value); }
        }
    }
}
