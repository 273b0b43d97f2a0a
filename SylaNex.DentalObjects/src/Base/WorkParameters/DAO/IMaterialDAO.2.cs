/*
 * Extends the generic string-keyed data access for Material with a delete that reports an error
 * message and with lookups by material class.
 */
using System.Collections.Generic;
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.Base.WorkParameters.DAO
{
    public interface IMaterialDAO : IGenericDAO<Material, string>
    {
        bool DeleteItem(Material m, out string errorMessage);
        List<string> FindMaterialsByMaterialClass(List<string> materialClassList);
        List<string> FindMaterialsByMaterialClass(string materialClass);
    }
}
