/*
 * Persists a Treatment to the database through a TreatmentDAOHibernate, behind a lazily created
 * single instance returned by GetInstance.
 */
using SylaNex.DataAccess.DAO.Treatment;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.DAO;
using SylaNex.Persister.Persisters;

namespace SylaNex.Persister.Common.DBPersister
{
    public class TreatmentDBWriter : ITreatmentPersister
    {
        private static TreatmentDBWriter theWriter;

        private string _lastError = "";
        private string _lastNotification = "";
        
        public string LastNotification
        {
            get { return _lastNotification; }
        }
        public string LastError
        {
            get { return _lastError; }
        }
        
        private TreatmentDBWriter()
        {
        }

        public static TreatmentDBWriter GetInstance()
        {
            if (theWriter == null)
            {
                theWriter = new TreatmentDBWriter();
            }
            return theWriter;
        }

        /// <summary>
        /// Clears LastError and LastNotification, then saves through a new DAO on every call. It
        /// returns true whenever the DAO's Save returns, and an exception from the DAO propagates
        /// to the caller.
        /// </summary>
        public bool Save(Treatment treatment)
        {
            _lastError = string.Empty;
            _lastNotification = string.Empty;
            IGenericDAO<Treatment, long> dao = new TreatmentDAOHibernate();
            dao.Save(treatment);
            return true;
        }

        /// <summary>
        /// Update has no separate path and saves exactly as Save does.
        /// </summary>
        public bool Update(Treatment treatment)
        {
            return Save(treatment);
        }

       
    }
}
