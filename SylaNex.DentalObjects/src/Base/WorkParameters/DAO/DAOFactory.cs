/*
 * Gives callers one object through which the XML-backed work-parameter DAOs are reached, all bound
 * to the WorkParamsInfo passed to CreateFromWorkParams. That static method stores the data in a
 * new factory. Each property getter then builds its DAO on first read, hands it the stored data,
 * and keeps it in a cache field, so later reads return that same object. The data reference is the
 * only state the DAOs share; it is set once in the constructor and never replaced, so all DAOs of
 * one factory are given the same reference. The getters can be read in any order.
 */
using System.Xml.Serialization;
using SylaNex.DataAccess.Model;
using SylaNex.Base.WorkParameters.DAO.Parameters;

namespace SylaNex.Base.WorkParameters.DAO
{
    /// <summary>
    /// Hands out lazily built XML DAOs sharing one WorkParamsInfo; each is created once per factory
    /// instance and reused.
    /// </summary>
    public class DAOFactory
    {
        /// <summary>
        /// Assigned only in the constructor and passed unchecked to every DAO, so a null given to
        /// CreateFromWorkParams reaches each DAO as it is built.
        /// </summary>
        private WorkParamsInfo _workParamsData;

        /* CACHING */
        private WorkTypeDAOXML _workTypeDAO;
        /// <summary>
        /// Each cache field stays null until its getter first runs and is never reset, so a built
        /// DAO lives as long as its factory.
        /// </summary>
        private MaterialDAOXML _matDAO;
        private SylaNex.Base.WorkParameters.DAO.Parameters.WorkParameterDAOXML _paramDAO;
        private MaterialPropertyDAOXML _matPropDAO;
        private MaterialImageDAOXML _matImgDAO;
        private MaterialListLayoutDAOXML _matListLayoutDAO;
        private TreatmentParameterDAOXML _treatParamDAO;
        /// <summary>
        /// This type name has no XML suffix, but its getter wires it exactly like the others by
        /// setting WorkParamsData.
        /// </summary>
        private JobCustomInfoFieldDAO _fieldDAO;
        private ParameterViewConfigurationDaoXml _parameterViewConfigurationDao;

        #region " Construction "
        /// <summary>
        /// Private; instances come only from CreateFromWorkParams.
        /// </summary>
        private DAOFactory(WorkParamsInfo workParamsData)
        {
            _workParamsData = workParamsData;
        }

        public IWorkTypeDAO WorkTypeDAO
        {
            get
            {
                // Lazy creation is not synchronized, so concurrent first access may build two
                // instances; the same holds for every getter below.
                if (_workTypeDAO == null)
                {
                    _workTypeDAO = new WorkTypeDAOXML();
                    // Data source is assigned right after construction, before the instance is
                    // returned.
                    _workTypeDAO.WorkParamsData = _workParamsData;
                }
                // Later reads skip creation, so any state a caller leaves in this DAO is seen by
                // every later caller of the same factory.
                return _workTypeDAO;
            }
        }

        public IMaterialDAO MaterialDAO
        {
            get
            {
                // Follows the same build, assign, cache sequence as WorkTypeDAO; only the DAO type
                // differs.
                if (_matDAO == null)
                {
                    _matDAO = new MaterialDAOXML();
                    _matDAO.WorkParamsData = _workParamsData;
                }
                return _matDAO;
            }
        }

        public IWorkParameterDAO WorkParameterDAO
        {
            get
            {
                if (_paramDAO == null)
                {
                    _paramDAO = new WorkParameterDAOXML();
                    _paramDAO.WorkParamsData = _workParamsData;
                }
                return _paramDAO;
            }
        }

        public IMaterialPropertyDAO MaterialPropertyDAO
        {
            get
            {
                if (_matPropDAO == null)
                {
                    _matPropDAO = new MaterialPropertyDAOXML();
                    _matPropDAO.WorkParamsData = _workParamsData;
                }
                return _matPropDAO;
            }
        }

        public IMaterialImageDAO MaterialImageDAO
        {
            get
            {
                if (_matImgDAO == null)
                {
                    _matImgDAO = new MaterialImageDAOXML();
                    _matImgDAO.WorkParamsData = _workParamsData;
                }
                return _matImgDAO;
            }
        }

        public IMaterialListLayoutDAO MaterialListLayoutDAO
        {
            get
            {
                if (_matListLayoutDAO == null)
                {
                    _matListLayoutDAO = new MaterialListLayoutDAOXML();
                    _matListLayoutDAO.WorkParamsData = _workParamsData;
                }
                return _matListLayoutDAO;
            }
        }

        public ITreatmentParameterDAO TreatmentParameterDAO
        {
            get
            {
                if (_treatParamDAO == null)
                {
                    _treatParamDAO = new TreatmentParameterDAOXML();
                    _treatParamDAO.WorkParamsData = _workParamsData;
                }
                return _treatParamDAO;
            }
        }

        public IJobCustomInfoFieldDAO JobCustomInfoFieldDAO
        {
            get
            {
                if (_fieldDAO == null)
                {
                    // The DAO is constructed without arguments and receives its data through the
                    // property, as in every other getter here.
                    _fieldDAO = new JobCustomInfoFieldDAO();
                    _fieldDAO.WorkParamsData = _workParamsData;
                }
                return _fieldDAO;
            }
        }

        public IParameterViewConfigurationDao ParameterViewConfigurationDao
        {
            get
            {
                if (_parameterViewConfigurationDao == null)
                {
                    _parameterViewConfigurationDao = new ParameterViewConfigurationDaoXml();
                    _parameterViewConfigurationDao.WorkParamsData = _workParamsData;
                }
                return _parameterViewConfigurationDao;
            }
        }

        #endregion

        /// <summary>
        /// Each call makes a new factory with its own empty cache, so DAOs are not shared across
        /// factories.
        /// </summary>
        public static DAOFactory CreateFromWorkParams(WorkParamsInfo wpData)
        {
            // No DAO is built here, so creating a factory costs only one object until a getter is
            // first read.
            return new DAOFactory(wpData);
        }
    }
}
