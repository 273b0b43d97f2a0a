/*
 * Stores and queries technicians, whose composite key pairs a laboratory id with a technician
 * number that is unique within that laboratory. Each method runs a delegate that
 * HibernateUtil.Instance.Invoke hands an ISession. The writes open a transaction. On failure they
 * report and roll back through HibernateUtil, rethrow a wrapped exception, and dispose the
 * transaction in a finally block. The one-argument Save passes to the two-argument Save, which
 * settles the technician number before it builds the key and saves.
 */
using SylaNex.DataAccess.Model;
using DentalConfig;
using System;
using System.Collections;
using System.Collections.Generic;
using NHibernate.Cfg;
using NHibernate;

namespace SylaNex.DataAccess.DAO
{
	class TechnicianDAOHibernate : GenericHibernateDAO<Technician, TechnicianIdentifier>, ITechnicianDAO 
	 {
		/// <summary>
		/// Permet de mettre à jour un objet 
		/// </summary>
		/// <param name="item">Représente le technicien à mettre à jour</param>
		public void Update(Technician item)
		{
			// Reattaches the given technician and commits. Any failure is reported with rollback
			// and rethrown as a DataException that wraps the original.
			HibernateUtil.Instance.Invoke(delegate(ISession session)
			{
				ITransaction transaction = null;
				try
				{
					transaction = session.BeginTransaction();
					session.Update(item);
					transaction.Commit();

				}
				catch (Exception ex)
				{
					HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(ex, transaction, "Update Technician");
					throw new NHibernate.Exceptions.DataException("Error saving item", ex);
				}
				finally
				{
					if (transaction != null) transaction.Dispose();
				}
			});
		}

		public override void Save(Technician item)
		{
		    // Attaches the technician to the laboratory that LaboratoryDAO returns for identifier
		    // 0.
		    Save(DAOFactory.LaboratoryDAO.GetItem(0), item);
		}
		/// <summary>
		/// Permet d'ajouter un objet 
		/// </summary>
		/// <param name="lab">Représente le laboratoire auquel le technicien appartient</param>
		/// <param name="tech">Représente le technicien à ajouter</param>
		public void Save(Laboratory lab, Technician tech)
		{
			tech.Laboratory = lab;
            HibernateUtil.Instance.Invoke(delegate(ISession session)
			{
				ITransaction transaction = null;
				try
				{
					transaction = session.BeginTransaction();
					// A number of 0 asks for a generated one, the next after the laboratory's
					// highest. For example, existing numbers 1, 2 and 5 give 6, and a laboratory
					// with no technicians has a null MAX, which gives 1.
					if (tech.TechnicianId == 0)
					{
						IQuery query = session.CreateQuery("SELECT MAX(tech.Id.TechnicianId) FROM Technician tech WHERE tech.Id.LaboratoryId=:lab");
						query.SetInt32("lab", lab.LaboratoryId);
						object result = query.UniqueResult();
						int maxValue = (result == null) ? 0 : int.Parse(result.ToString());
						// Keeps the increment from overflowing. At int.MaxValue no number is left.
						if (maxValue < int.MaxValue)
						{
							tech.TechnicianId = maxValue + 1;
						}
						else
						{
							throw new IdentifierConstraintException(ConfigBase.Translation["ErrorIdPoolEmpty"]);
						}
					}
					else
					{
						// A number supplied by the caller must not already exist in this
						// laboratory, or NonUniqueIdentifierException is thrown.
						IQuery query = session.CreateQuery("SELECT count(*) FROM Technician tech WHERE tech.Id.TechnicianId=:id AND tech.Id.LaboratoryId = :lab");
						int techNbr = tech.TechnicianId;
						query.SetInt32("id", techNbr);
						query.SetInt32("lab", lab.LaboratoryId);
						if (int.Parse(query.UniqueResult().ToString()) > 0)
						{
							throw new NonUniqueIdentifierException(ConfigBase.Translation["ErrorTechnicianNonUniqueId"]);
						}
					}
					// The composite key is built only here, after the technician number has been
					// settled.
					tech.Id = new TechnicianIdentifier() { LaboratoryId = tech.Laboratory.LaboratoryId, TechnicianId = tech.TechnicianId };
					session.Save(tech);
					transaction.Commit();
				}

				catch (Exception ex)
				{
					// Exceptions thrown inside the try, including the two identifier errors, reach
					// the caller wrapped in DataAccessException.
					HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(ex, transaction, "Save Technician");
					throw new DataAccessException("Error adding techncian", ex);
				}
				finally
				{
					if (transaction != null) transaction.Dispose();
				}
			});
			
		}
		 /// <summary>
		/// Permet de retourner la liste de techniciens
		/// </summary>
		/// <returns>Retourne une liste de techniciens</returns>
         public IList<Technician> GetTechnicianList(int laboratoryId)
		{
			return HibernateUtil.Instance.Invoke(delegate(ISession session)
			{
				IList<Technician> technicians = new List<Technician>();
                try
                {
                    // Returns the technicians of the given laboratory. A query failure is rethrown
                    // with a translated message.
                    technicians = session.CreateQuery("From Technician t WHERE t.Id.LaboratoryId=:labId")
                         .SetInt32("labId", laboratoryId)
                        .List<Technician>();
                }
                catch (Exception ex)
                {
                    throw new DataAccessException(ConfigBase.Translation["ErrorGetTechnicianList"], ex);
                }

				return technicians;
			});

		}
	}
}
