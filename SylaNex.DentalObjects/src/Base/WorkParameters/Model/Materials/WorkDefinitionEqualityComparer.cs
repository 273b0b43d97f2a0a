using System.Collections.Generic;

namespace SylaNex.Base.WorkParameters.Model.Materials
{
    /// <summary>
    /// Two definitions are equal when their work type and material short names match.
    /// </summary>
    public class WorkDefinitionEqualityComparer : IEqualityComparer<WorkDefinition>
    {
        public bool Equals(WorkDefinition x, WorkDefinition y)
        {
            //Check whether the compared objects reference the same data.
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            //Check whether any of the compared objects is null.
            if (x == null || y == null)
            {
                return false;
            }

            //Check whether the work types and materials are equal.
            return x.WorkType.ShortName == y.WorkType.ShortName && x.Material.ShortName == y.Material.ShortName;
        }

        public int GetHashCode(WorkDefinition obj)
        {
            //Check whether the object is null
            if (obj == null)
            {
                return 0;
            }

            //Get hash code for the work type.
            int hashWorkType = unchecked(17 * 23) + obj.WorkType.GetHashCode();

            //Get hash code for the material.
            int hashMaterial = obj.Material.GetHashCode();

            //Calculate the combined hash code.
            return hashWorkType * 23 + hashMaterial;
        }
    }
}
