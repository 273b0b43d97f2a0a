/*
 * Reduces a value's metadata to restriction flags: Module is set only when a module restriction
 * exists and reports it is not met, and missing metadata at any level gives None.
 */
using SylaNex.DentalObjects.Model.Treatment.Parameters;

namespace SylaNex.ToothWorkSelection.Helpers
{
    internal static class ParameterValueMetadataExtensions
    {
        public static ValueRestrictions GetValueRestrictions(this ParameterValueMetadata metadata)
        {
            var result = ValueRestrictions.None;

            if (metadata != null && metadata.Restrictions != null && metadata.Restrictions.ModuleRestriction != null &&
                !metadata.Restrictions.ModuleRestriction.IsMet)
            {
                result |= ValueRestrictions.Module;
            }

            return result;
        }
    }
}
