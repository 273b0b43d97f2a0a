/*
 * Technician data access keyed by TechnicianIdentifier, adding update, saving under a laboratory
 * and listing by laboratory id.
 */
using System.Collections.Generic;
using SylaNex.DataAccess.Model;

namespace SylaNex.DataAccess.DAO
{
    public interface ITechnicianDAO : IGenericDAO<Technician, TechnicianIdentifier>
    {
        void Update(Technician technician);
        void Save(Laboratory lab, Technician tech);

        IList<Technician> GetTechnicianList(int LaboratoryId);
        
    }
}
