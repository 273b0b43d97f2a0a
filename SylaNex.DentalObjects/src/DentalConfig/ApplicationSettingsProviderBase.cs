using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using DentalConfig.Utils;
using log4net;

namespace DentalConfig
{
    /// <summary>
    /// Application settings read by XmlSerializer from the config folder of the program: the site defaults
    /// (&lt;ConfigDir&gt;/defaultsettings-db.xml for usersettings-db.xml), then the per-user file of the same kind in the user's
    /// settings folder, whose elements replace those of the defaults. After loading, path settings are expanded (%NAME%)
    /// and SITEDATASTORAGEPATH is set to the data storage path, for connection strings and paths that name it.
    /// </summary>
    public abstract class ApplicationSettingsProviderBase
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ApplicationSettingsProviderBase));

        /// <summary> Folder of the program; the config folder lies in it. </summary>
        public static string AppDirStatic { get; set; } = Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);

        public static string CommandLine
        {
            get { return Environment.CommandLine; }
        }

        /// <summary> Builds that are not made from a release branch are internal. </summary>
        public static bool IsInternalBuild
        {
            get { return !AppHelper._BuildInfo_CheckForReleaseBranch(false, SylaNex.DentalObjects.BuildInfo.BuildSystemString); }
        }

        #region Loading

        /// <summary>
        /// Loads the settings of the program: the defaults file in ConfigDir, overridden by the user's settings file.
        /// </summary>
        public static T Load<T>() where T : ApplicationSettingsProviderBase, new()
        {
            var defaults = new T();
            return Load<T>(Path.Combine(defaults.ConfigDir, defaults.DefaultSettingsFileName),
                           Path.Combine(defaults.UserSettingsStorageDir, defaults.UserSettingsFileName));
        }

        /// <summary>
        /// Loads the settings from the defaults file; each element of the user file (if it exists) replaces the element
        /// of the same name in the defaults. A missing defaults file throws FileNotFoundException.
        /// </summary>
        public static T Load<T>(string defaultSettingsFile, string userSettingsFile) where T : ApplicationSettingsProviderBase, new()
        {
            var doc = new XmlDocument();
            doc.Load(defaultSettingsFile);
            if (userSettingsFile != null && File.Exists(userSettingsFile))
            {
                var userDoc = new XmlDocument();
                userDoc.Load(userSettingsFile);
                foreach (XmlElement userElement in userDoc.DocumentElement.ChildNodes.OfType<XmlElement>().ToList())
                {
                    foreach (XmlNode old in doc.DocumentElement.SelectNodes(userElement.Name).Cast<XmlNode>().ToList())
                    {
                        doc.DocumentElement.RemoveChild(old);
                    }
                    doc.DocumentElement.AppendChild(doc.ImportNode(userElement, true));
                }
            }

            T settings;
            using (var reader = new XmlNodeReader(doc))
            {
                settings = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
            settings.AfterLoad();
            _logger.Info("Settings loaded from " + defaultSettingsFile + (File.Exists(userSettingsFile) ? " and " + userSettingsFile : ""));
            return settings;
        }

        private void AfterLoad()
        {
            DataStoragePathReceived = DataStoragePath;
            DataStoragePath = ExpandToFullPath(DataStoragePath);
            if (DataStoragePath != null)
            {
                Environment.SetEnvironmentVariable("SITEDATASTORAGEPATH", DataStoragePath);
            }

            foreach (var member in GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                // Path properties resolve their values in their getters, so only fields are expanded here.
                if (member.IsDefined(typeof(ExpandPathVariablesToFullPathAttribute)) && member is FieldInfo && MemberType(member) == typeof(string))
                {
                    SetValue(member, ExpandToFullPath((string)GetValue(member)));
                }
                var forceToFalse = member.GetCustomAttribute<ApplicationSettingForceToFalseWithApplicationSettingCustomerIdAttribute>();
                if (forceToFalse != null && forceToFalse.CustomerId == ApplicationSettingCustomerID && MemberType(member) == typeof(bool))
                {
                    SetValue(member, false);
                }
            }
        }

        private string ExpandToFullPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            return Path.GetFullPath(Lookup.VariableSubstitutor.Environment.Replace(path), AppDir);
        }

        private static Type MemberType(MemberInfo member)
        {
            return (member as FieldInfo)?.FieldType ?? (member as PropertyInfo)?.PropertyType;
        }

        private object GetValue(MemberInfo member)
        {
            return member is FieldInfo field ? field.GetValue(this) : ((PropertyInfo)member).GetValue(this);
        }

        private void SetValue(MemberInfo member, object value)
        {
            if (member is FieldInfo field)
            {
                field.SetValue(this, value);
            }
            else if (((PropertyInfo)member).CanWrite)
            {
                ((PropertyInfo)member).SetValue(this, value);
            }
        }

        #endregion

        #region Files and folders

        [XmlIgnore]
        public string SkinFile { get; set; }

        /// <summary> Name of the per-user settings file; the site defaults file is named after it (usersettings -> defaultsettings). </summary>
        [XmlIgnore]
        public string UserSettingsFileName { get; set; }

        [XmlIgnore]
        public string DefaultSettingsFileName
        {
            get { return UserSettingsFileName.Replace("usersettings", "defaultsettings"); }
        }

        [XmlIgnore]
        public string AppDir
        {
            get { return AppDirStatic; }
        }

        [XmlIgnore]
        public string AppStartupDir
        {
            get { return AppDirStatic; }
        }

        [XmlIgnore]
        public string ConfigDir
        {
            get { return Path.Combine(AppDir, "config"); }
        }

        /// <summary> Root of the settings of all users of this machine. </summary>
        [XmlIgnore]
        public string SharedUserSettingsDirectory
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData); }
        }

        /// <summary> Root of the current user's settings. </summary>
        [XmlIgnore]
        public string UserSettingsDirectory
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); }
        }

        /// <summary> The current user's settings folder of this program; it holds the per-user settings file. </summary>
        [XmlIgnore]
        public string UserSettingsStorageDir
        {
            get { return Path.Combine(UserSettingsDirectory, "SylaNex"); }
        }

        [XmlIgnore]
        public string UserPath
        {
            get { return UserSettingsStorageDir; }
        }

        /// <summary> Folder of the cases and the database (expanded to a full path on loading). </summary>
        public string DataStoragePath { get; set; }

        /// <summary> DataStoragePath as the settings file gives it. </summary>
        [XmlIgnore]
        public string DataStoragePathReceived { get; set; }

        [XmlIgnore]
        public string[] ProgramFilesFolders
        {
            get
            {
                return new[] { Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) }
                    .Where(f => !string.IsNullOrEmpty(f)).Distinct().ToArray();
            }
        }

        public bool EnvironmentVariablesShowMissing;

        /// <summary>
        /// Expands %NAME% in the file name (registry or environment) and makes it full against AppDir. Returns null when
        /// the file does not exist (or, with acceptDirectory, no such directory either); an empty name gives "".
        /// With showMissing, variables that have no value are logged.
        /// </summary>
        public string SubstituteFileNamePlaceholdersAndCheckIfFileExists(string fileName, bool acceptDirectory, bool showMissing)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            string expanded = Lookup.VariableSubstitutor.RegistryOrEnvironment.Replace(fileName);
            if (showMissing && expanded.Contains('%'))
            {
                _logger.Warn("Variables without a value in " + fileName);
            }
            string path = Path.GetFullPath(expanded, AppDir);
            return File.Exists(path) || (acceptDirectory && Directory.Exists(path)) ? path : null;
        }

        /// <summary>
        /// Creates the folder that key activation writes the authorization into, below the user's settings folder.
        /// </summary>
        protected bool AuthorizationDirToWriteOnKeyActivationCreateDirectoryIfNotExist(out string error)
        {
            error = null;
            try
            {
                Directory.CreateDirectory(Path.Combine(UserSettingsStorageDir, "authorizations"));
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                error = ex.Message;
                return false;
            }
        }

        #endregion

        #region Product

        protected string _productname;
        protected string _productversion;

        public virtual string VendorProductName
        {
            get { return _productname; }
            set { _productname = value; }
        }

        public virtual string VendorProductVersion
        {
            get { return _productversion ?? GeneratedProductVersion; }
            set { _productversion = value; }
        }

        /// <summary> Version of the program's assembly. </summary>
        protected string GeneratedProductVersion
        {
            get { return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version?.ToString(); }
        }

        [XmlIgnore]
        public string VendorProductNameAndVersionAndEngineBuild
        {
            get { return VendorProductName + " " + VendorProductVersion + " (Build " + SylaNex.DentalObjects.BuildInfo.BuildNumberDay + ")"; }
        }

        public virtual int? ApplicationSettingCustomerID { get; set; }

        #endregion

        #region Shared settings

        public string LanguageId;

        public DentalNotation DentalNotation = DentalNotation.FDI;

        /// <summary> Set by unit tests; never read from the settings file. </summary>
        [XmlIgnore]
        public bool UnitTestMode { get; set; }

        public bool IgnoreDPIScalingFactor;

        public bool CloudBackendForbidden;

        /// <summary> Name of the die parameter among the textual parameters of a tooth in project files. </summary>
        public string DieTextualParameterName = "Die";

        /// <summary> Antagonist type that intraoral-scanner cases get; none when empty. </summary>
        public string EnforcedIntraoralScannerAntagonistType;

        [XmlIgnore]
        public bool IsIntraoralScannerAntagonistTypeEnforced
        {
            get { return !string.IsNullOrEmpty(EnforcedIntraoralScannerAntagonistType); }
        }

        #endregion
    }
}
