/*
 * Integer-keyed Laboratory data access, adding an explicit update and a lookup by name that
 * returns a list.
 */
using System.Collections.Generic;
using SylaNex.DataAccess.Model;

namespace SylaNex.DataAccess.DAO
{
    public interface ILaboratoryDAO : IGenericDAO<Laboratory, int>
    {
        void Update(Laboratory lab);
        IList<Laboratory> FindByName(string name);
    }
}
