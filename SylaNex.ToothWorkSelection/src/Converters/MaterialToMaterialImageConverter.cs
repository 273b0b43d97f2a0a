/*
 * Two one-way WPF multi-value converters that turn material data into an image for display. The
 * first takes a material and an optional flag. When the flag is false, the image comes from the
 * material's own bitmap. When it is true, the image is a configured icon found through a chain of
 * fallbacks. The second takes a parameter short name and a material list. It prefers the bitmap of
 * the matching material, then falls back to the same icon chain. Neither supports ConvertBack.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.ToothWorkSelection.Converters
{
    public class MaterialToMaterialImageConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing or empty values array yields null, so the bound image shows nothing.
            if ((values == null) || (values.Length < 1))
                return null;

            Material material = values[0] as Material;
            if (material == null)
                return null;

            bool useParameterImage = false;
            // The second value is optional. If it is missing, null or not a bool, the flag stays
            // false and the material's own bitmap is used.
            if (values.Length > 1)
                useParameterImage = (values[1] as bool?).GetValueOrDefault();

            if (useParameterImage)
            {
                // The icon key is built from the short name, so a ShortName of "ABC" looks up
                // "ABC.Material". If that key is absent, the generic default key is tried, then
                // the NoImage placeholder.
                string keyword = string.Format("{0}.Material", material.ShortName);
                if (ConfigBase.Icon.ContainsIconForIndex(keyword))
                    return ConfigBase.Icon[keyword];

                if (ConfigBase.Icon.ContainsIconForIndex("Default.Material"))
                    return ConfigBase.Icon["Default.Material"];

                return MaterialImage.NoImage;
            }
            else
                return material.BitmapImage;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class DependentParamMaterialToMaterialImageConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Unlike the first converter, this one does no length check, so values must have at
            // least two entries.
            string paramName = values[0] as string;
            IList<Material> materials = values[1] as IList<Material>;

            if (paramName == null)
                return null;

            if (materials != null)
            {
                // The match compares the exact short name, and with duplicate names the first
                // material in the list wins.
                Material material = materials.FirstOrDefault(x => (x.ShortName == paramName));

                if (material != null)
                {
                    return material.BitmapImage;
                }
            }

            // Reached when the list is null or no material matches. From here the fallback chain
            // is the same as the first converter's, but keyed by the parameter name.
            string keyword = string.Format("{0}.Material", paramName);
            if (ConfigBase.Icon.ContainsIconForIndex(keyword))
                return ConfigBase.Icon[keyword];

            if (ConfigBase.Icon.ContainsIconForIndex("Default.Material"))
                return ConfigBase.Icon["Default.Material"];

            return MaterialImage.NoImage;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
