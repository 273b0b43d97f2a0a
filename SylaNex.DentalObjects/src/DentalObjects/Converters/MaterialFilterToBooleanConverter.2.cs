using System;
using System.Globalization;
using System.Windows.Data;
using DentalConfig;
using DentalConfig.Utils;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects.Model;
using SylaNex.DentalObjects.Model.Material;

namespace SylaNex.DentalObjects.Converters;

[ValueConversion(typeof(MaterialFilter), typeof(bool))]
public class MaterialFilterToBooleanConverter : IValueConverter
{
    public WorkParamsInfo WorkParamsUsed { get; set; }
    public WorkParamsMachinePreferenceList WorkParamsMachinePreferenceList { get; set; }
    public ToothWork ToothWork { get; set; }

    public MaterialFilterMatcher MaterialFilterMatcher { get; set; }

    #region IValueConverter Member
        
    /// <param name="value">Value to convert</param>
    /// <param name="targetType">what is my target output type?</param>
    /// <param name="parameter">Is there a special parameter?</param>
    /// <param name="culture">The current culture to use for the computation</param>
    /// <returns>A converted value</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var materialFilter = value as MaterialFilter;

        if (materialFilter == null)
        {
            // Anything that is not a MaterialFilter, including null, is shown.
            return true;
        }

        var mach = this.WorkParamsUsed as WorkParamsInfoLocal;

        // Only local work parameter info can be looked up in the machine preference list; other
        // kinds count as not predefined.
        var machinePreference = mach != null && WorkParamsMachinePreferenceList != null &&
                                         WorkParamsMachinePreferenceList.GetValue(mach.Name, materialFilter);

        if (!materialFilter.IsEnabledForUserSelection)
        {
            // Filters not open for user selection are shown only if optional and either preferred
            // for the machine or the first match for the tooth's material.
            return materialFilter.IsOptional && (machinePreference || (this.MaterialFilterMatcher != null && ToothWork != null && this.MaterialFilterMatcher.IsFirstMatch(materialFilter, ToothWork.MaterialString)));
        }

        // Mandatory filters are always shown; optional ones need the machine preference or the
        // first-match rule.
        return (!materialFilter.IsOptional || (materialFilter.IsOptional & machinePreference) || (this.MaterialFilterMatcher != null && ToothWork != null && this.MaterialFilterMatcher.IsFirstMatch(materialFilter, ToothWork.MaterialString)));
    }

    /// <summary>
    /// ConvertBack
    /// </summary>
    /// <param name="value">Value to convert</param>
    /// <param name="targetType">what is my target output type?</param>
    /// <param name="parameter">Is there a special parameter?</param>
    /// <param name="culture">The current culture to use for the computation</param>
    /// <returns>A converted value</returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }

    #endregion
}
