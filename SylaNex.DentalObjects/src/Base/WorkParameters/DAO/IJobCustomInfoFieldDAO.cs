/*
 * Data access contract for JobCustomInfoField items keyed by string; adds no members.
 */
using SylaNex.Base.WorkParameters.Model.Treatment;

namespace SylaNex.Base.WorkParameters.DAO
{
    public interface IJobCustomInfoFieldDAO : IGenericDAO<JobCustomInfoField, string>
    {
    }
}
