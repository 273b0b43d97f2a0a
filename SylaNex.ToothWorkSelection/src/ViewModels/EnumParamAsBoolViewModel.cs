/*
 * Presents a numeric enum parameter as a two-state toggle. The constructor picks the options whose
 * values equal the given true and false numbers, and ToggleCommand flips SelectedOption between
 * them through the base setter, which notifies listeners. The text comes from translation keys
 * built from the parameter ID with an ".AsBool" suffix.
 */
using System.Collections.Generic;
using System.Linq;
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.ToothWorkSelection.Helpers;
using GalaSoft.MvvmLight.Command;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    class EnumParamAsBoolViewModel : EnumParamViewModel
    {
        public EnumParamAsBoolViewModel(NumericEnumWorkTypeParameter param, ICollection<ParameterValueOption<double>> valueOptions, ParameterValueOption<double> selectedOption, bool hide, IMaterialConfigurationHelper configurationHelper, IParamValueListener valueListener, double trueValue, double falseValue) : base(param, valueOptions, selectedOption, hide, configurationHelper, valueListener)
        {
            // When no option matches, the property is null. For example, with trueValue 1 and
            // options 0 and 2, TrueValue is null.
            TrueValue = valueOptions.Where(o => o.Value == trueValue).FirstOrDefault();
            FalseValue = valueOptions.Where(o => o.Value == falseValue).FirstOrDefault();
            ToggleCommand = new RelayCommand(DoToggle);
        }

        internal void DoToggle()
        {
            // Any selection other than TrueValue, including null, switches to TrueValue.
            // IsTrueOptionSelected is raised here because the base setter only notifies
            // SelectedOption.
            SelectedOption = SelectedOption == TrueValue ? FalseValue : TrueValue;
            RaisePropertyChanged(nameof(IsTrueOptionSelected));
        }

        public ParameterValueOption<double> TrueValue { get; private set; }
        public ParameterValueOption<double> FalseValue { get; private set; }

        /// <summary>
        /// Base translation key using the param ID
        /// </summary>
        private string BaseTranslationKey => ParameterID + ".AsBool";

        public string AsBoolDescription => ConfigBase.Translation[BaseTranslationKey + ".Description"];

        public string AsBoolToolTip
        {
            get
            {
                string fullKey = BaseTranslationKey + ".ToolTip";
                string translatedString = null;
                // translatedString starts as null, so an untranslated key can yield a null
                // tooltip, and HasBoolToolTip then reports false.
                ConfigBase.Translation.TryTranslate(fullKey, ref translatedString);
                return translatedString;
            }
        }

        public bool HasBoolToolTip => AsBoolToolTip != null;

        public RelayCommand ToggleCommand { get; private set; }

        public bool IsTrueOptionSelected => SelectedOption == TrueValue;
    }
}
