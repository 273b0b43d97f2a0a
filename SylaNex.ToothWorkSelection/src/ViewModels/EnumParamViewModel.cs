/*
 * View model for a numeric enum parameter, holding the value options, the current selection, the
 * translated description and tooltip, and a display hint. Each selection change is pushed three
 * ways: a property change for bindings, a ParamValueChanged message on the default messenger, and
 * a call to the value listener. Dependent text parameters register through AddDependant, which
 * makes this instance their parent. This presenter has no parent of its own, so it is a tree root.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DentalObjects.Model;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.ToothWorkSelection.Helpers;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    [DebuggerDisplay("{ParameterID}")]
    public class EnumParamViewModel : ViewModelBase, IParameterPresenter, IDependentTextParamParent
    {
        private readonly NumericEnumWorkTypeParameter _param;

        public EnumParamViewModel(NumericEnumWorkTypeParameter param, ICollection<ParameterValueOption<double>> valueOptions, ParameterValueOption<double> selectedOption, bool hide, IMaterialConfigurationHelper configurationHelper, IParamValueListener valueListener, ParameterDisplayMode displayAs = ParameterDisplayMode.Default)
        {
            this._param = param;
            _hide = hide;
            _valueListener = valueListener;
            this.Description = configurationHelper.Translate(param.Parameter);
            this.ToolTip = configurationHelper.TranslateToolTip(param.Parameter);
            this.ValueOptions = valueOptions;
            // The assignment goes through the setter, so construction already sends the change
            // message and calls the listener with the initial option.
            this.SelectedOption = selectedOption;
            this.TemplateSelectorHint = displayAs;
        }

        public NumericEnumWorkTypeParameter Parameter => _param;

        public string Description { get; private set; }
        public string ToolTip { get; private set; }

        public bool HasToolTip => ToolTip != null;

        public ICollection<ParameterValueOption<double>> ValueOptions { get; private set; }

        private ParameterValueOption<double> _selectedOption;
        public virtual ParameterValueOption<double> SelectedOption
        {
            get
            {
                return this._selectedOption;
            }
            set
            {
                this._selectedOption = value;
                RaisePropertyChanged(() => SelectedOption);
                // A null selection sends a null value string; otherwise the numeric value is
                // formatted with ToString.
                Messenger.Default.Send(new ParamValueChanged(this.Parameter.Parameter.ShortName, SelectedOption == null ? null : SelectedOption.Value.ToString(), null, true));
                _valueListener.OnNumericEnumValueChanged(this.Parameter.Parameter, _selectedOption);
            }
        }

        public ParameterDisplayMode TemplateSelectorHint { get; private set; }

        public string ParameterID => _param.ShortName;

        public bool IsAdvancedParameter => _param.IsAdvancedParameter;

        public bool IsVisible => !IsHiddenFromUser;

        private readonly bool _hide;
        private readonly IParamValueListener _valueListener;
        public virtual bool IsHiddenFromUser
        {
            // The presenter is hidden when the parameter model says so or when the constructor's
            // hide flag was set. The setter writes only the model flag, so it cannot unhide an
            // instance that was created with hide set.
            get => _param.IsHiddenFromUser() || _hide;
            internal set => _param.Parameter.HiddenFromUser = value;
        }

        /// <summary>
        /// The parameter counts as restricted when it has no options at all or when every option is
        /// restricted.
        /// </summary>
        public bool IsRestricted => ValueOptions == null || !ValueOptions.Any() || ValueOptions.All(x => x.IsRestricted);
        public IParameterPresenter Parent => null;
        public IEnumerable<IParameterPresenter> Dependants => _dependants.Value;

        /// <summary>
        /// Because the list is lazy, it is allocated only once a dependant is added or Dependants
        /// is read.
        /// </summary>
        private readonly System.Lazy<List<DependentTextParamViewModel>> _dependants = new(() => new List<DependentTextParamViewModel>());
        public IParamValueListener ValueListener => _valueListener;

        public void AddDependant(DependentTextParamViewModel dependant)
        {
            dependant.SetParent(this);
            _dependants.Value.Add(dependant);
        }

        public void ApplyViewOptions(IParameterViewOptions options)
        {
            this.TemplateSelectorHint = options.DisplayType;
        }
    }
}
