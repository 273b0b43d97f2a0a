/*
 * Integer-keyed store of work parameter info that can fetch the latest entry for a user name.
 */
using SylaNex.DataAccess.Model;

namespace SylaNex.DataAccess.DAO
{
    public interface IWorkParamsInfoDAO : IGenericDAO<WorkParamsInfo, int>
    {
        WorkParamsInfo GetLatestForUser(string username);
    }
}
