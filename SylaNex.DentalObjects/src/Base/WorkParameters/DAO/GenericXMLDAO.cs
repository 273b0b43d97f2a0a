namespace SylaNex.Base.WorkParameters.DAO;

using System;
using System.Collections.Generic;
using SylaNex.DataAccess.Model;

/// <summary>
/// Base for DAOs over the XML work-parameter store; subclasses edit the in-memory document and
/// persist through WorkParamsData.
/// </summary>
public abstract class GenericXMLDAO<T, ID> : IGenericDAO<T, ID> where ID : IConvertible
{
    #region properties

    private WorkParamsInfo _database;

    public WorkParamsInfo WorkParamsData {
        get => _database;
        set => _database = value;
    }

    /// <summary>
    /// Currently loaded database
    /// </summary>
    public XRootNamespace DataBase {
        // Returns null while no WorkParamsData is set, so callers that dereference it need data
        // assigned first.
        get {
            if (_database == null)
                return null;
            return _database.XmlDocument;
        }
    }

    #endregion

    #region methods

    /// <summary>
    /// Save changed data to database
    /// </summary>
    /// Try to use Save() with specific items to improve performance
    public void Save()
    {
        // Writes the whole store, not one item, so every pending change in the document is
        // persisted.
        WorkParamsData.Save();
    }

    public abstract void Save(T item);

    public abstract void Save(IList<T> items);

    public abstract T GetItem(ID id);

    public abstract void DeleteItem(T item);

    public abstract IList<T> GetItems();

    #endregion
}
