/*
 * Bit flags in a long: each member except Unspecified owns one bit, so reasons combine with |. For
 * example, PartAdded|ToothNumberChanged = 9, and Unspecified is 0.
 */
using System;

namespace SylaNex.DentalObjects.DentalCAD.Model
{
    [Flags]
    public enum ToothChangedReason : long
    {
        Unspecified                     = 0,
        PartAdded                       = 1 << 0,
        PartRemoved                     = 1 << 1,
        PartTypeChanged                 = 1 << 2,
        ToothNumberChanged              = 1 << 3,
        ProcessorUsedChanged            = 1 << 4,
        GroupNameChanged                = 1 << 5,
        RebuildAllGroupTreesAndUIsSoon  = 1 << 6
    }
}
