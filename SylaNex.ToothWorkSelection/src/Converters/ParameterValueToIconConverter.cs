/*
 * Maps the same parameter value types handled by the background converter to an icon from the icon
 * configuration. Values wrapped in a SimpleTextParamValueViewModel are unwrapped first. Keys are
 * tried from most to least specific, and the first configured icon is returned. Dependent values
 * use only their translation string as the key, with no default. Unrecognized types, or keys with
 * no icon, yield null. The conversion is one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.ToothWorkSelection.ViewModels;

namespace SylaNex.ToothWorkSelection.Converters
{
    public class ParameterValueToIconConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SimpleTextParamValueViewModel vm = value as SimpleTextParamValueViewModel;
            if (vm != null)
                value = vm.InnerValue;

            if (value is ParamTextValue)
            {
                ParamTextValue paramTextValue = (ParamTextValue) value;
                // Tries "<param>.<value>.Parameter", then "<param>.Parameter", then
                // "Default.Parameter".
                return TryGetValueIcon(paramTextValue.Parameter.ShortName, paramTextValue.ShortName);
            }
            else if (value is DependentParamTextValue)
            {
                return TryGetDepParamValueIcon((DependentParamTextValue)value);
            }
            else if (value is EnumParamAsBoolViewModel)
            {
                return TryGetParameterIcon(((EnumParamAsBoolViewModel)value).ParameterID);
            }

            if (value is ParameterValueOption<double>)
            {
                ParameterValueOption<double> param = (ParameterValueOption<double>) value;
                return TryGetValueIcon(param.Parameter.ShortName, param.Name);
            }
            if (value is MappedValueViewModel)
                return TryGetParameterIcon(((MappedValueViewModel) value).DisplayShortName);

            if (value is ValueSetViewModel)
            {
                ValueSetViewModel vm2 = value as ValueSetViewModel;
                return TryGetValueIcon(vm2.ParameterID, vm2.LogicalShortName);
            }
            return null;
        }

        private BitmapSource TryGetParameterIcon(string paramShortName)
        {
            // For example, "P" tries "P.Parameter" and then "Default.Parameter".
            return TryGetIcon(new[] {string.Format("{0}.Parameter", paramShortName), "Default.Parameter"});
        }

        private BitmapSource TryGetValueIcon(string paramShortName, string valueShortName)
        {
            return TryGetIcon(new[]
                              {
                                  string.Format("{0}.{1}.Parameter", paramShortName, valueShortName),
                                  string.Format("{0}.Parameter", paramShortName),
                                  "Default.Parameter"
                              });
        }

        private BitmapSource TryGetDepParamValueIcon(DependentParamTextValue value)
        {
            if (null == value)
                return null;

            // The translation string is used as the icon key as it stands, with no suffix and no
            // default key, so an unconfigured string yields null.
            return TryGetIcon(new[]
                              {
                                  value.TranslationString
                              });
        }

        /// <summary>
        /// Returns the icon for the first key, in array order, that has one configured, or null if
        /// none does.
        /// </summary>
        private static BitmapSource TryGetIcon(params string[] keys)
        {
            foreach (var key in keys)
                if (ConfigBase.Icon.ContainsIconForIndex(key))
                    return ConfigBase.Icon[key];

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
