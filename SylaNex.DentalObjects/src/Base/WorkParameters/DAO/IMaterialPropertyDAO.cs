/*
 * Adds to the string-keyed material property store a removal check that returns a flag plus an
 * explanatory message.
 */
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.Base.WorkParameters.DAO
{
    public interface IMaterialPropertyDAO : IGenericDAO<MaterialProperty, string>
    {
        bool CanRemove(MaterialProperty item, out string message);
    }
}
