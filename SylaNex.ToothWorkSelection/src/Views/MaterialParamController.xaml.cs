/*
 * A combo box that chooses a value for a textual material parameter. The control uses the
 * parameter as its DataContext and preselects a default value once it has loaded. Later user
 * changes are reported through ValueChanged, which passes both the new value and that default.
 * When the parameter has no value, the box is disabled and shows the parameter's value string
 * instead.
 */
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using System.Windows;
using System.Windows.Controls;

namespace SylaNex.ToothWorkSelection.Views
{
    /// <summary>
    /// Interaktionslogik für MaterialParamController.xaml
    /// </summary>
    public partial class MaterialParamController : UserControl
    {
        /// <summary>
        /// Raised only when one selected item replaces another. It is not raised for the initial
        /// preselection.
        /// </summary>
        public event MaterialParamValueChangedEventHandler ValueChanged;

        ValuedTextualMaterialParameter _param;
        TextualMaterialParameterValue _defaultValue = null;

        public MaterialParamController(ValuedTextualMaterialParameter param)
            : this(param,false) {
        }

        public MaterialParamController(ValuedTextualMaterialParameter param,bool readOnly) {
            _param = param;
            DataContext = _param;

            // Uses the parameter's current value as the default. The explicit cast requires the
            // value to be a TextualMaterialParameterValue or null.
            _defaultValue = (TextualMaterialParameterValue)_param.Value;

            InitializeComponent();
        }

        public MaterialParamController(ValuedTextualMaterialParameter param, TextualMaterialParameterValue defaultValue)
            : this(param,defaultValue,false) {

        }

        public MaterialParamController(ValuedTextualMaterialParameter param, TextualMaterialParameterValue defaultValue, bool readOnly) {
            _param = param;
            DataContext = _param;

            _defaultValue = defaultValue;

            InitializeComponent();
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e) {
            // The handler is detached while the default is set, so that the preselection does not
            // raise ValueChanged.
            cbParameters.SelectionChanged -= cbParameters_SelectionChanged;
            cbParameters.SelectedItem = _defaultValue;
            cbParameters.SelectionChanged += cbParameters_SelectionChanged;
            // A null value has no matching item in the list. The box is made editable only so that
            // ValueString can be shown as its text, and it is disabled so the user cannot edit it.
            if (_param.Value == null) {
                cbParameters.IsEditable = true;
                cbParameters.Text = _param.ValueString;
                cbParameters.IsEnabled = false;
            }
        }

        void cbParameters_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Equal counts mean a replacement, for example 1 added and 1 removed. A first
            // selection from nothing (1 added, 0 removed) or a clear (0 added, 1 removed) is not
            // reported.
            if (ValueChanged != null && e.AddedItems.Count == e.RemovedItems.Count) {
                ValueChanged(this,cbParameters.SelectedItem as TextualMaterialParameterValue, _defaultValue);
            }
        }

        #region property
        /// <summary>
        /// Falls back to the parameter's own value string when no TextualMaterialParameterValue is
        /// selected.
        /// </summary>
        public string CurrentValueString {
            get {
                if (CurrentValue == null)
                    return _param.ValueString;
                else
                    return CurrentValue.ShortName;
            }
        }

        public TextualMaterialParameterValue CurrentValue {
            get { return cbParameters.SelectedItem as TextualMaterialParameterValue; }
            private set { cbParameters.SelectedItem = value; }
        }
        #endregion
    }
}
