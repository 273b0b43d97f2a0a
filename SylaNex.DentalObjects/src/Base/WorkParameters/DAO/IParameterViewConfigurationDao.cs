/*
 * Data access contract for ParameterViewConfigurationItem items keyed by string; adds no members.
 */
using SylaNex.DentalObjects.Model.Treatment.Parameters;

namespace SylaNex.Base.WorkParameters.DAO
{
    public interface IParameterViewConfigurationDao : IGenericDAO<ParameterViewConfigurationItem, string>
    {
    }
}
