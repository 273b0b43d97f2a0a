/*
 * Declares fetch, save, delete and list operations for data-access entities; unlike the
 * work-parameter variant, the identifier type here is unconstrained.
 */
using System.Collections.Generic;

namespace SylaNex.DataAccess.DAO
{
    public interface IGenericDAO<T,ID>
    {
        T GetItem(ID id);
        void Save(T item);
        void Save(IList<T> items);

        void DeleteItem(T item);

        IList<T> GetItems();
    }
}
