/*
 * Extends the string-keyed material store with a delete that returns success and an error text,
 * and with lookups of material identifiers by one or several material classes.
 */
using SylaNex.Base.WorkParameters.Model.Materials;
using System.Collections.Generic;

namespace SylaNex.Base.WorkParameters.DAO
{
    public interface IMaterialDAO : IGenericDAO<Material, string>
    {
        bool DeleteItem(Material m, out string errorMessage);
        List<string> FindMaterialsByMaterialClass(List<string> materialClassList);
        List<string> FindMaterialsByMaterialClass(string materialClass);
    }
}
