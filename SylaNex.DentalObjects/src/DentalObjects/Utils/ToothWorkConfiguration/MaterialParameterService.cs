/*
 * Fills a tooth work's material parameter list from the material parameters defined on a work
 * definition, applying textual presets where they match. The public method first checks that every
 * preset names a known parameter. It then builds one valued parameter per definition through the
 * private helper, which picks either the preset's value or the definition's default. With
 * allowContinueOnMismatches set, unknown names and unknown values are logged as warnings and
 * defaults are used, instead of an error result being returned.
 */
using System.Collections.Generic;
using System.Linq;
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using log4net;
using SylaNex.DataAccess.Model.Treatment;

#pragma warning disable CS0618 // Type or member is obsolete

namespace SylaNex.DentalObjects.Utils.ToothWorkConfiguration;

public class MaterialParameterService(ILog logger) : IMaterialParameterService
{
    private readonly ILog _logger = logger;

    public OpResult UpdateMaterialParametersForToothWork(ToothWork toothWorkToUpdate, IEnumerable<ValuedAbstractMaterialParameter> presets, 
        WorkDefinition workDefinition, bool allowContinueOnMismatches)
    {
        _logger.InfoFormat("Processing material parameters for tooth {0}", toothWorkToUpdate.ToothId);
        // Only textual presets are considered; presets of other types play no part in either the
        // check or the values.
        var valuedTextualMaterialParameterPresets = presets.OfType<ValuedTextualMaterialParameter>().ToList();
        var valuedTextualMaterialParameterPresetKeys = valuedTextualMaterialParameterPresets.Select(mp => mp.ShortName).ToList();
        var workDefinitionMaterialParameters = workDefinition.Material.MaterialParameters;
        var materialParameterDefinitions = workDefinitionMaterialParameters.Select(mp => mp.ShortName).ToList();
        
        // Except yields each unknown name once: presets X, X and Q checked against definitions X
        // and Y give just Q.
        var unknownMaterialParameters = valuedTextualMaterialParameterPresetKeys.Except(materialParameterDefinitions).ToList();
        if (unknownMaterialParameters.Any())
        {
            if (!allowContinueOnMismatches)
            {
                _logger.ErrorFormat("Unknown material parameter(s): {0} for material {1}", string.Join(", ", unknownMaterialParameters), workDefinition.Material?.ShortName);
                // The tooth id is parsed as an integer only on this path, to format the display
                // tooth number in the message.
                return OpResult.FromError(ConfigBase.Translation.StringFormat("SylaNex.Import.UnknownMaterialParameters", I18nProvider.GetToothNumberForDisplay(int.Parse(toothWorkToUpdate.ToothId)), string.Join(", ", unknownMaterialParameters)));
            }
            else
            {
                _logger.WarnFormat("Ignoring unknown material parameter(s): {0} for material {1}", string.Join(", ", unknownMaterialParameters), workDefinition.Material?.ShortName);
            }
        }
        // The definitions drive the loop, so a parameter without a preset still gets an entry
        // holding its default.
        foreach(var materialParameterDefinition in workDefinitionMaterialParameters)
        {
            var result = CreateValuedMaterialParameter(materialParameterDefinition, valuedTextualMaterialParameterPresets);
            if (!result.Success)
            {
                if (!allowContinueOnMismatches)
                {
                    return result;
                }
                else
                {
                    _logger.WarnFormat("Using default value of material parameter {0} for material {1}", materialParameterDefinition.ShortName, workDefinition.Material?.ShortName);
                    // With an empty preset list the helper has no preset to check, so this retry
                    // cannot fail and yields the definition's default value.
                    result = CreateValuedMaterialParameter(materialParameterDefinition, new List<ValuedTextualMaterialParameter>());
                }
            }
            // Entries are appended, so parameters already on the list are kept.
            toothWorkToUpdate.MaterialParameterList.Add(result.Result!);
        }

        return OpResult.FromSuccess();
    }
    /// <summary>
    /// Uses the first preset with the definition's ShortName. For a definition with values a and b,
    /// a preset value of b yields b, while c yields an error.
    /// </summary>
    private OpResult<ValuedTextualMaterialParameter> CreateValuedMaterialParameter(
        MaterialParameter materialParameterDefinition,
        List<ValuedTextualMaterialParameter> valuedMaterialParameterPresets)
    {
        TextualMaterialParameterValue? mpValue = materialParameterDefinition.DefaultValue;

        var parameterPreset = valuedMaterialParameterPresets.FirstOrDefault(mp => mp.ShortName == materialParameterDefinition.ShortName);
        if (parameterPreset != null)
        {
            // A definition without a Values list also leads to the error below whenever a preset
            // is present.
            mpValue = materialParameterDefinition.Values?.FirstOrDefault(v => v.ShortName == parameterPreset.ValueString);
            if (mpValue == null)
            {
                _logger.ErrorFormat("Unknown material parameter value {1} for parameter {0}", parameterPreset.ShortName, parameterPreset.ValueString);
                return OpResult.FromError<ValuedTextualMaterialParameter>(ConfigBase.Translation.StringFormat("SylaNex.Import.UnknownMaterialParameterValue", parameterPreset.Description, parameterPreset.ValueString));
            }
        }

        return OpResult.FromSuccess(new ValuedTextualMaterialParameter(materialParameterDefinition) { Value = mpValue });
    }
}
