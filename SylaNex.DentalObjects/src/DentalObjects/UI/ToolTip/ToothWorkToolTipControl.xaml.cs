/*
 * Tooltip control that shows a work type, a material and a two-column list of parameter names and
 * values. The constructor makes the control its own DataContext and fills two labels from
 * ConfigBase.Translation, and the three dependency properties carry the bound texts and the
 * separator visibility. Assigning ParameterNameValueList rebuilds the parameter grid from scratch
 * and shows the separator only when there are entries.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DentalConfig;

namespace SylaNex.DentalObjects.UI.ToolTip
{
    /// <summary>
    /// Interaction logic for ToothWorkToolTipControl.xaml
    /// </summary>
    public partial class ToothWorkToolTipControl : UserControl, IToothWorkToolTipControl
    {
        public static readonly DependencyProperty WorkTypeNameProperty =
            DependencyProperty.Register("WorkTypeName", typeof (string), typeof (ToothWorkToolTipControl));

        public static readonly DependencyProperty MaterialNameProperty =
            DependencyProperty.Register("MaterialName", typeof(string), typeof(ToothWorkToolTipControl));

        public static readonly DependencyProperty SeparatorVisibilityProperty =
            DependencyProperty.Register("SeparatorVisibility", typeof(Visibility), typeof(ToothWorkToolTipControl));

        public string WorkTypeName
        {
            get => (string) GetValue(WorkTypeNameProperty);
            set => SetValue(WorkTypeNameProperty, value);
        }

        public string MaterialName
        {
            get => (string) GetValue(MaterialNameProperty);
            set => SetValue(MaterialNameProperty, value);
        }

        /// <summary>
        /// Holds a copy of the last assigned entries; the getter returns this same dictionary, not
        /// the one the caller passed in.
        /// </summary>
        private IDictionary<string, string> _parameterNameValueList =
            new Dictionary<string, string>();

        public IDictionary<string, string> ParameterNameValueList
        {
            get => _parameterNameValueList;
            set
            {
                // Earlier rows and entries are discarded first, so each assignment replaces the
                // list rather than appending to it; null or empty input leaves the area blank with
                // the separator collapsed.
                _parameterNameValueList.Clear();
                ParameterContainer.Children.Clear();

                SeparatorVisibility = Visibility.Collapsed;

                if (value == null || value.Count == 0)
                {
                    return;
                }

                SeparatorVisibility = Visibility.Visible;

                // A new Grid is built on every assignment, with column 0 holding the names and
                // column 1 the values.
                Grid grid = new Grid();

                ColumnDefinition columnD1 = new ColumnDefinition();
                ColumnDefinition columnD2 = new ColumnDefinition();

                grid.ColumnDefinitions.Add(columnD1);
                grid.ColumnDefinitions.Add(columnD2);

                ParameterContainer.Children.Add(grid);

                int row = 0;

                foreach (KeyValuePair<string, string> pair in value)
                {
                    // Entries are copied one by one into the private dictionary while their rows
                    // are created.
                    _parameterNameValueList.Add(pair);

                    RowDefinition rowDef = new RowDefinition();

                    // Auto height sizes each row to its text; row counts up from 0, so three pairs
                    // fill rows 0, 1 and 2.
                    rowDef.Height = GridLength.Auto;
                    grid.RowDefinitions.Add(rowDef);

                    TextBlock paramLabel = new TextBlock();
                    paramLabel.Text = pair.Key;
                    // The right margin of 5 keeps each name apart from its value.
                    paramLabel.Margin = new Thickness(0, 0, 5, 0);

                    TextBlock paramValue = new TextBlock();
                    paramValue.Text = pair.Value;

                    grid.Children.Add(paramValue);
                    grid.Children.Add(paramLabel);

                    Grid.SetRow(paramLabel, row);
                    Grid.SetColumn(paramLabel, 0);

                    Grid.SetRow(paramValue, row);
                    Grid.SetColumn(paramValue, 1);

                    row++;
                }

                grid.InvalidateVisual();
                ParameterContainer.InvalidateVisual();
            }
        }

        public Visibility SeparatorVisibility
        {
            get => (Visibility) GetValue(SeparatorVisibilityProperty);
            set => SetValue(SeparatorVisibilityProperty, value);
        }

        public ToothWorkToolTipControl()
        {
            InitializeComponent();
            // Setting the control as its own DataContext makes its properties the source for
            // relative bindings in its content.
            DataContext = this;

            tBWorkTypeLabel.Text = ConfigBase.Translation["ToothWork.ToolTip.WorkType"];
            tBMaterialLabel.Text = ConfigBase.Translation["ToothWork.ToolTip.Material"];
        }
    }
}
