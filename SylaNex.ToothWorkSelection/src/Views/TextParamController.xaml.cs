/*
 * Shows one textual work parameter as a combo box and, under it, a grid of label/combo rows for
 * the dependent parameters that the selected value brings in. Nested dependents are added when a
 * dependent value is chosen. The constructor selects the default, sorts and filters the main list
 * by the work's material, builds the dependent rows, applies any given dependent defaults, and
 * only then hooks the main selection handler. Choosing a main value rebuilds every dependent row,
 * while choosing a dependent value drops the rows nested under its old value and adds those for
 * the new one. User changes raise ValueChanged or DependentValueChanged, and the internal Update
 * methods set values with those events switched off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using SylaNex.Base.WorkParameters;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.DAO;
using DentalConfig;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.DentalObjects.Utils;

namespace SylaNex.ToothWorkSelection.Views
{
    /// <summary>
    /// Receives the dependent parameter that changed, the main value selected at that moment, and
    /// two short names: the new dependent value (null when the selection was cleared) and the value
    /// preselected for it under that main value (null if none was recorded).
    /// </summary>
    public delegate void DependentValueChangeEventHandler(object sender, DependentTextualParameter depParam, ParamTextValue paramValue, string depValue, string defaultDepValue);

    /// <summary>
    /// Interaction logic for TextParamController.xaml
    /// </summary>
    public partial class TextParamController : UserControl
    {
        /// <summary>
        /// Raised from cbParameters_SelectionChanged with the new main value and _defaultValue,
        /// only when one value replaces another and the change did not come through
        /// UpdateParamValue.
        /// </summary>
        public event ValueChangedEventHandler ValueChanged;

        /// <summary>
        /// Raised when a dependent combo's selection changes while NotifyDepValueChanged is true;
        /// rows built by UpdateDependentParameters and values set through UpdateDependentParamValue
        /// do not raise it.
        /// </summary>
        public event DependentValueChangeEventHandler DependentValueChanged;

        /// <summary>
        /// Initial main value; CurrentValue falls back to it when nothing is selected, and
        /// ValueChanged passes it along as the default.
        /// </summary>
        private ParamTextValue _defaultValue;

        /// <summary>
        /// When true, default values whose key has no dependent row are dropped instead of being
        /// shown as disabled rows.
        /// </summary>
        private bool _ignoreNotFoundDepParamDefaultValues; 
        /// <summary>
        /// Keyed like _dependentParameterCache, by dependent UniqueId, with dependent short names
        /// as values; null means no defaults are applied.
        /// </summary>
        private IDictionary<string, string> _dependentParameterDefaultValues;

        private TextualWorkTypeParameter _param;
        private WorkDefinition _workDefinition;
        private DAOFactory _daoFactory;
        private Brush defaultForground;

        /// <summary>
        /// Filled as each dependent row is built and read when a dependent selection changes;
        /// rebuilding the rows does not clear it, and entries are only overwritten per key.
        /// </summary>
        private DependentDefaultValuesCache _depDefaultValuesCache = new DependentDefaultValuesCache();

        /// <summary>
        /// Gets the current value of the parameter.
        /// </summary>
        /// <value>
        /// The current value.
        /// </value>
        public ParamTextValue CurrentValue
        {
            get
            {
                // The main combo's selection wins; while it is empty or not a ParamTextValue, the
                // constructor's default is returned, which may itself be null.
                ParamTextValue val = cbParameters.SelectedItem as ParamTextValue;
                if (val != null)
                    return val;
                else
                    return _defaultValue;
            }
        }

        public Brush MainParamBackground
        {
            get
            {
                return this.mainParamPresenter.Background;
            }
            set
            {
                this.mainParamPresenter.Background = value;
            }
        }

        public void SetDependentParamBackground(string depParamShortName, Brush brush)
        {
        }

        public void ClearDependentParamBackground(string depParamShortName)
        {
        }

        private bool NotifyParamValueChanged = true;

        public IDictionary<string, string> DependentParameterValues
        {
            get
            {
                // Rows are read by position: the grid keeps each row's label at child 2*i and its
                // combo at 2*i+1, an order kept by the code that adds and removes rows.
                var result = new Dictionary<string, string>();
                for (int i = 0; i < dependentParamContainer.RowDefinitions.Count; i++)
                {
                    Label lbl = dependentParamContainer.Children[2 * i] as Label;
                    string depParamShortName = "";
                    // Rows built from a dependent parameter carry it in the label's Tag and are
                    // keyed by its UniqueId; rows made for unmatched defaults carry the key string
                    // itself, so both kinds come back under the keys the defaults dictionary uses.
                    object tag = lbl.Tag;
                    if (tag is DependentTextualParameter)
                    {
                        depParamShortName = (tag as DependentTextualParameter).UniqueId;
                    }
                    else if (tag != null)
                    {
                        depParamShortName = tag.ToString();
                    }
                    ComboBox depParamCB = dependentParamContainer.Children[2 * i + 1] as ComboBox;
                    string selectedDepValue = "";
                    // Rows made for unmatched defaults have no matching selected item, so the
                    // combo's text stands in for the short name.
                    DependentParamTextValue val = depParamCB.SelectedItem as DependentParamTextValue;
                    if (val == null)
                    {
                        selectedDepValue = depParamCB.Text;
                    }
                    else
                    {
                        selectedDepValue = val.ShortName;
                    }
                    // Add throws if two rows resolve to the same key.
                    result.Add(depParamShortName, selectedDepValue);
                }
                return result;
            }
        }

        /// <summary>
        /// Applies _dependentParameterDefaultValues to rows that must already exist, so it runs
        /// after UpdateDependentParameters. A matching value is selected in its row; a value absent
        /// from that row's list, or a key with no row, is shown as fixed text in a disabled
        /// editable combo.
        /// </summary>
        private void BindeDependentParameterDefaultValues()
        {
            if (_dependentParameterDefaultValues == null)
                return;

            int rowCount = dependentParamContainer.RowDefinitions.Count;

            Label lastLabel = null;

            foreach (var kvp in _dependentParameterDefaultValues)
            {
                if (_dependentParameterCache.ContainsKey(kvp.Key))
                {
                    ComboBox depParamCobo;
                    depParamCobo = _dependentParameterCache[kvp.Key];
                    if (depParamCobo != null)
                    {
                        var defValues = depParamCobo.ItemsSource as IList<DependentParamTextValue>;
                        // Short names are matched ignoring case here, whereas
                        // UpdateDependentParamValue compares them exactly.
                        var defValue = defValues.FirstOrDefault(v => v.ShortName.Equals(kvp.Value, StringComparison.InvariantCultureIgnoreCase));
                        if (defValue != null)
                        {
                            // Selecting fires depParamCB_SelectionChanged, which may add nested
                            // rows; when called from the constructor, DependentValueChanged has no
                            // subscribers yet, so nothing is reported.
                            depParamCobo.SelectedItem = defValue;
                        }
                        else
                        {//value was not found; set it as editable value in combo box and set App-wide Combobox enabled to False
                            // The main combo is disabled as well, so the user cannot change the
                            // main value, which would rebuild every row and lose this text.
                            depParamCobo.IsEditable = true;
                            depParamCobo.Text = kvp.Value;
                            depParamCobo.IsEnabled = false;
                            cbParameters.IsEnabled = false;
                        }
                    }
                }
                else if(!_ignoreNotFoundDepParamDefaultValues)
                {
                    #region the control does not exist ->constr. it
                    // The new row goes at the end: its index is the row count before the
                    // RowDefinition is added, e.g. 3 existing rows give index 3.
                    rowCount = dependentParamContainer.RowDefinitions.Count;
                    // The Tag is the raw key string, which DependentParameterValues reads back as
                    // the key.
                    Label depParamLabel = new Label() { Content = kvp.Key, Tag = kvp.Key };
                    depParamLabel.SetResourceReference(StyleProperty, "SubHeaderLabel");
                    depParamLabel.Margin = new Thickness(20, 0, 0, 0);

                    RowDefinition depParamRowDef = new RowDefinition();
                    this.dependentParamContainer.RowDefinitions.Add(depParamRowDef);

                    ComboBox depParamCombo = new ComboBox();
                    depParamCombo.Margin = new Thickness(0, 1, 0, 1);
                    depParamCombo.ItemsSource = null;
                    depParamCombo.Height = double.NaN;
                    depParamCombo.MinWidth = cbParameters.MinWidth;
                    depParamCombo.Margin = cbParameters.Margin;
                    Grid.SetRow(depParamCombo, rowCount);
                    Grid.SetColumn(depParamCombo, 1);
                    depParamCombo.IsEditable = true;
                    depParamCombo.Text = kvp.Value;
                    depParamCombo.IsEnabled = false;
                    this.dependentParamContainer.Children.Add(depParamLabel);
                    this.dependentParamContainer.Children.Add(depParamCombo);
                    Grid.SetRow(depParamLabel, rowCount);
                    Grid.SetColumn(depParamLabel, 0);
                    // Registered like any other row, so the next UpdateDependentParameters clears
                    // it with the rest.
                    _dependentParameterCache.Add(kvp.Key, depParamCombo);
                    rowCount++;

                    lastLabel = depParamLabel;
                    #endregion
                }
            }
            if (lastLabel != null)
            {
                int depRowIndx = Grid.GetRow(lastLabel);
            }
            if (lastLabel != null)
            {
                int depRowIndx = Grid.GetRow(lastLabel);
            }
        }

        /// <summary>
        /// No dependent defaults are passed; BindeDependentParameterDefaultValues then returns at
        /// once, so the ignore flag has no effect.
        /// </summary>
        public TextParamController(DAOFactory daoFactory, TextualWorkTypeParameter param, WorkDefinition wd, ParamTextValue defaultValue)
            : this(daoFactory, param, wd, defaultValue, null, false)
        {
        }

        /// <summary>
        /// Maps a dependent UniqueId, or a default-value key, to its combo; it matches the rows in
        /// dependentParamContainer and is cleared whenever they are rebuilt.
        /// </summary>
        private IDictionary<string, ComboBox> _dependentParameterCache = new Dictionary<string, ComboBox>();

        /// <summary>
        /// Order matters: the default is selected before the filter so its loss can be detected,
        /// dependent rows are built before defaults are bound, and the main SelectionChanged
        /// handler is attached last so none of these steps raise ValueChanged or rebuild rows.
        /// </summary>
        public TextParamController(DAOFactory daoFactory, TextualWorkTypeParameter param, WorkDefinition wd, ParamTextValue defaultValue, IDictionary<string , string> dependentParameterDefaultValues, bool ignoreNotFoundDepParamDefaultValues)
        {
            this._param = param;
            this._workDefinition = wd;
            this._daoFactory = daoFactory;
            this.DataContext = _param;
            
            InitializeComponent();
            _defaultValue = defaultValue;
            _dependentParameterDefaultValues = dependentParameterDefaultValues;
            
            _ignoreNotFoundDepParamDefaultValues = ignoreNotFoundDepParamDefaultValues;


            cbParameters.SelectedItem = _defaultValue;

            // Sorting by Description goes through the default view of the items, the same view the
            // filter is then set on.
            ICollectionView view = CollectionViewSource.GetDefaultView(cbParameters.ItemsSource);
            if (view != null && view.CanSort)
            {
                view.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));
            }
            // apply filter by restriction

            view.Filter = new Predicate<object>(this.FilterCallback);
            // If filtering dropped the selected default from the view, the selection is empty
            // although the default is a legal value of the parameter; the filter is then removed
            // for this control, the default reselected, and the user warned.
            if (_defaultValue != null && cbParameters.SelectedItem == null && _param.ParameterList.Contains(_defaultValue))
            {//default value is not available because of material restriction
                //remove filter
                if (view != null)
                {
                    view.Filter = null;
                }
                cbParameters.SelectedItem = _defaultValue;
                
                string value = "The value '{0}' for parameter '{1}' is currently forbidden. Be careful using this value.";
                // TryTranslate replaces the English text when a translation exists; the format
                // slots take the value's and the parameter's descriptions.
                ConfigBase.Translation.TryTranslate("SylaNex.Messages.ValueForbiddenByMaterialRestriction", ref value);

                SolverenMessageBox.Show(String.Format(value, _defaultValue.Description, _param.Description), "", MessageBoxButton.OK, MessageBoxImage.Warning);
                
            }
            
            UpdateDependentParameters();
            // The flag starts false and is switched on by each row built; this covers the case
            // where no dependent row was built.
            NotifyDepValueChanged = true;

            BindeDependentParameterDefaultValues();

            cbParameters.SelectionChanged += new SelectionChangedEventHandler(cbParameters_SelectionChanged);
        }
        /// <summary>
        /// Sets a dependent row to the value with the given short name without raising
        /// DependentValueChanged. A UniqueId with no row throws KeyNotFoundException. An unknown
        /// short name gives index -1 and clears the row; the selection handler still runs, removing
        /// nested rows under the old value and adding those for the new one.
        /// </summary>
        internal void UpdateDependentParamValue(DependentTextualParameter depParam, string newValue)
        {
            ComboBox depParamCombo = _dependentParameterCache[depParam.UniqueId];
            if (depParamCombo != null)
            {
                int newIndex = -1;
                if (depParamCombo.SelectedItem is DependentParamTextValue && (depParamCombo.SelectedItem as DependentParamTextValue).ShortName == newValue)
                {//selected value is the same
                    return;
                }

                for (int i = 0; i < depParamCombo.Items.Count; i++)
                {
                    var val = depParamCombo.Items[i] as DependentParamTextValue;
                    if (val.ShortName == newValue)
                    {
                        newIndex = i;
                        break;
                    }
                }
                NotifyDepValueChanged = false;
                depParamCombo.SelectedIndex = newIndex;
                NotifyDepValueChanged = true;
            }

        }
        /// <summary>
        /// Sets the main value without raising ValueChanged; the selection handler still runs and,
        /// for a non-null value, rebuilds every dependent row.
        /// </summary>
        internal void UpdateParamValue(ParamTextValue newValue)
        {
            NotifyParamValueChanged = false;
            cbParameters.SelectedItem = newValue;
            NotifyParamValueChanged = true;
        }

        /// <summary>
        /// Clears the grid, its rows and the combo cache together so the pair-per-row layout and
        /// the cache stay in step. Each top-level dependent parameter then adds its row, and
        /// selecting that row's initial value appends its nested rows right after it.
        /// </summary>
        private void UpdateDependentParameters()
        {
            dependentParamContainer.Children.Clear();
            dependentParamContainer.RowDefinitions.Clear();
            _dependentParameterCache.Clear();
            ParamTextValue value = cbParameters.SelectedItem as ParamTextValue;
            foreach (DependentTextualParameter depParam in _param.Parameter.DependentParameterList)
            {
                AddDependentParameterSelector(value, depParam);
            }
        }


        private void AddDependentParameterSelector(ParamTextValue parentParamValue, DependentTextualParameter depParam)
        {
            AddDependentParameterSelector(parentParamValue, depParam, null);
        }

        /// <summary>
        /// Builds a row for a top-level dependent parameter from the values allowed for the main
        /// value; with no such values no row is added, keeping rows and child pairs aligned. A null
        /// or absent defValue makes IndexOf return -1, so the first value is used.
        /// </summary>
        private void AddDependentParameterSelector(ParamTextValue parentParamValue, DependentTextualParameter depParam, DependentParamTextValue defValue)
        {

            IList<DependentParamTextValue> dependentValues = depParam.GetDependentValues(parentParamValue);
            if (dependentValues.Count == 0)
                return;
            int defaultIndex = dependentValues.IndexOf(defValue);
            if (defaultIndex == -1)
            {
                defaultIndex = 0;
            }
            Label depParamLabel = new Label() { Content = depParam.Description, Tag = depParam };
            depParamLabel.SetResourceReference(StyleProperty, "SubHeaderLabel");
            depParamLabel.Margin = new Thickness(20, 0, 0, 0);

            RowDefinition depParamRowDef = new RowDefinition();
            this.dependentParamContainer.RowDefinitions.Add(depParamRowDef);
            // The row just added is the last, e.g. after adding the third row Count is 3 and the
            // index is 2.
            int rowCount = dependentParamContainer.RowDefinitions.Count;
            rowCount = rowCount == 0 ? 0 : rowCount - 1;

            Grid.SetRow(depParamLabel, rowCount);
            Grid.SetColumn(depParamLabel, 0);

            ComboBox depParamCombo = new ComboBox();
            defaultForground = depParamCombo.Foreground;
            depParamCombo.ItemsSource = dependentValues;
            depParamCombo.DisplayMemberPath = "Description";
            depParamCombo.Height = 10;
            depParamCombo.MinWidth = cbParameters.MinWidth;
            depParamCombo.Margin = cbParameters.Margin;
            depParamCombo.Tag = depParam;
            // Hidden parameters still get a collapsed row, so their values stay in
            // DependentParameterValues; the command-line option shows them.
            if (depParam.HiddenFromUser && !SylaNex.DentalObjects.Utils.CommandLineOptions.DebugHiddenDependentParams)
            {
                depParamLabel.Visibility = Visibility.Collapsed;
                depParamCombo.Visibility = Visibility.Collapsed;
            }
            
            // The initially selected value is recorded as the default for this parameter under the
            // main value, for depParamCB_SelectionChanged to report later.
            _depDefaultValuesCache.SetDefault(depParam, parentParamValue, dependentValues[defaultIndex]);

            Grid.SetRow(depParamCombo, rowCount);
            Grid.SetColumn(depParamCombo, 1);

            _dependentParameterCache.Add(depParam.UniqueId, depParamCombo);
            this.dependentParamContainer.Children.Add(depParamLabel);
            this.dependentParamContainer.Children.Add(depParamCombo);

            // The handler is attached before the index is set, so selecting the initial value runs
            // it at once and appends this row's nested rows; the flag keeps that from raising
            // DependentValueChanged.
            depParamCombo.SelectionChanged += new SelectionChangedEventHandler(depParamCB_SelectionChanged);
            NotifyDepValueChanged = false;
            depParamCombo.SelectedIndex = defaultIndex;
            NotifyDepValueChanged = true;
        }


        /// <summary>
        /// Builds a nested row from the parent dependent value. It does not switch notification
        /// off, so it reports only if the flag is already on: a user change in a parent row reports
        /// the nested default, while during a rebuild the caller has the flag off.
        /// </summary>
        private void AddDependentParameterSelector(ParamTextValue parentParamValue, DependentParamTextValue parentDepValue, DependentTextualParameter depParam, DependentParamTextValue defValue)
        {
            IList<DependentParamTextValue> dependentValues = depParam.GetDependentValues(parentDepValue);
            if (dependentValues.Count == 0)
                return;
            int defaultIndex = dependentValues.IndexOf(defValue);
            if (defaultIndex == -1)
            {
                defaultIndex = 0;
            }
            Label depParamLabel = new Label() { Content = depParam.Description, Tag = depParam };
            depParamLabel.SetResourceReference(StyleProperty, "SubHeaderLabel");
            depParamLabel.Margin = new Thickness(20, 0, 0, 0);

            RowDefinition depParamRowDef = new RowDefinition();
            this.dependentParamContainer.RowDefinitions.Add(depParamRowDef);
            int rowCount = dependentParamContainer.RowDefinitions.Count;
            rowCount = rowCount == 0 ? 0 : rowCount - 1;

            Grid.SetRow(depParamLabel, rowCount);
            Grid.SetColumn(depParamLabel, 0);

            ComboBox depParamCombo = new ComboBox();
            defaultForground = depParamCombo.Foreground;
            depParamCombo.ItemsSource = dependentValues;
            depParamCombo.DisplayMemberPath = "Description";
            depParamCombo.Height = 10;
            depParamCombo.MinWidth = cbParameters.MinWidth;
            depParamCombo.Margin = cbParameters.Margin;
            depParamCombo.Tag = depParam;
            // Reads the command line directly for the option that makes hidden parameters visible.
            if (depParam.HiddenFromUser && !Environment.CommandLine.Contains("/DebugHiddenDependentParams"))
            {
                depParamLabel.Visibility = Visibility.Collapsed;
                depParamCombo.Visibility = Visibility.Collapsed;
            }
            // Keyed by the main value, not the parent dependent value, matching the lookup in
            // depParamCB_SelectionChanged.
            _depDefaultValuesCache.SetDefault(depParam, parentParamValue, dependentValues[defaultIndex]);

            Grid.SetRow(depParamCombo, rowCount);
            Grid.SetColumn(depParamCombo, 1);

            _dependentParameterCache.Add(depParam.UniqueId, depParamCombo);
            this.dependentParamContainer.Children.Add(depParamLabel);
            this.dependentParamContainer.Children.Add(depParamCombo);

            depParamCombo.SelectionChanged += new SelectionChangedEventHandler(depParamCB_SelectionChanged);
            depParamCombo.SelectedIndex = defaultIndex;
        }

        /// <summary>
        /// Guards DependentValueChanged during programmatic selection; false until the constructor
        /// or a row build sets it.
        /// </summary>
        private bool NotifyDepValueChanged
        {
            get;
            set;
        }

        /// <summary>
        /// Runs for every selection change in a dependent row, whether by the user or by code. It
        /// reports the change if allowed, then swaps the nested rows: those under the old value are
        /// removed and those under the new one are appended.
        /// </summary>
        private void depParamCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox control = sender as ComboBox;
            DependentTextualParameter depParam = control.Tag as DependentTextualParameter;
            DependentParamTextValue newDepValue = control.SelectedItem as DependentParamTextValue;
            // RemovedItems is empty on a row's first selection, so nothing is removed then.
            DependentParamTextValue oldDepValue = e.RemovedItems.Count > 0 ? e.RemovedItems[0] as DependentParamTextValue : null;
            ParamTextValue baseParamVal = cbParameters.SelectedItem as ParamTextValue;
            string defDepValue = _depDefaultValuesCache.GetDefault(depParam, baseParamVal);
            if(NotifyDepValueChanged)
                OnDependentValueChanged(this, depParam, newDepValue == null ? null : newDepValue.ShortName, defDepValue);
            
            
            if (oldDepValue != null)
            {//remove dependent parms for old value
                RemoveDependentParameterForOldValue(depParam, oldDepValue);
            }
            IList<DependentTextualParameter> depDeps = new List<DependentTextualParameter>();
            // A top-level parameter looks up its nested parameters by the main value, a nested one
            // by its new value's group base; a cleared nested selection adds none.
            if (depParam.ParentDependent == null)
            {
                depDeps = depParam.GetDependentParameters(baseParamVal);
            }
            else if (newDepValue != null)
            {
                depDeps = depParam.GetDependentParameters(newDepValue.ValueGroup.BaseValueDep);
            }
            foreach (DependentTextualParameter dep in depDeps)
            {
                AddDependentParameterSelector(baseParamVal, newDepValue, dep, null);
            }
        }

        private void RemoveDependentParameterForOldValue(DependentTextualParameter depParam, DependentParamTextValue oldValue)
        {
            // Every row whose key starts with the parent's UniqueId and a dot is removed, which
            // covers nested rows at all depths.
            string id = depParam.UniqueId + ".";
            var depsToBeRemoved = _dependentParameterCache.Keys.Where(key => key.StartsWith(id)).ToList<string>();

            foreach (string item in depsToBeRemoved)
            {
                int rowIndx = Grid.GetRow(_dependentParameterCache[item]);
                // Row r's pair sits at children 2r and 2r+1. After removing it the remaining pairs
                // are renumbered, e.g. removing row 1 of 4 moves the pair at children 4 and 5 to 2
                // and 3 with row 1; renumbering inside the loop keeps Grid.GetRow right for the
                // next key.
                dependentParamContainer.RowDefinitions.RemoveAt(rowIndx);
                _dependentParameterCache.Remove(item);
                dependentParamContainer.Children.RemoveRange(2 * rowIndx, 2);
                for (int i = 0; i < dependentParamContainer.Children.Count - 1; i += 2)
                {
                    Grid.SetRow(dependentParamContainer.Children[i], i / 2);
                    Grid.SetColumn(dependentParamContainer.Children[i + 1], 0);
                    Grid.SetRow(dependentParamContainer.Children[i + 1], i / 2);
                    Grid.SetColumn(dependentParamContainer.Children[i + 1], 1);
                }
            }
        }

        /// <summary>
        /// Adds the current main selection to the arguments; without subscribers nothing happens.
        /// </summary>
        protected void OnDependentValueChanged(object sender, DependentTextualParameter depParam, string newDepValue, string defaultDepValue)
        {
            if (this.DependentValueChanged != null)
            {
                this.DependentValueChanged(sender, depParam, cbParameters.SelectedItem as ParamTextValue, newDepValue, defaultDepValue);
            }
        }

        private void cbParameters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Equal added and removed counts mean one value replaced another; a first selection or
            // a clearing is not reported.
            if (ValueChanged != null && e.AddedItems.Count == e.RemovedItems.Count && NotifyParamValueChanged)
            {
                ValueChanged(this, cbParameters.SelectedItem as ParamTextValue, _defaultValue);
            }
            // check for HiddenFromUser dependency parameter
            if (cbParameters.SelectedItem != null)
            {
				// An extra warning for one parameter value is shown only when a translation for it
				// exists.
				if ("ImplantType".Equals(_param.ShortName)) {
					ParamTextValue selectedValue = cbParameters.SelectedItem as ParamTextValue;
					if ("WithoutAbutment".Equals(selectedValue.ShortName))
					{
						string message = "Not for all materials available.";
						if (ConfigBase.Translation.TryTranslate("WithoutAbutment.MaterialWarning", ref message))
						{
							SolverenMessageBox.Show(message);
						}
					}
				}

                // Rebuilding clears every dependent row, including disabled rows made for
                // defaults; an empty selection leaves rows untouched.
                UpdateDependentParameters();
            }
        }

        /// <summary>
        /// A value is hidden only when it has a material restriction whose list lacks the work
        /// definition's material short name; no restriction or a null list keeps it visible.
        /// </summary>
        private bool FilterCallback(object item)
        {
            ParamTextValue restrictedValue = item as ParamTextValue;
            if (item == null)
                return true;
            if (restrictedValue.MaterialRestriction != null)
            {
                if (restrictedValue.MaterialRestriction.MaterialList == null)
                    return true;
                else
                    return restrictedValue.MaterialRestriction.MaterialList.Contains(_workDefinition.Material.ShortName);
            }
            return true;
        }
    }

    /// <summary>
    /// Remembers, per dependent parameter and main value, the short name of the dependent value
    /// that was preselected.
    /// </summary>
    internal class DependentDefaultValuesCache
    {
        Dictionary<string, string> _defValuesCache = new Dictionary<string, string>();

        public void SetDefault(DependentTextualParameter depParam, ParamTextValue baseValue, DependentParamTextValue defValue)
        {
            string id = GetId(depParam, baseValue);
            // Overwrites any earlier entry, so the latest row built for the pair wins.
            _defValuesCache[id] = defValue.ShortName;
        }

        public string GetDefault(DependentTextualParameter depParam, ParamTextValue baseValue)
        {
            string id = GetId(depParam, baseValue);
            if (_defValuesCache.ContainsKey(id))
            {
                return _defValuesCache[id];
            }
            // Null when no row was built for this pair.
            return null;
        }

        /// <summary>
        /// Forgets default value e.g. cached state
        /// </summary>
        public void ClearDefaultValue()
        {
            _defValuesCache.Clear();
        }

        /// <summary>
        /// Joins the two short names with $$, e.g. A and B give A$$B; parameters are identified by
        /// ShortName, not UniqueId, so two that share a ShortName share an entry under the same
        /// main value.
        /// </summary>
        private string GetId(DependentTextualParameter depParam, ParamTextValue baseValue)
        {
            return depParam.ShortName + "$$" + baseValue.ShortName;
        }
    }
}
