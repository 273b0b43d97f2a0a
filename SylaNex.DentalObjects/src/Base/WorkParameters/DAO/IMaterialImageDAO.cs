/*
 * Data access contract for MaterialImage items keyed by string; adds no members.
 */
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.Base.WorkParameters.DAO
{
    public interface IMaterialImageDAO : IGenericDAO<MaterialImage, string>
    {
    }
}
