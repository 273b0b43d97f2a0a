/*
 * Attaches dependent textual parameters to a parent tooth-work parameter, given a default value
 * and textual presets. It returns an OpResult and writes into an InMemoryLog of
 * DentalProjectLoaderError entries.
 */
using System.Collections.Generic;

using DentalConfig;

using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.Persister.Loader;

namespace SylaNex.DentalObjects.Utils.ToothWorkConfiguration
{
    public interface IDependentToothWorkParameterService
    {
        OpResult AddDependentParametersToParentParameter(
            AToothWorkParameter parentParameter,
            IEnumerable<DependentTextualParameter> dependentParameters,
            object parameterDefaultValue,
            IList<TextualDependentToothWorkParameter> presets,
            InMemoryLog<DentalProjectLoaderError> progressLog);

    }
}
