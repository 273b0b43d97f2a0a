/*
 * A flags enum stored as short, where Both equals Lower | Upper (1 | 2 = 3) and None is 0.
 */
using System;

namespace SylaNex.DentalObjects.DentalCAD.Model
{
    [Serializable, Flags]
    public enum JawType : short
    {
        None = 0,
        Lower = 1,
        Upper = 2,
        Both = 3
    }
}
