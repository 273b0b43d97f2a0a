/*
 * Turns tooth work templates into new tooth works that carry full material and tooth work
 * parameter sets. Existing tooth works can be passed in and are first reduced to templates. Every
 * template is registered with a MaterialResolutionHelper, which is then prepared once with the
 * optional resolver. A second pass resolves each template's work type and work definition, builds
 * a fresh ToothWork marked as old work, and inflates it. Inflation runs the material parameter
 * service first and the tooth work parameter service second, and the first failure of any kind
 * ends the whole run with an error result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Persister.Loader;
using log4net;

namespace SylaNex.DentalObjects.Utils.ToothWorkConfiguration
{
    /// <summary>
    ///  Converts <see cref="ToothWork"/> items from their pre defined params to the inflated versions of the params. A <see cref="ToothWork"/> item with
    ///  a defined <see cref="Treatment"/> and <see cref="WorkType"/> contains the unique
    ///  ID but no actual parameters that can be changed by the user on work modifications in
    ///  the GUI and none, if no material is chosen. This service converts such pre defined
    ///  <see cref="ToothWork"/> items by adding the missing params.
    /// </summary>
    /// <remarks>
    ///  Without creating these actual parameters the VerbalDescription and all other properties
    ///  update methods fail.
    /// </remarks>
    public class ToothWorkInflationService(ILog logger) : IToothWorkInflationService
    {
        /// <summary>
        /// Both parameter services are built here from the constructor's logger rather than
        /// supplied by the caller, and the tooth work parameter service gets its own dependent
        /// parameter service with the same logger.
        /// </summary>
        private readonly IMaterialParameterService _materialParameterService = new MaterialParameterService(logger);
        private readonly IToothWorkParameterService _toothWorkParameterService = new ToothWorkParameterService(logger, new DependentToothWorkParameterService(logger));

        /// <summary>
        /// Wraps each given tooth work in a template keyed by its tooth ID and forwards everything
        /// else unchanged to the template path, so both entry points share one resolution and
        /// inflation flow.
        /// </summary>
        public OpResult<List<ToothWork>> CreateInflatedToothWorksFromExistingToothWorks(List<ToothWork> oldToothWorks, WorkParamsInfo workParamsInfo, InMemoryLog<DentalProjectLoaderError> progressLog, DentalProjectMetadata dentalProjectMetadata, MaterialResolver? materialResolver = null, bool allowContinueOnMismatches = false)
        {
            // ToDictionary throws an ArgumentException if two tooth works share a ToothId, so each
            // tooth may appear only once.
            var toothWorkTemplatesByToothId = oldToothWorks.Select(tw => (tw.ToothId, new ToothWorkTemplate(tw))).ToDictionary();
            return CreateInflatedToothWorksFromTemplates(toothWorkTemplatesByToothId, workParamsInfo, progressLog, dentalProjectMetadata, materialResolver, allowContinueOnMismatches);
        }

        public OpResult<List<ToothWork>> CreateInflatedToothWorksFromTemplates(Dictionary<string, ToothWorkTemplate> toothWorkTemplatesByToothId, WorkParamsInfo workParamsInfo, InMemoryLog<DentalProjectLoaderError> progressLog, DentalProjectMetadata dentalProjectMetadata, MaterialResolver materialResolver, bool allowContinueOnMismatches = false)
        {
            var result = new List<ToothWork>();

            // The helper gets its work type lookup from a DAO factory built on the same work
            // parameter info it is given.
            var materialResolutionHelper = new MaterialResolutionHelper(workParamsInfo, DAOFactory.CreateFromWorkParams(workParamsInfo).WorkTypeDAO);
            // All templates are registered before the single prepare call, so the lookups in the
            // second loop run against the full set of teeth, work types and material strings.
            foreach (var (toothId, toothWorkPreset) in toothWorkTemplatesByToothId)
            {
                materialResolutionHelper.Add(toothId, toothWorkPreset.WorkTypeString, toothWorkPreset.MaterialString, toothWorkPreset.MaterialDisplayName);
            }
            materialResolutionHelper.PrepareGetWorkDefinitionForMaterialAndWorkType(materialResolver);

            foreach (var (toothId, toothWorkPreset) in toothWorkTemplatesByToothId)
            {
                // An unknown work type string aborts the whole run rather than skipping the tooth;
                // the tooth ID must parse as an integer for the message, or int.Parse throws a
                // FormatException.
                var workType = materialResolutionHelper.GetWorkType(toothWorkPreset.WorkTypeString);
                if (workType == null)
                {
                    var errorMsg = ConfigBase.Translation.StringFormat("SylaNex.Import.UnknownReconstruction",
                        I18nProvider.GetToothNumberForDisplay(int.Parse(toothId)),
                        toothWorkPreset.WorkTypeString);
                    // The progress log is optional; with null the error still reaches the caller
                    // through the returned result.
                    progressLog?.Error(errorMsg, DentalProjectLoaderError.UnknownReconstruction);
                    return OpResult.FromError<List<ToothWork>>(errorMsg);
                }

                // A missing definition is reported as a material not supported for this
                // reconstruction and also aborts the run.
                var workDefinition = materialResolutionHelper.GetWorkDefinitionForToothWorkTemplate(toothWorkPreset);
                if (workDefinition == null)
                {
                    var errorMsg = ConfigBase.Translation.StringFormat("SylaNex.Import.NotSupportedMaterialForReconstruction",
                        I18nProvider.GetToothNumberForDisplay(int.Parse(toothId)),
                        workType.WorkName,
                        toothWorkPreset.MaterialString);
                    progressLog?.Error(errorMsg, DentalProjectLoaderError.NotSupportedMaterialForReconstruction);
                    return OpResult.FromError<List<ToothWork>>(errorMsg);
                }

                // The material comes from the resolved work definition, not from the template's
                // material string; the parameter lists start empty here and are filled by
                // InflateToothWork.
                var resultToothWork = new ToothWork
                {
                    ToothId = toothId,
                    WorkType = workType,
                    Material = workDefinition.Material,
                    IsOldWork = true
                };
                // The item is listed before inflation, but any inflation failure returns an error
                // result instead of the list, so a partly inflated list never reaches the caller.
                result.Add(resultToothWork);

                var inflateToothWorkResult = InflateToothWork(resultToothWork, workDefinition, toothWorkPreset.MaterialParameterPresets, toothWorkPreset.ToothWorkParameterPresets, progressLog, dentalProjectMetadata, allowContinueOnMismatches);
                if (!inflateToothWorkResult.Success)
                {
                    return OpResult.FromError<List<ToothWork>>(inflateToothWorkResult.Errors);
                }
            }

            return OpResult.FromSuccess(result);
        }

        /// <summary>
        /// Material parameters are applied first, and a failure there returns at once, so tooth
        /// work parameters are only added after a successful material update;
        /// allowContinueOnMismatches is passed on to both services.
        /// </summary>
        public OpResult InflateToothWork(ToothWork toothWorkToInflate, WorkDefinition workDefinition, IEnumerable<ValuedAbstractMaterialParameter> materialParameterPresets, IList<AToothWorkParameter> toothWorkParameterPresets, InMemoryLog<DentalProjectLoaderError> progressLog, DentalProjectMetadata dentalProjectMetadata, bool allowContinueOnMismatches)
        {
            var updateMaterialParamsResult = _materialParameterService.UpdateMaterialParametersForToothWork(toothWorkToInflate, materialParameterPresets, workDefinition, allowContinueOnMismatches);
            if (!updateMaterialParamsResult.Success)
            {
                return updateMaterialParamsResult;
            }

            return _toothWorkParameterService.AddParametersFromWorkDefinitionToToothWork(toothWorkToInflate, workDefinition, toothWorkParameterPresets, progressLog, dentalProjectMetadata, allowContinueOnMismatches);
        }

        /// Serializable representation of a <see cref="ToothWork"/> item
        public record ToothWorkTemplate(string WorkTypeString, string MaterialString, IEnumerable<ValuedAbstractMaterialParameter> MaterialParameterPresets, IList<AToothWorkParameter> ToothWorkParameterPresets)
        {
            // Material parameters do not have a way to serialize their display name, so store it additionally
            private readonly string? _materialDisplayName;

            /// <summary>
            /// Captures the tooth work's work type and material strings and its parameter
            /// collections, plus the material's display name when a material is set.
            /// </summary>
            public ToothWorkTemplate(ToothWork toothWorkPreset) : this(toothWorkPreset.WorkTypeString, toothWorkPreset.MaterialString, toothWorkPreset.MaterialParameterList, toothWorkPreset.Items)
            {
                _materialDisplayName = toothWorkPreset.Material?.DisplayName;
            }

            /// <summary>
            /// Templates built through the positional constructor have no stored display name and
            /// fall back to the raw material string, as do tooth works whose material or display
            /// name is null.
            /// </summary>
            public string MaterialDisplayName => _materialDisplayName ?? MaterialString;
        }
    }
}
