using System;
using System.Collections.Generic;
using NHibernate;
/******************************************************************************************
* A generic database CRUD (create, read, update, delete) operations using NHibernate.
* See DAO Pattern http://www.oracle.com/technetwork/java/dataaccessobject-138824.html
* See http://www.hibernate.org/328.html#Generic-DAO
*
* We are using a generic DAO pattern here that a) takes care of all basic CRUD ops for any
* persistent class and b) can be easily extended by custom queries.
*
********************************************************************************************/


namespace SylaNex.DataAccess.  DAO
{



	/// <summary>
	/// Base for all DAOs. Each write opens its own transaction inside HibernateUtil.Instance.Invoke
	/// and commits before returning. On failure the transaction is passed to the error handler and
	/// the exception is rethrown wrapped, so callers never see the raw NHibernate exception.
	/// </summary>
	public abstract class GenericHibernateDAO<T, ID> : IGenericDAO<T,ID>
	{
		private Type persistentClass;


        public GenericHibernateDAO()
		{
            // Captured once so GetItem can use the non-generic session.Get overload.
            persistentClass = typeof(T);
		}

        /// <summary>
        /// Inserts or updates an item
        /// </summary>
        /// <param name="item">the Item to save</param>

        public virtual void Save (T item)
        {
          
            HibernateUtil.Instance.Invoke((session) =>
            {

                ITransaction tx = null;

                try
                {
                    tx = session.BeginTransaction();

                    // SaveOrUpdate lets one method serve both new and already persisted items, and
                    // NHibernate chooses between insert and update.
                    session.SaveOrUpdate(item);

                    tx.Commit();
                }
                catch (Exception he)
                {
                    HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(he, tx, "SaveOrUpdate");
                    throw new NHibernate.Exceptions.DataException("Error saving item", he);
                }
                finally
                {
                    // tx stays null when BeginTransaction itself throws, so both the handler and
                    // this Dispose can receive null.
                    tx?.Dispose();

                }
            });
        }

        /// <summary>
        /// Saves a list of items
        /// </summary>
        /// <param name="items">the list containing the items</param>
        public virtual void Save(IList<T> items)
        {
            ArgumentNullException.ThrowIfNull(items, "items");
            HibernateUtil.Instance.Invoke((session) =>
            {
                ITransaction tx = null;
                try
                {
                    tx = session.BeginTransaction();

                    // All items share one transaction that is committed once after the loop, so a
                    // failure on any item commits none of them. An empty list commits an empty
                    // transaction.
                    foreach (T p in items)
                        session.SaveOrUpdate(p);

                    tx.Commit();
                }
                catch (Exception he)
                {

                    HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(he, tx, "SaveOrUpdate Multiple");
                    throw new NHibernate.Exceptions.DataException("Error saving items", he);

                }
                finally
                {
                    tx?.Dispose();
                }
            });
        }


        public virtual T GetItem(ID id)
        {
            return HibernateUtil.Instance.Invoke((session) =>
            {
                try
                {
                    // session.Get returns null when no row has this id, so callers must check for
                    // null. Reads run without an explicit transaction.
                    return (T)session.Get(persistentClass, id);
                }
                catch (Exception he)
                {
                    throw new NHibernate.Exceptions.DataException("Error getting item", he);
                }
            }
        );
        }

        /// <summary>
        /// Retrieves a list of all the items in the database
        /// </summary>
        /// <returns>a List of type T</returns>
        public virtual IList<T> GetItems()
        {
            return  HibernateUtil.Instance.Invoke(
                (session) =>
                {
                    try
                    {
                        return session.CreateCriteria(typeof(T)).List<T>();
                    }
                    catch (Exception e)
                    {
                        // This method wraps in DataAccessException rather than DataException, so
                        // callers catching failures have to handle both types.
                        throw new DataAccessException("Error getting items" , e);
                    }
                });
        
        }

        public virtual void DeleteItem(T item)
        {
            HibernateUtil.Instance.Invoke(
                    (session) =>
                    {
                        ITransaction tx = null;
                        try
                        {
                            tx = session.BeginTransaction();
                            session.Delete(item);
                            tx.Commit();

                        }
                        catch (Exception he)
                        {
                            HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(he, tx, "DeleteItem");
                            throw new NHibernate.Exceptions.DataException("Error deleting item", he);
                        }
                        finally
                        {
                            tx?.Dispose();
                        }
                    });
         }
    }
}
