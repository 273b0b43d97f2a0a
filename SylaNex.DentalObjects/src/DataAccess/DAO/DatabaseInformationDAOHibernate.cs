/*
 * Data access for DatabaseInformation keyed by Guid, using only inherited generic operations.
 */
using SylaNex.DataAccess.Model;
using System;

namespace SylaNex.DataAccess.DAO
{
    public class DatabaseInformationDAOHibernate : GenericHibernateDAO<DatabaseInformation, Guid>, IDatabaseInformationDAO
    {

    }
}
