/*
 * Checks whether an enum parameter view model matches a short name. Represents is the
 * case-sensitive form of CanRepresent. Only EnumParamAsBoolViewModel is handled, compared by
 * ParameterID, and any other subtype throws NotImplementedException.
 */
using SylaNex.ToothWorkSelection.ViewModels;
using System;

namespace SylaNex.ToothWorkSelection.Helpers
{
    static class EnumParamViewModelExtensions
    {
        public static bool Represents(this EnumParamViewModel value, string shortName)
        {
            return value.CanRepresent(shortName);
        }

        public static bool CanRepresent(this EnumParamViewModel value, string shortName, bool ignoreCase = false)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            switch (value)
            {
                case EnumParamAsBoolViewModel v: return string.Equals(v.ParameterID, shortName, comparison);
                default: throw new NotImplementedException("Unsupported implementation of EnumParamViewModel");
            }
        }
    }
}
