/*
 * Static configuration facade: the static constructor installs the application settings and
 * registry providers, then builds the feature validator on top of IsFeatureEnabled, which reads
 * those settings. Two startup checks verify the CAD-Data directory and a SQLite database file,
 * each showing a MessageBox and returning false at the first failing step. ApplicationSettings and
 * CommandLine hide base members and forward to the shared base provider.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml.Serialization;

using DentalConfig;
using DentalConfig.Utils;

namespace SylaNex
{
    public class Config : DentalConfig.ConfigBase
    {
        #region STATICS

        /// <summary>
        /// Provider for feature dependent classes
        /// </summary>
        public static FeatureDependentOptionValidator FeatureDependentOptionValidator { get; private set; }

        /// <summary>
        /// No default is assigned here, so it stays null until set from outside.
        /// </summary>
        public static Func<string, bool> ModuleExistenceChecker { get; set; }

        static Config()
        {
            // Settings are installed before the validator is created because IsFeatureEnabled
            // reads ApplicationSettings whenever it is called.
            ApplicationSettings = new ApplicationSettingsDB();
			RegistryEditor = new RegistryEditorDB();

            FeatureDependentOptionValidator = FeatureDependentOptionHelper.Create(IsFeatureEnabled);
        }

        /// <summary>
        /// Only "FTPUpload" (any case) is known and maps to ShowUploadButton; null, empty and every
        /// other name give false, and expirationDate is always null.
        /// </summary>
        private static bool IsFeatureEnabled(string featureName, out DateTime? expirationDate)
        {
            expirationDate = null;
            if (string.IsNullOrEmpty(featureName))
            {
                return false;
            }

            if (string.Equals(featureName, "FTPUpload", System.StringComparison.InvariantCultureIgnoreCase))
            {
                return ApplicationSettings.ShowUploadButton;
            }
            return false;
        }

        /// <summary>
        /// Stores into the base provider field; the getter uses "as", so a provider of another type
        /// stored there reads back as null.
        /// </summary>
        public static new ApplicationSettingsDB ApplicationSettings
        {
            get 
            {
                return (_ApplicationSettingsProviderBase as ApplicationSettingsDB);
            }
            set
            {
                _ApplicationSettingsProviderBase = value;
            }
        }

        /// <summary> Singleton instance of ApplicationSettingsDB </summary>
        public static ApplicationSettingsDB ApplicationSettingsWrapper
        {
            get { return ApplicationSettings; }
        }

        public static RegistryEditorDB RegistryEditor
        {
            get;
            set;
        }
        #endregion


        #region SETTINGS

        #region ConfigItems

        /// <summary>
        /// Verifies CAD-Data directory. If it does not exists tries creating it.
        /// Also verifies if there are access rights to directory.
        /// </summary>
        public static bool VerifyAccessRightsCADDataDir()
        {
            // LatestParentDir starts as the data path and stays so when the directory exists;
            // otherwise it becomes the parent and is set back to the data path once creation
            // succeeds.
            string siteDataStoragePath = ApplicationSettings.DataStoragePath;

            string LatestParentDir = siteDataStoragePath;

            bool CADDataDirExists = Directory.Exists(siteDataStoragePath);

            // If CAD-Data directory does not exists, try creating it with parent directories if necessary.
            if (!CADDataDirExists)
            {
                // Directory.GetParent returns null for a root such as C:\, which cannot be created
                // here; an empty path has no parent either (GetParent would throw).
                var parentSitePath = string.IsNullOrEmpty(siteDataStoragePath) ? null : Directory.GetParent(siteDataStoragePath);

                if (parentSitePath == null)
                {
                    MessageBox.Show(string.Format("Could not resolve parent directory for : {0}", siteDataStoragePath));
                    return false;
                }

                LatestParentDir = parentSitePath.FullName;

                // CreateDirectory also creates missing parent directories; lacking rights yields a
                // message pointing at defaultsettings-db.xml in ConfigDir, any other failure shows
                // its exception message.
                try
                {
                    Directory.CreateDirectory(siteDataStoragePath);
                    LatestParentDir = siteDataStoragePath;
                }
                catch (UnauthorizedAccessException)
                {
                    MessageBox.Show(string.Format("CAD-Data directory {0} does not exists and " +
                                                      "cannot be created due to insufficient rights. " +
                                                      "Please verify in the file {1}\\defaultsettings-db.xml exists, " +
                                                      "the xml tag DataStoragePath exists, " +
                                                      "points to existing directory or you have sufficient rights " +
                                                      "to create the directory.", siteDataStoragePath, ApplicationSettings.ConfigDir));
                    return false;

                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("An error occured creating CAD-Data directory {0}." + Environment.NewLine +
                                                      "Error message:\r\n{1}", siteDataStoragePath, ex.Message));
                    return false;

                }
            }

            // Every path reaching here leaves LatestParentDir equal to siteDataStoragePath; read
            // rights are checked before write rights, so a read failure never reaches the write
            // check.
            bool hasCADDataDirReadPermission = CheckDirectoryReadPermission(LatestParentDir, false);

            if (!hasCADDataDirReadPermission)
            {
                string message = "";
                // CADDataDirExists keeps the state from before creation, which selects between the
                // two message texts.
                if (CADDataDirExists)
                {
                    message = string.Format("You do not have read access to CAD-Data directory {0}. " +
                                                "Application is shutting down.", siteDataStoragePath);
                }
                else
                {
                    message = string.Format("CAD-Data dir does not exists and you do not have read access to parent directory {0} " +
                                                "of  CAD-Data directory {1}. " +
                                                "Application is shutting down.", LatestParentDir, siteDataStoragePath);
                }

                MessageBox.Show(message);
                return false;
            }

            // Same pattern as the read check: message depends on whether the directory existed
            // beforehand, and the method returns false.
            bool hasCADDataDirWritePermission = CheckDirectoryWritePermissions(LatestParentDir, false);

            if (!hasCADDataDirWritePermission)
            {
                string message = "";
                if (CADDataDirExists)
                {
                    message = string.Format("You do not have write access to CAD-Data directory {0}. " +
                                         "Application is shutting down.", siteDataStoragePath);
                }
                else
                {
                    message = string.Format("CAD-Data dir does not exists and you do not have write access to parent directory {0} " +
                                                "of  CAD-Data directory {1}. " +
                                                "Application is shutting down.", LatestParentDir, siteDataStoragePath);
                }

                MessageBox.Show(message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks existence, then read rights, then write rights on the database file itself; the
        /// first failing step shows a message and returns false.
        /// </summary>
        public static bool VerifyAccessRightsSQLiteDB(string dbFile)
        {
            var errorTempl = "Error loading database {0}";

            string transKeyOfErrorTemplate = "";
            string errCaption = "";

            if (!File.Exists(dbFile))
            {
                transKeyOfErrorTemplate = "SylaNex.Error.NoDBatPath";
                Translation.TryTranslate(transKeyOfErrorTemplate, ref errorTempl);
                Translation.TryTranslate("SylaNex.Error.NoDBatPath.Header", ref errCaption);
                // Only filter out {0} if there was any replacement for errorTempl

                if (errorTempl != transKeyOfErrorTemplate)
                {
                    // GetFullPath resolves a relative dbFile against the current directory, so
                    // "data.sqlite" is shown as its absolute path.
                    errorTempl = string.Format(errorTempl, Path.GetFullPath(dbFile));
                }

                MessageBox.Show(errorTempl,
                                errCaption,
                                MessageBoxButton.OK,
                                MessageBoxImage.Error);
                return false;
            }

            // Read and write checks run only for an existing file, in this order.
            if (!CheckReadPermission(dbFile, false))
            {
                MessageBox.Show(string.Format("You do not have read access to database file {0}. Application ist shutting down.", dbFile));
                return false;
            }

            if (!CheckWritePermissions(dbFile, false))
            {
                MessageBox.Show(string.Format("You do not have write access to database file {0}. Application ist shutting down.", dbFile));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the command line that started the app.
        /// </summary>
        public static new string CommandLine
        {
            // Forwards to the static command line kept by the base settings provider.
            get { return DentalConfig.ApplicationSettingsProviderBase.CommandLine; }
        }
        #endregion
        #endregion
    }
}
