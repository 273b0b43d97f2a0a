/*
 * Resolves the brush for a shade view model in a fixed order. An explicit Background wins.
 * Otherwise a configured color under "ToothColor.<DisplayShortName>" is used. Anything else,
 * including null, other value types or an unconfigured name, gets a Transparent brush. The
 * conversion is one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using DentalConfig;
using DentalConfig.Utils;
using SylaNex.ToothWorkSelection.ViewModels;

namespace SylaNex.ToothWorkSelection.Converters
{
    /// <summary>
    /// returns the brush for a specific tooth color by either
    /// - using the background brush defined on the value view model,
    /// - looking up a configured color by the shade name
    /// </summary>
    public class MetadataThenNameToBrushConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                string sName = null;
                if (value is SimpleTextParamValueViewModel)
                {
                    SimpleTextParamValueViewModel vm = (SimpleTextParamValueViewModel) value;
                    if (vm.Background != null)
                        return vm.Background;

                    // Only reached when no Background is set. The display short name then drives
                    // the configuration lookup.
                    sName = vm.DisplayShortName;
                }
                else if (value is MaterialColorValueViewModel)
                {
                    MaterialColorValueViewModel vm = (MaterialColorValueViewModel) value;
                    if (vm.Background != null)
                        return vm.Background;

                    sName = vm.DisplayShortName;
                }

                // sName stays null for value types other than the two view models handled above,
                // so those skip straight to Transparent.
                if (sName != null)
                {
                    // check configuration for color definition
                    string keyword = "ToothColor." + sName;
                    // For example, the shade "A2" is looked up as "ToothColor.A2". If no color is
                    // configured under that key, the code falls through to Transparent.
                    if (ConfigBase.ColorParams.ColorAvailable(keyword))
                    {
                        System.Drawing.Color col = ConfigBase.ColorParams.GetColor(keyword);
                        // The System.Drawing color is copied channel by channel into a WPF color,
                        // and its alpha is kept.
                        return new SolidColorBrush(Color.FromArgb(col.A, col.R, col.G, col.B));
                    }
                }
            }

            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
