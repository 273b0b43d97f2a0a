/*
 * Builds an editing panel for a tooth work's material parameters and reads the edited values back.
 * SetToothWork stores the work and a read-only flag and rebuilds the panel through UpdateView.
 * UpdateView walks the material's parameter definitions in the order chosen by SortOrderType and
 * matches each one to the work's stored values. For each it adds either a color view model inside
 * a ContentPresenter or a MaterialParamController to spSliderContainer, and it collects a warning
 * for every definition the work has no stored value for. Items and GetUnsetValues read the
 * children back in panel order. Controller is dereferenced on several paths, so it needs to be
 * assigned before building.
 */
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DentalObjects.Utils;
using SylaNex.ToothWorkSelection.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SylaNex.ToothWorkSelection.Controllers;
using SylaNex.DentalObjects;

namespace SylaNex.ToothWorkSelection.Views
{
    /// <summary>
    /// ParamName orders parameters by short name alone; ParamTypeParamName first groups them by
    /// runtime type and then orders by short name within each group.
    /// </summary>
    public enum MaterialParamSortOrder { ParamName, ParamTypeParamName }; 

    public partial class ToothWorkMaterialPropertyEditor : UserControl
    {
        /// <summary>
        /// Assigned only by SetToothWork and passed to every MaterialParamController;
        /// SetMaterialParameters leaves it as it was, so an earlier value still applies there.
        /// </summary>
        private bool ReadOnly;

        private SylaNex.DataAccess.Model.Treatment.ToothWork _toothWork;

        public MaterialParamSortOrder SortOrderType { get; set; }

        /// <summary>
        /// Tells AddParameterToContainer how ReadOnly affects a new control: None leaves it alone,
        /// Disable greys it out, and Hide collapses it.
        /// </summary>
        private enum ReadOnlyTreatment { None, Disable, Hide };

        /// <summary>
        /// Returns a new comparer on each read, chosen by SortOrderType; any unlisted enum value
        /// falls back to plain short-name order.
        /// </summary>
        private IComparer<MaterialParameter> MatParamTypeComparer
        {
            get
            {
                switch (SortOrderType)
                {
                    case MaterialParamSortOrder.ParamName:
                        return new MatParamShortNameComparer();
                    case MaterialParamSortOrder.ParamTypeParamName:
                        return new MatParamTypeThenShortNameComparer();
                    default:
                        {
                            return new MatParamShortNameComparer();
                        }
                }
            }
        }

        /// <summary>
        /// The counterpart for valued parameters, also created anew on each read according to
        /// SortOrderType.
        /// </summary>
        private IComparer<ValuedAbstractMaterialParameter> ValuedMatParamTypeComparer
        {
            get
            {
                switch (SortOrderType)
                {
                    case MaterialParamSortOrder.ParamName:
                        return new ValuedMatParamShortNameComparer();
                    case MaterialParamSortOrder.ParamTypeParamName:
                        return new ValuedMatParamTypeThenShortNameComparer();
                    default:
                        {
                            return new ValuedMatParamShortNameComparer();
                        }
                }
            }
        }

        public IToothWorkSelectionController Controller { get; set; }
    
