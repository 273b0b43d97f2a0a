/*
 * Reads and writes work parameter records, each carrying a WorkParamsData object keyed by its
 * hash. GetLatestForUser returns a user's newest shared record. Save stores the data object first
 * and then the record that refers to it, all in one transaction. Sessions come from HibernateUtil
 * and are closed in a finally block.
 */
using System;
using System.Diagnostics;
using System.Linq;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using DentalConfig;
using NHibernate;


namespace SylaNex.DataAccess.DAO
{
    public class WorkParamsInfoDAOHibernate : GenericHibernateDAO<WorkParamsInfo, int>, IWorkParamsInfoDAO
    {
        /// <summary>
        /// Only WorkParamsInfoDentalShare rows are searched; the newest LastModificationDate wins
        /// and at most one row is fetched. Returns null when the user has none.
        /// </summary>
        public WorkParamsInfo GetLatestForUser(string username)
        {
            var session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            WorkParamsInfo bestMatch = null;

            try
            {
                transaction = session.BeginTransaction();

                var query =
                    session.CreateQuery(
                        "select wpInfo from WorkParamsInfoDentalShare wpInfo where wpInfo.Username=:username order by wpInfo.LastModificationDate desc");
                query.SetString("username", username);
                query.SetMaxResults(1);
                var results = query.List<WorkParamsInfo>();
                if (results != null && results.Any())
                {
                    bestMatch = results[0];
                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                // Failures are only traced and rolled back, not rethrown, so the caller gets null
                // just as when nothing matches.
                Trace.WriteLine(e.Message);
                transaction.Rollback();
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }

            return bestMatch;
        }

        public override void Save(WorkParamsInfo item)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            try
            {
                transaction = session.BeginTransaction();

                //It's necessary to manually save the item inside
                var dataInsideItem = item.WorkParamsData;

                // The hash is the data object's identifier: a new hash is inserted, while a known
                // one is merged, which copies its state onto the instance just loaded by Get.
                var existingDataInDb = session.Get<WorkParamsData>(dataInsideItem.Hash);
                if (existingDataInDb == null)
                {
                    session.Save(dataInsideItem);
                }
                else
                {
                    session.Merge(dataInsideItem);
                }

                session.SaveOrUpdate(item);
                session.Flush();
                transaction.Commit();
            }
            catch (Exception e)
            {
                if (transaction != null) transaction.Rollback();
                throw new NHibernate.Exceptions.DataException("Error saving item", e);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }
    }
}
