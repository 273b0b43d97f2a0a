/*
 * Bit flags for value restrictions; Module is the only non-zero bit.
 */
using System;

namespace SylaNex.ToothWorkSelection.Helpers
{
    [Flags]
    public enum ValueRestrictions
    {
        None = 0,
        Module = 1
    }
}
