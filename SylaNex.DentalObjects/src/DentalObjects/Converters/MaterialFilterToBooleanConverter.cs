/*
 * Turns a material filter into a visibility flag using the work parameter info, machine preference
 * list, tooth work and matcher set on the converter as properties. A non-filter value yields true.
 * Otherwise the flag combines whether the filter is optional, whether the user may select it,
 * whether the machine prefers it and whether it is the first match for the tooth work's material.
 * The converter is one-way.
 */
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using System;
using System.Windows.Data;

namespace SylaNex.DentalObjects.Converters
{
    [ValueConversion(typeof(MaterialFilter), typeof(bool))]
    public class MaterialFilterToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// These inputs come from properties rather than the binding, so each must be assigned
        /// before Convert runs; any that stay null simply drop their part of the check.
        /// </summary>
        public WorkParamsInfo WorkParamsUsed { get; set; }
        public WorkParamsMachinePreferenceList WorkParamsMachinePreferenceList { get; set; }
        public ToothWork ToothWork { get; set; }
        public MaterialFilterMatcher MaterialFilterMatcher { get; set; }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            MaterialFilter mf = value as MaterialFilter;
            // Anything that is not a MaterialFilter, including null, is reported as true.
            if (mf == null) return true;

            WorkParamsInfoLocal wiLocal = WorkParamsUsed as WorkParamsInfoLocal;
            // Machine preference counts only for local work parameter info; any other info type,
            // or a missing list, gives false.
            bool machinePreference = (wiLocal != null && WorkParamsMachinePreferenceList != null && WorkParamsMachinePreferenceList.GetValue(wiLocal.Name, mf));

            // Example: a filter not open to user selection and not optional is hidden, whatever
            // the preference or match.
            if (!mf.IsEnabledForUserSelection)
            {
                return (mf.IsOptional && (machinePreference || (MaterialFilterMatcher != null && ToothWork != null && MaterialFilterMatcher.IsFirstMatch(mf, ToothWork.MaterialString)))); //show automatically defined / determined by material, but not if only machine control is allowed   
            }
            else
            {
                // Example: a mandatory enabled filter is always shown, while an optional one needs
                // a machine preference or a first match.
                return (!mf.IsOptional || (mf.IsOptional && machinePreference) || (MaterialFilterMatcher != null && ToothWork != null && MaterialFilterMatcher.IsFirstMatch(mf, ToothWork.MaterialString)));
            }
        }
        /// <summary>
        /// Throws, so bind this converter one-way only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
