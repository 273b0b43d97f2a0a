/*
 * Integer-keyed WorkParamsInfo access plus a latest-entry lookup for a user name.
 */
using SylaNex.DataAccess.Model;

namespace SylaNex.DataAccess.DAO
{
    public interface IWorkParamsInfoDAO : IGenericDAO<WorkParamsInfo, int>
    {
        WorkParamsInfo GetLatestForUser(string username);

    }
}
