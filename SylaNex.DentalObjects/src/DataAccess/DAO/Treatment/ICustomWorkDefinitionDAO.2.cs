/*
 * Integer-keyed CustomWorkDefinition access, adding lookup by workTypeSN, materialSN and practice,
 * and removal of a practice's client-specific defaults.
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
