/*
 * Updates a tooth work's material parameters from a WorkDefinition and valued material presets.
 * The allowContinueOnMismatches flag is passed through, as in the other tooth-work configuration
 * services.
 */
using System.Collections.Generic;

using DentalConfig;

using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;

namespace SylaNex.DentalObjects.Utils.ToothWorkConfiguration
{
    public interface IMaterialParameterService
    {
        OpResult UpdateMaterialParametersForToothWork(ToothWork toothWorkToUpdate,
            IEnumerable<ValuedAbstractMaterialParameter> presets,
            WorkDefinition workDefinition,
            bool allowContinueOnMismatches);
    }
}
