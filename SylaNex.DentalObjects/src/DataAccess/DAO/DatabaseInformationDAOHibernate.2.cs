/*
 * Binds the generic NHibernate DAO to DatabaseInformation entities keyed by Guid.
 */
using System;
using SylaNex.DataAccess.Model;

namespace SylaNex.DataAccess.DAO
{

    public class DatabaseInformationDAOHibernate : GenericHibernateDAO<DatabaseInformation, Guid>, IDatabaseInformationDAO
    {
    }
}
