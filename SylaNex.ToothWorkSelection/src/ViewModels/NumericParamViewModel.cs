/*
 * Presents one numeric work-type parameter as an editable number in the parameter list. The
 * constructor copies the parameter's own value as the default and takes the starting value
 * separately. It resolves the description and tooltip once through the configuration helper. Edits
 * go through Value, which passes each real change to the caller's callback; the setter never
 * writes to the parameter object. Visibility combines the parameter's own hidden flag with the
 * caller's hide flag, and the presenter reports no parent and no dependants.
 */
using System;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model;
using SylaNex.ToothWorkSelection.Helpers;
using SylaNex.ToothWorkSelection.Views;
using GalaSoft.MvvmLight;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    [System.Diagnostics.DebuggerDisplay("{ParameterID}")]
    public class NumericParamViewModel : ViewModelBase, IParameterPresenter
    {
        private readonly NumericWorkTypeParameter _param;
        private double _value;
        private readonly Action<double> _onValueChanged;
        private readonly bool _hide;

        /// <summary>
        /// param, configurationHelper and onValueChanged must be non-null. param and the helper are
        /// dereferenced here, and the callback is invoked on the first changed value.
        /// </summary>
        public NumericParamViewModel(NumericWorkTypeParameter param, ParamValueHighlightColorResolver colorResolver, double value, Action<double> onValueChanged, bool hide, IMaterialConfigurationHelper configurationHelper)
        {
            ColorResolver = colorResolver;
            _value = value;
            _onValueChanged = onValueChanged;
            _hide = hide;
            DefaultValue = param.Value;
            _param = param;
            Description = configurationHelper.Translate(param.Parameter);
            ToolTip = configurationHelper.TranslateToolTip(param.Parameter);
        }

        public string ParameterID { get { return _param.ShortName; } }
        public string Description { get; private set; }
        public string ToolTip { get; private set; }
        public bool HasToolTip { get { return ToolTip != null; } }
        public bool IsAdvancedParameter { get { return _param.IsAdvancedParameter; } }
        public bool IsVisible { get { return !IsHiddenFromUser; } }
        public bool IsHiddenFromUser { get { return _param.IsHiddenFromUser() || _hide; } }
        public IParameterPresenter Parent { get { return null; } }
        public System.Collections.Generic.IEnumerable<IParameterPresenter> Dependants { get { return System.Linq.Enumerable.Empty<IParameterPresenter>(); } }
        public ParamValueHighlightColorResolver ColorResolver { get; private set; }
        public double DefaultValue { get; private set; }

        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                // The comparison is exact, so setting 2.0 over 2.0 neither stores the value nor
                // calls the callback. The setter raises no PropertyChanged of its own, so only the
                // callback learns of a change.
                if (value != _value)
                {
                    _value = value;
                    _onValueChanged(value);
                }
            }
        }

        public NumericWorkTypeParameter Parameter { get { return _param; } }

        public void ApplyViewOptions(IParameterViewOptions options)
        {
            //noop
        }

        internal NumericParamView AssociatedControl { get; set; }
    }
}
