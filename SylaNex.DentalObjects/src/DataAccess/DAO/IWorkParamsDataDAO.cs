/*
 * Integer-keyed store for work parameter data that can also be found by a hash string.
 */
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.DataAccess.DAO
{
    public interface IWorkParamsDataDAO : IGenericDAO<WorkParamsData, int>
    {
        WorkParamsData FindByHash(string hash);
    }
}
