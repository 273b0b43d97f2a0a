/*
 * Stores and fetches custom work definitions for a practice, matched by work type and material
 * strings, with each operation run inside an NHibernate session from
 * HibernateUtil.Instance.Invoke. A lookup returns one matching record, a removal deletes all of a
 * practice's definitions, and a save can also delete earlier records with the same key. Failures
 * come back as DataException, and the write paths first pass the exception and transaction to a
 * rollback-and-report helper.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using NHibernate.Criterion;
using NHibernate.Exceptions;
using System.Text;

namespace SylaNex.DataAccess.DAO.Treatment
{
    /// <summary>
    /// Gets generic persistence keyed by int from GenericHibernateDAO and overrides only Save here.
    /// </summary>
    public class CustomWorkDefinitionDAOHibernate : GenericHibernateDAO<CustomWorkDefinition, int>, ICustomWorkDefinitionDAO
    {
        public CustomWorkDefinition GetCustomWorkDefinition(string workTypeSN, string materialSN, Practice p)
        {
            // A null practice returns null without opening a session, since p.PracticeId would
            // otherwise throw.
            if (p == null) return null;
            return HibernateUtil.Instance.Invoke<CustomWorkDefinition>(delegate(ISession session)
            {
                CustomWorkDefinition rec = null;

                try
                {
                    // Filters on both practice id and laboratory, and descending Id with one
                    // result picks the highest Id; for matching Ids 5 and 9 it returns 9.
                    IQuery q = session.CreateQuery("FROM CustomWorkDefinition d WHERE d.WorkTypeString =:workType AND d.MaterialString=:material AND d.Practice.PracticeId=:practiceId AND d.Practice.Laboratory=:lab ORDER BY d.Id desc");
                    q.SetString("workType", workTypeSN);
                    q.SetString("material", materialSN);
                    q.SetInt32("practiceId", p.PracticeId);
                    q.SetEntity("lab", p.Laboratory);
                    q.SetMaxResults(1);
                    var liRecords = q.List<CustomWorkDefinition>();
                    // No match gives null rather than an exception.
                    rec = liRecords.Count == 0 ? null : liRecords[0];
                }
                catch (Exception ex)
                {
                    throw new DataException("Error fetching practice specific work definitions, WorkDefinition", ex);
                }

                return rec;
            });
        }

        public void RemoveClientSpecificDefaults(Practice p)
        {
            HibernateUtil.Instance.Invoke(delegate(ISession session)
            {
                ITransaction transaction = null;
                try
                {
                    transaction = session.BeginTransaction();
                    // Reaches the practice's composite id parts and binds the laboratory by its
                    // integer id rather than as an entity.
                    IQuery q = session.CreateQuery("FROM CustomWorkDefinition wd WHERE wd.Practice.Id.PracticeId = :practiceId AND wd.Practice.Id.LaboratoryId=:lab");
                    q.SetInt32("lab", p.Laboratory.LaboratoryId);
                    q.SetInt32("practiceId", p.PracticeId);
                    var li = q.List<CustomWorkDefinition>();
                    foreach (var wd in li)
                    {
                        try
                        {
                            // A delete that throws is ignored, so the remaining records are still
                            // deleted and the commit still runs.
                            session.Delete(wd);
                        }
                        catch { }
                    }
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback and reporting happen before the rethrow, so callers get a
                    // DataException with the original error as its inner exception.
                    HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(ex, transaction, "Remove Client Specific Defaults", false);
                    throw new DataException("Error removing client specific values", ex);
                }
                finally
                {
                    // The transaction stays null when BeginTransaction itself throws, so this
                    // check guards the Dispose call.
                    if (transaction != null) transaction.Dispose();
                }
            });
        }

        
        public override void Save(CustomWorkDefinition item)
        {
            HibernateUtil.Instance.Invoke(delegate(ISession session)
            {
                ITransaction transaction = null;
                try
                {
                    transaction = session.BeginTransaction();
                    // The item is saved before the cleanup because the cleanup uses item.Id as its
                    // cutoff.
                    session.SaveOrUpdate(item);
                    if (Config.ApplicationSettings.CleanupOldCustomWorkDefinitionWhenSavingNew) //By default delete previous client specific definitions optionally allow multiple client-specific definitions
                    {
                        var sbCleanupQuery = new StringBuilder();
                        sbCleanupQuery.AppendLine(" FROM CustomWorkDefinition cwd ");
                        sbCleanupQuery.AppendLine(" WHERE cwd.Practice=:practice AND cwd.WorkTypeString=:worktype AND cwd.MaterialString=:material");
                        // Only lower Ids are deleted: saving Id 12 with the same practice, work
                        // type and material as records 4, 9 and 15 deletes 4 and 9 and keeps 15.
                        sbCleanupQuery.AppendLine(" AND cwd.Id<:recordId");
                        IQuery q = session.CreateQuery(sbCleanupQuery.ToString());
                        q.SetEntity("practice", item.Practice);
                        q.SetString("worktype", item.WorkTypeString);
                        q.SetString("material", item.MaterialString);
                        q.SetInt32("recordId", item.Id);
                        IList<CustomWorkDefinition> li = q.List<CustomWorkDefinition>();
                        foreach (CustomWorkDefinition rec in li)
                        {
                            session.Delete(rec);
                        }
                    }
                    // The save and the cleanup commit together, so a failed delete also rolls back
                    // the save.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(ex, transaction, "Save Custom Work Definition", false);
                    throw new DataException("Error saving item", ex);
                }
                finally
                {
                    if (transaction != null) transaction.Dispose();
                }
            });
        }
    }
}
