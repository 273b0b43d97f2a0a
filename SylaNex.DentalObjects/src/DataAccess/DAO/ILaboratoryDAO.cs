/*
 * Integer-keyed laboratory store with an explicit update and a name search that can return several
 * matches.
 */
using SylaNex.DataAccess.Model;
using System.Collections.Generic;

namespace SylaNex.DataAccess.DAO
{
    public interface ILaboratoryDAO : IGenericDAO<Laboratory, int>
    {
        void Update(Laboratory lab);
        IList<Laboratory> FindByName(string name);
    }
}