        /// <summary>
        /// Nulls sort before non-nulls. Parameters of the same runtime type compare by ShortName.
        /// Different types compare by an ordinal comparison of their assembly-qualified names, so
        /// all parameters of one type end up next to each other.
        /// </summary>
        private class MatParamTypeThenShortNameComparer : IComparer<MaterialParameter>
        {
            public int Compare(MaterialParameter x, MaterialParameter y)
            {
                if (x == null && y != null)
                {
                    return -1;
                }
                if (y == null && x != null)
                {
                    return 1;
                }

                // && binds tighter than ||, so this reads as "both null, or the same reference".
                if (x == null && y == null || x == y)
                {
                    return 0;
                }

                if (x.GetType().Equals(y.GetType()))
                {
                    return x.ShortName.CompareTo(y.ShortName);
                }
                else
                {
                    if (string.CompareOrdinal(x.GetType().AssemblyQualifiedName, y.GetType().AssemblyQualifiedName) < 0)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
        }

        /// <summary>
        /// Nulls sort first, and parameters of the same type compare by ShortName. For different
        /// types, a textual x against a non-textual y sorts first; every other type mismatch
        /// returns 1.
        /// </summary>
        private class ValuedMatParamTypeThenShortNameComparer : IComparer<ValuedAbstractMaterialParameter>
        {
            public int Compare(ValuedAbstractMaterialParameter x, ValuedAbstractMaterialParameter y)
            {
                if (x == null && y != null)
                {
                    return -1;
                }
                if (y == null && x != null)
                {
                    return 1;
                }

                if (x == null && y == null || x == y)
                {
                    return 0;
                }

                if (x.GetType().Equals(y.GetType()))
                {
                    return x.ShortName.CompareTo(y.ShortName);
                }
                else
                {
                    if ((x is ValuedTextualMaterialParameter) && !(y is ValuedTextualMaterialParameter))
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
        }

        /// <summary>
        /// Nulls sort first, then ShortName's culture-sensitive CompareTo decides the order.
        /// </summary>
        private class MatParamShortNameComparer : IComparer<MaterialParameter>
        {
            public int Compare(MaterialParameter x, MaterialParameter y)
            {
                if (x == null && y != null)
                {
                    return -1;
                }
                if (y == null && x != null)
                {
                    return 1;
                }

                if (x == null && y == null || x == y)
                {
                    return 0;
                }

                return x.ShortName.CompareTo(y.ShortName);
            }
        }

        /// <summary>
        /// Same rule as MatParamShortNameComparer, applied to valued parameters.
        /// </summary>
        private class ValuedMatParamShortNameComparer : IComparer<ValuedAbstractMaterialParameter>
        {
            public int Compare(ValuedAbstractMaterialParameter x, ValuedAbstractMaterialParameter y)
            {
                if (x == null && y != null)
                {
                    return -1;
                }
                if (y == null && x != null)
                {
                    return 1;
                }

                if (x == null && y == null || x == y)
                {
                    return 0;
                }

                return x.ShortName.CompareTo(y.ShortName);
            }
        }

        /// <summary>
        /// Warning text built during UpdateView; it is replaced on each rebuild, so GetWarnings
        /// only reports the latest one.
        /// </summary>
        private StringBuilder sb = new StringBuilder();

        public ToothWorkMaterialPropertyEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Walks the panel's children in the order they were added. When a control's shown value
        /// string still matches its stored parameter, the stored object itself is returned.
        /// Otherwise a fresh ValuedTextualMaterialParameter for the same definition carries the new
        /// value, which leaves the stored object unchanged.
        /// </summary>
        public IList<ValuedAbstractMaterialParameter> Items
        {
            get 
            {
                IList<ValuedAbstractMaterialParameter> returnValue = new List<ValuedAbstractMaterialParameter>();
                foreach (FrameworkElement f in spSliderContainer.Children.OfType<FrameworkElement>())
                {
                    if (f is MaterialParamController)
                    {
                        MaterialParamController c = f as MaterialParamController;
                        ValuedTextualMaterialParameter p = c.DataContext as ValuedTextualMaterialParameter;

                        if (!c.CurrentValueString.Equals(p.ValueString))
                        {
                            ValuedTextualMaterialParameter param = new ValuedTextualMaterialParameter(p.Parameter);
                            param.Value = c.CurrentValue;
                            returnValue.Add(param);
                        }
                        else
                        {
                            returnValue.Add(p);
                        }
                    }

                    // Color rows are recognised by a MaterialColorViewModel DataContext rather
                    // than by control type.
                    if (f.DataContext is MaterialColorViewModel)
                    { 
                        MaterialColorViewModel vmColor = (MaterialColorViewModel)f.DataContext;

                        if (!vmColor.CurrentValueString.Equals(vmColor.Param.ValueString))
                        {
                            ValuedTextualMaterialParameter param = new ValuedTextualMaterialParameter(vmColor.Param.Parameter);
                            // Maps the selected display short name back to an entry of the
                            // parameter's value list; Single throws if no entry or more than one
                            // entry matches.
                            param.Value = vmColor.Param.ParameterValueList.Single(v => v.ShortName == vmColor.Value.DisplayShortName);
                            returnValue.Add(param);
                        }
                        else
                        {
                            returnValue.Add(vmColor.Param);
                        }
                    }
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Both fields are set before UpdateView because it reads them. A null work leaves the
        /// current panel and warnings untouched.
        /// </summary>
        public void SetToothWork(SylaNex.DataAccess.Model.Treatment.ToothWork tw, bool readOnly, SylaNex.DataAccess.Model.WorkParamsInfo wpInfo)
        {
            this.ReadOnly = readOnly;
            _toothWork = tw;

            UpdateView(wpInfo);
        }

        /// <summary>
        /// Holds one block per material property missing from the work, as found by the last
        /// UpdateView; it is empty when none were missing.
        /// </summary>
        public string GetWarnings()
        {
            return sb.ToString();
        }

        /// <summary>
        /// Clears the panel and warnings, then lists the material's definitions in sort order.
        /// After them come stored values that have no definition. Without a material, every stored
        /// value is listed as it is.
        /// </summary>
        private void UpdateView(SylaNex.DataAccess.Model.WorkParamsInfo wpInfo)
        {
            if (_toothWork == null)
            {
                return;
            }

            spSliderContainer.Children.Clear();

            sb = new StringBuilder();

            if (_toothWork.Material != null)
            {
                // The definitions are sorted into a separate list before looping.
                foreach (SylaNex.Base.WorkParameters.Model.Materials.MaterialParameter param in new List<MaterialParameter>(_toothWork.Material.MaterialParameters.OrderBy(item => item, MatParamTypeComparer)))
                {
                    // Matches a stored value to the definition whose ShortName equals its
                    // MaterialPropertyString. SingleOrDefault throws if two stored values match,
                    // and each stored value is cast to the textual type.
                    ValuedAbstractMaterialParameter matParam = _toothWork.MaterialParameterList.SingleOrDefault(twParam => (twParam as ValuedTextualMaterialParameter).ParameterId.MaterialPropertyString.Equals(param.ShortName));

                    if (matParam == null)
                    {
                        // {0} receives the new parameter's description and {1} the description of
                        // the value shown for it.
                        string message = "Since last update of this tooth work new material property '{0}' was added." + 
                            Environment.NewLine +
                            "It is listed now alongside other properties with following value '{1}'." + 
                            Environment.NewLine +
                            "However if you do not click 'Save' this new material property will not be added to tooth work.";
                        // Passed by ref so a translation found for the key can replace the English
                        // text.
                        DentalConfig.ConfigBase.Translation.TryTranslate("Warning.NewMaterialParameterForToothWork", ref message);
                            ValuedTextualMaterialParameter newParam = new ValuedTextualMaterialParameter(param);
                        newParam.Value = param.DefaultValue;

                        TextualMaterialParameterValue newParamValue = null;

                        // For works not marked old, a value the controller holds for this material
                        // and property is shown in place of the definition's default.
                        if (!_toothWork.IsOldWork && Controller.ContainsValueFor(param.Material, param.MaterialProperty))
                        {
                            newParamValue = Controller.GetMaterialParameterValue(param.Material, param.MaterialProperty);
                        }
                        else
                        {
                            newParamValue = param.DefaultValue;
                        }


                        // Hide collapses this not-yet-saved property in read-only mode, while in
                        // edit mode it stays visible for the user to save.
                        AddParameterToContainer(newParam, wpInfo, ReadOnlyTreatment.Hide, newParamValue);
                        sb.AppendLine(string.Format(message, newParam.Description, newParamValue.Description));
                    }
                    else if (matParam is ValuedTextualMaterialParameter)
                    {
                        var tmParam = matParam as ValuedTextualMaterialParameter;

                        // For old works the value stays null, so the control is built without an
                        // override value.
                        TextualMaterialParameterValue previousParamValue = null;
                        if (!_toothWork.IsOldWork)
                        {
                            previousParamValue = Controller.GetMaterialParameterValue(param.Material, tmParam.MaterialProperty);
                        }
                        else
                        {
                            previousParamValue = null;
                        }

                        
                        // Stored properties stay visible but are disabled when read-only.
                        AddParameterToContainer(tmParam, wpInfo, ReadOnlyTreatment.Disable, previousParamValue);
                    }
                }

                // Stored values without a definition were not matched above, so they are appended
                // here with the default Disable treatment.
                AddParametersToContainer(_toothWork.MaterialParameterList.Where(p => ((p as ValuedTextualMaterialParameter).Parameter == null)).ToList(), wpInfo);
            }
            else 
            {
                AddParametersToContainer(_toothWork.MaterialParameterList, wpInfo);
            }
        }

        private void AddParametersToContainer(IList<SylaNex.DataAccess.Model.Treatment.MaterialParameters.ValuedAbstractMaterialParameter> parameters, SylaNex.DataAccess.Model.WorkParamsInfo wpInfo)
        {
            foreach (var param in parameters)
            {
                var tmParam = param as ValuedTextualMaterialParameter;

                AddParameterToContainer(tmParam, wpInfo);
            }
        }

        /// <summary>
        /// Picks the display type from the parameter, its material, its value short names and the
        /// optional view configuration. The two color types get a MaterialColorViewModel;
        /// everything else gets a MaterialParamController, using the override value when one is
        /// given. Append order decides both the display order and the order Items returns.
        /// </summary>
        private void AddParameterToContainer(SylaNex.DataAccess.Model.Treatment.MaterialParameters.ValuedTextualMaterialParameter p, SylaNex.DataAccess.Model.WorkParamsInfo wpInfo, ReadOnlyTreatment readOnlyTreament = ReadOnlyTreatment.Disable, TextualMaterialParameterValue defaultValue = null)
        {
            UIElement control;

            // A parameter without a definition gets an empty display type and so always takes the
            // MaterialParamController path; wpInfo is read only when a definition exists.
            var displayType = p.Parameter == null ? "" : SylaNex.DentalObjects.Utils.Utils.GetMaterialParameterDisplayType(p.Parameter.ShortName, p.Parameter.Material.ShortName, p.Parameter.Values.Select(v => v.ShortName).ToList(), wpInfo.XmlDocument.WorkParameterDB.ParameterViewConfiguration == null ? null : wpInfo.XmlDocument.WorkParameterDB.ParameterViewConfiguration.MaterialParameterViewConfiguration);

            if (displayType == "ColorTiles" || displayType == "ColorDropdown")
            {
                var viewModel = new MaterialColorViewModel(p, defaultValue);
                viewModel.DisplayType = displayType;

                control = new ContentPresenter() { Content = viewModel };
            }
            else
            {
                if(defaultValue == null)
                    control = new MaterialParamController(p, ReadOnly);
                else
                    control = new MaterialParamController(p, defaultValue, ReadOnly);
            }

            // Hide: visible when editable, collapsed when read-only. Disable: enabled only when
            // not read-only. None changes neither property.
            if (readOnlyTreament == ReadOnlyTreatment.Hide)
            {
                control.Visibility = ReadOnly ? Visibility.Collapsed : Visibility.Visible;
            }
            else if (readOnlyTreament == ReadOnlyTreatment.Disable)
            {
                control.IsEnabled = !ReadOnly;
            }

            spSliderContainer.Children.Add(control);
        }

        /// <summary>
        /// Fills the panel from bare definitions rather than a tooth work, skipping null entries.
        /// Each entry gets a new valued parameter holding its default, and the controller's value
        /// is shown when it has one. None keeps every control editable; _toothWork and the warnings
        /// are not touched.
        /// </summary>
        public void SetMaterialParameters(IList<MaterialParameter> materialParameters, SylaNex.DataAccess.Model.WorkParamsInfo wpInfo)
        {
            spSliderContainer.Children.Clear();

            foreach (MaterialParameter param in new List<MaterialParameter>(materialParameters.OrderBy(item => item, MatParamTypeComparer)))
            {
                if (param != null)
                {
                    ValuedTextualMaterialParameter newParam = new ValuedTextualMaterialParameter() { Parameter = param };
                    newParam.Value = param.DefaultValue;


                    ValuedTextualMaterialParameter newParamForCreation = newParam;
                    TextualMaterialParameterValue defaultValue = param.DefaultValue;
                    if (Controller.ContainsValueFor(param.Material, param.MaterialProperty))
                    {
                        defaultValue = Controller.GetMaterialParameterValue(param.Material, param.MaterialProperty);
                    }

                    AddParameterToContainer(newParamForCreation, wpInfo, ReadOnlyTreatment.None, defaultValue);
                }
            }
        }

        /// <summary>
        /// Removes the controls only; the stored work and the warnings remain.
        /// </summary>
        public void ClearView()
        {
            spSliderContainer.Children.Clear();
        }

        /// <summary>
        /// Reads Items and keeps entries whose Value is null, or whose ValueString equals unset
        /// when unset is given. For example, with unset "-", a row showing "-" is returned.
        /// </summary>
        public IList<ValuedAbstractMaterialParameter> GetUnsetValues(string unset)
        {
            List<ValuedAbstractMaterialParameter> returnValue = new List<ValuedAbstractMaterialParameter>();

            foreach (ValuedAbstractMaterialParameter param in Items)
            {
                ValuedTextualMaterialParameter textual = param as ValuedTextualMaterialParameter;
                if ((textual != null && textual.Value == null) || (unset != null && unset.Equals(textual.ValueString)))
                {
                    returnValue.Add(param);
                }
            }

            return returnValue;
        }
    }
}
