/*
 * Fills a tooth work with the parameters its work definition declares, taking values from matching
 * presets where present and from the definition's defaults otherwise. Three passes run in fixed
 * order: plain numeric parameters, numeric enum parameters, then textual parameters, with the
 * first two drawing on the same list of numeric presets. Enum and textual parameters hand their
 * chosen value to the dependent parameter service, which adds the child parameters for that value.
 * A failure returns its result at once and leaves the parameters already added on the tooth work.
 * With allowContinueOnMismatches, unknown textual values and dependent parameter failures are
 * logged as warnings and loading goes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.Persister.Loader;
using log4net;

namespace SylaNex.DentalObjects.Utils.ToothWorkConfiguration
{
    public class ToothWorkParameterService(ILog logger, IDependentToothWorkParameterService dependentToothWorkParameterService) : IToothWorkParameterService
    {
        private readonly ILog _logger = logger;
        private readonly IDependentToothWorkParameterService _dependentToothWorkParameterService = dependentToothWorkParameterService;

        /// <summary>
        /// A null preset list is treated as empty, so every parameter then takes its definition
        /// default.
        /// </summary>
        public OpResult AddParametersFromWorkDefinitionToToothWork(ToothWork toothWorkToUpdate, WorkDefinition workDefinition, IList<AToothWorkParameter> presetToothWorkParameters, InMemoryLog<DentalProjectLoaderError> progressLog, DentalProjectMetadata dentalProjectMetadata, bool allowContinueOnMismatches)
        {
            // OfType keeps only numeric presets here; the textual presets are filtered out
            // separately for the last pass.
            var presetNumericParameters = presetToothWorkParameters?.OfType<NumericToothWorkParameter>().ToList() ?? [];
            var numericAddResult = AddNumericToothWorkParameters(toothWorkToUpdate, workDefinition.GetNumericParams(false), presetNumericParameters);
            if (!numericAddResult.Success)
            {
                return numericAddResult;
            }

            // Numeric enum presets are looked up in the same numeric preset list, matched by short
            // name.
            var numericEnumAddResult = AddNumericEnumToothWorkParameters(toothWorkToUpdate, workDefinition.GetNumericEnumParams(false), presetNumericParameters, progressLog, dentalProjectMetadata, allowContinueOnMismatches);
            if (!numericEnumAddResult.Success)
            {
                return numericEnumAddResult;
            }

            var presetTextualParameters = presetToothWorkParameters?.OfType<TextualToothWorkParameter>().ToList() ?? [];
            var textualAddResult = AddTextualToothWorkParameters(toothWorkToUpdate, workDefinition.GetTextualParams(false), presetTextualParameters, progressLog, allowContinueOnMismatches);
            if (!textualAddResult.Success)
            {
                return textualAddResult;
            }

            return OpResult.FromSuccess();
        }

        /// <summary>
        /// Adds one parameter per numeric definition entry; this pass has no failure path and
        /// always returns success.
        /// </summary>
        private static OpResult AddNumericToothWorkParameters(ToothWork toothWorkToUpdate, IList<NumericWorkTypeParameter> numericWorkTypeParameters, List<NumericToothWorkParameter> presets)
        {
            // Clamps into the range from MinValue to MaxValue: with a range of 0.5 to 2.0, a
            // preset of 3.0 becomes 2.0, 0.1 becomes 0.5, and 1.2 is kept.
            double ClipValueToValidRange(double value, NumericWorkTypeParameter workTypeParameter)
            {
                if (value < workTypeParameter.MinValue)
                {
                    return workTypeParameter.MinValue;
                }

                if (value > workTypeParameter.MaxValue)
                {
                    return workTypeParameter.MaxValue;
                }

                return value;
            }

            // returns the value of the passed preset or the default value from the workTypeParameter, if the preset is null or cannot be cast to double
            double GetPresetOrDefaultValue(NumericWorkTypeParameter workTypeParameter, NumericToothWorkParameter? preset)
            {
                // A missing preset, or one whose value is not a double, falls back to the
                // definition's default value, which is not clamped.
                if (preset?.Value is double presetValue)
                {
                    // Restrict out of range input to the min/max value
                    return ClipValueToValidRange(presetValue, workTypeParameter);
                }

                return workTypeParameter.Value;
            }

            foreach (var workTypeParameter in numericWorkTypeParameters)
            {
                // Presets match by short name ignoring case; with duplicate names only the first
                // preset counts, and presets that match no definition entry are ignored.
                var matchingPreset = presets.FirstOrDefault(p => p.ShortName.Equals(workTypeParameter.ShortName, StringComparison.InvariantCultureIgnoreCase));
                var newParam = new NumericToothWorkParameter
                {
                    TreatmentParameter = workTypeParameter.Parameter,
                    Value = GetPresetOrDefaultValue(workTypeParameter, matchingPreset)
                };
                toothWorkToUpdate.AddItem(newParam);
            }
            return OpResult.FromSuccess();
        }

        /// <summary>
        /// Unlike the plain numeric pass, preset values are not clamped here, and a missing default
        /// is logged rather than failing the load.
        /// </summary>
        private OpResult AddNumericEnumToothWorkParameters(ToothWork toothWorkToUpdate, IList<NumericEnumWorkTypeParameter> numericEnumWorkTypeParameters, List<NumericToothWorkParameter> presets, InMemoryLog<DentalProjectLoaderError> progressLog, DentalProjectMetadata dentalProjectMetadata, bool allowContinueOnMismatches)
        {
            foreach (var workTypeParameter in numericEnumWorkTypeParameters)
            {
                var newParam = new NumericToothWorkParameter
                {
                    TreatmentParameter = workTypeParameter.Parameter,
                };
                var preset = presets.FirstOrDefault(p => p.ShortName.Equals(workTypeParameter.ShortName, StringComparison.InvariantCultureIgnoreCase));

                DoubleEnumValue? enumValue = null;
                // A matching preset wins over the default; the explicit cast expects its value to
                // hold a double.
                if (preset != null)
                {
                    // Case is needed here because when loading from a tooth template, this may create a new NumericToothWorkParameter
                    newParam.Value = preset.Value;
                    enumValue = new DoubleEnumValue { Value = (double)preset.Value };
                }
                else if (workTypeParameter.Value != null)
                {
                    newParam.Value = workTypeParameter.Value.Value;
                    enumValue = workTypeParameter.Value;
                }
                else
                {
                    // With neither preset nor default the parameter is still added below, but
                    // without a value and without dependents; the metadata may be null, which
                    // leaves the ID and URI empty in the message.
                    _logger.Error($"Numeric enum param {workTypeParameter.ShortName} does not have the default value specified. " +
                                  $"Skipping it for project with id {dentalProjectMetadata?.ProjectGuid} loaded from '{dentalProjectMetadata?.ProjectUri}'");
                }

                // The parent is added before its dependents are resolved, so it stays on the tooth
                // work even when the dependent step fails.
                toothWorkToUpdate.AddItem(newParam);

                // A null value disables the parameter and with it all dependent parameters
                if (enumValue != null)
                {
                    // Also add the dependent parameters
                    var addDependentParamsResult = _dependentToothWorkParameterService.AddDependentParametersToParentParameter(newParam, workTypeParameter.Parameter.DependentParameters, enumValue, preset?.DependentParameterList, progressLog);
                    // In lenient mode the dependent failure is only logged and the remaining enum
                    // parameters are still processed.
                    if (!addDependentParamsResult.Success)
                    {
                        if (!allowContinueOnMismatches)
                        {
                            return addDependentParamsResult;
                        }
                        _logger.WarnFormat("Ignoring dependent parameters of numeric parameter {0}", workTypeParameter.ShortName);
                    }
                }
            }

            return OpResult.FromSuccess();
        }

        /// <summary>
        /// Textual presets match on ParameterString with case-sensitive equality, unlike the
        /// case-insensitive short name match of the numeric passes.
        /// </summary>
        private OpResult AddTextualToothWorkParameters(ToothWork toothWorkToUpdate, IList<TextualWorkTypeParameter> textualWorkTypeParameters, List<TextualToothWorkParameter> presets, InMemoryLog<DentalProjectLoaderError> progressLog, bool allowContinueOnMismatches)
        {
            /**
             * The <see cref="TextualWorkTypeParameter"/> defines the possible parameter values in  <see cref="TextualWorkTypeParameter.Parameter"/>, but the actual value is defined in another table.
             * The concrete value is stored in <see cref="TextualWorkTypeParameter.Value"/>. Since we parse the actual
             * ToothWorkParameters in the "xyz_Data.xml", we do not need the concrete values and thus:
             * We add the <see cref="TextualToothWorkParameter"/>s with  <see cref="TreatmentParameter"/> (tooth work parameters of type <see cref="TextualWorkTypeParameter"/> only contain the <see cref="TextualWorkTypeParameter.Parameter"/>
             */
            foreach (var workTypeParameter in textualWorkTypeParameters)
            {
                var newParam = new TextualToothWorkParameter { TreatmentParameter = workTypeParameter.Parameter };

                var presetTextualParam = presets.FirstOrDefault(x => x.ParameterString == workTypeParameter.Parameter.ShortName);
                ParamTextValue? paramValue;
                if (presetTextualParam != null)
                {
                    // Case is needed here because when loading from a tooth template, this may create a new TextualToothWorkParameter without correct materials applied
                    paramValue = (ParamTextValue?)presetTextualParam.Value;
                    // A null value from the cast counts as an unknown value: strict mode logs it
                    // to the progress log and fails, while lenient mode logs a warning and uses
                    // the definition default.
                    if (paramValue == null)
                    {
                        // As in the inflation service, the tooth ID must parse as an integer for
                        // this message.
                        var errorMsg = ConfigBase.Translation.StringFormat("SylaNex.Import.UnknownParameterValue", I18nProvider.GetToothNumberForDisplay(int.Parse(toothWorkToUpdate.ToothId)), presetTextualParam.Description, presetTextualParam.ValueString);
                        if (!allowContinueOnMismatches)
                        {
                            progressLog?.Error(errorMsg, DentalProjectLoaderError.UnknownParameterValue);
                            return OpResult.FromError(errorMsg);
                        }
                        _logger.WarnFormat("{0} Using the default value instead.", errorMsg);

                        paramValue = workTypeParameter.Value;
                        // Dropping the preset also drops its dependent parameter list, so
                        // dependents are then built from the default value alone.
                        presetTextualParam = null;
                    }
                }
                else
                {
                    // Without a matching preset the definition's value is used, which may itself
                    // be null.
                    paramValue = workTypeParameter.Value;
                }

                newParam.Value = paramValue;
                toothWorkToUpdate.AddItem(newParam);

                // Dependents are requested even when the value is null, unlike the numeric enum
                // pass, which skips them for a missing value.
                var addDependentParamsResult = _dependentToothWorkParameterService.AddDependentParametersToParentParameter(newParam, workTypeParameter.Parameter.DependentParameterList, paramValue, presetTextualParam?.DependentParameterList, progressLog);
                if (!addDependentParamsResult.Success)
                {
                    if (!allowContinueOnMismatches)
                    {
                        // In strict mode the dependent failure ends the textual pass, and the
                        // parent parameter already added stays on the tooth work.
                        return addDependentParamsResult;
                    }
                    _logger.WarnFormat("Ignoring dependent parameters of textual parameter {0}", workTypeParameter.ShortName);
                }
            }

            return OpResult.FromSuccess();
        }
    }
}
