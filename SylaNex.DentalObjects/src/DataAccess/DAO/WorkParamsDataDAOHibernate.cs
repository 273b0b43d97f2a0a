/*
 * Looks up stored work parameter data by its hash string and wraps any query failure in a
 * DataException that names the hash.
 */
using SylaNex.DataAccess.Model.Treatment;
using NHibernate;

namespace SylaNex.DataAccess.DAO
{
	public class WorkParamsDataDAOHibernate : GenericHibernateDAO<WorkParamsData, int>, IWorkParamsDataDAO
	 {

        public WorkParamsData FindByHash(string hash)
        {
            return HibernateUtil.Instance.Invoke(delegate(ISession session)
            {
				WorkParamsData data = null;
                try
                {
					IQuery query = session.CreateQuery("FROM WorkParamsData w WHERE w.Hash=:hash");
					query.SetString("hash", hash);

					// UniqueResult gives null when no row matches, so an unknown hash returns
					// null.
					data = query.UniqueResult<WorkParamsData>();
                }
                catch (System.Exception ex)
                {
                    throw new NHibernate.Exceptions.DataException("Error FindByHash: " + hash, ex);
                }
                return data;
            });
        }
	}
}
