/*
 * Declares a translator that also exposes work-type view configuration items, picks a material
 * parameter's display mode from its name, material and values, and reorders parameter presenters.
 */
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Utils;
using System.Collections.Generic;

namespace SylaNex.ToothWorkSelection.Helpers
{
    public interface IMaterialConfigurationHelper : ITranslator
    {
        IReadOnlyCollection<ParameterBase> WorkTypeViewConfigurationItems { get; }
        ParameterDisplayMode GetMaterialParameterDisplayType(string parameterName, string materialName, IEnumerable<string> parameterValues);
        IEnumerable<IParameterPresenter> Sort(IEnumerable<IParameterPresenter> parameterPresenters);
    }
}
