/*
 * Provides shared save, get, list and delete operations over NHibernate for one entity type, which
 * subclasses fix through the type arguments. Every method takes a session from
 * HibernateUtil.Instance and calls CloseSession in a finally block, so the close runs whether the
 * work succeeds or throws. Writes run inside a transaction that is committed on success and rolled
 * back on failure. Failures are rethrown wrapped in a DataException or DataAccessException, with
 * the original as the inner exception. Apart from the mapped type, no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using SylaNex.DataAccess.Model;
using NHibernate;
using NHibernate.Exceptions;

namespace SylaNex.DataAccess.DAO
{
    /// <summary>
    /// Implementazione NHibernate del generico DAO.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="ID"></typeparam>
    public abstract class GenericHibernateDAO<T, ID> : IGenericDAO<T, ID>
    {
        /// <summary>
        /// Entity type passed to session.Get in GetItem; it is set once, in the constructor, from
        /// T.
        /// </summary>
        private Type persistentClass;

        /// <summary>
        /// Costruttore.
        /// </summary>
        public GenericHibernateDAO()
        {

            persistentClass = typeof(T);

        }

        /// <summary>
        /// Salva nel database l'istanza passata.
        /// </summary>
        /// <param name="item">Istanza da salvare</param>
        public virtual void Save(T item)
        {
            // SaveOrUpdate lets NHibernate decide from the item itself whether to insert or
            // update, so callers need not know which applies.
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            try
            {
                transaction = session.BeginTransaction();
                session.SaveOrUpdate(item);
                transaction.Commit();
            }
            catch (Exception x)
            {
                transaction.Rollback();
                throw new DataException("Error saving item", x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }

        /// <summary>
        /// Salva nel database la collezione di istanze passata.
        /// </summary>
        /// <param name="items">Collezione di istanze da salvare</param>
        public virtual void Save(IList<T> items)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            try
            {
                // A null list is rejected before any transaction begins, which is why the catch
                // checks the transaction for null before rolling back.
                if (items == null)
                    throw new NullReferenceException("Items is null");

                // All items share one transaction, so if any item fails the rollback undoes the
                // whole batch and the list is saved all or nothing.
                transaction = session.BeginTransaction();
                foreach (T item in items)
                {
                    session.SaveOrUpdate(item);
                }
                transaction.Commit();
            }
            catch (Exception x)
            {
                if (transaction != null)
                    transaction.Rollback();
                throw new DataException("Error saving item", x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }

        /// <summary>
        /// Recupera, se presente, una istanza con id specificato.
        /// </summary>
        /// <param name="id">Id dell'istanza da recuperare</param>
        /// <returns>Istanza con id o null se non esiste</returns>
        public virtual T GetItem(ID id)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            T item = default(T);
            try
            {
                // NHibernate's Get returns null when no row has this id, so a missing item comes
                // back as default(T) rather than as an error.
                item = (T)session.Get(persistentClass, id);
            }
            catch (Exception x)
            {
                throw new DataException("Error getting item", x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
            return item;
        }

        /// <summary>
        /// Recupera il totale delle istanze.
        /// </summary>
        /// <returns>Collezione di istanze</returns>
        public virtual IList<T> GetItems()
        {
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            try
            {
                // Criteria on the type with no restrictions lists every persisted instance; the
                // query runs here, before the finally block closes the session.
                return session.CreateCriteria(typeof(T)).List<T>();
            }
            catch (Exception x)
            {
                if (transaction != null)
                    try
                    { transaction.Rollback(); }
                    catch
                    {
                    }

                throw new DataAccessException("Error getting items", x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }

        }

        /// <summary>
        /// Cancella l'istanza passata.
        /// </summary>
        /// <param name="item">Istanza da cancellare</param>
        public virtual void DeleteItem(T item)
        {
            ITransaction transaction = null;
            ISession session = HibernateUtil.Instance.GetSession();
            try
            {
                transaction = session.BeginTransaction();
                // Delete and commit share one transaction, so a failure is rolled back and the row
                // stays in place.
                session.Delete(item);
                transaction.Commit();
            }
            catch (Exception x)
            {
                transaction.Rollback();
                throw new DataException("Error deleting item", x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }

        }

    }
}
