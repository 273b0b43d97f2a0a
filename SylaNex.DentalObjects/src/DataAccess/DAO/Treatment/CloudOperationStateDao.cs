/*
 * Reads and writes CloudOperationState rows through NHibernate, with each call wrapped in
 * HibernateUtil.Instance.Invoke or InvokeAsync, which supplies the session and takes the
 * backgroundPriority flag. Reads go through GetCore, which projects the columns one by one into
 * new CloudOperationState objects instead of loading mapped entities. Updates are optimistic: the
 * HQL update matches Id, RowVersion and an expected JobStatus together. On a match, the caller's
 * object gets the new RowVersion. On a miss, the caller's object is reloaded from the database so
 * it can be inspected or retried. ResetOperationAvailabilityAsync clears a stored availability
 * check whose hash no longer matches the current scene hash.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using NHibernate.Type;

namespace SylaNex.DataAccess.DAO.Treatment
{
    public class CloudOperationStateDao
    {
        /// <summary>
        /// Looks up the single state for a treatment and operation. It returns null when no row
        /// matches, and UniqueResult throws if more than one row matches.
        /// </summary>
        public CloudOperationState? Get(long treatmentId, String operationId, bool backgroundPriority)
        {
            return HibernateUtil.Instance.Invoke(session => GetCore(session,
                criteria => criteria.UniqueResult<CloudOperationState>(),
                Restrictions.Eq("TreatmentRecordId", treatmentId),
                Restrictions.Eq("OperationId", operationId)), backgroundPriority: backgroundPriority);
        }

        /// <summary>
        /// Looks up a state by its primary key. The lambda's cancellationToken parameter shadows
        /// the outer one and is the token that InvokeAsync hands to the lambda.
        /// </summary>
        public Task<CloudOperationState?> GetAsync(int id, bool backgroundPriority, CancellationToken cancellationToken)
        {
            return HibernateUtil.Instance.InvokeAsync(async (session, cancellationToken) => await GetCore(session,
                criteria => criteria.UniqueResultAsync<CloudOperationState>(cancellationToken),
                Restrictions.Eq("Id", id)).ConfigureAwait(false), backgroundPriority: backgroundPriority, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Async counterpart of Get: same restrictions, same projection and same uniqueness rule.
        /// </summary>
        public Task<CloudOperationState?> GetAsync(long treatmentId, String operationId, bool backgroundPriority, CancellationToken cancellationToken)
        {
            return HibernateUtil.Instance.InvokeAsync(async (session, cancellationToken) => await GetCore(session,
                criteria => criteria.UniqueResultAsync<CloudOperationState>(cancellationToken),
                Restrictions.Eq("TreatmentRecordId", treatmentId),
                Restrictions.Eq("OperationId", operationId)).ConfigureAwait(false), backgroundPriority: backgroundPriority, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Returns each distinct treatment id that has at least one operation whose JobStatus is in
        /// jobStatuses. Rows with a null TreatmentRecordId are excluded, and a treatment with
        /// several matching operations appears only once.
        /// </summary>
        public Task<IList<long>> GetTreatmentIdsWithJobStatusAsync(IReadOnlyCollection<int> jobStatuses,
                                                                   bool backgroundPriority,
                                                                   CancellationToken cancellationToken)
        {
            // A null or empty status set returns an empty list at once, without opening a session
            // or building an IN clause with no values.
            if (jobStatuses == null || jobStatuses.Count == 0)
            {
                return Task.FromResult<IList<long>>(new List<long>());
            }

            var statuses = jobStatuses.ToArray();
            return HibernateUtil.Instance.InvokeAsync(async (session, cancellationToken) =>
                                                  await session.CreateCriteria<CloudOperationState>()
                                                               .Add(Restrictions.In("JobStatus", statuses))
                                                               .Add(Restrictions.IsNotNull("TreatmentRecordId"))
                                                               .SetProjection(Projections.Distinct(Projections.Property("TreatmentRecordId")))
                                                               .ListAsync<long>(cancellationToken).ConfigureAwait(false),
                                              backgroundPriority: backgroundPriority,
                                              cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Inserts a new state in its own transaction. If SaveAsync or the commit throws, the
        /// transaction is disposed uncommitted when the using block exits.
        /// </summary>
        public Task Create(CloudOperationState cloudOperationState, bool backgroundPriority, CancellationToken cancellationToken)
        {
            return HibernateUtil.Instance.InvokeAsync(async (session, cancellationToken) =>
            {
                using var transaction = session.BeginTransaction();
                await session.SaveAsync(cloudOperationState, cancellationToken).ConfigureAwait(false);
                await transaction.CommitAsync(cancellationToken).ConfigureAwait(false);
            }, backgroundPriority: backgroundPriority, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Writes every mutable field of cloudOperationState, but only if the stored row still has
        /// the same RowVersion and a JobStatus equal to expectedJobStatus. Example: RowVersion 4
        /// and expectedJobStatus 2 run an update that sets RowVersion 5 where Id matches,
        /// RowVersion = 4 and JobStatus = 2. If one row changes, the object's RowVersion becomes 5
        /// and the method returns true. If no row changes, the object is reloaded and the method
        /// returns false.
        /// </summary>
        public bool Update(CloudOperationState cloudOperationState, int expectedJobStatus, bool backgroundPriority)
        {
            return HibernateUtil.Instance.Invoke(session =>
            {
                using var transaction = session.BeginTransaction();
                int affected;
                try
                {
                    affected = CreateUpdateQuery(session, cloudOperationState, expectedJobStatus).ExecuteUpdate();
                    // More than one affected row would mean Id is not unique. Throwing here,
                    // inside the try, sends it through the rollback path, so nothing is committed.
                    if (affected > 1)
                    {
                        throw new DataAccessException("error updating CloudOperationState, update affected more than single row");
                    }

                    transaction.Commit();
                }
                catch (Exception exception)
                {
                    // The handler gets the open transaction so it can roll it back. The bare throw
                    // afterwards keeps the original exception and stack trace for the caller.
                    HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(exception, transaction, "CloudOperationState Update");
                    throw;
                }

                if (affected == 1)
                {
                    // Increments only after the commit, so the object matches the NewRowVersion
                    // now stored. Without it, the next Update would send the old version and
                    // always miss.
                    cloudOperationState.RowVersion++;
                    return true;
                }

                // Zero rows matched, either because another writer bumped RowVersion or because
                // JobStatus differs from expectedJobStatus. Load fills the caller's instance with
                // the stored values, including the current RowVersion and JobStatus.
                session.Load(cloudOperationState, cloudOperationState.Id);
                return false;
            }, backgroundPriority: backgroundPriority);
        }

        /// <summary>
        /// Async form of Update with the same version and status check, the same single-row rule
        /// and the same reload on a miss.
        /// </summary>
        public Task<bool> UpdateAsync(CloudOperationState cloudOperationState, int expectedJobStatus, bool backgroundPriority, CancellationToken cancellationToken)
        {
            return HibernateUtil.Instance.InvokeAsync(async (session, cancellationToken) =>
            {
                using var transaction = session.BeginTransaction();
                int affected;
                try
                {
                    affected = await CreateUpdateQuery(session, cloudOperationState, expectedJobStatus).ExecuteUpdateAsync(cancellationToken).ConfigureAwait(false);
                    if (affected > 1)
                    {
                        throw new DataAccessException("error updating CloudOperationState, update affected more than single row");
                    }

                    await transaction.CommitAsync(cancellationToken).ConfigureAwait(false);
                }
                catch (Exception exception)
                {
                    await HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollbackAsync(exception, transaction, "CloudOperationState UpdateAsync").ConfigureAwait(false);
                    throw;
                }

                if (affected == 1)
                {
                    cloudOperationState.RowVersion++;
                    return true;
                }

                // Passes CancellationToken.None, so a cancellation requested after the update has
                // run does not stop the caller's object from being refreshed.
                await session.LoadAsync(cloudOperationState, cloudOperationState.Id, CancellationToken.None).ConfigureAwait(false);
                return false;
            }, backgroundPriority: backgroundPriority, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Clears the cached availability result for one operation when its stored hash is
        /// non-empty and differs from sceneHash, and stamps the check time with the current UTC
        /// time. Example: a stored hash "a" with sceneHash "b" is reset. A stored "b", an empty
        /// hash or a null hash is left unchanged.
        /// </summary>
        public Task ResetOperationAvailabilityAsync(long treatmentId, String operationId, String sceneHash, bool backgroundPriority, CancellationToken cancellationToken)
        {
            return HibernateUtil.Instance.InvokeAsync(async (session, cancellationToken) =>
            {
                using var transaction = session.BeginTransaction();
                try
                {
                    String query = @"
update CloudOperationState
set AvailabilityCheckHash = '',
IsOperationAvailable = false,
AvailabilityCheckTime = :AvailabilityCheckTime
where TreatmentRecordId = :TreatmentId
and OperationId = :OperationId
and AvailabilityCheckHash is not null and AvailabilityCheckHash != ''
and AvailabilityCheckHash != :SceneHash";
                    var affected = await session.CreateQuery(query)
                                                .SetParameter("TreatmentId", treatmentId)
                                                .SetParameter("OperationId", operationId)
                                                .SetParameter("SceneHash", sceneHash)
                                                .SetParameter("AvailabilityCheckTime", DateTime.UtcNow)
                                                .ExecuteUpdateAsync(cancellationToken).ConfigureAwait(false);
                    // The treatment and operation pair is expected to identify at most one row. A
                    // larger count aborts the call, and the catch rolls it back.
                    if (affected > 1)
                    {
                        throw new DataAccessException("error resetting CloudOperationState availability, update affected more than single row");
                    }

                    await transaction.CommitAsync(cancellationToken).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // The rollback has its own try so that a failure while rolling back is
                    // swallowed and cannot replace the exception that caused it. The original
                    // exception is then rethrown.
                    try
                    {
                        await transaction.RollbackAsync(cancellationToken).ConfigureAwait(false);
                    }
                    catch
                    {
                    }

                    throw;
                }
            }, backgroundPriority: backgroundPriority);
        }

        /// <summary>
        /// Refreshes the caller's instance in place from the row with its Id, overwriting any local
        /// changes.
        /// </summary>
        public void Reload(CloudOperationState cloudOperationState, bool backgroundPriority, CancellationToken cancellationToken)
        {
            HibernateUtil.Instance.Invoke(session => session.Load(cloudOperationState, cloudOperationState.Id), backgroundPriority: backgroundPriority, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Async form of Reload, passing the token that InvokeAsync provides on to LoadAsync.
        /// </summary>
        public Task ReloadAsync(CloudOperationState cloudOperationState, bool backgroundPriority, CancellationToken cancellationToken)
        {
            return HibernateUtil.Instance.InvokeAsync((session, cancellationToken) => session.LoadAsync(cloudOperationState, cloudOperationState.Id, cancellationToken), backgroundPriority: backgroundPriority, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Builds the shared read criteria. All restrictions are ANDed together, and resultFactory
        /// decides how the result is fetched: UniqueResult in the sync path, or UniqueResultAsync,
        /// whose task the async callers await.
        /// </summary>
        private T? GetCore<T>(ISession session, Func<ICriteria, T?> resultFactory, params ICriterion[] restrictions)
        {
            var criteria = session.CreateCriteria<CloudOperationState>();
            foreach (var restriction in restrictions)
            {
                criteria.Add(restriction);
            }

            // Each projection alias equals a property name, so AliasToBean can set that property
            // on a new CloudOperationState. RowVersion must be projected because the Update
            // methods compare against it later.
            criteria.SetProjection(Projections.ProjectionList()
                                             .Add(Projections.Property("Id"), "Id")
                                             .Add(Projections.Property("TreatmentRecordId"), "TreatmentRecordId")
                                             .Add(Projections.Property("OperationId"), "OperationId")
                                             .Add(Projections.Property("IsOperationAvailable"), "IsOperationAvailable")
                                             .Add(Projections.Property("EstimatedCost"), "EstimatedCost")
                                             .Add(Projections.Property("ExpectedDurationInMilliseconds"), "ExpectedDurationInMilliseconds")
                                             .Add(Projections.Property("AvailabilityCheckHash"), "AvailabilityCheckHash")
                                             .Add(Projections.Property("AvailabilityCheckTime"), "AvailabilityCheckTime")
                                             .Add(Projections.Property("JobId"), "JobId")
                                             .Add(Projections.Property("JobStatus"), "JobStatus")
                                             .Add(Projections.Property("JobFaultCode"), "JobFaultCode")
                                             .Add(Projections.Property("JobFaultDescription"), "JobFaultDescription")
                                             .Add(Projections.Property("JobStatusTime"), "JobStatusTime")
                                             .Add(Projections.Property("UseCaseId"), "UseCaseId")
                                             .Add(Projections.Property("ExtraData"), "ExtraData")
                                             .Add(Projections.Property("SubmittedByUser"), "SubmittedByUser")
                                             .Add(Projections.Property("SubmissionTime"), "SubmissionTime")
                                             .Add(Projections.Property("RowVersion"), "RowVersion"))
                                   .SetResultTransformer(Transformers.AliasToBean<CloudOperationState>());

            return resultFactory(criteria);
        }

        /// <summary>
        /// Builds the conditional HQL update used by both Update methods. Id, TreatmentRecordId and
        /// OperationId are not in the set list, so they keep their stored values. NewRowVersion is
        /// the current RowVersion plus one, and RowVersion is matched against the current value.
        /// </summary>
        private static IQuery CreateUpdateQuery(ISession session, CloudOperationState cloudOperationState, int expectedJobStatus)
        {
            String query = @"
update CloudOperationState
set IsOperationAvailable = :IsOperationAvailable,
EstimatedCost = :EstimatedCost,
ExpectedDurationInMilliseconds = :ExpectedDurationInMilliseconds,
AvailabilityCheckHash = :AvailabilityCheckHash,
AvailabilityCheckTime = :AvailabilityCheckTime,
JobId = :JobId,
JobStatus = :JobStatus,
JobFaultCode = :JobFaultCode,
JobFaultDescription = :JobFaultDescription,
JobStatusTime = :JobStatusTime,
UseCaseId = :UseCaseId,
ExtraData = :ExtraData,
SubmittedByUser = :SubmittedByUser,
SubmissionTime = :SubmissionTime,
RowVersion = :NewRowVersion
where Id = :Id and RowVersion = :RowVersion and JobStatus = :ExpectedJobStatus";

            // The three DateTime parameters are bound with UtcDateTimeUserType. The other
            // parameters leave their type to NHibernate's inference from the value.
            IType dateTimeType = NHibernateUtil.Custom(typeof(UtcDateTimeUserType));
            return session.CreateQuery(query)
                          .SetParameter("Id", cloudOperationState.Id)
                          .SetParameter("RowVersion", cloudOperationState.RowVersion)
                          .SetParameter("ExpectedJobStatus", expectedJobStatus)
                          .SetParameter("IsOperationAvailable", cloudOperationState.IsOperationAvailable)
                          .SetParameter("EstimatedCost", cloudOperationState.EstimatedCost)
                          .SetParameter("ExpectedDurationInMilliseconds", cloudOperationState.ExpectedDurationInMilliseconds)
                          .SetParameter("AvailabilityCheckHash", cloudOperationState.AvailabilityCheckHash)
                          .SetParameter("AvailabilityCheckTime", cloudOperationState.AvailabilityCheckTime, dateTimeType)
                          .SetParameter("JobId", cloudOperationState.JobId)
                          .SetParameter("JobStatus", cloudOperationState.JobStatus)
                          .SetParameter("JobFaultCode", cloudOperationState.JobFaultCode)
                          .SetParameter("JobFaultDescription", cloudOperationState.JobFaultDescription)
                          .SetParameter("JobStatusTime", cloudOperationState.JobStatusTime, dateTimeType)
                          .SetParameter("UseCaseId", cloudOperationState.UseCaseId)
                          .SetParameter("ExtraData", cloudOperationState.ExtraData)
                          .SetParameter("SubmittedByUser", cloudOperationState.SubmittedByUser)
                          .SetParameter("SubmissionTime", cloudOperationState.SubmissionTime, dateTimeType)
                          .SetParameter("NewRowVersion", cloudOperationState.RowVersion + 1);
        }
    }
}
