/*
 * Adds laboratory-specific persistence on top of the generic NHibernate DAO: an explicit update, a
 * lookup by name, and an insert that assigns or checks the integer id. Each method opens its own
 * session and transaction, commits on success, rolls back on failure and closes the session in
 * finally. Save replaces the inherited SaveOrUpdate behaviour with a plain insert, so an id
 * already in use is rejected instead of updated.
 */
using System;
using System.Collections.Generic;
using DentalConfig;
using SylaNex.DataAccess.Model;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using NHibernate;
using NHibernate.Exceptions;

namespace SylaNex.DataAccess.DAO
{
    class LaboratoryDAOHibernate : GenericHibernateDAO<Laboratory, int>, ILaboratoryDAO
    {
        public void Update(Laboratory item)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            try
            {
                transaction = session.BeginTransaction();
                // Update treats the laboratory as already persisted and schedules an update,
                // rather than choosing between insert and update.
                session.Update(item);
                transaction.Commit();
            }
            catch (Exception x)
            {
                if (transaction != null) transaction.Rollback();
                throw new DataException("Error saving item", x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }

        public IList<Laboratory> FindByName(string name)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            IList<Laboratory> labs = new List<Laboratory>();
            try
            {
                transaction = session.BeginTransaction();

                // The name is bound as a parameter and matched exactly; no match yields an empty
                // list, and several labs with the same name are all returned.
                IQuery q = session.CreateQuery("FROM Laboratory l WHERE l.LaboratoryName=:labName");
                q.SetString("labName", name);

                labs = q.List<Laboratory>();

                transaction.Commit();
            }
            catch (Exception x)
            {
                if (transaction != null) transaction.Rollback();
                throw new DataException("Error FindByName: " + name, x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
            return labs;
        }

        public override void Save(Laboratory item)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            try
            {
                transaction = session.BeginTransaction();

                // An id of -1 asks for a generated id; any other value is kept as supplied but
                // must not already be in use.
                if (item.LaboratoryId == -1)
                {
                    //Calculate the autoincrement depending on the biggest existing value
                    IQuery q = session.CreateQuery("SELECT MAX(l.LaboratoryId) FROM Laboratory l");
                    object maximo = q.UniqueResult();

                    // MAX is null on an empty table, which gives 1; otherwise the new id is one
                    // above the largest, so a largest id of 7 yields 8. The read and the insert
                    // share this transaction.
                    int newId = maximo == null ? 1 : int.Parse(maximo.ToString()) + 1;
                    item.LaboratoryId = newId;
                }
                else
                {
                    IQuery q = session.CreateQuery("SELECT count(*) FROM Laboratory l WHERE l.LaboratoryId=:id");
                    int id = item.LaboratoryId;
                    q.SetInt32("id", id);

                    // HQL count returns a long, so it is unboxed as long before the comparison;
                    // any count above zero means the id is taken.
                    if (int.Parse(((long)q.UniqueResult()).ToString()) > 0)
                    {
                        // This exception is caught below and rethrown wrapped in a
                        // DataAccessException, so callers find the translated message on the inner
                        // exception.
                        throw new NonUniqueIdentifierException(ConfigBase.Translation["ErrorLaboratoryNonUniqueId"]);
                    }
                }

                session.Save(item);
                transaction.Commit();
            }
            catch (Exception x)
            {
                if (transaction != null) transaction.Rollback();
                throw new DataAccessException("Error adding Laboratory", x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }
    }
}
