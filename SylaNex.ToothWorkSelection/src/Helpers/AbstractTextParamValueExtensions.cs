/*
 * Checks whether a text parameter value matches a short name by switching on its concrete
 * view-model type, since each type compares a different name property. Represents uses exact
 * ordinal equality, and for a value set it compares the name of the value currently shown.
 * CanRepresent can ignore case and, for a value set, tests every candidate. Any other subtype
 * throws NotImplementedException.
 */
using SylaNex.ToothWorkSelection.ViewModels;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace SylaNex.ToothWorkSelection.Helpers
{
    static class AbstractTextParamValueExtensions
    {
        public static bool Represents(this AbstractTextParamValue value, string shortName)
        {
            switch (value)
            {
                case SimpleTextParamValueViewModel v: return v.LogicalShortName == shortName;
                case MappedValueViewModel v: return v.MappedValueName == shortName;
                case ValueSetViewModel v: return v.DisplayShortName == shortName;
                default: throw new NotImplementedException("Unsupported implementation of AbstractTextParamValue");
            }
        }

        public static bool CanRepresent(this AbstractTextParamValue value, string shortName, bool ignoreCase = false)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            switch (value)
            {
                case SimpleTextParamValueViewModel v: return string.Equals(v.LogicalShortName, shortName, comparison);
                case MappedValueViewModel v: return string.Equals(v.MappedValueName, shortName, comparison);
                // Any candidate may match here, so this can be true while the set shows a
                // different value or none.
                case ValueSetViewModel v: return v.Values.Any(v => string.Equals(v.DisplayShortName, shortName, comparison));
                default: throw new NotImplementedException("Unsupported implementation of AbstractTextParamValue");
            }
        }        
    }
}
