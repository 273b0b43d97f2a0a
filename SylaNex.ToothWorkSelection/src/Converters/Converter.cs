/*
 * Two WPF value converters decide how material filter entries are shown. The first maps a bool to
 * Visibility, hiding a false entry only when the application setting to hide disabled material
 * filters is on. The second turns a MaterialFilter into a bool from the filter's enabled and
 * optional flags plus four settable context properties, which are read on every conversion; any of
 * them left null just drops its part of the test. Neither converter converts back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SylaNex.Base.WorkParameters.Infrastructure;
using SylaNex.DentalObjects;
using Config;
using SylaNex.DataAccess.Helper;
using System.Windows;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.Base.WorkParameters.Model.Treatment;

namespace SylaNex.ToothWorkSelection.Converters
{
    public class BooleanToVisibilityMaterialFilterEntryConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value counts as false.
            bool internalValue = (value as bool?) == true;

            if (internalValue)
                return (Visibility.Visible);
            else
            {
                // With the setting off, disabled entries stay visible too, so the result is
                // Visible in every case.
                return ApplicationSettings.HideDisabledMaterialFilters ? (Visibility.Collapsed) : (Visibility.Visible);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Always throws, so bindings through this converter can only run one way.
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }

    /// <summary>
    /// Set WorkParamsUsed, WorkParamsMachinePreferenceList, ToothWork and MaterialFilterMatcher
    /// before the binding evaluates; each one left null makes its check count as false.
    /// </summary>
    [ValueConversion(typeof(MaterialFilter), typeof(bool))]
    public class MaterialFilterToBooleanConverter : IValueConverter
    {
        public WorkParamsInfo WorkParamsUsed { get; set; }
        public WorkParamsMachinePreferenceList WorkParamsMachinePreferenceList { get; set; }
        public ToothWork ToothWork { get; set; }
        public MaterialFilterMatcher MaterialFilterMatcher { get; set; }

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            MaterialFilter matFilter = value as MaterialFilter;
            if (matFilter == null)
            {
                // Anything that is not a MaterialFilter, including null, yields true.
                return true;
            }

            WorkParamsInfoLocal wpUsedAsLocal = WorkParamsUsed as WorkParamsInfoLocal;
            // True only when the used parameters are a WorkParamsInfoLocal, a preference list is
            // present, and the list returns true for that parameter set's name and this filter.
            bool existsLocalParametersThatAreActual = wpUsedAsLocal != null &&
                                                            WorkParamsMachinePreferenceList != null &&
                                                            WorkParamsMachinePreferenceList.GetValue(wpUsedAsLocal.Name, matFilter);

            if (matFilter.IsEnabledForUserSelection == false)
            {
                // A filter closed to user selection gives true only if it is optional and either
                // the local parameters apply or the matcher reports a first match with the tooth
                // work's material string. A non-optional disabled filter gives false.
                return matFilter.IsOptional && (existsLocalParametersThatAreActual || (MaterialFilterMatcher != null && ToothWork != null && MaterialFilterMatcher.IsFirstMatch(matFilter, ToothWork.MaterialString)));
            }
            else
            {
                // An enabled filter that is not optional always gives true. An optional one needs
                // either of the same two conditions as above. For example, an enabled optional
                // filter with no local parameters and no first match gives false.
                return  matFilter.IsOptional == false ||
                (matFilter.IsOptional && existsLocalParametersThatAreActual != false ||
                 (MaterialFilterMatcher != null && ToothWork != null && MaterialFilterMatcher.IsFirstMatch(matFilter, ToothWork.MaterialString)));
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Always throws, so bindings can only run one way.
            throw new NotImplementedException();
        }
    }
}
