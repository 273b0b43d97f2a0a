/*
 * Keeps per-practice overrides of work definitions, matched by work type and material strings.
 * Several rows may exist for the same practice, work type and material. GetCustomWorkDefinition
 * reads the one with the highest Id, and Save can delete the older ones so only the newest
 * remains. RemoveClientSpecificDefaults deletes all of a practice's overrides. Every method gets
 * its session from HibernateUtil, works in one transaction and closes the session in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SylaNex.DataAccess.Model.Treatment;
using NHibernate;
using SylaNex.DataAccess.Model;
using DentalConfig;

namespace SylaNex.DataAccess.DAO.Treatment
{
    public class CustomWorkDefinitionDAOHibernate : GenericHibernateDAO<CustomWorkDefinition, int>,
                                                    ICustomWorkDefinitionDAO
    {
        /// <summary>
        /// A null practice returns null without touching the database; otherwise the highest-Id
        /// match is returned, or null when there is none.
        /// </summary>
        public CustomWorkDefinition GetCustomWorkDefinition(string workTypeSN, string materialSN, Practice p)
        {
            if (p == null)
            {
                return null;
            }

            var session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            CustomWorkDefinition result = null;


            try
            {
                transaction = session.BeginTransaction();

                // Ordered by Id descending so the first row is the latest saved, e.g. rows 4 and 9
                // give 9.
                var query =
                    session.CreateQuery(
                        "FROM CustomWorkDefinition d WHERE d.WorkTypeString =:workType AND d.MaterialString=:material AND d.Practice.PracticeId=:practiceId AND d.Practice.Laboratory=:lab ORDER BY d.Id desc");



                query.SetString("workType", workTypeSN);
                query.SetString("material", materialSN);
                query.SetInt32("practiceId", p.PracticeId);
                query.SetEntity("lab", p.Laboratory);
                var list = query.List<CustomWorkDefinition>();
                result = (list.Count == 0) ? null : list[0];

                transaction.Commit();
            }
            catch (Exception e)
            {
                // Rollback is attempted only when a transaction began, and its own failure is
                // ignored so the original error is the one wrapped.
                if (transaction != null) try { transaction.Rollback(); } catch { }
                throw new NHibernate.Exceptions.DataException(
                    "Error fetching practice specific work definitions, WorkDefinition", e);

            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
            return result;
        }

        /// <summary>
        /// Deletes every override of the practice, matched by both parts of its composite key, in
        /// one transaction.
        /// </summary>
        public void RemoveClientSpecificDefaults(Practice p)
        {
            var session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;

            try
            {
                transaction = session.BeginTransaction();

                var query =
                    session.CreateQuery(
                        "FROM CustomWorkDefinition wd WHERE wd.Practice.Id.PracticeId = :practiceId AND wd.Practice.Id.LaboratoryId=:lab");
                query.SetInt32("lab", p.Laboratory.LaboratoryId);
                query.SetInt32("practiceId", p.PracticeId);
                foreach (var wdef in query.List<CustomWorkDefinition>())
                {
                    // A delete that throws is skipped and the loop goes on with the remaining
                    // rows.
                    try
                    {
                        session.Delete(wdef);
                    }
                    catch { }
                }

                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                throw new NHibernate.Exceptions.DataException("Error removing client specific values", e);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }

        /// <summary>
        /// Saves or updates the definition and, when configured, removes older ones for the same
        /// practice, work type and material.
        /// </summary>
        public override void Save(CustomWorkDefinition item)
        {
            var session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            try
            {
                transaction = session.BeginTransaction();
                // Runs first so the item has its Id when that Id becomes the cutoff below.
                session.SaveOrUpdate(item);

                if (Config.ApplicationSettings.CleanupOldCustomWorkDefinitionWhenSavingNew)
                {
                    var builder = new StringBuilder();
                    builder.AppendLine(" FROM CustomWorkDefinition cwd ");
                    builder.AppendLine(" WHERE cwd.Practice=:practice AND cwd.WorkTypeString=:worktype AND cwd.MaterialString=:material");
                    builder.AppendLine(" AND cwd.Id<:recordId");
                    // Only rows with a smaller Id are removed, e.g. with existing rows 4 and 7 and
                    // the saved item 9, rows 4 and 7 are deleted and 9 is kept.
                    var query = session.CreateQuery(builder.ToString());
                    query.SetEntity("practice", item.Practice);
                    query.SetString("worktype", item.WorkTypeString);
                    query.SetString("material", item.MaterialString);
                    query.SetInt32("recordId", item.Id);

                    foreach (var cwd in query.List<CustomWorkDefinition>())
                    {
                        session.Delete(cwd);
                    }
                }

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
    }
}
