/*
 * Loads, saves and queries treatment records through NHibernate sessions handed out by
 * HibernateUtil, adding a derived tray number on save and a post-load step on every treatment it
 * returns. Each public method wraps its work in one HibernateUtil Invoke or InvokeAsync call,
 * which supplies the session; writes open their own transaction inside that call. Treatments
 * returned by the read methods pass through PostProceed before the caller sees them, and
 * GetItemsAsync does this batch by batch while yielding. Failures are mostly wrapped in
 * DataAccessException, but the status updates, work-parameter lookup and tooth-work list turn
 * failures into false, null or an empty list.
 */
using EnumerableExtensions;
using DentalConfig;
using SylaNex.DataAccess.DAO;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Exceptions;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace SylaNex.DataAccess.DAO.Treatment
{
    /// <summary>
    /// Treatment DAO keyed by long; overrides the generic read and save paths and adds lookups by
    /// tray, project GUID and imported order id.
    /// </summary>
    public class TreatmentDAOHibernate : GenericHibernateDAO<Model.Treatment.Treatment, long>, ITreatmentDAO
    {
        /// <summary>
        /// Returns every treatment, newest date first and, within one date, highest tray number
        /// first, each passed through PostProceed.
        /// </summary>
        public override IList<Model.Treatment.Treatment> GetItems()
        {
            var retval = HibernateUtil.Instance.Invoke<IList<Model.Treatment.Treatment>>(session
                => {
                    try
                    {
                        return session.CreateCriteria(typeof(Model.Treatment.Treatment))
                                      .AddOrder(Order.Desc("Date"))
                                      .AddOrder(Order.Desc("TrayNo"))
                                      .List<Model.Treatment.Treatment>();
                    }
                    catch (Exception e)
                    {
                        // Any criteria or database error surfaces as DataAccessException, keeping
                        // the original as inner exception.
                        throw new DataAccessException("Error getting items", e);
                    }
                });

            // warn: serialize is blocking! (asynchron call is getItemsAsync()!)
            if (retval != null)
            {
                // PostProceed runs on the calling thread after the session work has finished, once
                // per loaded treatment.
                foreach (var item in retval)
                {
                    PostProceed(item);
                }
            }

            return retval;
        }

        /// <summary>
        /// Streams treatments for the given ids in batches, so no single query or post-processing
        /// step covers the whole list.
        /// </summary>
        public async IAsyncEnumerable<Model.Treatment.Treatment> GetItemsAsync(IList<long> ids, bool backgroundPriority, [EnumeratorCancellation] CancellationToken cancellationToken)
        {
            // An id list that IsNullOrEmpty rejects ends the sequence before any session is used.
            if (ids.IsNullOrEmpty())
            {
                yield break;
            }

            // Math.Max keeps the batch size at least 1, since Chunk throws for sizes below 1; with
            // a setting of 0 each id gets its own query.
            int batchSize = Math.Max(1, Config.ApplicationSettings.HibernateUtilMaxBatchSizeAvoidBlockingSerializeTreatments);

            // Chunk splits the ids in order, e.g. five ids with batch size 2 give batches of 2, 2
            // and 1 ids.
            foreach (long[] batchIds in ids.Chunk(batchSize))
            {
                // Checked before each batch so a cancelled caller starts no further database round
                // trip.
                cancellationToken.ThrowIfCancellationRequested();

                // make proceeding and serializing / deserializing async
                IList<Model.Treatment.Treatment> items = await HibernateUtil.Instance.InvokeAsync< IList<Model.Treatment.Treatment>>(
                    async (ISession session, CancellationToken batchCancellationToken) =>
                    {
                        try
                        {
                            // No ordering is added, so rows within a batch come back in database
                            // order rather than the order of ids, and ids with no row are simply
                            // absent.
                            return await session.CreateCriteria(typeof(Model.Treatment.Treatment))
                                .Add(Restrictions.In("RecordId", batchIds))
                                .ListAsync<Model.Treatment.Treatment>(batchCancellationToken)
                                .ConfigureAwait(false);
                        }
                        catch (Exception e)
                        {
                            // Errors inside the batch query are wrapped the same way as in
                            // GetItems.
                            throw new DataAccessException("Error getting items", e);
                        }
                    },
                    -1,
                    backgroundPriority,
                    cancellationToken).ConfigureAwait(false);

                // warn: serialize is blocking! (asynchron call is getItemsAsync()!)
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        // Null entries are skipped so PostProceed and the consumer only see loaded
                        // treatments.
                        if (item == null)
                            continue;

                        // Checked per item as well, so cancellation can stop a long batch between
                        // yields.
                        cancellationToken.ThrowIfCancellationRequested();

                        PostProceed(item);

                        // Yielding inside the batch loop hands each item out as soon as it is
                        // processed, before the next batch is queried.
                        yield return item;
                    }
                }
            }
        }


        /// <summary>
        /// Loads one treatment by primary key through the async session call; session Get gives
        /// null for an unknown id, and null skips PostProceed.
        /// </summary>
        public async Task<Model.Treatment.Treatment> GetItemAsync(long id, bool backgroundPriority, CancellationToken cancellationToken)
        {
            var retval = await HibernateUtil.Instance.InvokeAsync<Model.Treatment.Treatment>(
                                (session, localCancellationToken) => session.GetAsync<Model.Treatment.Treatment>(id, localCancellationToken),
                                -1,
                                backgroundPriority,
                                cancellationToken)
                                .ConfigureAwait(false);

            // warn: serialize is blocking! (asynchron call is getItemsAsync()!)
            if (retval != null)
            {
                PostProceed(retval);
            }

            return retval;
        }


        /// <summary>
        /// Same lookup as the base class, adding only PostProceed on a non-null result.
        /// </summary>
        public override Model.Treatment.Treatment GetItem(long id)
        {
            var retval = base.GetItem(id);
            if (retval != null)
            {
                PostProceed(retval);
            }

            return retval;
        }

        /// <summary>
        /// Check if treatment with date, trayId and lab exists (as unique combination)
        /// </summary>
        /// <param name="date"></param>
        /// <param name="trayNo"></param>
        /// <param name="laboratoryId"></param>
        /// <param name="treatmentId"></param>
        /// <returns></returns>
        public bool TreatmentExists(DateTime date, long trayNo, long laboratoryId, ref long treatmentId)
        {
            // Looks for a treatment matching date, tray number and the practice's laboratory id
            // exactly; the laboratory id is narrowed to int for the comparison.
            var temptreatmentId = HibernateUtil.Instance.Invoke(session =>
            {
                try
                {
                    IList<Model.Treatment.Treatment> retval = session.CreateCriteria(typeof(Model.Treatment.Treatment))
                                  .Add(Restrictions.Eq("Date", date))
                                  .Add(Restrictions.Eq("TrayNo", trayNo))
                                  .Add(Restrictions.Eq("Practice.Id.LaboratoryId", (int)laboratoryId))
                                  .List<Model.Treatment.Treatment>();

                    // Only the first match's RecordId is used; -1 marks that none was found.
                    return retval != null && retval.Count > 0 ? retval[0].RecordId : -1;
                }
                catch (Exception ex)
                {
                    // The exception is reported before being rethrown wrapped, so callers see a
                    // DataAccessException.
                    ErrorReporting.HandleException(ex);
                    throw new DataAccessException("Error validating treatment exists:", ex);
                }
            });

            // The ref parameter is always overwritten, receiving -1 when nothing matches.
            treatmentId = temptreatmentId;

            return temptreatmentId != -1;
        }

        /// <summary>
        /// Computes the next tray number for today within the given session, so it joins the
        /// caller's transaction.
        /// </summary>
        private static long GetNextTrayId(int patientId, NHibernate.ISession session)
        {
            NHibernate.IQuery query;

            // With a patient id the result is that patient's treatment count for today plus one;
            // with -1 it is today's highest tray number plus one.
            if (patientId > -1)
            {
                // Fetch count of today's treatments for current patient
                query = session.CreateQuery("SELECT count(t) FROM Treatment t WHERE t.Patient.Id=:patientId AND t.Date <= :now24 AND t.Date>=:now00");
                query.SetInt32("patientId", patientId);
            }
            else
            {
                // Fetch Max value of tray id field for all patients
                query = session.CreateQuery("SELECT max(TrayNo) FROM Treatment t WHERE  t.Date <= :now24 AND t.Date>=:now00");
            }

            // The window runs from 00:00:00 to 23:59:59 of the local date at the time of the call.
            DateTime now = DateTime.Now;
            query.SetDateTime("now00", new DateTime(now.Year, now.Month, now.Day, 00, 00, 00));
            query.SetDateTime("now24", new DateTime(now.Year, now.Month, now.Day, 23, 59, 59));

            // Plus 1 makes it the next tray ID. If the query result is null, it then turns to zero (therefore it starts at 1)
            return query.UniqueResult<long>() + 1;
        }

        /// <summary>
        /// Saves a treatment and its work-parameter data in one transaction, assigning a tray
        /// number first when none is set.
        /// </summary>
        public override void Save(Model.Treatment.Treatment item)
        {
            HibernateUtil.Instance.Invoke(session =>
            {
                ITransaction tx = null;
                try
                {
                    tx = session.BeginTransaction();

                    // save empty tray
                    if (item.TrayNo == 0)
                    {
                        // Save always asks for the all-patients maximum: if today's highest TrayNo
                        // is 7, the new treatment gets 8.
                        long trayNo = GetNextTrayId(-1, session);

                        item.TrayNo = trayNo;
                    }

                    WorkParamsInfo? workParamInfo = item.WorkParamsInfo;
                    if (workParamInfo != null)
                    {
                        WorkParamsData workParamsData = workParamInfo.WorkParamsData;
                        // Work-parameter data is keyed by its Hash, so identical data is stored
                        // once and shared.
                        var dbdata = session.Get<WorkParamsData>(workParamsData.Hash);
                        // A hash not yet in the database is inserted; an existing one is merged,
                        // copying this object's state onto the stored row.
                        if (dbdata == null)
                        {
                            session.Save(workParamsData);
                        }
                        else
                        {
                            session.Merge(workParamsData);
                        }
                    }

                    // The treatment is written after its work-parameter data, which must already
                    // be in the session when it is referenced.
                    session.SaveOrUpdate(item);
                    // Flush sends the pending statements inside the transaction so database errors
                    // surface before Commit.
                    session.Flush();

                    tx.Commit();
                }
                catch (Exception ex)
                {
                    // The helper reports the error and rolls back the transaction; the caller then
                    // gets a DataException, not DataAccessException.
                    HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(ex, tx, "Save Treatment");
                    throw new DataException("Error saving item", ex);
                }
                finally
                {
                    // The transaction is disposed on every path, including when BeginTransaction
                    // itself failed and tx is still null.
                    tx?.Dispose();
                }
            });
        }

        /// <summary>
        /// Returns the treatment with the highest RecordId among those whose practice has
        /// laboratory id 0, or null if none.
        /// </summary>
        public Model.Treatment.Treatment GetNewestTreatment()
        {
            return HibernateUtil.Instance.Invoke(session =>
            {
                Model.Treatment.Treatment retval = null;

                try
                {
                    var crit = session.CreateCriteria(typeof(Model.Treatment.Treatment))
                                  .AddOrder(Order.Desc("RecordId"))
                                  .Add(Restrictions.Eq("Practice.Id.LaboratoryId", 0));
                    // One row at most is fetched, so UniqueResult cannot see duplicates.
                    crit.SetMaxResults(1);
                    retval = crit.UniqueResult<Model.Treatment.Treatment>();
                }
                catch (Exception ex)
                {
                    ErrorReporting.HandleException(ex);
                    throw new DataAccessException("Error getting items", ex);
                }

                // PostProceed is called even for a null result and ignores it.
                PostProceed(retval);
                return retval;
            });
        }

        /// <summary>
        /// A practice may be removed only when no treatment references it through both practice id
        /// and laboratory id.
        /// </summary>
        public bool CanRemove(Model.Practice p)
        {
            return HibernateUtil.Instance.Invoke(session =>
            {
                try
                {
                    NHibernate.IQuery query = session.CreateQuery("SELECT count(t) FROM Treatment t WHERE t.Practice.Id.PracticeId=:practiceId AND t.Practice.Id.LaboratoryId=:lab");
                    query.SetInt32("practiceId", p.Id.PracticeId);
                    query.SetInt32("lab", p.Id.LaboratoryId);

                    // A count of zero is the only case that returns true.
                    return query.UniqueResult<long>() == 0;
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error checking in use", ex);
                }
            });
        }

        /// <summary>
        /// Same check for a technician, matching technician id and laboratory id.
        /// </summary>
        public bool CanRemove(Model.Technician t)
        {
            return HibernateUtil.Instance.Invoke(session =>
            {
                try
                {
                    NHibernate.IQuery query = session.CreateQuery("SELECT count(t) FROM Treatment t WHERE t.Technician.Id.TechnicianId=:technicianId AND t.Technician.Id.LaboratoryId= :lab");
                    query.SetInt32("technicianId", t.Id.TechnicianId);
                    query.SetInt32("lab", t.Id.LaboratoryId);

                    return query.UniqueResult<long>() == 0;
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error checking in use", ex);
                }
            });
        }

        /// <summary>
        /// Same check for a patient; the laboratory id is taken from the patient's practice.
        /// </summary>
        public bool CanRemove(Model.Patient p)
        {
            return HibernateUtil.Instance.Invoke(session =>
            {
                try
                {
                    NHibernate.IQuery query = session.CreateQuery("SELECT count(t) FROM Treatment t WHERE t.Patient.Id.PatientId=:patientId AND t.Patient.Id.PracticeId=:practiceId AND t.Patient.Practice.Id.LaboratoryId=:lab");
                    query.SetInt32("patientId", p.Id.PatientId);
                    query.SetInt32("practiceId", p.Id.PracticeId);
                    query.SetInt32("lab", p.Practice.Id.LaboratoryId);

                    return query.UniqueResult<long>() == 0;
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error checking in use", ex);
                }
            });
        }

        /// <summary>
        /// When several treatments share the project GUID, the one with the highest RecordId is
        /// returned; null if none.
        /// </summary>
        public Model.Treatment.Treatment GetTreatmentByProjectGUID(Guid projectGUID)
        {
            return HibernateUtil.Instance.Invoke(session =>
            {
                Model.Treatment.Treatment retval = null;

                try
                {
                    var crit = session.CreateCriteria(typeof(Model.Treatment.Treatment))
                                  .AddOrder(Order.Desc("RecordId"))
                                  .Add(Restrictions.Eq("ProjectGUID", projectGUID));
                    crit.SetMaxResults(1);
                    retval = crit.UniqueResult<Model.Treatment.Treatment>();
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error finding treatment using project guid", ex);
                }

                PostProceed(retval);
                return retval;
            });
        }

        /// <summary>
        /// Empty or null order ids return null without a query; otherwise the newest matching
        /// treatment by RecordId is returned.
        /// </summary>
        public Model.Treatment.Treatment GetTreatmentByImportedOrderId(string importedOrderId)
        {
            if (string.IsNullOrEmpty(importedOrderId))
            {
                return null;
            }

            return HibernateUtil.Instance.Invoke(session =>
            {
                Model.Treatment.Treatment retval = null;

                try
                {
                    var crit = session.CreateCriteria(typeof(Model.Treatment.Treatment))
                                  .AddOrder(Order.Desc("RecordId"))
                                  .Add(Restrictions.Eq("ImportedOrderId", importedOrderId));
                    crit.SetMaxResults(1);
                    retval = crit.UniqueResult<Model.Treatment.Treatment>();
                }
                catch (Exception ex)
                {
                    throw new DataAccessException("Error finding treatment using imported order id", ex);
                }

                PostProceed(retval);
                return retval;
            });
        }

        /// <summary>
        /// The three status setters share UpdatePropertyByProjectId and differ only in the fixed
        /// property name they pass.
        /// </summary>
        public bool UpdateDentalshareStatus(Guid projectGUID, string newStatus)
        {
            return UpdatePropertyByProjectId(projectGUID, newStatus, "DentalshareStatus");
        }

        public bool UpdateMyiTeroCaseStatus(Guid projectGUID, string newStatus)
        {
            return UpdatePropertyByProjectId(projectGUID, newStatus, "MyiTeroCaseStatus");
        }

        public bool UpdateDSCoreCaseStatus(Guid projectGUID, string newStatus)
        {
            return UpdatePropertyByProjectId(projectGUID, newStatus, "DSCoreCaseStatus");
        }

        /// <summary>
        /// Bulk-updates one string property on every treatment with the given project GUID,
        /// returning false instead of throwing when anything fails.
        /// </summary>
        private bool UpdatePropertyByProjectId(Guid projectGUID, string newValue, string propertyName)
        {
            return HibernateUtil.Instance.Invoke(session =>
            {
                ITransaction tx = null;
                try
                {
                    tx = session.BeginTransaction();
                    // The property name becomes part of the HQL text, while the value and GUID are
                    // bound as parameters.
                    NHibernate.IQuery query = session.CreateQuery("Update Treatment set " + propertyName + "=:status where ProjectGUID=:projectGuid");
                    query.SetString("status", newValue);
                    query.SetGuid("projectGuid", projectGUID);
                    // ExecuteUpdate runs in the database directly; the update also counts as
                    // successful when no row matches.
                    query.ExecuteUpdate();
                    tx.Commit();

                    return true;
                }
                catch (Exception ex)
                {
                    // On failure the transaction is rolled back and reported, and the caller only
                    // sees false.
                    HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(ex, tx, "Update Treatment Property");
                    return false;
                }
                finally
                {
                    tx?.Dispose();
                }
            });
        }

        /// <summary>
        /// Projects just the WorkParamsInfo of one treatment; an unknown id or any error yields
        /// null.
        /// </summary>
        public WorkParamsInfo GetWorkParamsInfo(long treatmentId)
        {
            return HibernateUtil.Instance.Invoke(session =>
                {
                    try
                    {
                        var query = from tr in session.Query<Model.Treatment.Treatment>()
                                    where tr.RecordId == treatmentId
                                    select tr.WorkParamsInfo;

                        return query.FirstOrDefault();
                    }
                    catch
                    {
                        return null;
                    }
                });
        }
        /// <summary>
        /// Returns the reduced tooth-work rows of one treatment, or an empty list if the query
        /// fails.
        /// </summary>
        public List<ToothWorkReduced> GetToothWorkReducedList(long treatmentId)
        {
            return HibernateUtil.Instance.Invoke(session =>
            {
                List<ToothWorkReduced> retVal = new();

                try
                {
                    // The rows are copied into a new List while the session is still open.
                    retVal = new List<ToothWorkReduced>(GetToothWorkReducedList(treatmentId, session).List<ToothWorkReduced>());

                    return retVal;
                }
                catch
                {
                    return retVal;
                }
            });
        }

        /// <summary>
        /// Async form of the tooth-work query; unlike the synchronous version, errors are not
        /// caught here.
        /// </summary>
        public Task<IList<ToothWorkReduced>> GetToothWorkReducedListAsync(long treatmentId, bool backgroundPriority, CancellationToken cancellationToken)
        {
            return HibernateUtil.Instance.InvokeAsync(
                (session, localCancellationToken) => GetToothWorkReducedList(treatmentId, session).ListAsync<ToothWorkReduced>(localCancellationToken),
                -1,
                backgroundPriority,
                cancellationToken);
        }

        /// <summary>
        /// Do not call session.Close() dispose IQuery before using session.CloseSession();
        /// </summary>
        /// <param name="treatmentId"></param>
        /// <param name="session"></param>
        /// <returns></returns>
        private NHibernate.IQuery GetToothWorkReducedList(long treatmentId, NHibernate.ISession session)
        {
            // The HQL constructor expression builds ToothWorkReduced objects directly from four
            // ToothWork columns, without loading full entities.
            var query = session.CreateQuery("Select  new ToothWorkReduced(ToothId, WorkTypeString, MaterialString, Flags) FROM ToothWork t where t.Treatment.RecordId=:treatmentId");
            query.SetInt64("treatmentId", treatmentId);

            // The query is bound to the passed session and must run before that session ends.
            return query;
        }

        /// <summary>
        /// Single post-load hook for every read path; null input is ignored.
        /// </summary>
        private void PostProceed(Model.Treatment.Treatment t)
        {
            if (t != null)
            {
                t.UpdateWorkParams();
            }
        }
    }
}
