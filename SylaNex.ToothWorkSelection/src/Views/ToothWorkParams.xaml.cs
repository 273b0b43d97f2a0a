/*
 * A WPF control that lets the user choose a work type and a material for one tooth or multi-die
 * pit, then edit that combination's parameters and save it through the controller. The constructor
 * loads work types and materials. Window_Loaded sets up sorting, grouping, the frequently-used
 * filter and the material filters, then preselects from the existing tooth work or from the stored
 * production type. Choosing a work type refills the material list; choosing a material builds the
 * property editor view model. Parameter callbacks and saving report to the controller, and Close
 * reports the last action. Material filter indices are positions in the filter definition's list,
 * which also feeds the filter combo.
 */
using static DentalConfig.ConfigBase;

namespace SylaNex.ToothWorkSelection.Views
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using DataAccess.Model.Treatment;
    using DentalConfig;
    using SylaNex.DentalObjects;
    using SylaNex.DentalObjects.Comparer;
    using SylaNex.DentalObjects.Converters;
    using SylaNex.DentalObjects.Model.Treatment.Parameters;
    using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
    using SylaNex.DentalObjects.UI.PropertyEditor;
    using SylaNex.DentalObjects.Utils;
    using SylaNex.DentalObjects.Utils.Comparer;
    using SylaNex.Base.WorkParameters.DAO;
    using SylaNex.Base.WorkParameters.Model;
    using SylaNex.Base.WorkParameters.Model.Materials;
    using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
    using static SylaNex.Config;
    using DentalConfig.Utils;
    using SylaNex.DentalObjects;
    using SylaNex.DentalObjects.UI;
    using SylaNex.DentalObjects.Utils;
    using SylaNex.ToothWorkSelection.Controllers;
    using SylaNex.ToothWorkSelection.ViewModels;
    using DentalGUIHelper;
    using log4net;
    using GalaSoft.MvvmLight.Command;
    using DataAccess.Model;
    using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
    using SylaNex.DataAccess.Model.Treatment.Parameters;
    using SylaNex.DentalObjects.Behavior;
    using Helpers;
    using Model = Base.WorkParameters.Model;

    public partial class ToothWorkParams : UserControl, INotifyPropertyChanged, MaterialFilterMatcher,
        IDentalToolWindowConfirmOrRequestClosing, IParamValueListener, ICloseCurrentViewOrApplication
    {
        /// <summary>
        /// Built anew on every read: starts from pink, and ColorParams may replace it when the key
        /// resolves from XAML resources or config; the ref argument carries the fallback in and any
        /// override out.
        /// </summary>
        public static Color CLIENT_NEW_DEFAULT_COLOR
        {
            get
            {
                Color color = System.Windows.Media.Colors.Pink;
                ColorParams.TryGetColorFromXamlOrConfig("ToothWorkParams.ClientNewDefaultColor", ref color);
                return color;
            }
        }

        /// <summary>
        /// Same pattern as above, with yellow as the fallback for its own key.
        /// </summary>
        public static Color CLIENT_DEFAULT_COLOR
        {
            get
            {
                Color color = System.Windows.Media.Colors.Yellow;
                ColorParams.TryGetColorFromXamlOrConfig("ToothWorkParams.ClientDefaultColor", ref color);
                return color;
            }
        }

        /// <summary>
        /// Same pattern, with a light blue built from RGB components as the fallback.
        /// </summary>
        public static Color CLIENT_TEXT_TEMP_COLOR
        {
            get
            {
                Color color = Color.FromRgb(0xcf, 0xe5, 0xfd);
                ColorParams.TryGetColorFromXamlOrConfig("ToothWorkParams.ClientTextTempColor", ref color);
                return color;
            }
        }

        /// <summary>
        /// Same pattern, with red as the fallback.
        /// </summary>
        public static Color CLIENT_NEW_DEPENDENT_DEFAULT_COLOR
        {
            get
            {
                Color color = System.Windows.Media.Colors.Red;
                ColorParams.TryGetColorFromXamlOrConfig("ToothWorkParams.ClientNewDependentDefaultColor", ref color);
                return color;
            }
        }

        private static readonly ILog _logger = LogManager.GetLogger(typeof(ToothWorkParams));

        /// <summary>
        /// Static, so every instance shares it. When non-null, bSave_Click refuses to save while
        /// any material parameter still holds this value. Materials whose short name ends with an
        /// entry of the list below are exempt; that suffix match ignores case.
        /// </summary>
        public static string TreatMaterialPropertyValueAsNoSelection { get; set; }
        public static List<string> MaterialPostfixIgnoreCheckUnsetPropertyValueFor { get; set; }


        /// <summary>
        /// Set on save when the treatment already holds work for this tooth, or by Clear. It
        /// decides whether saving with nothing selected clears the tooth, and whether textual
        /// material parameters are copied into new objects on save.
        /// </summary>
        private bool NeeedRemoveToothWork;
        /// <summary>
        /// Filter definition read in Window_Loaded. While null, GetAvailMaterialFilters returns an
        /// empty list, so every match lookup returns -1.
        /// </summary>
        private MaterialFilterDefinition _mfd;

        /// <summary>
        /// The setter refills the one collection instance instead of swapping it, so anything bound
        /// to it keeps the same object; no change notification is raised, and the value must not be
        /// null.
        /// </summary>
        public ObservableCollection<Model.WorkType> WorkTypeList
        {
            get { return _workTypes; }
            set
            {
                _workTypes.Clear();
                foreach (Model.WorkType type in value)
                {
                    _workTypes.Add(type);
                }
            }
        }

        /// <summary>
        /// Loaded once in the constructor and used to build the parameter value category provider
        /// when a material is chosen.
        /// </summary>
        public IList<Model.Materials.Material> MaterialList { get; private set; }

 

        private ToothWorkPropertyEditorViewModel _toothWorkPropertyEditorViewModel;
        /// <summary>
        /// Gets or sets the model for a property editor of chosen work type combination.
        /// </summary>
        /// <value>The current tooth work property selection model.</value>
        public ToothWorkPropertyEditorViewModel ToothWorkPropertyEditorViewModel
        {
            get { return this._toothWorkPropertyEditorViewModel; }
            // The outgoing view model is cleaned up before replacement, so assigning null is how
            // callers release the current one.
            set
            {
                if (this._toothWorkPropertyEditorViewModel != null)
                {
                    this._toothWorkPropertyEditorViewModel.Cleanup();
                }

                this._toothWorkPropertyEditorViewModel = value;

                this.OnPropertyChanged("ToothWorkPropertyEditorViewModel");
            }
        }

        public Boolean AllowEditingWhenReadOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether multi die mode is set.
        /// </summary>
        /// <value>A value indicating whether multi die mode is set.</value>
        public Boolean IsMultidieMode { get; set; }

        private ObservableCollection<Model.WorkType> _workTypes = new ObservableCollection<Model.WorkType>();

        /// <summary>
        /// Gets or sets the WorkMaterialList.
        /// </summary>
        public ObservableCollection<WorkDefinition> WorkMaterialList
        {
            // Clearing and refilling the same instance keeps any filter set on its default
            // collection view; a null value simply leaves the list empty.
            get { return _workMaterials; }
            set
            {
                _workMaterials.Clear();
                if (value != null)
                {
                    foreach (WorkDefinition material in value)
                    {
                        _workMaterials.Add(material);
                    }
                }

                this.OnPropertyChanged("WorkMaterialList");
            }
        }

        private ObservableCollection<WorkDefinition> _workMaterials = new ObservableCollection<WorkDefinition>();

        private IToothWorkSelectionController _controller;

        /// <summary>
        /// Gets or sets the Controller.
        /// </summary>
        public IToothWorkSelectionController Controller
        {
            get { return _controller; }
            // The material parameter view receives the same controller, so both report to one
            // place. Window_Loaded reads CurrentWorkParamsInfo from it, so it has to be set before
            // the control loads.
            set
            {
                this._controller = value;
                viewMaterialParams.Controller = value;
            }
        }

        DataAccess.Model.Practice _practice;

        private String _toothId;
        private String _displayString;
        /// <summary>
        /// Only the five-argument constructor sets this, and it does so after the chained
        /// constructor has run; during loading in the base constructor it is still false.
        /// </summary>
        private Boolean ReadOnly { get; set; }
        private Boolean _newToothWork;
        private ToothWork _toothWork;

        private bool _isShowMoreEnabled;

        public bool IsShowMoreEnabled
        {
            get { return _isShowMoreEnabled; }
            set
            {
                _isShowMoreEnabled = value;
                this.OnPropertyChanged("IsShowMoreEnabled");
            }
        }

        private bool _isResetValuesToMaterialDefaultEnabled;
        public bool IsResetValuesToMaterialDefaultEnabled
        {
            get { return _isResetValuesToMaterialDefaultEnabled; }
            set
            {
                _isResetValuesToMaterialDefaultEnabled = value;
                this.OnPropertyChanged("IsResetValuesToMaterialDefaultEnabled");
            }
        }

        private const String ProductionTypeString = "ProductionType";

        private List<String> _frequentlyUsedWorkTypeList;
        /// <summary>
        /// Matches two digits, the first 1 to 4 and the second 1 to 8, so "11" to "48" count as
        /// teeth; "49" or any longer id is shown with the multi-die pit label.
        /// </summary>
        private static readonly Regex _toothNumberRegex = new Regex("^[1-4][1-8]$");
        /// <summary>
        /// Static: the show-frequent-only choice is shared by all instances and carries over to the
        /// next time the form opens.
        /// </summary>
        private static Boolean _showFrequentOnly = true;
        private static readonly Regex _webProtocolRegex = new Regex("^https?:\\/\\/", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private DataAccess.Model.WorkParamsInfo _wpInfo;
        private IMaterialConfigurationHelper _materialConfigurationHelper;
        private SylaNex.DentalObjects.WorkParamsMachinePreferenceList _userMachinePreferences;
        private MaterialFilter _userSelectedFilter;

        /// <summary>
        /// Never more columns than items: with 4 configured columns and 2 materials this gives 2,
        /// and with an empty list it gives 0.
        /// </summary>
        public uint ListBoxNumColumns => Math.Min(_mlHelper.GetColumns(false), (uint)lbWorkMaterial.Items.Count);

        public uint MaterialLayoutColumnCount => this._mlHelper.GetColumns(false);
        public uint ListBoxRowHeight => this._mlHelper.GetRowHeight(false);

        /// <summary>
        /// Derived from row height and truncated: a row height of 91 gives 91 / 3.64 = 25.
        /// </summary>
        public int ListBoxLabelHeight => (int)(ListBoxRowHeight / 3.64);

        /// <summary>
        /// A row height of 91 gives 91 / 8 = 11.375, truncated to 11.
        /// </summary>
        public int ListBoxFontSize => (int)(this.ListBoxRowHeight / 8d);

        /// <summary>
        /// Gets a value indicating whether Material Name should be shown inside the ListBox.
        /// </summary>
        public bool ListBoxShowMaterialName => this._mlHelper.GetShowMaterialName(false);

        public bool ListBoxShowShadow => this._mlHelper.GetShowShadow(false);

        /// <summary>
        /// Gets a value indicating whether multiple columns shall be used if Show Material Name is enabled and
        /// the inner width of the ListBox is smaller than inside a Material Item.
        /// </summary>
        public bool EnforceShowMaterialNameFlagUsage => this._mlHelper.EnforceShowMaterialNameFlagUsage;


        public ICommand ShowMaterialInfoPageCommand { get; private set; }

        private DAOFactory _daoFactory;

        private MaterialLayoutHelper _mlHelper;

        // The imported DentalConfig namespace holds a class of this name; this points the form at the texts.
        private static I18nProvider Translation => ConfigBase.Translation;
        #region Construction

    /// <summary>
    /// Erstellt eine neue Instanz einer ToothWorkParams-Klasse.
    /// </summary>
    public ToothWorkParams(DataAccess.Model.WorkParamsInfo wpInfo, DataAccess.Model.Practice practice, string toothId, string displayText)
    {
      // Each constructor path starts here, marking the work as new; the ToothWork overloads change
      // that afterwards.
      ReadOnly = false;
      this._toothId = toothId;
      this._displayString = displayText;
      this._wpInfo = wpInfo;
      if (wpInfo != null)
      {
        // Without work params no DAO factory exists, so the load below is skipped and the work
        // type list stays empty.
        _daoFactory = DAOFactory.CreateFromWorkParams(wpInfo);
      }

      // Layout and material configuration helpers are built even when wpInfo is null; the layout
      // helper backs all ListBox sizing properties.
      _mlHelper = new MaterialLayoutHelper(wpInfo);

      _materialConfigurationHelper = MaterialConfigurationHelper.Create(wpInfo);

          this._practice = practice;
      this._newToothWork = true;
      this.NeeedRemoveToothWork = false;

      // Set before InitializeComponent so the XAML bindings resolve against this control from the
      // start.
      DataContext = this;

      InitializeComponent();

      // One work type short name per line, trimmed and later compared without regard to case. When
      // the file is absent or the full list is forced, the list stays null and no frequency
      // filtering happens.
      String frequentWortTypeFilePath = Path.Combine(Config.ApplicationSettings.ConfigDir, "worktype-frequentlyused.cfg");
      if (!Config.ApplicationSettings.ForceShowFullIndicationList && File.Exists(frequentWortTypeFilePath))
      {
        try
        {
          this._frequentlyUsedWorkTypeList = new List<string>(File.ReadAllLines(frequentWortTypeFilePath));
        }
        catch
        {
          // An unreadable file is treated like a missing one.
          this._frequentlyUsedWorkTypeList = null;
        }

        if (this._frequentlyUsedWorkTypeList != null)
        {
          this.IsShowMoreEnabled = true;

          this._frequentlyUsedWorkTypeList = this._frequentlyUsedWorkTypeList.ConvertAll(c => c.Trim());
        }
        else
        {
          this.IsShowMoreEnabled = false;
        }
      }

      // The middle and right columns stay hidden until a work type is chosen and ExpandWindow
      // shows them.
      this.middleColumn.Visibility = Visibility.Collapsed;
      this.rightColumn.Visibility = Visibility.Collapsed;

      try
      {
          // ReadOnly is still false at this point, so in effect only the presence of a DAO factory
          // decides whether the lists are loaded.
          if (this.ReadOnly == false && _daoFactory != null)
          {
              WorkTypeList = new ObservableCollection<Model.WorkType>(this._daoFactory.WorkTypeDAO.GetItems());
              MaterialList = this._daoFactory.MaterialDAO.GetItems();
          }
      }
      catch (Exception ex)
      {
        // On failure the work type list is reset to empty and the expanded exception text goes
        // into the translated message; MaterialList may stay unset in that case.
        this.WorkTypeList = new ObservableCollection<Model.WorkType>();
        string msg = "Critical Error occurred.\nError details:\n{0}";
        DentalConfig.ConfigBase.Translation.TryTranslate("CriticalError", ref msg);
        string exMessage = Utils.ExpandExceptionMessage(ex);
        SolverenMessageBox.Show(string.Format(msg,exMessage), "", MessageBoxButton.OK, MessageBoxImage.Error);
      }

      // The command parameter's string form is passed on as the address to open.
      ShowMaterialInfoPageCommand = new RelayCommand<object>(x => WebBrowserHelper.OpenURL(x.ToString()));
    }

    #region IncludeLargeWorkMaterial Window

    /// <summary>
    /// Has the shape of an HwndSource hook: only the min/max info message is handled and marked
    /// handled, and zero is returned for every message.
    /// </summary>
    private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      if (msg == 0x0024) /* WM_GETMINMAXINFO */
      {
        WmGetMinMaxInfo(hwnd, lParam);
        handled = true;
      }

      return (IntPtr)0;
    }

    /// <summary>
    /// Reads the structure at lParam, moves the maximized position to the work area's offset within
    /// its monitor and sets the maximized size to the work area. Example: monitor 0,0–1920,1080
    /// with work area 0,0–1920,1040 gives position 0,0 and size 1920×1040. The structure is then
    /// written back to lParam.
    /// </summary>
    private static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
    {
      MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));
      int MONITOR_DEFAULTTONEAREST = 0x00000002;
      IntPtr monitor = MonitorInteropHelper.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

      if (monitor != IntPtr.Zero)
      {
        MONITORINFO monitorInfo = new MONITORINFO();
        MonitorInteropHelper.GetMonitorInfo(monitor, monitorInfo);
        RECT rcWorkArea = monitorInfo.rcWork;
        RECT rcMonitorArea = monitorInfo.rcMonitor;
        mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
        mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
        mmi.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
        mmi.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);
      }

      Marshal.StructureToPtr(mmi, lParam, true);
    }

    /// <summary>
    /// Inverse of the frequency check in WorkTypeFilter: work types on the frequent list are
    /// rejected and everything else passes, including items that are not work types. It reads the
    /// frequent list without a null check.
    /// </summary>
    private bool WorkTypeFilterCallback(object item)
    {
      var wt = item as Model.WorkType;
      if (wt == null)
      {
        return true;
      }

      if (this._frequentlyUsedWorkTypeList.Contains(wt.ShortName, StringComparer.InvariantCultureIgnoreCase))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Opens an existing tooth work for editing; the read-only flag defaults to false.
    /// </summary>
    public ToothWorkParams(DataAccess.Model.WorkParamsInfo wpInfo, DataAccess.Model.Practice practice, ToothWork tw, string displayString)
      : this(wpInfo, practice, tw, displayString, false)
    {
    }

    /// <summary>
    /// Reuses the base constructor with the tooth work's id, then marks the form as editing
    /// existing work; tw must not be null.
    /// </summary>
    public ToothWorkParams(DataAccess.Model.WorkParamsInfo wpInfo, DataAccess.Model.Practice practice, ToothWork tw, string displayString, Boolean readOnly)
      : this(wpInfo, practice, tw.ToothId, displayString)
    {
      _newToothWork = false;
      this._toothWork = tw;
      ReadOnly = readOnly;
    }
    #endregion
    #region MaterialFilter

    /// <summary>
    /// Ermittelt, ob das gegebene Argument die erste Treffenmöglichkeit für den reggulären Ausdruck aus dem Propert
    /// MaterialFilterRegexp sein kann.
    /// 
    /// </summary>
    /// <param name="mf">Das zu prüfende Material</param>
    /// <param name="search">Der Match</param>
    /// <returns></returns>
    public bool IsFirstMatch(MaterialFilter mf, string search)
    {
      // Compares the index of the first filter whose pattern matches with the index of mf in the
      // filter list. When no filter matches and mf is not in the list, both sides are -1 and the
      // result is true.
      int i = GetMatchNumber(search);
      int matchID = GetAvailMaterialFilters().IndexOf(mf);
      return i == matchID;
    }

    /// <summary>
    /// Method OnValueChanged 
    /// </summary>
    /// <param name="textParam">Treatment param, the new value origins from</param>
    /// <param name="newValue">new value</param>
    public void OnTextualValueChanged(TextualParameter textParam, ParamTextValue newValue)
    {
      // Every parameter listener below does nothing while no material entry is selected.
      var activeWD = this.lbWorkMaterial.SelectedItem as WorkDefinition;

      if (activeWD == null)
      {
        return;
      }

      this.Controller.NotifyTextualParameterValueChanged(this._practice, activeWD.WorkType, activeWD.Material, textParam, newValue);

      this.OnPropertyChanged("IsOKButtonEnabled");
    }

    /// <summary>
    /// Enumerated numeric changes are not sent to the controller; only the OK button state is
    /// re-evaluated.
    /// </summary>
    public void OnNumericEnumValueChanged(NumericParameterEnumerative param, ParameterValueOption<double> newValue)
    {
      var activeWD = this.lbWorkMaterial.SelectedItem as WorkDefinition;

      if (activeWD == null)
      {
        return;
      }

      this.OnPropertyChanged("IsOKButtonEnabled");
    }

    /// <summary>
    /// The dependent parameter is forwarded by its unique id with the raw string value, along with
    /// the selected work type and material.
    /// </summary>
    public void OnDependentValueChanged(string depParamUniqueId, string newValueString)
    {
      var activeWD = this.lbWorkMaterial.SelectedItem as WorkDefinition;

      if (activeWD == null)
      {
        return;
      }

      this.Controller.NotifyDependentTextualParameterValueChanged(this._practice, activeWD.WorkType, activeWD.Material, depParamUniqueId, newValueString);

      this.OnPropertyChanged("IsOKButtonEnabled");
    }

    public void OnNumericValueChanged(string numParamShortName, double newValue)
    {
      var activeWD = this.lbWorkMaterial.SelectedItem as WorkDefinition;

      if (activeWD == null)
      {
        return;
      }

      this.Controller.NotifyNumericParameterValueChanged(this._practice, activeWD.WorkType, activeWD.Material, numParamShortName, newValue);
      
      // A numeric change can move a value away from or back to its material default, so the reset
      // button state is recomputed before the OK state.
      UpdateResetValuesButtonState();
      this.OnPropertyChanged("IsOKButtonEnabled");
    }

    private void UpdateResetValuesButtonState()
    {
      // Needs a current view model; the numeric callback only arrives after selecting a material
      // has built one.
      IsResetValuesToMaterialDefaultEnabled = ToothWorkPropertyEditorViewModel.AnyNumericValueDiffersFromDefault();
    }

    private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
      Window parentWindow = Window.GetWindow(this);
      // The type check looks for an interface named ITreatmentView, ignoring case. For such
      // windows the margin handler is hooked and called once straight away so the initial state is
      // applied.
      if (parentWindow != null && parentWindow.GetType().GetInterface("ITreatmentView", true) != null)
      {
        parentWindow.StateChanged += w_StateChanged;
        w_StateChanged(parentWindow, null);
      }
      if (parentWindow != null)
      {
        // Any parent window is hooked for Closing; Close unhooks it before reporting the close
        // itself.
        parentWindow.Closing += Window_Closing;
      }

      // Sorting, grouping and the work type filter are set up before any selection, so the lists
      // are already in final shape when items are preselected.
      this.SortMaterialView();
      this.SortWorkTypeView();
      this.GroupWorkTypeView();

      this.UpdateFrequentlyUsedSetting();
      this.UpdateWorkTypeFilter();

      DataAccess.Model.WorkParamsInfo wp = null;
      tbMaterialConfigurationName.Text = null;
      tbMaterialConfigurationType.Text = null;
      tbMaterialConfigurationType.ToolTip = null;

      if (_controller != null)
      {
        wp = _controller.CurrentWorkParamsInfo;

        if (wp != null)
        {
            // An empty description falls back to the "Default" key before translation.
            var configurationLabel = string.IsNullOrEmpty(wp.Description) ? "Default" : wp.Description;
            
            tbMaterialConfigurationName.Text = Translation[configurationLabel];

            string configurationTypeText = null;
            if (wp is WorkParamsInfoDentalShare)
            {
              configurationTypeText = Translation["WorkParamsSelection.DentalShare"];
            }
            else
            {
              configurationTypeText = Translation["WorkParamsSelection.Local"];
            }

            // The type label reads DentalShare for shared work params and Local for all other
            // kinds.
            tbMaterialConfigurationType.Text = configurationTypeText;


            // Set Tooltip
            DataAccess.Model.WorkParamsDescription wpDescription = null;
            if ((wpDescription = wp.WorkParamsDescription) != null)
            {
                var infoView = new SylaNex.DentalObjects.UI.WorkParamsDBInfoView();
                infoView.DataContext = wpDescription;
                tbMaterialConfigurationName.ToolTip = infoView;  
            }
        }
      }

      // Work params may still be null here. On failure the error is shown and _mfd keeps its
      // previous value.
      var matFilterResult = SylaNex.DentalObjects.Utils.Utils.GetMaterialFilter(wp);

      if (!matFilterResult.Success)
      {
        SolverenNotification.Show(matFilterResult.GetErrorMessage(), true);
      }
      else
      {
        this._mfd = matFilterResult.Result;
      }

      if (this._mfd != null)
      {
        List<MaterialFilter> list = this._mfd.MaterialFilterList;
        this.materialFilterBox.ItemsSource = list;

        // Machine preferences are read only for embedded filters. If loading fails they stay null,
        // and optional filters then cannot be preselected.
        if (wp.IsMaterialFilterEmbedded)
        {
          OpResult<WorkParamsMachinePreferenceList> opResult = WorkParamsMachinePreferenceList.Load(WorkParamsMachinePreferenceList.FileLocation);

          if (opResult.Success)
          {
              _userMachinePreferences = opResult.Result;
          }
          else
          {
              SolverenNotification.Show("SylaNex.MachineUserPreferencesFileCorruptOrInaccessible", "Warning",
                  MessageBoxImage.Warning, true);
          }
        }
      }

      // The converter used by the XAML needs the tooth work, the preferences, the current work
      // params and this matcher. It reads the controller without a null check.
      var converter = this.FindResource("MaterialFilterToBooleanConverter") as MaterialFilterToBooleanConverter;
      converter.ToothWork = this._toothWork;
        converter.WorkParamsMachinePreferenceList = this._userMachinePreferences;

        converter.WorkParamsUsed = this._controller.CurrentWorkParamsInfo;
        converter.MaterialFilterMatcher = this;

      VisualTreeConfigurator.Walk(this);

      // A tooth id outside 11–48 is labelled as a multi-die pit.
      var multiDieTooth = !_toothNumberRegex.IsMatch(this._toothId);
      this.lToothWorkId.Content = ((multiDieTooth ? Translation["MultidiePit"] : Translation["Tooth"]) + " " + this._displayString);

      // New work only disables Clear. Existing work splits three ways: no work type, no material,
      // or a material that is not among the work type's materials. Each of those shows the stored
      // data read-only and returns early.
      if (this._newToothWork)
      {
        // new toothwork
        this.bClear.IsEnabled = false;
      }
      else
      {
        // existing toothwork
        if (this._toothWork.WorkType == null)
        {
          // No worktype -> disable comboboxes
          this.lbWorkType.IsEnabled = false;
          this.lbWorkType.Visibility = Visibility.Collapsed;
          this.lbWorkMaterial.IsEnabled = false;
          this.lbWorkMaterial.Visibility = Visibility.Collapsed;
          this.materialFilterBox.Visibility = Visibility.Collapsed;

          this.tbWorkType.Visibility = Visibility.Visible;
          this.tbWorkType.Content = Model.WorkType.Translate(this._toothWork.WorkTypeString);
          this.lMaterialName.Visibility = Visibility.Visible;
          this.bClear.IsEnabled = false;
          this.lMaterialName.Content = String.Format("{0} ({1})", Material.Translate(this._toothWork.MaterialString), this._toothWork.MaterialString);

          this.workTypeSelector.Visibility = Visibility.Collapsed;

            // The editor and the material parameter view are built straight from the stored tooth
            // work in read-only mode. The lists stay hidden, and the method returns before any
            // filter preselection.
            ToothWorkPropertyEditorViewModel = ToothWorkPropertyEditorViewModel.CreateFromToothWorkWithMissingMaterialOrWorkType(this._toothWork, _materialConfigurationHelper);

            this.viewMaterialParams.SetToothWork(this._toothWork, true, _wpInfo);

          this.lbOptions.Visibility = Visibility.Visible;

          this.ExpandWindow();
          return;
        }
        else
        {
          // Same read-only display as above for work without a material, except the window is not
          // expanded and the options panel is left as it is.
          if (this._toothWork.Material == null)
          {
            // No Material -> disable comboboxes 
            this.lbWorkType.IsEnabled = false;
            this.lbWorkType.Visibility = Visibility.Collapsed;
            this.lbWorkMaterial.IsEnabled = false;
            this.lbWorkMaterial.Visibility = Visibility.Collapsed;
            this.materialFilterBox.Visibility = Visibility.Collapsed;

              ToothWorkPropertyEditorViewModel = ToothWorkPropertyEditorViewModel.CreateFromToothWorkWithMissingMaterialOrWorkType(this._toothWork, _materialConfigurationHelper);
              this.viewMaterialParams.SetToothWork(this._toothWork, true, _wpInfo);
            return;
          }

          // Only when the stored material's short name is still among the work type's materials
          // can the stored combination be selected in the lists.
          if (this._toothWork.WorkType.UsedMaterials.FirstOrDefault(currWd => currWd.Material.ShortName == this._toothWork.MaterialString) != null)
          {
            if (this._frequentlyUsedWorkTypeList != null)
            {
              // If the work type is filtered out by the frequent-only list, the full list is
              // switched on first, so that the work type can be selected.
              if (!this._frequentlyUsedWorkTypeList.Contains(this._toothWork.WorkType.ShortName) && _showFrequentOnly == true)
              {
                // Worktype currently not visible
                _showFrequentOnly = false;
                // The frequent-only flag is turned off first so the work type passes the filter
                // and can be selected; the button text and filter are then refreshed.
                this.UpdateFrequentlyUsedSetting();
                this.UpdateWorkTypeFilter();
              }
            }

            // Setting the work type fires lbWorkType_SelectionChanged, which refills the material
            // list and selects the matching entry.
            this.lbWorkType.SelectedItem = this._toothWork.WorkType;

            this.lbWorkMaterial.SelectedItem = this._toothWork.Material;
          }
          else
          {
            this.lbWorkType.IsEnabled = false;
            this.lbWorkType.Visibility = Visibility.Collapsed;
            this.lbWorkMaterial.IsEnabled = false;
            this.lbWorkMaterial.Visibility = Visibility.Collapsed;
            this.materialFilterBox.Visibility = Visibility.Collapsed;

              ToothWorkPropertyEditorViewModel = ToothWorkPropertyEditorViewModel.CreateFromToothWorkWithMissingMaterialOrWorkType(this._toothWork, _materialConfigurationHelper);

              this.viewMaterialParams.SetToothWork(this._toothWork, true, _wpInfo);
            return;
          }
        }
      }

      if (this._mfd != null)
      {
        if (this._newToothWork)
        {
          // is new toothwork, select material type persisted based on last usage
          string keyword = GetPersistedProductionType();

          // A stored keyword wins only if its filter can be chosen by the user and, when it is
          // optional, the machine preferences enable it for the local work params' name. Otherwise
          // the first filter flagged IsDefault is selected; if there is none, nothing is.
          var mfList = this._mfd.MaterialFilterList;
          var wpLocal = _controller.CurrentWorkParamsInfo as WorkParamsInfoLocal;
          var desiredMaterialFilter = mfList.FirstOrDefault(item => string.Equals(item.Keyword, keyword) // is matching filter
                                                                    && item.IsEnabledForUserSelection        // and supposed to be selectable by the User
                                                                    && (item.IsOptional == false || _userMachinePreferences != null // and if optional, are enabled in the Settings Dialog
                                                                                                  && wpLocal != null
                                                                                                  && _userMachinePreferences.GetValue(wpLocal.Name, item)
                                                                        )
          );

          
          if (desiredMaterialFilter != null)
          {
             this.materialFilterBox.SelectedItem = desiredMaterialFilter;
          }
          else
          {
              // not matching found, use predefined default value if available
              foreach (MaterialFilter mf in mfList)
              {
                  if (mf.IsDefault)
                  {
                      this.materialFilterBox.SelectedItem = mf;
                      break;
                  }
              }
          }
        }
        else
        {
          // is existing toothwork, select corresponding material type
          int filterId = this.GetMatchNumber(this._toothWork.Material.ShortName);
          // An existing material selects the first filter its short name matches; with no match
          // the combo keeps its selection.
          if (filterId >= 0)
          {
            this.materialFilterBox.SelectedIndex = filterId;
          }
        }
      }
      else
      {
        this.materialFilterBox.Visibility = Visibility.Collapsed;
      }

      // In scan-only mode the material parameter view is hidden, while selection still works.
      if (Config.ApplicationSettings.UseForScanningOnly == true)
      {
        // Property Editor is not required for Scan
        this.viewMaterialParams.Visibility = Visibility.Collapsed;
      }

      this.OnPropertyChanged("IsOKButtonEnabled");
    }

    private void w_StateChanged(object sender, EventArgs e)
    {
      Window parentWindow = sender as Window;
      if (parentWindow != null)
      {
        // The margin comes from a resource picked by window state; if the resource is missing or
        // not a Thickness, the margin is left unchanged.
        var thickness = TryFindResource(parentWindow.WindowState == WindowState.Maximized ? "MaximizedOnlineHelpButtonMargin" : "NormalOnlineHelpButtonMargin");
        if (thickness is Thickness)
        {
          this.onlineHelpButton.Margin = (Thickness)thickness;
        }
      }
    }

    private void SortMaterialView()
    {
      // Name order sorts on the material's full name. Custom order prefers a list from the work
      // params, then a material.sort file in the config directory; with neither, the view stays
      // unsorted. Each call adds another sort description, and the view is expected to be a
      // ListCollectionView.
      ListCollectionView lccv = (ListCollectionView)CollectionViewSource.GetDefaultView(this.lbWorkMaterial.ItemsSource);
        switch (Config.ApplicationSettings.MaterialSortOrder)
      {
        case MaterialSortOrder.Name:
        
          lccv.SortDescriptions.Add(new System.ComponentModel.SortDescription("Material.FullName", System.ComponentModel.ListSortDirection.Ascending));
          break;
        case MaterialSortOrder.Custom:

          IComparer customSortToUse = null;

          // Check if sort order is defined inside the WorkParamsInfo-entry...
          var customOrder = _controller.CurrentWorkParamsInfo.GetMaterialSortOrder();
          if (customOrder != null)
          {
            customSortToUse = MaterialCustomSort.FromList(customOrder);
          }
          else
          {
            // Fall back to the material.sort file if its exists
            if (File.Exists(Config.ApplicationSettings.ConfigDir + "\\material.sort"))
            {
              customSortToUse = MaterialCustomSort.FromFile(Config.ApplicationSettings.ConfigDir + "\\material.sort");
            }
          }

          if (customSortToUse != null)
          {
            lccv.CustomSort = customSortToUse;
          }
          break;
      }
    }

    private void SortWorkTypeView()
    {
      // Same scheme for work types: name order, or a worktype.sort file in the config directory
      // for custom order.
      ListCollectionView lccv = (ListCollectionView)CollectionViewSource.GetDefaultView(this.lbWorkType.ItemsSource);
        switch (Config.ApplicationSettings.WorkTypeSortOrder)
      {
        case WorkTypeSortOrder.Name:
          lccv.SortDescriptions.Add(new SortDescription("WorkName", ListSortDirection.Ascending));
          break;
        case WorkTypeSortOrder.Custom:
          if (File.Exists(Config.ApplicationSettings.ConfigDir + "\\worktype.sort"))
          {
            lccv.CustomSort = new WorkTypeCustomSort(Config.ApplicationSettings.ConfigDir + "\\worktype.sort");
          }
          break;
      }
    }

    /// <summary>
    /// Gets the grouping style based on the Resource. If the resource is not found the default WorkTypeGroupStyle will be used.
    /// </summary>
    public System.Windows.Controls.GroupStyle WorkTypeGroupStyle => TryFindResource("WorkTypeGroupStyle") as GroupStyle ?? GroupStyle.Default;

    /// <summary>
    /// Gets a value indicating whether use materialImage provided by IIconProvider as fallback when no materialImage database is loaded
    /// </summary>
    public Boolean UseMaterialImageFromIconProviderAsFallback { get { return Controller != null && Controller.AllowFallbackForMaterialImageToIconsFolder &&
                                                                                  ( _daoFactory == null || _daoFactory.MaterialImageDAO.GetItems().Count == 0); } }

    private void GroupWorkTypeView()
    {
      // Existing groups are cleared first so repeated calls don't stack. The group definition list
      // is used as the PropertyGroupDescription's converter, mapping each ShortName to its group;
      // with no file or an unreadable definition the list stays ungrouped.
      ListCollectionView lccv = (ListCollectionView)CollectionViewSource.GetDefaultView(this.lbWorkType.ItemsSource);

        lccv.GroupDescriptions.Clear();
        this.lbWorkType.GroupStyle.Clear();
      
        string filename = Config.ApplicationSettings.WorkTypeGroupDefFileFullName;
        if (System.IO.File.Exists(filename))
      {
        var groupDef = WorkTypeGroupDefinitionList.LoadFromFile(filename);
        if (groupDef != null)
        {
          var groupDescr = new PropertyGroupDescription("ShortName", groupDef);
          lccv.GroupDescriptions.Add(groupDescr);
          this.lbWorkType.GroupStyle.Add(WorkTypeGroupStyle);
        }
      }
    }

    public static void ResetFilter()
    {
    }

    /// <summary>
    /// Handles the SelectionChanged event of the lbWorkType control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
    private void lbWorkType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      // Changing the work type throws away the previous editor and parameter view before the
      // material list is rebuilt.
      OnPropertyChanged("IsOKButtonEnabled");

      this.ToothWorkPropertyEditorViewModel = null;

      this.viewMaterialParams.ClearView();
              
      // The combo is made visible again before UpdateMaterialFilter, which attaches the material
      // filter only to a visible combo.
      this.materialFilterBox.Visibility = Visibility.Visible;

      if (this.lbWorkType.SelectedItem != null)
      {
        this.UpdateMaterialFilter();

        // Update list of materials
        WorkMaterialList = new ObservableCollection<WorkDefinition>((this.lbWorkType.SelectedItem as WorkType).UsedMaterials);

        foreach (var wd in WorkMaterialList)
        {
          // Material images are rendered at the current row height before the list displays them.
          wd.Material.RenderBitmapImageInSize(null, ListBoxRowHeight);
        }
        
        // With a single material, the first user-selectable filter it matches is selected. If none
        // matches, the material is still auto-selected only when marked always-show; without
        // filters it is auto-selected. Example: one material matching user-selectable filter 2
        // gives combo index 2 and list index 0.
        var hasOnlyOneUsedMaterial = WorkMaterialList.Count == 1;
        bool workDefinitionSelected = false;

        if (hasOnlyOneUsedMaterial) // Activate filter if only one material exists
        {
          var MatFilterId = -1;
          string materialShortName = WorkMaterialList[0].Material.ShortName;
          if (this._mfd != null && this._mfd.MaterialFilterList != null && this._mfd.MaterialFilterList.Any())
          {
            // find underlying production typ & filter
            if ((MatFilterId = GetMatchNumberIfUserSelectable(materialShortName)) >= 0)
            {
              this.materialFilterBox.SelectedIndex = MatFilterId;
            }
            else
            {
              hasOnlyOneUsedMaterial = this._mfd.IsAlwaysShowMaterial(materialShortName);
            }
          }

          if (hasOnlyOneUsedMaterial)
          {
            this.lbWorkMaterial.SelectedIndex = 0;
            workDefinitionSelected = true;

            if (this._mfd != null && this._mfd.IsAlwaysShowMaterial(materialShortName))
            {
              // Hidden rather than Collapsed, so the combo keeps its place in the layout.
              this.materialFilterBox.Visibility = Visibility.Hidden;
            }
          }
        }

        if (this._newToothWork)
        {
          // is new toothwork...
          // ...suggest material
          if (!workDefinitionSelected)
          {
            // The controller's suggestion is used only when its material falls under a
            // user-selectable filter. That filter is selected and the matching entry picked;
            // SingleOrDefault expects at most one entry for the work type and material.
            Base.WorkParameters.Model.Materials.Material material = Controller.GetMaterialSuggestion((Model.WorkType)this.lbWorkType.SelectedItem, this._toothId.ToString());
            if (material != null)
            {
              int filterID = GetMatchNumberIfUserSelectable(material.ShortName);
              if (filterID >= 0)
              {
                // found suggested material --> intelligent selection
                this.materialFilterBox.SelectedIndex = filterID;
                WorkDefinition wd =
                  WorkMaterialList.SingleOrDefault(
                    item => item.WorkType.Equals((Model.WorkType)this.lbWorkType.SelectedItem) && item.Material.Equals(material));
                this.lbWorkMaterial.SelectedItem = wd;
              }
              else
              {
                // material suggestion not selectable by user
                material = null;

                ShowMaterialHelpLink();
              }
            }

            // With no usable suggestion, the user's preferred filter is applied and the help link
            // shown.
            if (material == null)
            {
              // ...suggest material type
              this.SelectUserPreferedFilter();
              ShowMaterialHelpLink();
            }
          }
        }
        else
        {
          // is existing toothwork...
          HideMaterialHelpLink();

          // ...select material (if existing)
          WorkDefinition wd = this.WorkMaterialList.SingleOrDefault(item => item.Material.Equals(this._toothWork.Material));
          // For existing work, the stored material is reselected together with its filter when the
          // new work type still offers it.
          if (wd != null)
          {
            this.lbWorkMaterial.SelectedItem = wd;

            int filterId = this.GetMatchNumber(this._toothWork.Material.ShortName);
            if (filterId >= 0)
            {
              this.materialFilterBox.SelectedIndex = filterId;
            }
          }

          // ...select nothing
          if (wd == null)
          {
            // Same work type without the stored material means a legacy material and only shows a
            // message. A different work type falls back to the preferred filter and shows help
            // while nothing is selected.
            if (this.lbWorkType.SelectedItem.Equals(this._toothWork.WorkType))
            {
              // same Wordtype was selected
              SolverenMessageBox.Show(Translation["LegacyMaterial"]);
            }
            else
            {
              // other Wordtype was selected
              this.SelectUserPreferedFilter();

              if (this.lbWorkMaterial.SelectedItem == null)
              {
                  ShowMaterialHelpLink();
              }
            }
          }
        }

        // The middle and right columns appear only once a work type is chosen.
        this.ExpandWindow();
      }
      else
      {
        this.WorkMaterialList = new ObservableCollection<WorkDefinition>();
      }
      // The column count depends on the item count, so bindings are told after every work type
      // change.
      OnPropertyChanged("ListBoxNumColumns");
    }

    private void ShowMaterialHelpLink()
    {
        // Shown only when the work params carry a help link, labelled with their extended name or
        // description.
        if (_wpInfo != null && !String.IsNullOrEmpty(_wpInfo.HelpLink))
        {
            lMaterilConfigurationId.Content = _wpInfo.NameExtendedOrDescription;
            materialHelpLinkContainer.Visibility = Visibility.Visible;
        }
    }

    private void HideMaterialHelpLink()
    {
        materialHelpLinkContainer.Visibility = Visibility.Collapsed;
    }


    private void SelectUserPreferedFilter()
    {
      // The keyword from this session or from storage gives a filter index; -1 keeps the current
      // combo index. If that filter has no materials in the current list, the first
      // user-selectable filter with materials is used, and with none the selection stays.
      var userSelectedFilter = this.GetPersistedProductionTypeUserSelectable();

      int userSelectedMaterialFilter = userSelectedFilter == -1 ? this.materialFilterBox.SelectedIndex : userSelectedFilter;

      this.materialFilterBox.SelectedIndex = userSelectedMaterialFilter;

      if (!GetMaterialsForFilter(userSelectedMaterialFilter).Any())
      {
        // in the given material filter which will be selected, we do not have any matching material --> switch to another material filter
        var fltId = FindFirstFilterUserselectable();
        if (fltId > -1)
        {
          this.materialFilterBox.SelectedIndex = fltId;
        }
      }
    }

    private void ExpandWindow()
    {
      this.middleColumn.Visibility = Visibility.Visible;
      this.rightColumn.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Handles the SelectionChanged event of the lbWorkMaterial control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
    private void lbWorkMaterial_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      // Any material change re-evaluates OK first; a busy cursor is shown until WPF accepts input
      // again whenever an entry gets selected.
      this.OnPropertyChanged("IsOKButtonEnabled");

      ListBox lbWorkMaterial = (ListBox)sender;

      if (lbWorkMaterial.SelectedItem != null)
      {
        HourGlassHolder.ShowUntilWPFIsReadyForInputAgain();
      }

      // If the selection was cleared while the previous entry is still in the list, that entry is
      // selected again and the handler returns; the reselection re-enters this handler with a
      // selected item. If the entry has gone, as after a refill, the panels are hidden below.
      if (lbWorkMaterial.SelectedItem == null)
      {
        if (e.RemovedItems.Count > 0)
        {
          var previouslySelected = e.RemovedItems[0];

          if (lbWorkMaterial.Items.Contains(previouslySelected))
          {
            lbWorkMaterial.SelectedItem = previouslySelected;

            return; // important! not to change the state
          }
        }
      }

      var firstParamSortOrder = Config.ApplicationSettings.TeethWorkParamsSortOrder;

      this.viewMaterialParams.SortOrderType = (MaterialParamSortOrder)Config.ApplicationSettings.MaterialParamsSortOrder;

      var activeWD = this.lbWorkMaterial.SelectedItem as WorkDefinition;
      if (activeWD == null)
      {
        this.lbOptions.Visibility = Visibility.Hidden;
        this.wdPropertiesContainer.Visibility = Visibility.Hidden;
        ShowMaterialHelpLink();
        return;
      }

      HideMaterialHelpLink();

      this.lbOptions.Visibility = Visibility.Visible;
      this.wdPropertiesContainer.Visibility = Visibility.Visible;

      if (activeWD.Material != null)
      {
        string warning = "";
        // A material can have a warning shown on selection by defining a translation under its
        // short name plus ".MaterialWarning".
        if (Translation.TryTranslate(activeWD.Material.ShortName + ".MaterialWarning", ref warning))
        {
          SolverenMessageBox.Show(warning);
        }
      }

      // Abhängig vom Material eine neue Liste der Parameter aus Treatment erzeugen
      // zunächst ohne Werte

      DelegatedFallbackParameterValueCategoryProvider categoryProvider = new DelegatedFallbackParameterValueCategoryProvider(
          new ParameterValueCategoryProvider(MaterialList),
          x => x.Category
      );

      // The previous editor is released before a new one is built for this selection.
      this.ToothWorkPropertyEditorViewModel = null;
      // bestehenden Zahn
      if (!_newToothWork && activeWD.Material.Equals(_toothWork.Material) && activeWD.WorkType.Equals(_toothWork.WorkType))
      {
          // The stored values are reused only when the selection equals the stored work type and
          // material; any other combination is built fresh from the work definition.
          IList<AToothWorkParameter> legacyParameters = _toothWork.GetLegacyToothWorkParameters();

        IList<NumericToothWorkParameter> numericItems = legacyParameters.OfType<NumericToothWorkParameter>().ToList();

        IList<TextualToothWorkParameter> textualItems = legacyParameters.OfType<TextualToothWorkParameter>().ToList();

        IList<IParameterPresenter> presenterItems = InputToViewModelTransformer.CreateParameterPresentersFromToothWork(this._toothWork, activeWD, categoryProvider, _materialConfigurationHelper, this.Controller, this._practice, this);

        // Example: not modifiable or opened read-only gives true, but AllowEditingWhenReadOnly
        // turns it back to false.
        bool readOnly = !_toothWork.IsModificable || this.ReadOnly;

        readOnly = readOnly && !AllowEditingWhenReadOnly;

        string msg = "";
        ToothWorkPropertyEditorViewModel = new ToothWorkPropertyEditorViewModel(presenterItems, textualItems, numericItems,
          activeWD, readOnly, firstParamSortOrder, _materialConfigurationHelper, out msg);

        this.viewMaterialParams.SetToothWork(this._toothWork, readOnly, _wpInfo);

        // A read-only editor also locks both lists and hides the filter combo, so the combination
        // cannot change.
        if (readOnly)
        {
          OnPropertyChanged("IsOKButtonEnabled");
          this.lbWorkMaterial.IsEnabled = false;
          this.lbWorkType.IsEnabled = false;
          this.materialFilterBox.Visibility = Visibility.Collapsed;
        }

        // Messages from building the editor and warnings from the parameter view are shown only
        // when non-empty.
        if (msg.Length > 0)
        {
          SolverenMessageBox.Show(Window.GetWindow(this), msg, "");
        }

        var msg2 = this.viewMaterialParams.GetWarnings();
        if (msg2.Length > 0)
        {
          SolverenMessageBox.Show(Window.GetWindow(this), msg2);
        }
      }
      else
      {
      
        // neue Zähne
        IList<IParameterPresenter> presenterItems = InputToViewModelTransformer.CreateParameterPresentersFromWorkDefinition(activeWD, categoryProvider, _newToothWork && IsMultidieMode, _materialConfigurationHelper, Controller, Controller, this._practice, this);

        // New combinations start with empty legacy lists and are editable; the multi-die flag
        // reaches the presenters only for new work.
        string msg = "";
        ToothWorkPropertyEditorViewModel = new ToothWorkPropertyEditorViewModel(presenterItems,
          new List<TextualToothWorkParameter>(), new List<NumericToothWorkParameter>(), activeWD, false,
          firstParamSortOrder, _materialConfigurationHelper, out msg);

        // The parameter view gets the material's own parameter definitions instead of a stored
        // tooth work.
        viewMaterialParams.SetMaterialParameters(activeWD.Material.MaterialParameters, _wpInfo);
      }

      UpdateResetValuesButtonState();
      
      this.OnPropertyChanged("IsOKButtonEnabled");
    }


    private void UpdateMaterialFilter()
    {
      // The filter applies only while the combo is Visible; when Hidden or Collapsed it is removed
      // and every material shows.
      ICollectionView cv = CollectionViewSource.GetDefaultView(this.lbWorkMaterial.ItemsSource);
      if (cv != null)
      {
        cv.Filter = this.materialFilterBox.Visibility == Visibility.Visible ? this.FilterCallback : null;
      }
    }

    private void UpdateWorkTypeFilter()
    {
      ICollectionView cv = CollectionViewSource.GetDefaultView(this.lbWorkType.ItemsSource);
      if (cv != null)
      {
        // Reassigning Filter makes the view re-evaluate every item, which is how a frequent-only
        // toggle takes effect.
        cv.Filter = this.WorkTypeFilter;
      }
    }

    /// <summary>
    /// Non-work-type items are rejected. The frequent list applies only while frequent-only is on
    /// and the list exists. In patient mode, advanced work types are hidden only when configured;
    /// in other modes, multi-die exclusions are always hidden and advanced ones too when
    /// configured.
    /// </summary>
    private bool WorkTypeFilter(object o)
    {
      var worktype = o as Model.WorkType;
      if (worktype == null)
      {
        return false;
      }

      // Frequently used filtering
      if (_showFrequentOnly && _frequentlyUsedWorkTypeList != null
          && !this._frequentlyUsedWorkTypeList.Contains(worktype.ShortName, StringComparer.InvariantCultureIgnoreCase))
      {
        return false;
      }

      // Advanced filtering 
      if (Controller.CurrentProductionMode == ProductionModes.Patient)
        return Config.ApplicationSettings.HideAdvancedWorkTypes ? !worktype.RequiresAdvancedModule : true;
      else
        return Config.ApplicationSettings.HideAdvancedWorkTypes ? !worktype.ExcludeInMultiDieMode && !worktype.RequiresAdvancedModule : !worktype.ExcludeInMultiDieMode;
    }

    /// <summary>
    /// Handles the SelectionChanged event of the materialFilterBox control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
    private void materialFilterBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      // Only a choice made with the dropdown open counts as the user's; programmatic changes are
      // not recorded, so only user choices get persisted on save.
      var cbo = sender as ComboBox;

      if (cbo != null && cbo.IsDropDownOpen)
      {
        _userSelectedFilter = (MaterialFilter)cbo.SelectedItem;
      }

      this.UpdateMaterialFilter();
    }

    /// <summary>
    /// Callbackfunktion fürs Filtern der Materialliste.
    /// </summary>
    /// <param name="item">Das zu prüfende Element</param>
    /// <returns>True - Das Element gehört in die Liste, False - Das Element gehört nicht in die Liste</returns>
    private bool FilterCallback(object item)
    {
      // Always-show materials pass. Others pass when their first matching filter index equals the
      // combo's index, so with no combo selection (-1) materials matching no filter pass.
      var currentItem = (WorkDefinition)item;
      
      if (this._mfd != null && this._mfd.IsAlwaysShowMaterial(currentItem.Material))
      {
        // Always show this material
        return true;
      }

      // Prüfen, ob die WorkDefinition zum aktuellen Filter passt
      if (GetMatchNumber(currentItem.Material.ShortName) == this.materialFilterBox.SelectedIndex)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// matches a MaterialFilter for given input string & and checks if (if available) the hit is enabled for user selection
    /// if not, -1 is returned (as if no match)
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    private int GetMatchNumberIfUserSelectable(string s)
    { 
      // Example: a material matching filter 1, which the user may not select, gives -1 just like a
      // material matching nothing.
      var res = this.GetMatchNumber(s);

      if (res >= 0)
      {
        // do we explicitly have material filter the user is allowed to select?
        if (GetAvailMaterialFilters().ElementAt(res).IsEnabledForUserSelection == false)
          return -1;
        else
          return res;
      }
      else
      return res;
    }

    /// <summary>
    /// Scans the whole material list, ignoring the view filter; an id of -1 collects the materials
    /// that match no filter.
    /// </summary>
    private IEnumerable<WorkDefinition> GetMaterialsForFilter(int filterId)
    {
      var matchedForId = new List<WorkDefinition>();

      foreach (WorkDefinition wd in this.WorkMaterialList)
      {
        if (this.GetMatchNumber(wd.Material.ShortName) == filterId)
        {
          matchedForId.Add(wd);
        }
      }

      return matchedForId;
    }

    /// <summary>
    /// searches the first selectable filter with at least one matching material & returns the index
    /// </summary>
    /// <returns></returns>
    private int FindFirstFilterUserselectable()
    {
      // Returns the lowest index that is user-selectable and has at least one material, or -1.
      var filters = GetAvailMaterialFilters();
      for (var i = 0; i < filters.Count; i++)
      {
        if (filters[i].IsEnabledForUserSelection && GetMaterialsForFilter(i).Any())
          return i;
      }

      return -1;
    }

    /// <summary>
    /// Ermittelt die Nummer des zutreffende Materialeintrags (falls vorhanden)
    /// </summary>
    /// <param name="s">Der Match</param>
    /// <returns>die Nummer des zutreffenden Eintrags, -1 falls nichts zutrifft</returns>
    private int GetMatchNumber(string s)
    {
      // Filters are tried in list order and the first pattern that matches anywhere in the string
      // wins, so order matters when patterns overlap; the pattern is applied only as far as it
      // anchors itself.
      int i = 0;
      foreach (MaterialFilter mf in this.GetAvailMaterialFilters())
      {
        if (System.Text.RegularExpressions.Regex.Match(s, mf.Regexp).Success)
        {
          return i;
        }

        i++;
      }

      return -1;
    }

    /// <summary>
    /// Gibt den Treatmentparameter zum DefinitionsParameter aus der WorkDefinition zurück. 
    /// </summary>
    /// <param name="cwd">Die WorkDefinition</param>
    /// <param name="searchParam">Der DefinitionsParameter</param>
    /// <returns>Gibt den Treatmentparameter zurück</returns>
    private AToothWorkParameter GetParam(CustomWorkDefinition cwd, TextualWorkTypeParameter searchParam)
    {
      // Looks up the matching textual parameter by short name in the custom definition's list.
      return CustomWorkDefinition.FindTextualParameter(searchParam.ShortName, cwd.ParamList);
    }

    /// <summary>
    /// Gibt den Treatmentparameter zum DefinitionsParameter aus der WorkDefinition zurück.
    /// </summary>
    /// <param name="cwd">Die WorkDefinition</param>
    /// <param name="searchParam">Der DefinitionsParameter</param>
    /// <returns>Gibt den Treatmentparameter zurück</returns>
    private AToothWorkParameter GetParam(CustomWorkDefinition cwd, NumericWorkTypeParameter searchParam)
    {
      // Looks up the matching numeric parameter by short name in the custom definition's list.
      return CustomWorkDefinition.FindNumericParameter(searchParam.ShortName, cwd.ParamList);
    }
    #endregion MaterialFilter

    #region INotifyPropertyChanged Members
    /// <summary>
    /// Event PropertyChange event in the class
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Method OnPropertyChanged called when something changes
    /// </summary>
    /// <param name="propertyName">Name of the property that changed</param>
    protected void OnPropertyChanged(string propertyName)
    {
      // Nothing is raised while no one is subscribed.
      if (this.PropertyChanged != null)
      {
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion
    #endregion Construction

    #region Eventhandling

    #region Save & Discard and Close
    /// <summary>
    /// Method bSaveClick called when btnx Save is clicked
    /// </summary>
    /// <param name="sender">
    /// Object: Sender who sends the message
    /// </param>
    /// <param name="e">
    /// RoutedEventArgs: Information about the eventRoutedEventArgs
    /// </param>
    private void bSave_Click(object sender, RoutedEventArgs e)
    {
      // Only remove toothwork if it exists
      if (Controller.TreatmentContainsWorkForTooth(_toothId) && !NeeedRemoveToothWork)
      {
        // Existing work for the tooth must be replaced or cleared, so removal is flagged whenever
        // the treatment already holds work for this tooth.
        NeeedRemoveToothWork = true;
      }

      // Has WorkType and Material been selected?
      if (this.lbWorkType.SelectedItem != null && this.lbWorkMaterial.SelectedItem != null)
      {
        // Expect valid input
        var toothWork = new ToothWork();
        // Material and work type both come from the selected entry; the work parameter strings
        // below come from the selected work type.
        toothWork.Material = (this.lbWorkMaterial.SelectedItem as WorkDefinition).Material;
        var wt = (this.lbWorkMaterial.SelectedItem as WorkDefinition).WorkType;
        toothWork.WorkType = wt;

        // Saving stops with a message while a material parameter still holds the configured
        // placeholder value, unless the material's suffix exempts it.
        if (TreatMaterialPropertyValueAsNoSelection != null)
        {
          var checkUnsetMaterialpropertyValue = true;
          if (MaterialPostfixIgnoreCheckUnsetPropertyValueFor != null)
          {
            foreach (var matPostfix in MaterialPostfixIgnoreCheckUnsetPropertyValueFor)
            {
              if (toothWork.Material.ShortName.EndsWith(matPostfix, StringComparison.InvariantCultureIgnoreCase))
              {
                checkUnsetMaterialpropertyValue = false;
                break;
              }
            }
          }

          if (checkUnsetMaterialpropertyValue && this.viewMaterialParams.GetUnsetValues(TreatMaterialPropertyValueAsNoSelection).Count > 0)
          {
            SolverenMessageBox.Show(String.Format(Translation["MaterialPropertyValueNotSelectableSelectAnotherValue"],
                                             TreatMaterialPropertyValueAsNoSelection));
            return;
          }
        }

        // A missing tooth id is stored as an empty string.
        toothWork.WorkParams = ((Model.WorkType)this.lbWorkType.SelectedItem).WorkParamString;
        toothWork.WorkParamsFile = ((Model.WorkType)this.lbWorkType.SelectedItem).WorkParamsFileString;
        toothWork.ToothId = this._toothId ?? "";

        // Both lists have a selection here, so the material handler has already built the view
        // model.
        IList<NumericToothWorkParameter> numericItems = this.ToothWorkPropertyEditorViewModel.NumericItems;

        // The custom definition mirrors the chosen combination so the controller can store
        // per-practice numeric values.
        CustomWorkDefinition cwd = new CustomWorkDefinition()
        {
          MaterialString = toothWork.Material.ShortName,
          WorkTypeString = toothWork.WorkType.ShortName,
          Practice = this._practice,
          WorkDefinitionEntry = this.lbWorkMaterial.SelectedItem as WorkDefinition
        };

        // Add numeric items to toothwork as well as to the CWD which will be exported later. Old code did not fill the CWD
        foreach (NumericToothWorkParameter item in numericItems)
        {
          // The custom definition gets copies, while the tooth work takes the parameter objects
          // themselves.
          cwd.ParamList.Add(item.CreateCopy());
          toothWork.AddItem(item);
        }

        // Add textual items to toothwork
        foreach (TextualToothWorkParameter item in this.ToothWorkPropertyEditorViewModel.TextualItems)
        {
          toothWork.AddItem(item);
        }

        // Only valued textual material parameters are carried over. When existing work is replaced
        // they are copied into new objects linked to the new tooth work; otherwise the view's
        // objects are added as they are.
        foreach (var item in this.viewMaterialParams.Items)
        {
          if (item is ValuedTextualMaterialParameter)
          {
            if (this.NeeedRemoveToothWork)
            {
              ValuedTextualMaterialParameter textItem = (item as ValuedTextualMaterialParameter);
              toothWork.MaterialParameterList.Add(
                new ValuedTextualMaterialParameter()
                {
                    ParameterId = textItem.ParameterId,
                    Parameter = textItem.Parameter,
                    ValueString = textItem.ValueString,
                    ToothWork = toothWork
                });
            }
            else
            {
              toothWork.MaterialParameterList.Add(item);
            }
          }
        }

        // The controller receives the tooth work, then the custom definition, and the action
        // becomes Add. The production keyword is stored only if the user picked a filter from the
        // dropdown while this form was open.
        this.Controller.ToothWorkSelected(toothWork);
        this.Controller.UpdateCustomDefinition(this._practice, cwd);
        this.action = WorkParamsLastAction.Add;

        var usedMatFilter = this._userSelectedFilter;
        if (usedMatFilter != null)
        {
          this.PersistProductionType(usedMatFilter.Keyword);
        }
      }
      else
      {
        // tooth did not have a toothwork, and was cleared after that. no need to delete
        if (this.NeeedRemoveToothWork)
        {
          // Nothing selected: the tooth is cleared only when it had work or Clear was pressed, yet
          // the action is Delete either way.
          this.Controller.ClearToothWork(this._toothId ?? "");
        }

        this.action = WorkParamsLastAction.Delete;
      }

      // Closing reports the action just set through the controller.
      this.Close();
    }

    public Boolean IsOKButtonEnabled
    {
      get 
      {
        // Valid when both lists or neither have a selection, and the editor has no restricted
        // selection. Unless editing is forced, the work must also be modifiable and the form not
        // read-only; with no tooth work, modifiable counts as true.
        if ((this.lbWorkMaterial.SelectedItem != null && this.lbWorkType.SelectedItem != null) ||
            (this.lbWorkMaterial.SelectedItem == null && this.lbWorkType.SelectedItem == null))
        {
          if (ToothWorkPropertyEditorViewModel == null || !ToothWorkPropertyEditorViewModel.HasRestrictedSelection)
          {
            if (!this.AllowEditingWhenReadOnly)
            {
              return (this._toothWork?.IsModificable ?? true) && !this.ReadOnly;
            }

            return true;
          }
        }

        return false;
      }
    }

    /// <summary>
    /// Keeps the enum's default value until a save sets Add or Delete; it is what the controller
    /// receives on close.
    /// </summary>
    private WorkParamsLastAction action;

    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Covers a parent window closed directly; Close removes this handler before making the same
      // call itself.
      Controller.CloseToothWorkForm(this._toothId, this.action);
    }

    /// <summary>
    /// Method bCancelClick called when btnx Cancel is clicked
    /// </summary>
    /// <param name="sender">
    /// Object: Sender who sends the message
    /// </param>
    /// <param name="e">
    /// RoutedEventArgs: Information about the eventRoutedEventArgs
    /// </param>
    private void bCancel_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Method bClearClick called when btnx Clear is clicked
    /// </summary>
    /// <param name="sender">
    /// Object: Sender who sends the message
    /// </param>
    /// <param name="e">
    /// RoutedEventArgs: Information about the eventRoutedEventArgs
    /// </param>
    private void bClear_Click(object sender, RoutedEventArgs e)
    {
      // Clearing the work type makes its handler empty the material list. The form is then treated
      // as new work, so saving with nothing selected removes the tooth's work.
      NeeedRemoveToothWork = true;

      // clear RadioButtons
      this.lbWorkType.SelectedItem = null;

      this._newToothWork = true;
      _toothWork = null;
      this.OnPropertyChanged("IsOKButtonEnabled");
    }

    private void lbWorkType_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Walks up from the hit element to find a ListBoxItem; clicks that don't land on an item are
      // ignored.
      ListBox listBox = sender as ListBox;
      if (listBox == null)
        return;

      // Test if the mouse click was on a MenuItem
      Point pt = e.GetPosition(listBox);
      UIElement hit = listBox.InputHitTest(pt) as UIElement;
      Boolean res = false;
      while(hit != listBox)
      {
        if (hit is ListBoxItem)
        {
          res = true;
          break;      
        }

        hit = VisualTreeHelper.GetParent(hit) as UIElement;
      }

      if (res == false)
        return;

       if (hit != null)
      {
        var item = hit as ListBoxItem;

        // Get data context of item
        var wt = item.DataContext as Model.WorkType;
        if (wt != null && wt.RequiresAdvancedModule)
        {
          if (Config.ApplicationSettings.DisableAdvancedWorkTypes)
          {
            // When advanced work types are disabled, the first button (index 0) cancels the click;
            // the other selects the item explicitly.
            if (MultiMessageBox.Show(Translation.StringFormat("AdvancedModuleRequiredWarning", wt.WorkName), 
              "AdvancedModuleRequiredWarning.Cancel", "AdvancedModuleRequiredWarning.Continue") == 0)
            {     
              e.Handled = true;
              return;
            }

            // Otherwise select
            item.IsSelected = true;
          }
        }   
      }    
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    private void tbShowMore_Click(object sender, RoutedEventArgs e)
    {
      // Toggles the shared flag, refilters the work types and updates the button text.
      _showFrequentOnly = !_showFrequentOnly;
      this.UpdateWorkTypeFilter();
      this.UpdateFrequentlyUsedSetting();
    }

    private void UpdateFrequentlyUsedSetting()
    {
      // The button offers "more" while only frequent work types show, and "less" otherwise.
      this.tbShowMore.Content = _showFrequentOnly ? Translation["ShowMore"] : Translation["ShowLess"];
    }



    /// <summary>
    /// Stored through RegistryEditorDB under the ProductionType key; a failure is logged and not
    /// rethrown, so saving the tooth work still proceeds.
    /// </summary>
    private void PersistProductionType(string productionTypeKeyword)
    {
      var regAccessor = new RegistryEditorDB();

      try
      {
          regAccessor.SetString(ProductionTypeString, productionTypeKeyword);
      }
      catch (Exception e)
      {
        _logger.ErrorFormat("An error occurred whilte persisting production keyword {0}.\r\n {1}", productionTypeKeyword, ExceptionHelper.GetExceptionMessageIncludingInnerExceptions(e));
      }
    }

    private string GetPersistedProductionType()
    {
      var regAccessor = new RegistryEditorDB();

      // Returns null when no keyword has been stored.
      return regAccessor.GetString(ProductionTypeString, null);
    }

    /// <summary>
    /// see GetPersistedProductionType(), this function tries to match it to an existing & user selectble MaterialFilter
    /// </summary>
    /// <returns></returns>
    private int GetPersistedProductionTypeUserSelectable()
    {
      // perferable use the value stored in the current session... 
      string lastUsedProductionType = GetPersistedProductionType();
      // A filter picked by the user in this form takes precedence over the stored keyword.
      if (_userSelectedFilter != null)
      {
          lastUsedProductionType = _userSelectedFilter.Keyword;
      }

      if (!string.IsNullOrEmpty(lastUsedProductionType))
      {
        var filter = GetAvailMaterialFilters().FirstOrDefault(mf => mf.Keyword == lastUsedProductionType);
        
        var wpLocal = _controller.CurrentWorkParamsInfo as WorkParamsInfoLocal;

        if (filter != null && filter.IsEnabledForUserSelection)
        {
          // An optional filter counts only if the machine preferences enable it for the local work
          // params' name, so non-local work params never get an optional filter here.
          if (filter.IsOptional == false || 
            (_userMachinePreferences != null && wpLocal != null && _userMachinePreferences.GetValue(wpLocal.Name, filter) == true))
          {
                // Wenn die gespeichERTE Auswahl des Lieferanten auf einem optionalen MachineParamter beruht, muss geprüft werden
                // ob der Anwender diese Auswahl aktiviert hat
                return GetAvailMaterialFilters().IndexOf(filter);
          }
        }
      }

      return -1;
    }

    private IList<MaterialFilter> GetAvailMaterialFilters()
    {
      // An empty list lets callers index and search without checking for a missing definition.
      if (this._mfd == null)
      {
        return new List<MaterialFilter>();
      }

      return this._mfd.MaterialFilterList;
    }

    public void Close()
    {
      // The bell's global references are released first, even when closing does not go ahead.
      if(this.notificationBell != null)
      {
        this.notificationBell.ReleaseGlobalReferences();
      }

      // The close happens only if some host is subscribed to RequestClosing; otherwise the control
      // stays open.
      if (ConfirmClosing() == true && RequestClosing != null)
      {
        Window parentWindow = Window.GetWindow(this);
        if (parentWindow != null && parentWindow.GetType().GetInterface("ITreatmentView", true) != null)
        {
          parentWindow.StateChanged -= w_StateChanged;
        }
        if (parentWindow != null)
        {
          // Closing is reported once, below, and not again by the window's own Closing.
          parentWindow.Closing -= Window_Closing;
        }

        // The host is asked to close, the controller gets the last action, and the editor is
        // released last.
        this.RequestClosing(this);
        Controller.CloseToothWorkForm(this._toothId, this.action);

        this.ToothWorkPropertyEditorViewModel = null;
      }
    }

    public Boolean ConfirmClosing()
    {
      // Closing is never vetoed.
      return true;
    }

    public event RequestClosingEvent RequestClosing;
    #endregion

    // End Oktober: Scroll von ComboBox & ListBox an UserControl delegieren
    private void workTypeSelector_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
      // The sender must be a ScrollViewer; a wheel delta of 120 scrolls up by 120 and stops the
      // event from reaching inner controls.
      ScrollViewer scv = (ScrollViewer)sender;
      scv.ScrollToVerticalOffset(scv.VerticalOffset - e.Delta);
      e.Handled = true;
    }

    private void bMoreInfoOnThisMaterialSelection_Click(object sender, RoutedEventArgs e)
    {
      // The button only appears after ShowMaterialHelpLink, which requires work params with a
      // non-empty help link. A link without a web scheme is shown in a warning instead of being
      // opened.
      var link = _wpInfo.HelpLink;
      if (_webProtocolRegex.IsMatch(link))
      {
        WebBrowserHelper.OpenURL(link);
      }
      else
      {
        SolverenMessageBox.Show(Translation.StringFormat("WorkParamsDB.LinkNotSecureToOpen", link), Translation["Warning"], MessageBoxButton.OK, MessageBoxImage.Information);
      }
    }

    private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // The headline offset is the larger of its horizontal distance to the work type list and the
      // full width of the back button with margins. Example: X of -30 and a 40-wide button with
      // margins of 5 gives 50.
      Point label1Coord = gridLeftColumnHeadline.TranslatePoint(new Point(0, 0), lbWorkType);

      // Stelle sicher, dass mind. der Back Button il Platz hat um gedrückt werden zu können & nicht vom Label überlagert wird
      spLeftColumnHeadlineContent.Margin = new Thickness(Math.Max(Math.Abs(label1Coord.X), buttonBack.ActualWidth + buttonBack.Margin.Left + buttonBack.Margin.Right), 0, 0, 0);
    }

    private void NotificationBell_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Lets the notifications window reposition itself against the bell's new size.
        SolverenNotificationsWindow.UpdateNotificationBell(notificationBell);
    }

    private void OnlineHelpButton_OnLoaded(object sender, RoutedEventArgs e)
    {
      // Clears the margin once the button has loaded; the window state handler may set it again
      // afterwards.
      onlineHelpButton.Margin = new Thickness(0,0,0,0);
    }
    #endregion Eventhandling

    #region ICloseCurrentViewOrApplication Interface
    public void CloseCurrentView()
    {
      // Closes through Close, so host and controller are notified as with the buttons.
      Close();
    }

    public String GetCloseCurrentViewMessageBoxDescription()
    {
      // Text shown when asking whether to close this view.
      return Translation["CloseCurrentViewOrApplication.ToothWorkParams.Description"];
    }
    #endregion ICloseCurrentViewOrApplication Interface
  }
}
