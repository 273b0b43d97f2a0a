/*
 * Data access contract for MaterialListLayout items keyed by string; adds no members.
 */
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.Base.WorkParameters.DAO
{
    public interface IMaterialListLayoutDAO : IGenericDAO<MaterialListLayout, string>
    {
    }
}
