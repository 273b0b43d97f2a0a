/*
 * Looks up stored work parameter data by its hash string inside a transaction, closing the session
 * afterwards. UniqueResult gives null when no row has the hash and fails when more than one does.
 * Any failure is rolled back and rethrown with the hash in its message.
 */
using System;
using SylaNex.DataAccess.Model.Treatment;
using NHibernate;

namespace SylaNex.DataAccess.DAO
{
    public class WorkParamsDataDAOHibernate : GenericHibernateDAO<WorkParamsData, int>, IWorkParamsDataDAO
    {
        public WorkParamsData FindByHash(string hash)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            WorkParamsData result = null;

            try
            {
                transaction = session.BeginTransaction();

                var query = session.CreateQuery(@"FROM WorkParamsData w WHERE w.Hash=:hash");
                query.SetString("hash", hash);
                result = query.UniqueResult<WorkParamsData>();

                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw new NHibernate.Exceptions.DataException("Error FindByHash: " + hash, e);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }

            return result;
        }
    }
}
