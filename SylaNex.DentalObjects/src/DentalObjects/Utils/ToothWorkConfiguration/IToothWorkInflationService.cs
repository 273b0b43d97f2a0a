using System.Collections.Generic;

using DentalConfig;

using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.Base.WorkParameters.Model.Materials;

using SylaNex.Persister.Loader;
using static SylaNex.DentalObjects.Utils.ToothWorkConfiguration.ToothWorkInflationService;

namespace SylaNex.DentalObjects.Utils.ToothWorkConfiguration
{
    /// <summary>
    /// Both Create methods default materialResolver to null and allowContinueOnMismatches to false.
    /// C# copies default values into each call site, so a changed default applies only after
    /// callers recompile. InflateToothWork has no defaults and needs every argument. Templates are
    /// keyed by tooth id string, so there is at most one template per tooth id.
    /// ToothWorkInflationService is imported with using static, so its static members and nested
    /// types resolve here without a prefix.
    /// </summary>
    public interface IToothWorkInflationService
    {
        /// <summary>
        /// This method sets the materials and parameters on the tooth works. 
        /// If existing parameter values do not match the configuration and if allowContinueOnMismatches==true, then the parameters from the configuration are used instead of the existing ones.
        /// The configuration data is taken from WorkDefinition in the (config) TableWorkHandler. 
        /// As the result contains Nothing, the tooth works in the list are modified. It does not contain material parameters though.
        /// Materials are serialized instead of material parameters.
        /// </summary>
        OpResult<List<ToothWork>> CreateInflatedToothWorksFromExistingToothWorks(
            List<ToothWork> oldToothWorks, 
            WorkParamsInfo workParamsInfo, 
            InMemoryLog<DentalProjectLoaderError> progressLog, 
            DentalProjectMetadata dentalProjectMetadata,
            MaterialResolver materialResolver= null,
            bool allowContinueOnMismatches = false);

        /// <summary>
        /// As the result contains Nothing, the tooth works in the list are modified. They contain maaterial parameters though, instead the materials themselves.
        /// </summary>
        OpResult<List<ToothWork>> CreateInflatedToothWorksFromTemplates(
            Dictionary<string, ToothWorkTemplate> toothWorkTemplatesByToothId, 
            WorkParamsInfo workParamsInfo, InMemoryLog<DentalProjectLoaderError> progressLog, 
            DentalProjectMetadata dentalProjectMetadata, 
            MaterialResolver materialResolver = null,
            bool allowContinueOnMismatches = false);

        /// <summary>
        /// This method also sets the material parameters on the tooth work object before setting the material, so it does the full configuration of tooth work as it concerns materials.
        /// The configuration data is taken from WorkDefinition in the (config) TableWorkHandler. 
        /// As the result contains Nothing, the tooth works in the list are modified.
        /// </summary>
        OpResult InflateToothWork(ToothWork toothWorkToInflate, WorkDefinition workDefinition, IEnumerable<ValuedAbstractMaterialParameter> materialParameterPresets, IList<AToothWorkParameter> toothWorkParameterPresets, InMemoryLog<DentalProjectLoaderError> progressLog, DentalProjectMetadata dentalProjectMetadata, bool allowContinueOnMismatches);
    }
}
