/*
 * Picks a background brush for a parameter value shown in the selection UI. A configured override
 * resource key, when it is set and resolves to a brush, replaces every per-value color. Otherwise
 * the value is matched by type to build one or more lookup keywords, which are tried in order in
 * the color configuration. If none is configured, the color is taken from a CRC32 hash of the
 * first keyword, so the same keyword always gets the same color. That color is then adjusted
 * against an optional contrast brush, and types that are not recognized get DarkGray. The
 * single-value Convert goes through the multi-value path with no contrast brush.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DentalConfig;
using DentalConfig.Utils;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.ToothWorkSelection.ViewModels;

namespace SylaNex.ToothWorkSelection.Converters
{
    public class ParameterValueToBackgroundColorConverter : IMultiValueConverter, IValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The override is checked before the value is looked at. When it resolves to a brush,
            // every value gets that same brush.
            if (!string.IsNullOrEmpty(Config.ApplicationSettings.OptionsAndParametersColorOverrideResourceKey))
            {
                Brush brush =
                    ConfigBase.ColorParams.GetBrushFromXamlOrConfig(Config.ApplicationSettings.
                                                                       OptionsAndParametersColorOverrideResourceKey);

                if (brush != null)
                    return brush;
            }

            // values must hold at least two entries because values[1] is read below. The
            // single-value overload supplies null for the second one.
            object value = values[0];

            // unwrap SimpleTextParamValueViewModel
            SimpleTextParamValueViewModel vm = value as SimpleTextParamValueViewModel;
            if (vm != null)
                value = vm.InnerValue;

            // The contrast brush is optional. When it is null or not a SolidColorBrush, the hashed
            // fallback color is used without adjustment.
            SolidColorBrush contrastBrush = values[1] as SolidColorBrush;

            if (value is ParamTextValue)
            {
                ParamTextValue paramTextValue = (ParamTextValue) value;

                return GetBrush(paramTextValue.Parameter.ShortName, paramTextValue.ShortName, contrastBrush);
            }
            if (value is DependentParamTextValue)
            {
                DependentParamTextValue paramTextValue = (DependentParamTextValue) value;

                // Unlike the other cases, the value's translation string is tried before the
                // parameter's. The first string is also the one hashed if neither is configured.
                return GetBrush(contrastBrush, paramTextValue.TranslationString, paramTextValue.Parameter.TranslationString);
            }
            if (value is EnumParamAsBoolViewModel)
            {
                EnumParamAsBoolViewModel vmb = value as EnumParamAsBoolViewModel;
                // Uses a single key with the suffix ".AsBool", so the bool view of a parameter can
                // be colored separately from its enum values.
                return GetBrush(vmb.ParameterID + ".AsBool", contrastBrush);
            }
            if (value is ParameterValueOption<double>)
            {
                ParameterValueOption<double> param = (ParameterValueOption<double>) value;

                return GetBrush(param.Parameter.ShortName, param.Name, contrastBrush);
            }
            if (value is MappedValueViewModel)
                return GetBrush(((MappedValueViewModel)value).DisplayShortName, contrastBrush);

            if (value is ValueSetViewModel)
            {
                ValueSetViewModel vm2 = value as ValueSetViewModel;

                return GetBrush(vm2.ParameterID, vm2.LogicalShortName, contrastBrush);
            }
            else return Brushes.DarkGray;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(new object[] {value, null}, targetType, parameter, culture);
        }

        private SolidColorBrush GetBrush(string parameterShortName, string valueShortName, SolidColorBrush contrastBrush)
        {
            // For example, parameter "P" with value "V" tries "P.V" and then "P". If neither is
            // configured, the fallback color is hashed from "P.V".
            string id = string.Format("{0}.{1}", parameterShortName, valueShortName);
            return GetBrush(contrastBrush, id, parameterShortName);
        }

        private SolidColorBrush GetBrush(SolidColorBrush contrastBrush, params string[] keywords2Try)
        {
            SolidColorBrush brush = null;
            foreach (string keyword in keywords2Try)
            {
                brush = TryGetBrush(keyword);
                if (brush != null)
                    return brush;
            }

            // The fallback is hashed from the most specific keyword. An empty keyword array passes
            // "", which takes the constant branch in GetFallbackBrush.
            return GetFallbackBrush(keywords2Try.Length != 0 ? keywords2Try[0] : "", contrastBrush);
        }

        private SolidColorBrush GetBrush(string identifier, SolidColorBrush contrastBrush)
        {
            return TryGetBrush(identifier) ?? GetFallbackBrush(identifier, contrastBrush);
        }

        private SolidColorBrush TryGetBrush(string identifier)
        {
            if (ConfigBase.ColorParams.ColorAvailable(identifier))
            {
                System.Drawing.Color col = ConfigBase.ColorParams.GetColor(identifier);
                return new SolidColorBrush(Color.FromArgb(col.A, col.R, col.G, col.B));
            }
            return null;
        }

        private SolidColorBrush GetFallbackBrush(string s, SolidColorBrush contrastBrush)
        {
            // A null or empty identifier uses a fixed byte array instead of a hash, so all such
            // values share one color.
            byte[] hash = (s != null) && (s.Length > 0)
                              ? new CRC32().ComputeHash(s)
                              : new byte[] { 0x80, 0x80, 0x80, 0x80 };
            // Only the first three hash bytes become the red, green and blue channels. FromRgb
            // makes the color fully opaque.
            return AdjustLuminance(Color.FromRgb(hash[0], hash[1], hash[2]), contrastBrush);
        }

        private SolidColorBrush AdjustLuminance(Color color, SolidColorBrush contrastBrush)
        {
            if (contrastBrush == null)
                return new SolidColorBrush(color);

            // The contrasting color is calculated against the contrast brush's color with a factor
            // of 1.55, and a new brush is created on each call.
            return new SolidColorBrush(
                ColorUtil.CalculateContrastingColor(color, contrastBrush.Color,
                1.55));
        }

        #endregion

        #region IMultiValueConverter Members

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
