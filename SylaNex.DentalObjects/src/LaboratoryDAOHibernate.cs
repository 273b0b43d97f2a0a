/*
 * Stores and looks up Laboratory rows through sessions handed out by
 * HibernateUtil.Instance.Invoke, adding an update, a search by name and an id-assigning insert to
 * the generic DAO. Save replaces the inherited SaveOrUpdate: an id of -1 is replaced by the
 * current highest id plus one inside the transaction, and any other id is inserted only if no row
 * has it yet. Each write runs in its own transaction, which on failure goes through the shared
 * rollback handler before the error is rethrown wrapped.
 */
using System;
using System.Collections.Generic;
using SylaNex.DataAccess.Model;
using NHibernate;

namespace SylaNex.DataAccess. DAO
{
    class LaboratoryDAOHibernate 
        : GenericHibernateDAO <Laboratory, int>, ILaboratoryDAO
    {
        /// <summary>
        /// Unlike Save, this assigns and checks no id: session.Update is for a laboratory whose row
        /// already exists, and any failure is rolled back and rethrown as a DataException.
        /// </summary>
        public void Update(Laboratory item)
        {

            HibernateUtil.Instance.Invoke(
                  (session) =>
                  {

                      ITransaction tx = null;
                      try
                      {
                          tx = session.BeginTransaction();

                          // update
                          session.Update(item);

                          tx.Commit();
                      }
                      catch (Exception he)
                      {
                          HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(he, tx, "Update Laboratory");
                          throw new NHibernate.Exceptions.DataException("Error saving item", he);
                      }
                      finally
                      {
                          tx?.Dispose();

                      }
                  });
        }

        /// <summary>
        /// Compares LaboratoryName for equality only and returns an empty list when nothing
        /// matches; on failure the searched name goes into the exception message.
        /// </summary>
        public IList<Laboratory> FindByName(string name)
        {
           return HibernateUtil.Instance.Invoke(
                    (session) =>
                    {
                        IList<Laboratory> labs = new List<Laboratory>();
                        try
                        {

                            IQuery q = session.CreateQuery("FROM Laboratory l WHERE l.LaboratoryName=:labName");
                            q.SetString("labName", name);
                            labs = q.List<Laboratory>();

                        }
                        catch (Exception he)
                        {
                            throw new NHibernate.Exceptions.DataException("Error FindByName: " + name, he);

                        }
                        return labs;
                    });
        }

        override public void Save(Laboratory item)
        {
            HibernateUtil.Instance.Invoke(
                   (session) =>
                   {

                       ITransaction tx = null;
                       try
                       {
                           tx = session.BeginTransaction();

                           // An id of -1 marks a new laboratory whose id is to be allocated here,
                           // inside the same transaction as the insert.
                           if (item.LaboratoryId == -1)
                           {
                               object nextId = session.CreateQuery("SELECT MAX(l.LaboratoryId) FROM Laboratory l").UniqueResult();
                               // MAX returns null on an empty table, so the first laboratory gets
                               // 1; if the highest existing id is 7, the new one gets 8.
                               int tmpId = (nextId != null) ? int.Parse(nextId.ToString()) + 1 : 1;
                               item.LaboratoryId = tmpId;

                           }
                           else{
                                // check if id is unique
                                IQuery q = session.CreateQuery("SELECT count(*) FROM Laboratory l WHERE l.LaboratoryId=:id");
                                q.SetInt32("id",item.LaboratoryId);

                                // A count above zero means the requested id is taken; the throw
                                // sits inside the try, so it is rolled back and ends up wrapped in
                                // a DataAccessException.
                                if (int.Parse(q.UniqueResult().ToString()) > 0)
                                    throw new NonUniqueIdentifierException(Config.Translation["ErrorLaboratoryNonUniqueId"]);
                          }

                          session.Save(item);
                          tx.Commit();
                       }
                       catch (Exception he)
                       {

                           HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(he, tx, "Save Laboratory");

                           throw new DataAccessException("Error adding Laboratory", he);
                       }
                       finally
                       {
                           tx?.Dispose();
                       }
                   });
        }
    }
}
