/*
 * Turns a parameter name into display text for a multi-binding: the first bound value is the name,
 * the second a list of materials, and the result is the full name of the first material whose
 * ShortName matches exactly or, when none matches, the name itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.ToothWorkSelection.Converters
{
    public class DependentParamMaterialToDescriptionConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // At least two values are required, since fewer throws IndexOutOfRangeException;
            // values of another type become null.
            var paramName = values[0] as string;
            var materials = values[1] as IList<Material>;

            if (paramName == null)
            {
                return null;
            }

            if (materials != null)
            {
                var material = materials.FirstOrDefault(x => x.ShortName == paramName);
                if (material != null)
                {
                    return material.FullName;
                }
            }

            return paramName;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
