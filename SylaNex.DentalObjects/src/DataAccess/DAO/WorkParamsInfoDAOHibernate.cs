/*
 * Reads and writes work parameter records together with the hash-keyed data they refer to, each
 * inside a session that HibernateUtil.Instance.Invoke provides.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using DentalConfig;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Exceptions;

namespace SylaNex.DataAccess.DAO
{
	public class WorkParamsInfoDAOHibernate : GenericHibernateDAO<WorkParamsInfo ,int>, IWorkParamsInfoDAO
	 {

        public WorkParamsInfo GetLatestForUser(string username)
        {
			return HibernateUtil.Instance.Invoke(delegate(ISession session)
		   {
			   WorkParamsInfo workParamsInfo = null;
			   try
			   {
				   // Queries WorkParamsInfoDentalShare with the newest modification first and
				   // keeps one row, so that row is the user's latest record.
				   IQuery query = session.CreateQuery("select wpInfo from WorkParamsInfoDentalShare wpInfo where wpInfo.Username=:username order by wpInfo.LastModificationDate desc");
				   query.SetString("username", username);
				   query.SetMaxResults(1);
					var data = query.List<WorkParamsInfo>();

				   if (data != null && data.Any())
				   {
					   workParamsInfo = data[0];
				   }
			   }
			   catch (Exception ex)
			   {
				   // Errors are only traced, so a failed query and a user with no records both
				   // return null.
				   Trace.WriteLine(ex.Message);
			   }
			   return workParamsInfo;
		   });
        }

        public override void Save(WorkParamsInfo item)
        {
			HibernateUtil.Instance.Invoke(delegate(ISession session)
		   {
			   ITransaction transaction = null;
			   try
			   {
				   transaction = session.BeginTransaction();

				   WorkParamsData workParamsData = item.WorkParamsData;

				   // The hash serves as the data's identifier. Unknown data is inserted and known
				   // data is merged, before the record itself is saved or updated.
				   if (session.Get<WorkParamsData>(workParamsData.Hash) == null)
					   session.Save(item.WorkParamsData);
				   else
					   session.Merge(item.WorkParamsData);

				   session.SaveOrUpdate(item);

				   // Flushes pending writes before the commit. On failure the transaction is
				   // rolled back and a DataException is thrown.
				   session.Flush();
				   transaction.Commit();

			   }
			   catch (Exception ex)
			   {
				   HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(ex, transaction, "Save WorkParamsInfo");
				   throw new NHibernate.Exceptions.DataException("Error saving item", ex);
			   }
			   finally
			   {
				   if (transaction != null) transaction.Dispose();
			   }

		   });
        }
	}
}
