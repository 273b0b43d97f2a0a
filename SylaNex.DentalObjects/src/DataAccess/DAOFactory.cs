/*
 * Hands out one shared NHibernate-backed data access object per entity area through static
 * read-only properties. Each private static field is created by its initializer when the class is
 * first used. No code here reassigns a field, so every caller of a property gets the same instance
 * for the life of the process. Callers see only the interfaces, and the concrete Hibernate classes
 * are chosen in this class alone.
 */
using SylaNex.DataAccess.DAO;
using SylaNex.DataAccess.DAO.Treatment;

namespace SylaNex.DataAccess
{
    public class DAOFactory
    {
        /// <summary>
        /// If any of these constructors throws during static initialization, every later access to
        /// any DAOFactory property fails with a TypeInitializationException, not just access to the
        /// DAO that broke.
        /// </summary>
        private static ILaboratoryDAO _laboratoryDAO = new LaboratoryDAOHibernate();
        public static ILaboratoryDAO LaboratoryDAO
        {
            get
            {
                return _laboratoryDAO;
            }
        }

        /// <summary>
        /// Static initializers run in declaration order, so a DAO constructor that reached back
        /// into DAOFactory would find the fields declared below it still null.
        /// </summary>
        private static IPracticeDAO _practiceDAO = new PracticeDAOHibernate();
        public static IPracticeDAO PracticeDAO
        {
            get
            {
                return _practiceDAO;
            }
        }

        private static IPatientDAO _patientDAO = new PatientDAOHibernate();
        public static IPatientDAO PatientDAO
        {
            get
            {
                return _patientDAO;
            }
        }

        private static ITechnicianDAO _technicianDAO = new TechnicianDAOHibernate();
        public static ITechnicianDAO TechnicianDAO
        {
            get
            {
                return _technicianDAO;
            }
        }

        private static ICustomWorkDefinitionDAO _customWorkDefinitionDAO = new CustomWorkDefinitionDAOHibernate();
        public static ICustomWorkDefinitionDAO CustomWorkDefinitionDAO
        {
            get
            {
                return _customWorkDefinitionDAO;
            }
        }

        private static ITreatmentDAO _treatmentDAO = new TreatmentDAOHibernate();
        public static ITreatmentDAO TreatmentDAO
        {
            get
            {
                return _treatmentDAO;
            }
        }

        private static IWorkParamsDataDAO _wpDataDAO = new WorkParamsDataDAOHibernate();
        public static IWorkParamsDataDAO WorkParamsDataDAO
        {
            get
            {
                return _wpDataDAO;
            }
        }

        private static IWorkParamsInfoDAO _wpInfoDAO = new WorkParamsInfoDAOHibernate();
        public static IWorkParamsInfoDAO WorkParamsInfoDAO
        {
            get
            {
                return _wpInfoDAO;
            }
        }

        private static IDatabaseInformationDAO _databaseInformationDAO = new DatabaseInformationDAOHibernate();
        public static IDatabaseInformationDAO DatabaseInformationDAO
        {
            get
            {
                return _databaseInformationDAO;
            }

        }

        private static IAdditionalAddressDAO _additionalAddressDAO = new AdditionalAddressDAOHibernate();
		public static IAdditionalAddressDAO AdditionalAddressDAO
		{
			get
			{
				return _additionalAddressDAO;
			}
		}
    }
}
