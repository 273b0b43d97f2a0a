/*
 * Holds an optional project Guid and a URI string; records compare by value.
 */
using System;

namespace SylaNex.DentalObjects.Utils.ToothWorkConfiguration
{

    public record DentalProjectMetadata(Guid? ProjectGuid, string ProjectUri);
}
