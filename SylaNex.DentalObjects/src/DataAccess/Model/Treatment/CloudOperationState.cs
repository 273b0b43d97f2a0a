/*
 * Carries one row of cloud operation state as settable properties with no logic of its own; the
 * nullable ones stay null until a value is set.
 */
using System;

namespace SylaNex.DataAccess.Model.Treatment
{
    /// <summary>
    /// State of one cloud operation of a treatment (table cloudoperationstate). RowVersion guards
    /// updates (CloudOperationStateDao.Update).
    /// </summary>
    public class CloudOperationState
    {
        public int Id { get; set; }
        public long? TreatmentRecordId { get; set; }
        public string OperationId { get; set; }
        public bool IsOperationAvailable { get; set; }
        public double? EstimatedCost { get; set; }
        /// <summary>
        /// Null when no duration estimate has been set.
        /// </summary>
        public long? ExpectedDurationInMilliseconds { get; set; }
        public string AvailabilityCheckHash { get; set; }
        public DateTime? AvailabilityCheckTime { get; set; }
        public string JobId { get; set; }
        /// <summary>
        /// Unlike the job time and fault fields, JobStatus is not nullable, so a fresh instance
        /// reads 0 before any job is recorded.
        /// </summary>
        public int JobStatus { get; set; }
        public string JobFaultCode { get; set; }
        public string JobFaultDescription { get; set; }
        public DateTime? JobStatusTime { get; set; }
        public string UseCaseId { get; set; }
        public string ExtraData { get; set; }
        public string SubmittedByUser { get; set; }
        public DateTime? SubmissionTime { get; set; }
        public int RowVersion { get; set; }
    }
}
