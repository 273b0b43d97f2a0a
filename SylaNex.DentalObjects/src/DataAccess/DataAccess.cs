/*
 * Builds the process-wide NHibernate session factory and hands out one shared session, and exposes
 * one DAO instance per entity kind through static properties. The first read of
 * HibernateUtil.Instance runs the constructor. It checks the SQL settings, fills a Configuration,
 * adds the mapping assemblies and builds the factory, and it records failures in LastError and
 * IsInitialized instead of throwing. When index detection is on, the schema update script is first
 * matched against a regex. LongRunningDatabaseUpdateStarted/Finished are then broadcast through
 * the MVVM Light messenger around the factory build. GetSession needs IsInitialized to be true,
 * and each GetSession is paired with CloseSession.
 */
using SylaNex.DataAccess.DAO;
using SylaNex.DataAccess.DAO.Treatment;
using GalaSoft.MvvmLight.Messaging;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace SylaNex.DataAccess
{
    /// <summary>
    /// Each DAO is created once, when the class is first used, and every read of a property returns
    /// that same instance. There are no setters.
    /// </summary>
    public class DAOFactory
    {
        private static ILaboratoryDAO _laboratoryDAO = new LaboratoryDAOHibernate();
        public static ILaboratoryDAO LaboratoryDAO
        {
            get { return _laboratoryDAO; }
        }


        private static IPracticeDAO _practiceDAO = new PracticeDAOHibernate();
        public static IPracticeDAO PracticeDAO
        {
            get { return _practiceDAO; }
        }


        private static IPatientDAO _patientDAO = new PatientDAOHibernate();
        public static IPatientDAO PatientDAO
        {
            get { return _patientDAO; }
        }


        private static ITechnicianDAO _technicianDAO = new TechnicianDAOHibernate();
        public static ITechnicianDAO TechnicianDAO
        {
            get { return _technicianDAO; }
        }

        private static ICustomWorkDefinitionDAO _customWorkDefinitionDAO = new CustomWorkDefinitionDAOHibernate();
        public static ICustomWorkDefinitionDAO CustomWorkDefinitionDAO
        {
            get { return _customWorkDefinitionDAO; }
        }

        private static ITreatmentDAO _treatmentDAO = new TreatmentDAOHibernate();
        public static ITreatmentDAO TreatmentDAO
        {
            get { return _treatmentDAO; }
        }

        private static IWorkParamsDataDAO _wpDataDAO = new WorkParamsDataDAOHibernate();
        public static IWorkParamsDataDAO WorkParamsDataDAO
        {
            get { return _wpDataDAO; }
        }

        private static IWorkParamsInfoDAO _wpInfoDAO = new WorkParamsInfoDAOHibernate();
        public static IWorkParamsInfoDAO WorkParamsInfoDAO
        {
            get { return _wpInfoDAO; }
        }

        private static IDatabaseInformationDAO _databaseInformationDAO = new DatabaseInformationDAOHibernate();
        public static IDatabaseInformationDAO DatabaseInformationDAO
        {
            get { return _databaseInformationDAO; }
        }
    }

    /// <summary>
    /// Data-less message sent through Messenger.Default just before BuildSessionFactory, only when
    /// the dry-run update script matched the index-detection regex.
    /// </summary>
    public class LongRunningDatabaseUpdateStarted
    {
	public LongRunningDatabaseUpdateStarted()
	{
	}
	}
    /// <summary>
    /// Sent right after BuildSessionFactory returns in the same case. If the build throws, it is
    /// not sent, and the exception reaches the constructor's catch.
    /// </summary>
    public class LongRunningDatabaseUpdateFinished
    {
	public LongRunningDatabaseUpdateFinished()
	{
	}
	}

    public class HibernateUtil
    {
        /// <summary>
        /// The single session shared by all GetSession callers. It is null until the first call and
        /// again after CloseSession closes it.
        /// </summary>
        private ISession _session;
        private ISessionFactory _sessionFac;
        /// <summary>
        /// When true, CloseSession leaves _session open so later GetSession calls get the same one.
        /// </summary>
        private bool _reuseSession;

        /// <summary>
        /// Set true only after the session factory was built without an exception.
        /// </summary>
        public bool IsInitialized { get; private set; }

        public string? LastError { get; private set; }

        #region Singleton

        public static HibernateUtil Instance
        {
            get
            {
                return Nested.TheSingleton;
            }
        }

        /// <summary>
        /// TheSingleton is created by Nested's static initializer on the first read of Instance.
        /// The runtime runs that initializer once, so the database setup in the constructor happens
        /// once and not earlier.
        /// </summary>
        private class Nested
        {
            internal static readonly HibernateUtil TheSingleton = new HibernateUtil();

            // Explicit static constructor to tell C# compiler
            // not to mark type as beforefieldinit
            static Nested()
            {
            }
        }

        #endregion

        /// <summary>
        /// A database manipulációkhoz előre konfigurált session bérlése.
        /// </summary>
        private HibernateUtil()
        {
            // Invalid settings are reported through LastError, not an exception. The ?. operators
            // let the message be built even when SQLSettings is null, printing empty values.
            if (Config.ApplicationSettings.SQLSettings == null || !Config.ApplicationSettings.SQLSettings.IsValidSettings())
            {
                IsInitialized = false;

                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Error initializing database. Provided SQL settings seems to be corrupt:");
                sb.AppendFormat("SQL dialect '{0}'\r\n", Config.ApplicationSettings.SQLSettings?.SQLDialect);
                sb.AppendFormat("Driver class '{0}'\r\n", Config.ApplicationSettings.SQLSettings?.DriverClass);
                sb.AppendFormat("Connection string {0}", Config.ApplicationSettings.SQLSettings?.ConnectionString);

                LastError = sb.ToString();
                return;
            }

            try
            {
                Configuration cfg = new Configuration();

                IDictionary<string, string> props = new Dictionary<string, string>();
                props.Add("connection.provider", "NHibernate.Connection.DriverConnectionProvider, NHibernate");
                props.Add("connection.driver_class", Config.ApplicationSettings.SQLSettings.DriverClass);

                string connectionString = Config.ApplicationSettings.SQLSettings.ConnectionString;
                // Example: with the recreate option and the dialect
                // NHibernate.Dialect.SQLiteDialect, whose lowercased name contains "sqlite", the
                // configured connection string is replaced by one for SylaNex_V3_empty.sqlite.
                if (SylaNex.DentalObjects.Utils.CommandLineOptions.RecreateDatabase && Config.ApplicationSettings.SQLSettings.SQLDialect != null && Config.ApplicationSettings.SQLSettings.SQLDialect.ToLowerInvariant().Contains("sqlite"))
                {
                    connectionString = SQLSettings.GetConnectionString("SylaNex_V3_empty.sqlite");
                }

                props.Add("connection.connection_string", connectionString);
                props.Add("dialect", Config.ApplicationSettings.SQLSettings.SQLDialect);
                // "create" drops and recreates the schema when the factory is built. "update"
                // alters it toward the mappings without dropping data.
                props.Add("hbm2ddl.auto", (SylaNex.DentalObjects.Utils.CommandLineOptions.RecreateDatabase ? "create" : "update"));

                cfg.AddProperties(props);
                
                if (Assembly.GetEntryAssembly().GetName().Name == "SylaNexStatTest")
                    cfg.AddAssembly("SylaNexStatTest");

                // Mappings must be in cfg before BuildHibSessFac, because both the dry-run update
                // and the factory are built from cfg as it stands.
                AddAssemblyHib(cfg);
                BuildHibSessFac(cfg);

                _reuseSession = false;
                this.IsInitialized = true;
            }
            catch (Exception ex)
            {
                IsInitialized = false;

                StringBuilder sb = new StringBuilder();

                DentalConfig.ErrorReporting.HandleException(new Exception("HibernateUtilInitializationException", ex), true);
                
                sb.AppendLine("Unexpected error occurred while initializing SQL database");
                sb.AppendLine("Error message: ");
                sb.AppendLine(SylaNex.DentalObjects.Utils.Utils.ExpandExceptionMessage(ex));

                LastError = sb.ToString();
            }
        }

        /// <summary>
        /// With detection enabled, SchemaUpdate.Execute runs with doUpdate false, so NHibernate
        /// only passes each generated DDL statement to the callback without running it. The real
        /// changes are applied by hbm2ddl.auto during BuildSessionFactory. Example: if the pattern
        /// matches one CREATE INDEX line in the script, indexCreationDetected becomes true and the
        /// two messages bracket the build.
        /// </summary>
        private void BuildHibSessFac(Configuration cfg)
        {
            var detectIndexCreation = Config.ApplicationSettings.NHibernateDetectIndexCreation;
            
            bool indexCreationDetected = false;


            if (detectIndexCreation)
            {
                var update = new SchemaUpdate(cfg);
                bool anyIndexMightBeCreated = false;
                if (Config.ApplicationSettings.NHibernateDetectIndexCreation)
                {
                    System.Text.RegularExpressions.Regex? regex = null;
                    try
                    {
                        var regexStr = Config.ApplicationSettings.NHibernateIndexDetectionRegex;
                        if (!string.IsNullOrWhiteSpace(regexStr))
                        {
                            regex = new System.Text.RegularExpressions.Regex(regexStr, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A pattern that fails to parse leaves regex null. Detection is then
                        // skipped and the factory is built without the messages.
                        DentalConfig.ErrorReporting.AddSessionEvent("NHibernate: failed to parse NHibernateIndexDetectionRegex regex, skipping index validation. " + DentalConfig.Utils.ExceptionHelper.GetExceptionMessageIncludingInnerExceptions(ex));
                    }

                    if (regex != null)
                    {
                        // Once any statement matches, |= keeps anyIndexMightBeCreated true. Every
                        // matching statement is logged as a session event.
                        Action<string> executeThisScriptOnDatabase = (string sqlCmd) =>
                        {
                            var anyIndexMightBeCreatedWithThisStatement = regex.IsMatch(sqlCmd);
                            anyIndexMightBeCreated |= anyIndexMightBeCreatedWithThisStatement;
                            if (anyIndexMightBeCreatedWithThisStatement)
                            {
                                DentalConfig.ErrorReporting.AddSessionEvent("NHibernate: detected possible database index creation: " + sqlCmd);
                            }
                        };
                        update.Execute(executeThisScriptOnDatabase, false);
                    }
                }                
                indexCreationDetected |= anyIndexMightBeCreated;
            }

            if (indexCreationDetected)
	            Messenger.Default.Send<LongRunningDatabaseUpdateStarted>(new LongRunningDatabaseUpdateStarted());
            // Messenger.Default.Send delivers synchronously, so recipients handle the started
            // message before the possibly slow build begins.
            _sessionFac = cfg.BuildSessionFactory();
            if (indexCreationDetected)
                Messenger.Default.Send<LongRunningDatabaseUpdateFinished>(new LongRunningDatabaseUpdateFinished());
        }

        private static void AddAssemblyHib(Configuration cfg)
        {
            var asmName = Assembly.GetExecutingAssembly().GetName().FullName;
            cfg.AddAssembly(Assembly.GetExecutingAssembly());
        }

        public bool ReuseSession
        {
            get { return _reuseSession; }
            set { _reuseSession = value; }
        }

        /// <summary>
        /// Opens a session from _sessionFac on the first call and returns that same session until
        /// CloseSession clears it.
        /// </summary>
        public ISession GetSession()
        {
            if (_session == null)
            {
                _session = _sessionFac.OpenSession();
            }

            return _session;
        }

        /// <summary>
        /// Does nothing when no session is open or when ReuseSession is true. In the latter case
        /// the next GetSession returns the same session.
        /// </summary>
        public void CloseSession()
        {
            if ((_session != null) && (!_reuseSession))
            {
                _session.Close();
                this._session = null;
            }
        }

        /// <summary>
        /// Convenient method that returns the actual SQL query for a HQL query.
        /// </summary>
        public static string GeneratedSqlQueryFromHqlQuery(IQuery query, ISession session)
        {
            if (query == null) throw new ArgumentNullException("query");
            if (session == null) throw new ArgumentNullException("session");

            // The cast gives access to the session's enabled filters and factory, which the
            // translator needs. The HQL string is recompiled, and only the first translator's SQL
            // is returned, so a query that expands to several SQL statements yields just the
            // first.
            NHibernate.Engine.ISessionImplementor sessionImp = (NHibernate.Engine.ISessionImplementor)session;
            var translators = new NHibernate.Hql.Ast.ANTLR.ASTQueryTranslatorFactory().CreateQueryTranslators(
                    new NHibernate.Hql.StringQueryExpression(query.QueryString),
                    null,
                    false,
                    sessionImp.EnabledFilters,
                    sessionImp.Factory);

            return translators[0].SQLString;
        }
    }
}
