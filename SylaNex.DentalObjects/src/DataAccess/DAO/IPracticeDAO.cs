/*
 * Practice store keyed by a practice identifier. It adds update, a save tied to a laboratory, a
 * name search within one laboratory and a list of practices for a laboratory id.
 */
using SylaNex.DataAccess.Model;
using System.Collections.Generic;

namespace SylaNex.DataAccess.DAO
{
    public interface IPracticeDAO : IGenericDAO<Practice, PracticeIdentifier>
    {
        void Update(Practice practice);
        void Save(Laboratory lab, Practice practice);
        IList<Practice> FindByName(Laboratory lab, string name);

        IList<Practice> GetPracticeList(int laboratoryId);
    }
}
