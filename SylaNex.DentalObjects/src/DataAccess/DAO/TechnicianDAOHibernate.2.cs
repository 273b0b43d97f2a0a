/*
 * Stores and lists technicians, each keyed within its laboratory by laboratory ID and technician
 * ID. When no ID is given, Save allocates the largest ID in the laboratory plus one; a given ID
 * that is already used there is rejected. Both paths then build the composite key and save in one
 * transaction. Sessions come from HibernateUtil and are closed in a finally block on every path,
 * and failures are rolled back and rethrown wrapped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SylaNex.DataAccess.Model;
using NHibernate;
using DentalConfig;

namespace SylaNex.DataAccess.DAO
{
    internal class TechnicianDAOHibernate : GenericHibernateDAO<Technician, TechnicianIdentifier>, ITechnicianDAO
    {
        /// <summary>
        /// Same pattern as the practice update: one transaction, with rollback and a rethrow as
        /// NHibernate DataException on failure.
        /// </summary>
        public void Update(Technician item)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            try
            {
                transaction = session.BeginTransaction();
                session.Update(item);
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw new NHibernate.Exceptions.DataException("Error saving item", e);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }

        /// <summary>
        /// Saves under the laboratory returned by LaboratoryDAO.GetItem(0).
        /// </summary>
        public override void Save(Technician item)
        {
            Save(DAOFactory.LaboratoryDAO.GetItem(0), item);
        }

        public void Save(Laboratory lab, Technician tech)
        {
            tech.Laboratory = lab;

            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;

            try
            {
                transaction = session.BeginTransaction();
                // 0 means no ID was given; unlike practices, no lock is taken and gaps are never
                // reused.
                if (tech.TechnicianId == 0)
                {
                    IQuery query = session.CreateQuery("SELECT MAX(tech.Id.TechnicianId) " +
                                                       "FROM Technician tech WHERE tech.Id.LaboratoryId=:lab");
                    query.SetInt32("lab", lab.LaboratoryId);
                    var rawId = query.UniqueResult();
                    // No technicians yet gives null, so the first ID is 1.
                    int currId = (rawId == null) ? 0 : int.Parse(rawId.ToString());
                    // Stops at int.MaxValue, where adding one would overflow to a negative number.
                    if (currId < int.MaxValue)
                    {
                        tech.TechnicianId = currId + 1;
                    }
                    else
                    {
                        throw new IdentifierConstraintException(Config.Translation["ErrorIdPoolEmpty"]);
                    }
                }
                else
                {
                    // Rejects a given ID already used in this laboratory; the exception is wrapped
                    // by the catch below.
                    IQuery query = session.CreateQuery("SELECT count(*) " +
                                                       "FROM Technician tech WHERE tech.Id.TechnicianId=:id AND tech.Id.LaboratoryId = :lab");
                    var techId = tech.TechnicianId;
                    query.SetInt32("id", techId);
                    query.SetInt32("lab", lab.LaboratoryId);
                    if (int.Parse(query.UniqueResult().ToString()) > 0)
                        throw new NonUniqueIdentifierException(Config.Translation["ErrorTechnicianNonUniqueId"]);
                }

                // Uses the laboratory assigned at the start, so the key follows the lab argument.
                tech.Id = new TechnicianIdentifier { LaboratoryId = tech.Laboratory.LaboratoryId, TechnicianId = tech.TechnicianId };
                session.Save(tech);
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw new DataAccessException("Error adding techncian", e);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }

        /// <summary>
        /// Returns all technicians of the laboratory without a transaction, or an empty list when
        /// there are none.
        /// </summary>
        public IList<Technician> GetTechnicianList(int laboratoryId)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            IList<Technician> technicians = new List<Technician>();

            try
            {
                technicians = session
                    .CreateQuery("From Technician t WHERE t.Id.LaboratoryId=:labId")
                    .SetInt32("labId", laboratoryId)
                    .List<Technician>();
            }
            catch (Exception e)
            {
                throw new DataAccessException(Config.Translation["ErrorGetTechnicianList"], e);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }

            return technicians;
        }
    }
}
