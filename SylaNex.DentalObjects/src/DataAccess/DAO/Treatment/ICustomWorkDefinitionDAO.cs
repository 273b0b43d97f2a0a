/*
 * Store for per-practice work definitions, looked up by work type and material identifiers within
 * a practice, with bulk removal of one practice's specific defaults.
 */
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.DataAccess.DAO.Treatment
{
    public interface ICustomWorkDefinitionDAO : IGenericDAO<CustomWorkDefinition, int>
    {
        CustomWorkDefinition GetCustomWorkDefinition(string workTypeSN, string materialSN, Practice p);
        void RemoveClientSpecificDefaults(Practice p);
    }
}
