/*
 * String-keyed MaterialProperty data access plus a removal check that hands back a message.
 */
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.Base.WorkParameters.DAO
{
    public interface IMaterialPropertyDAO : IGenericDAO<MaterialProperty, string>
    {
        bool CanRemove(MaterialProperty item, out string message);
    }
}
