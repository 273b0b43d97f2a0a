/*
 * Technician store keyed by a technician identifier, with update, a save tied to a laboratory and
 * a per-laboratory list.
 */
using SylaNex.DataAccess.Model;
using System.Collections.Generic;

namespace SylaNex.DataAccess.DAO
{
    public interface ITechnicianDAO : IGenericDAO<Technician, TechnicianIdentifier>
    {
        void Update(Technician technician);
        void Save(Laboratory lab, Technician tech);
        IList<Technician> GetTechnicianList(int LaboratoryId);
    }
}
