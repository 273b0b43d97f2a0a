/*
 * Practice data access keyed by PracticeIdentifier, adding update, saving under a laboratory, name
 * search within a laboratory and listing by laboratory id.
 */
using System.Collections.Generic;
using SylaNex.DataAccess.Model;

namespace SylaNex.DataAccess.DAO
{
    public interface IPracticeDAO : IGenericDAO<Practice,PracticeIdentifier>
    {
        void Update(Practice practice);
        void Save(Laboratory lab, Practice practice);

        IList<Practice> FindByName(Laboratory lab, string name);

        IList<Practice> GetPracticeList(int laboratoryId);


    }
}
