/*
 * Orders enum values by their position in the parameter configuration's value list, matching each
 * value's keyword against the configured short names. Configured values sort before unconfigured
 * ones, and pairs that neither index decides fall back to numeric order. With no configuration,
 * the order is purely numeric.
 */
using System.Collections.Generic;
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    class EnumParamValueComparer : IComparer<DoubleEnumValue>
    {
        readonly Parameter _parameterConfig;

        public EnumParamValueComparer(Parameter parameterConfig)
        {
            this._parameterConfig = parameterConfig;
        }

        public int Compare(DoubleEnumValue x, DoubleEnumValue y)
        {
            int xIndex = _parameterConfig == null ? -1 : _parameterConfig.Values.FindIndex((ParameterValueBase val) => val.ShortName == x.Keyword);
            int yIndex = _parameterConfig == null ? -1 : _parameterConfig.Values.FindIndex((ParameterValueBase val) => val.ShortName == y.Keyword);

            if (xIndex != -1)
            {
                if (yIndex == -1)
                    return -1;

                // When both values are configured, their configured order decides. For example,
                // indices 3 and 1 give 2, so x sorts after y.
                return xIndex - yIndex;
            }

            if(yIndex != -1)
                return 1;

            return x.Value.CompareTo(y.Value);
        }
    }
}
