/*
 * Toggle that stands in for another enum-as-bool presenter. It hides the original and forwards
 * each read and write of SelectedOption to it, so the two share one selection.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.ToothWorkSelection.Helpers;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    class WrapperEnumParamAsBoolViewModel : EnumParamAsBoolViewModel, IGroupableParameter
    {
        public WrapperEnumParamAsBoolViewModel(EnumParamAsBoolViewModel originalParam, bool hide, IMaterialConfigurationHelper configurationHelper) : base(originalParam.Parameter, originalParam.ValueOptions, originalParam.SelectedOption, hide, configurationHelper, originalParam.ValueListener, originalParam.TrueValue?.Value ?? -1, originalParam.FalseValue?.Value ?? -1)
        {
            OriginalParam = originalParam;
            originalParam.IsHiddenFromUser = true;
            IsHiddenFromUser = hide;
        }

        public EnumParamAsBoolViewModel OriginalParam { get; private set; }
        public IParameterPresenter OriginalParamPresenter => OriginalParam;

        /// <summary>
        /// This override is needed because hiding the original sets the shared parameter's hidden
        /// flag. The base getter would read that flag and hide this wrapper too.
        /// </summary>
        public override bool IsHiddenFromUser { get; internal set; }

        public override ParameterValueOption<double> SelectedOption
        {
            get => OriginalParam?.SelectedOption;
            set
            {
                // OriginalParam is null while the base constructor runs, because the base assigns
                // SelectedOption before OriginalParam is set. That initial assignment is therefore
                // ignored.
                if (OriginalParam == null)
                    return;

                OriginalParam.SelectedOption = value;
            }
        }
    }
}
