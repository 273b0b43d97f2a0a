/*
 * Data access contract for TextualTreatmentParameter items keyed by string; adds no members.
 */
using SylaNex.Base.WorkParameters.Model.Treatment;

namespace SylaNex.Base.WorkParameters.DAO
{
    public interface ITreatmentParameterDAO : IGenericDAO<TextualTreatmentParameter, string>
    {
    }
}
