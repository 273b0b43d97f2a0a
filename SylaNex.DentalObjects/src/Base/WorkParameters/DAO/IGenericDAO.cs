/*
 * Declares the generic fetch, save, bulk save, delete and list contract for work-parameter
 * entities whose identifier type must be convertible.
 */
using System;
using System.Collections.Generic;

namespace SylaNex.Base.WorkParameters.DAO
{
    public interface IGenericDAO<T, ID> where ID : IConvertible
    {
        T GetItem(ID id);
        void Save(T item);
        void Save(IList<T> items);

        void DeleteItem(T item);

        IList<T> GetItems();
    }
}
