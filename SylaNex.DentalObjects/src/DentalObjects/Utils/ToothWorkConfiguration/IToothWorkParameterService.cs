/*
 * Adds a WorkDefinition's parameters to a tooth work, given preset parameters, project metadata
 * and a loader-error log. IToothWorkInflationService.InflateToothWork takes the same inputs plus
 * material presets.
 */
using System.Collections.Generic;

using DentalConfig;

using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Persister.Loader;

namespace SylaNex.DentalObjects.Utils.ToothWorkConfiguration
{
    public interface IToothWorkParameterService
    {
        OpResult AddParametersFromWorkDefinitionToToothWork(ToothWork toothWorkToUpdate,
            WorkDefinition workDefinition, 
            IList<AToothWorkParameter> presetToothWorkParameters,
            InMemoryLog<DentalProjectLoaderError> progressLog,
            DentalProjectMetadata dentalProjectMetadata,
            bool allowContinueOnMismatches);
    }
}
