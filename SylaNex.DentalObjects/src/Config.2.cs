using System;

using DentalConfig;
using DentalConfig.Lookup;
using System.Windows;
using System.IO;
using System.Xml.Serialization;

using SylaNex.Utils.FTP;

namespace SylaNex
{
	public class Config : DentalConfig.ConfigBase
	{
		public static FeatureDependentOptionValidator FeatureDependentOptionValidator { get; private set; }

		/// <summary>
		/// Some config parameters rely on presence (or absence) of modules.
		/// This is to allow for e.g. disabling progress button if viewer is absent.
		/// </summary>
		public static Func<string,bool> ModuleExistenceChecker { get; set; }

		static Config()
		{
			// Settings and registry editor must exist before the validator is created, because
			// IsFeatureEnabled reads ApplicationSettings.
			ApplicationSettings = new ApplicationSettingsDB();
			RegistryEditor = new RegistryEditorDB();

			FeatureDependentOptionValidator = FeatureDependentOptionHelper.Create(IsFeatureEnabled);
		}

		/// <summary>
		/// Only "FTPUpload", matched ignoring case, can be enabled. Every other name, and null or
		/// empty, gives false. No expiration date is ever given.
		/// </summary>
		private static bool IsFeatureEnabled(string featureName, out DateTime? expirationDate)
		{
			expirationDate = null;

			if (string.IsNullOrEmpty(featureName))
				return false;

			// FTP upload is dependant on ShowUploadButton registry value so an explicit 
			// check against changed FTP upload option will be processed
			if (string.Equals(featureName, "FTPUpload", StringComparison.InvariantCultureIgnoreCase))
				return ApplicationSettings.ShowUploadButton;

			return false;
		}

		// -- Static Property ------------------------------------------------

		public static new ApplicationSettingsDB ApplicationSettings
		{
			get { return ConfigBase._ApplicationSettingsProviderBase as ApplicationSettingsDB; }
			set { ConfigBase._ApplicationSettingsProviderBase = value; }
		}

		// --- Substituted Property in subclasses ------------------------------

		public static new ApplicationSettingsDB ApplicationSettingsWrapper
		{
			get { return ApplicationSettings; }
		}

		public static RegistryEditorDB RegistryEditor { get; set; }

		/// <summary>
		/// Shows a message box and returns false on the first failure, so callers only need the
		/// result. The data directory is created if it is missing and its parent exists.
		/// </summary>
		public static bool VerifyAccessRightsCADDataDir()
		{
			string cadDataDir = ApplicationSettings.DataStoragePath;

			// if directory exists the parentDir_fullpath is the same as cadDataDir
			string parentDir_fullpath = cadDataDir;

			bool cadDataDirExists = Directory.Exists(cadDataDir);

			// When the directory is missing, the parent is the fallback path to check permissions
			// on, in case creating the directory fails later.
			if (!cadDataDirExists)
			{
				// cadDataDir points to parent that has to exist
				DirectoryInfo parentDir = Directory.GetParent(cadDataDir);
				// Null for a root path or a path with no parent, so nothing can be created under
				// it.
				if (parentDir == null)
				{
					MessageBox.Show(string.Format("Could not resolve parent directory for : {0}", cadDataDir));
					return false;
				}

				parentDir_fullpath = parentDir.FullName; // used later for checking read/write permissions

																 // try to create CAD-Data dir
				try
				{
					Directory.CreateDirectory(cadDataDir);
					// Once the directory exists, the permission checks move to the new directory
					// itself.
					parentDir_fullpath = cadDataDir;
				}
				catch (UnauthorizedAccessException)
				{
					MessageBox.Show(string.Format("CAD-Data directory {0} does not exists and cannot be created due to insufficient rights. Please verify in the file {1}\\defaultsettings-db.xml exists, the xml tag DataStoragePath exists, points to existing directory or you have sufficient rights to create the directory.",
									cadDataDir, ApplicationSettings.ConfigDir));
					return false;
				}
				catch (Exception exc)
				{
					MessageBox.Show(string.Format("An error occured creating CAD-Data directory {0}." + Environment.NewLine + "Error message:\r\n{1}",
									cadDataDir, exc.Message));
					return false;
				}
			}

			// Read is checked before write, so a directory that is neither readable nor writable
			// reports the read problem.
			if (false == CheckDirectoryReadPermission(parentDir_fullpath, logErrorMessage: false))
			{
				string msg = "";
				if (cadDataDirExists)
				{
					msg = string.Format("You do not have read access to CAD-Data directory {0}. Application is shutting down.", cadDataDir);
				}
				else
				{
					msg = string.Format("CAD-Data dir does not exists and you do not have read access to parent directory {0} of  CAD-Data directory {1}. Application is shutting down.",
					 parentDir_fullpath, cadDataDir);
				}

				// verify if you can read parent dir
				MessageBox.Show(msg);
				return false;
			}

			if (false == CheckDirectoryWritePermissions(parentDir_fullpath, logErrorMessage: false))
			{
				string msg = "";
				if (cadDataDirExists)
				{
					msg = string.Format("You do not have write access to CAD-Data directory {0}. Application is shutting down.", cadDataDir);
				}
				else
				{
					msg = string.Format("CAD-Data dir does not exists and you do not have write access to parent directory {0} of  CAD-Data directory {1}. Application is shutting down.",
					 parentDir_fullpath, cadDataDir);
				}

				// verify if you can write parent dir
				MessageBox.Show(msg);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Requires an existing file that is both readable and writable. Each failure shows a
		/// message box and returns false.
		/// </summary>
		public static bool VerifyAccessRightsSQLiteDB(string dbFile)
		{
			string msg_t = "Error loading database {0}";
			string tInfoNoDBFound = "";
			string tPopupHeader = "";

			if (false == File.Exists(dbFile))
			{
				tInfoNoDBFound = "SylaNex.Error.NoDBatPath";
				ConfigBase.Translation.TryTranslate("SylaNex.Error.NoDBatPath", ref msg_t);
				ConfigBase.Translation.TryTranslate("SylaNex.Error.NoDBatPath.Header", ref tPopupHeader);

				// Formats with the full path only if the translation changed the text away from
				// the key, so an untranslated key is never passed to Format.
				if (msg_t != tInfoNoDBFound)
				{
					msg_t = string.Format(msg_t, Path.GetFullPath(dbFile));
				}

				MessageBox.Show(msg_t, tPopupHeader, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
				return false;
			}

			// verify if you can read the database file
			if (false == ConfigBase.CheckReadPermission(dbFile, false))
			{
				MessageBox.Show(string.Format("You do not have read access to database file {0}. Application ist shutting down.", dbFile));
				return false;
			}

			// verify if you can write the database file
			if (false == ConfigBase.CheckWritePermissions(dbFile, false))
			{
				MessageBox.Show(string.Format("You do not have write access to database file {0}. Application ist shutting down.", dbFile));
				return false;
			}


			return true;
		}

        /// <summary>
        /// The full command line including executable name
        /// </summary>
        public static string CommandLine { get { return DentalConfig.ApplicationSettingsProviderBase.CommandLine; } }
    }
}
