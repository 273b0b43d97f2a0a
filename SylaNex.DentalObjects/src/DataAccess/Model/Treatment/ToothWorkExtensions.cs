using System;
using System.Collections.Generic;
using System.Linq;
using DentalConfig;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;

namespace SylaNex.DataAccess.Model.Treatment;

/// <summary>
/// Provides Conversion methods for <see cref="ToothWork"/>
/// </summary>
public static class ToothWorkExtensions
{
    /// <summary>
    /// Gets the id of the tooth as localized string
    /// </summary>
    /// <param name="tw">ToothWork object to which extension applies</param>
    /// <returns>localized string representation of the tooth id</returns>
    public static string GetToothIdLocalized(this ToothWork tw)
    {
        // int.Parse throws when ToothId is null or not an integer, so a tooth id must be stored in
        // its numeric form before it can be localized.
        return I18nProvider.GetToothNumberForDisplay(int.Parse(tw.ToothId));
    }

    /// <summary>
    /// Compares the Parameters of this Object to the Parameters of an <see cref="original"/> toothwork.
    /// The result is a list to be used as child-List for a <see cref="ToothWorkHistory"/>
    /// </summary>
    /// <param name="current">Object to be extended</param>
    /// <param name="original">ToothWork to compare the extended object to</param>
    /// <returns>List of parameters that are not the same, or are not included in the <see cref="original"/> ToothWork</returns>
    /// <exception cref="ArgumentNullException">thrown if <paramref name="original"/> is null</exception>
    public static ICollection<AToothWorkParameter> GetWorkParameterChanges(this ToothWork current, ToothWork original)
    {
        if (original == null)
            throw new ArgumentNullException(nameof(original));

        //if the original has no parameters, consider everything as change
        if (original.Items == null || !original.Items.Any())
            return current.Items;

        // Only parameters that changed or are missing from the original are collected, and the
        // check runs one way. A parameter present only in the original is never reported.
        List<AToothWorkParameter> changedParameters = new();

        // Parameters that are neither numeric nor textual fall through both branches and are never
        // reported.
        foreach (AToothWorkParameter currentParameter in current.Items)
        {
            //is current a numeric parameter?
            if (currentParameter is NumericToothWorkParameter)
            {
                var currentParameterNumeric = currentParameter as NumericToothWorkParameter;
                // Matching is by ParameterString within the same parameter type. SingleOrDefault
                // throws if the original holds two numeric parameters with the same
                // ParameterString.
                var originalParameter = original.Items.OfType<NumericToothWorkParameter>()
                    .SingleOrDefault(x => x.ParameterString == currentParameterNumeric.ParameterString);

                // A parameter with no counterpart counts as a change, just as one whose value
                // differs does.
                if (originalParameter == null ||
                    !currentParameterNumeric.IsTheSame(originalParameter))
                    changedParameters.Add(currentParameterNumeric);
            }
            else if (currentParameter is TextualToothWorkParameter)
            {
                var currentParameterTextual = currentParameter as TextualToothWorkParameter;
                var originalParameter = original.Items.OfType<TextualToothWorkParameter>()
                    .SingleOrDefault(x => x.ParameterString == currentParameterTextual.ParameterString);

                if (originalParameter == null ||
                    !currentParameterTextual.IsTheSame(originalParameter))
                    changedParameters.Add(currentParameterTextual);
            }
        }

        return changedParameters;
    }

    public static void ReplaceParameters(this ToothWork toothWork, IEnumerable<AToothWorkParameter> parameters)
    {
        if (parameters == null)
            throw new ArgumentNullException(nameof(parameters));

        foreach (var parameter in parameters)
        {
            // A parameter with no match of the same type and ParameterString leaves the list
            // unchanged. Nothing is ever added or removed, so the item count stays the same.
            AToothWorkParameter parameterToReplace = null;
            if (parameter is NumericToothWorkParameter)
            {
                var numericToothWorkParameter = parameter as NumericToothWorkParameter;
                parameterToReplace = toothWork.Items.SingleOrDefault(x =>
                    x is NumericToothWorkParameter &&
                    ((NumericToothWorkParameter)x).ParameterString == numericToothWorkParameter.ParameterString);
            }
            else if (parameter is TextualToothWorkParameter)
            {
                var textualToothWorkParameter = parameter as TextualToothWorkParameter;
                parameterToReplace = toothWork.Items.SingleOrDefault(x =>
                    x is TextualToothWorkParameter &&
                    ((TextualToothWorkParameter)x).ParameterString == textualToothWorkParameter.ParameterString);
            }

            if (parameterToReplace != null)
            {
                int indexOfParameter = toothWork.Items.IndexOf(parameterToReplace);
                // The matched entry is swapped for the passed object in the same slot, so its
                // position in the list is kept.
                toothWork.Items[indexOfParameter] = parameter;
            }
        }
    }

    public static ICollection<ValuedAbstractMaterialParameter> GetMaterialParameterChanges(this ToothWork current,
        ToothWork original)
    {
        if (original == null)
            throw new ArgumentNullException(nameof(original));

        // If the original has no material parameters, consider everything as a change.
        if (original.MaterialParameterList == null || !original.MaterialParameterList.Any())
            return current.MaterialParameterList;

        // Only textual material parameters are compared. Any other kind of material parameter is
        // never reported as changed.
        List<ValuedAbstractMaterialParameter> changedParameters = new();

        foreach (var currentParameter in current.MaterialParameterList)
        {
            // Check if the parameter is of type ValuedTextualMaterialParameter
            if (currentParameter is ValuedTextualMaterialParameter textualMaterialParameter)
            {
                // Material parameters are matched by ShortName. Duplicate ShortNames in the
                // original make SingleOrDefault throw.
                var originalParameter = original.MaterialParameterList.OfType<ValuedTextualMaterialParameter>()
                    .SingleOrDefault(x =>
                        x.ShortName == textualMaterialParameter.ShortName);

                // ValueString uses the string != operator, so the comparison is ordinal and
                // case-sensitive. A null on one side and a value on the other counts as a change.
                if (originalParameter == null ||
                    originalParameter.ValueString != textualMaterialParameter.ValueString)
                    changedParameters.Add(textualMaterialParameter);
            }
        }

        return changedParameters;
    }

    public static void ReplaceMaterialParameterValues(this ToothWork toothWork,
        IEnumerable<ValuedAbstractMaterialParameter> parameters)
    {
        if (parameters == null)
            throw new ArgumentNullException(nameof(parameters));

        foreach (var parameter in parameters)
        {
            // Check if the parameter is of type ValuedTextualMaterialParameter
            if (parameter is ValuedTextualMaterialParameter textualMaterialParameter)
            {
                var parameterToReplace = toothWork.MaterialParameterList
                    .OfType<ValuedTextualMaterialParameter>()
                    .SingleOrDefault(x =>
                        x.ShortName == textualMaterialParameter.ShortName);

                if (parameterToReplace != null)
                {
                    // Only the value is copied onto the existing object. The instance in the list
                    // stays the same, unlike ReplaceParameters, which swaps the whole object.
                    parameterToReplace.ValueString = textualMaterialParameter.ValueString;
                }
            }
        }
    }
}
