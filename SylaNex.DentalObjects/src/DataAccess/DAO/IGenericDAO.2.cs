using System.Collections.Generic;
using System.Linq;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.DataAccess.DAO
{
    /// <summary>
    /// Data-access contract for the DataAccess model; unlike the work-parameter version, ID has no
    /// IConvertible constraint.
    /// </summary>
    public interface IGenericDAO<T, ID>
    {
        /// <summary>
        /// Inserts or updates an item in the database.
        /// </summary>
        /// <param name="item"></param>
        void Save(T item);

        /// Saves all items in the list in the database
        void Save(IList<T> items);

        /// Returns the object or if the object was not found returns null
        T GetItem(ID id);

        /// Deletes the specified item from the database.
        void DeleteItem(T item);

        /// Returns a list of objects or an emtpy list if no objects are in the database
        IList<T> GetItems();
    }
}
