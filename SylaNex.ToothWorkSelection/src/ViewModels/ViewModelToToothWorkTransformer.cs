/*
 * Builds the parameter lists saved for a tooth work from the editor's text and enum presenters,
 * with one public overload per presenter kind. Both overloads create one top-level parameter per
 * accepted presenter and pass it to AddDependents, which walks that presenter's dependants and
 * attaches them to the same parameter.
 */
using System.Collections.Generic;
using System.Linq;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    /// <summary>
    /// Turns the editor's presenters back into tooth-work parameters: each root text or enum
    /// presenter gives one parameter holding its value, with the values of its active dependants
    /// (at any depth) under their unique ids. Wrappers give none, since their originals hold the
    /// values.
    /// </summary>
    public static class ViewModelToToothWorkTransformer
    {
        public static List<TextualToothWorkParameter> ConvertToToothWorkParameters(List<TextParamViewModel> presenters)
        {
            var result = new List<TextualToothWorkParameter>();
            // Any presenter that is not a root text presenter is skipped, and an empty input gives
            // an empty list.
            foreach (var root in presenters.OfType<RootTextParamViewModel>())
            {
                var param = new TextualToothWorkParameter
                {
                    TreatmentParameter = root.Parameter.Parameter,
                    ParameterString = root.ParameterID,
                    Value = (root.Value as SimpleTextParamValueViewModel)?.InnerValue as ParamTextValue,
                    DependentParameterList = new List<TextualDependentToothWorkParameter>()
                };
                AddDependents(param, root);
                result.Add(param);
            }
            return result;
        }

        public static List<NumericToothWorkParameter> ConvertToToothWorkParameters(List<EnumParamViewModel> presenters)
        {
            var result = new List<NumericToothWorkParameter>();
            // Unlike the text overload, a presenter with nothing selected gives no parameter at
            // all, and groupable presenters are left out.
            foreach (var presenter in presenters.Where(p => p is not IGroupableParameter && p.SelectedOption != null))
            {
                var param = new NumericToothWorkParameter
                {
                    TreatmentParameter = presenter.Parameter.Parameter,
                    ParameterString = presenter.ParameterID,
                    Value = presenter.SelectedOption.Value,
                    DependentParameterList = new List<TextualDependentToothWorkParameter>()
                };
                AddDependents(param, presenter);
                result.Add(param);
            }
            return result;
        }

        /// <summary>
        /// Recurses depth first but always adds to the top-level param, not to the dependant, so
        /// the result is flat and a grandchild sits beside its parent. An inactive or valueless
        /// dependant is skipped along with everything below it, because recursion runs only for
        /// dependants that pass the filter.
        /// </summary>
        private static void AddDependents(AToothWorkParameter param, IParameterPresenter parent)
        {
            foreach (var dependent in parent.Dependants.OfType<DependentTextParamViewModel>().Where(d => d.IsActive && d.Value != null))
            {
                param.AddDependentParameter(new TextualDependentToothWorkParameter(param, dependent.UniqueId, dependent.Value.LogicalShortName, dependent.ValueGroup.DependentParameter.Kind));
                AddDependents(param, dependent);
            }
        }
    }
}
