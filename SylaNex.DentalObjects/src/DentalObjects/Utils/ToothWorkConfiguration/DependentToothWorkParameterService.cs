/*
 * Builds the tree of textual dependent parameters below a tooth work parameter and stores it as a
 * flat list on that parameter. The public method walks the top-level dependent parameters, and the
 * private method descends recursively, level by level. At each level one value is picked: the
 * value named by a matching preset, or else the first value available. The presets list is shared
 * across the whole walk, and each preset is removed once matched. A preset whose value cannot be
 * found stops the walk with an error result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DentalConfig;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.Persister.Loader;
using log4net;

namespace SylaNex.DentalObjects.Utils.ToothWorkConfiguration;

public class DependentToothWorkParameterService(ILog logger)
    : IDependentToothWorkParameterService
{
    private readonly ILog _logger = logger;

    /// <summary>
    /// Adds one entry per top-level dependent parameter that yields a value for
    /// parameterDefaultValue, followed by its descendants. A parameter with no value and no preset
    /// is skipped silently. The presets list is mutated, so afterwards the caller holds only the
    /// presets this call did not consume.
    /// </summary>
    public OpResult AddDependentParametersToParentParameter(
        AToothWorkParameter parentParameter,
        IEnumerable<DependentTextualParameter> dependentParameters,
        object parameterDefaultValue,
        IList<TextualDependentToothWorkParameter>? presets,
        InMemoryLog<DentalProjectLoaderError>? progressLog)
    {
        // Fill Parameter List
        foreach (var topLevelDependentParameter in dependentParameters)
        {
            // Without a preset any value passes, so the first value offered by the configuration
            // becomes the choice.
            Func<DependentParamTextValue, bool> dependentParamTextValueFilter = _ => true;
            // Presets are matched on UniqueId, while the entry created below stores ShortName.
            var preset = presets?.FirstOrDefault(p => p.DependentParameterString == topLevelDependentParameter.UniqueId);
            if (preset != null)
            {
                dependentParamTextValueFilter = dependentParamTextValue => dependentParamTextValue.ShortName == preset.DependentParamValueString;
                // Removing the preset stops it from matching again; a second preset with the same
                // key would be used at the next visit to this parameter.
                presets!.Remove(preset);
            }
            var firstDependentValue =
                topLevelDependentParameter.GetDependentValuesFromObject(parameterDefaultValue)
                    .FirstOrDefault(dependentParamTextValueFilter);
            if (firstDependentValue != null)
            {
                // Add
                var dependentParameterToothWork = new TextualDependentToothWorkParameter
                {
                    DependentParameterString = topLevelDependentParameter.ShortName,
                    DependentParamValueString = firstDependentValue.ShortName,
                    ParentParameter = parentParameter,
                    DependentParameterKind = topLevelDependentParameter.Kind
                };
                // The entry is added before its descendants, and the recursion appends to this
                // same DependentParameterList, so the list ends up flat in depth-first pre-order.
                parentParameter.AddDependentParameter(dependentParameterToothWork);
                
                // Fill ParameterList of next TW Param
                var res = BuildDependentParameterChain(dependentParameterToothWork, parameterDefaultValue,
                    firstDependentValue, topLevelDependentParameter,                  
                    parentParameter.DependentParameterList, presets, progressLog);
                // The first failure anywhere below stops the whole walk, and entries already added
                // stay on the parent parameter.
                if (!res.Success)
                {
                    return res;
                }

            }

            // A missing value is an error only when a preset asked for it; without a preset the
            // parameter is simply left out.
            if (preset != null && firstDependentValue == null)
            {
                _logger.ErrorFormat("Dependent parameter value {1} for parameter {0} could not be found in material configuration", preset.DependentParameterString, preset.DependentParamValueString);
                var msg = ConfigBase.Translation.StringFormat("SylaNex.Import.DependentParameterValueMismatch", preset.DependentParameterString, preset.DependentParamValueString);
                progressLog?.Error(msg, DentalProjectLoaderError.DependentParameterValueMismatch); 
                return OpResult.FromError(new Exception(msg));
            }
            
        }
    
        return OpResult.FromSuccess();
   
    }

    /// <summary>
    /// Adds the next level of dependent parameters under parentChainLink and recurses into each
    /// one, appending every created entry to chain.
    /// </summary>
    private OpResult BuildDependentParameterChain(
        TextualDependentToothWorkParameter parentChainLink,
        object topLevelParameterValue,
        DependentParamTextValue higherLevelDependentParameterValue,
        DependentTextualParameter higherLevelDependentParameter,
        IList<TextualDependentToothWorkParameter> chain, 
        IList<TextualDependentToothWorkParameter>? presets,
        InMemoryLog<DentalProjectLoaderError>? progressLog)
    {
        IEnumerable<DependentTextualParameter> lowerLevelDependentParameters;
        // A nested dependent takes its child parameters from the value group of the value chosen
        // for it. A parameter directly under the tooth work parameter takes them from the
        // top-level value object.
        if (higherLevelDependentParameter.ParentDependent != null)
        {
            // Get Values from parent dependent
            lowerLevelDependentParameters = higherLevelDependentParameter.GetDependentParameters(
                higherLevelDependentParameterValue.ValueGroup.BaseValueDep);
        }
        else
        {
            // Get Values from ToothWork Param Value 
            lowerLevelDependentParameters = higherLevelDependentParameter.GetDependentParametersFromObject(topLevelParameterValue);
        }

        foreach (var currentLevelDependentParameter in lowerLevelDependentParameters)
        {
            Func<DependentParamTextValue, bool> dependentParamTextValueFilter = _ => true;
            TextualDependentToothWorkParameter? preset = null;
            if (presets != null)
            {
                preset = presets.FirstOrDefault(x => x.DependentParameterString == currentLevelDependentParameter.UniqueId);
                if (preset != null)
                {
                    dependentParamTextValueFilter = dependentParamTextValue => dependentParamTextValue.ShortName == preset.DependentParamValueString;
                    presets.Remove(preset);
                }
            }

            // The candidates are only those values allowed by the value chosen one level up.
            var firstDependentValue =
                currentLevelDependentParameter.GetDependentValues(higherLevelDependentParameterValue)
                    .FirstOrDefault(dependentParamTextValueFilter);
            // The key is the dotted path from the top: with ShortNames A, B and C the entries are
            // A, A.B and A.B.C. Each entry keeps the top-level tooth work parameter as
            // ParentParameter, not the chain link.
            if (firstDependentValue != null)
            {
                // Add
                var dependentParameterToothWork = new TextualDependentToothWorkParameter
                {
                    DependentParameterString =  $"{parentChainLink.DependentParameterString}.{currentLevelDependentParameter.ShortName}",
                    DependentParamValueString = firstDependentValue.ShortName,
                    DependentParameterKind = currentLevelDependentParameter.Kind,
                    ParentParameter  = parentChainLink.ParentParameter
                };
                chain.Add(dependentParameterToothWork);


                // Recurse
                var chainResult = BuildDependentParameterChain(dependentParameterToothWork, topLevelParameterValue,
                    firstDependentValue, currentLevelDependentParameter,                  
                    chain, presets, progressLog);
                if (!chainResult.Success)
                {
                    return chainResult;
                }

            }
            
            // The mismatch is handled as at the top level, and the error result is passed up
            // unchanged through each level of recursion.
            if (preset != null && firstDependentValue == null)
            {
                _logger.ErrorFormat("Dependent parameter value {1} for parameter {0} could not be found in material configuration", preset.DependentParameterString, preset.DependentParamValueString);
                var msg = ConfigBase.Translation.StringFormat("SylaNex.Import.DependentParameterValueMismatch", preset.DependentParameterString, preset.DependentParamValueString);
                progressLog?.Error(msg, DentalProjectLoaderError.DependentParameterValueMismatch); 
                return OpResult.FromError(new Exception(msg));
            }
        }
        // Also reached when there are no lower-level parameters, which is where the recursion
        // ends.
        return OpResult.FromSuccess();

    }
}
