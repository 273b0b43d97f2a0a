using SylaNex.DataAccess.Model;
using System;

namespace SylaNex.DataAccess.DAO
{
    /// <summary>
    /// Information about the database itself, keyed by its Guid.
    /// </summary>
    public interface IDatabaseInformationDAO : IGenericDAO<DatabaseInformation, Guid>
    {
    }
}
