using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;

using DentalConfig.Utils;
using SylaNex.Utils.FTP;

namespace SylaNex
{
	/// <summary>
	/// Defines a new root (for serialization with the XmlSerializer: new root element defined)
	/// </summary>
	[XmlRoot("StartButtonList")]
	public class StartButtonList : IXmlConvertible
	{
		/// <summary>
		/// The element name chooses the concrete MenuEntry type on deserialization, so a new entry
		/// type needs its own attribute here.
		/// </summary>
		[XmlElement("StartButton", typeof(SylaNex.LauncherButton))]
		[XmlElement("ActionButton", typeof(SylaNex.ActionButton))]
		[XmlElement("Separator", typeof(SylaNex.MenuSeparator))]
		public List<SylaNex.MenuEntry> Items { get; set; }

		public StartButtonList() : base() { Items = new List<SylaNex.MenuEntry>(); }

		#region IXmlConvertible Members

		public bool IsConvertible
		{
			get { return true; }
		}

		#endregion

		[XmlIgnore]
		public IList<LauncherButton> LauncherButtons {
			// A snapshot copy; adding to it never changes Items.
			get { return Items.Where(b => b is SylaNex.LauncherButton).Cast<SylaNex.LauncherButton>().ToList(); }
		}

		/// <summary>
		/// Returns the index in Items, separators included, or -1 if no button has this action.
		/// </summary>
		public int GetActionButtonPosition(SylaNexAction action)
		{
			ActionButton actBtn = (Items.FirstOrDefault(b => b is ActionButton && (b as ActionButton).ButtonAction == action)) as ActionButton;
			if (actBtn == null)
				return -1;

			return Items.IndexOf(actBtn);
		}
	
		public string GetObjectAsXML()
		{
			StringBuilder builder = new StringBuilder();
			
			XmlSerializer serializer = new XmlSerializer(typeof(SylaNex.StartButton));

			// The cast throws InvalidCastException for any entry that is not a StartButton.
			foreach (SylaNex.StartButton btn in Items)
			{
				// One writer per button, so each fragment has no XML declaration and can be
				// appended to the others.
				StringWriter strWriter = new StringWriter();
				NoBeginDocNonXsiTextWriter xmlWriter = new DentalConfig.Utils.NoBeginDocNonXsiTextWriter(strWriter);

				serializer.Serialize(xmlWriter, btn);

				builder.Append(strWriter.ToString());
			}

			// and now we return the whole thing, NOT including the
			// '<?xml version="1.0" encoding="utf-8"?>' line, because
			// we are embedding it into another XML document
			return builder.ToString();
		}

		public XmlConvertibleWriteType WriteType
		{
			get { return XmlConvertibleWriteType.Replace; }
		}

		public void WriteObjectInNode(XmlElement xmlElement)
		{
			throw new NotSupportedException();
		}
	}

	public class LauncherButton : StartButton
	{
		public string HideIfFileDoesntExist;

		public string Caption{get; set;}
		public string Icon {get; set;}

		/// <summary>
		/// If not <c>None</c> then there is a check if the externally launched process should be launched only if there isn't
		/// already other process where main module matches Executable file name - <see cref="ExecPath.ProgramName"/>.
		/// If <c>ApplicationIdleStateCheck</c> is set then before the check the process waits applications to enter idle state.
		/// </summary>
		public LauncherButtonSingletonOptions Singleton { get; set; }

		/// <summary>
		/// whether the button is always active, even if not all files are there, to allow for SylaNex to initialize files
		/// where there is no original location available - eg for 3DView
		/// </summary>
		[XmlAttribute()]
		public bool IsAlwaysActive { get; set; }

		public bool? UseShellExecute { get; set; }

		public ExecPath ExecPath { get; set; }

		public string CommandText {
			get
			{
				// Empty rather than null, so callers can concatenate without checks.
				if (ExecPath == null|| ExecPath.ProgramPath == null)
					return "";

				string cmdText = ExecPath.ProgramPath;

				cmdText = DentalConfig.Lookup.VariableSubstitutor.Environment.Replace(cmdText);

				// "%x" is tried against each program files folder in order, and the first existing
				// file wins. If none exists, the unresolved text is returned.
				if (cmdText.StartsWith("%x"))
				{
					var resultingExec = new List<string>();

					foreach (string basePath in Config.ApplicationSettings.ProgramFilesFolders)
					{
						resultingExec.Add(cmdText.Replace("%x", basePath));
					}

					// Check resulting executables and select the first existing
					foreach (string execFileToCheck in resultingExec)
					{
						if (File.Exists(execFileToCheck))
						{
							return execFileToCheck;
						}
					}
				}
				return cmdText;
			}
		}

		// last used params
		string paramString = string.Empty;

		public bool NeedTreatment
		{
			// Matches tokens such as %d, %p, %i, %m, %s, %ci or %partialInfo; \b keeps "%dx" from
			// counting as "%d".
			get { return CheckNeedSpecificFile("%\\b([dpims]|ci|partialInfo)\\b"); }
		}

		public bool NeedImplantPlanningInfo
		{
			get { return CheckNeedSpecificFile("%\\bipi\\b"); }
		}

		private bool CheckNeedSpecificFile(string template)
		{
			System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(template);

			if (null == ExecPath)
				return false;

			if (ExecPath.Params == null)
				return false;

			if (string.IsNullOrEmpty(ExecPath.Params.ParamStringSanitized))
				return false;

			return re.IsMatch(ExecPath.Params.ParamStringSanitized);
		}

		public string ParameterString
		{
			get
			{
				if (ExecPath == null)
					return "";

				if (ExecPath.Params==null || ExecPath.Params.ParamStringSanitized==null)
					return "";

				return ExecPath.Params.ParamStringSanitized;
			}

		}

	}

	public class Culture
	{
		[XmlElement("country")]
		public string Country { get; set; }

		[XmlElement("language")]
		public string Language { get; set; }

		/// <summary>
		/// Returns the culture as a parseable string (culture.ToString -> CultureInfo.GetCultureInfo(String name)
		/// Parsed string example: "en-US"
		/// </summary>
		public string CultureName
		{
			get { return ToString(); }
		}

		/// <summary>
		/// Example: Language "en" with Country "us" gives "en-US". With no country it gives just
		/// the language, or "" when that is also missing.
		/// </summary>
		public override string ToString()
		{
			if (Country == string.Empty || Country == null)			// there is no country specified
			{
				return Language == string.Empty || Language == null ? "" : Language;
			}
			else
			{
				return String.Format("{0}-{1}", Language, Country.ToUpperInvariant());
			}	
		}

		/// <summary>
		/// Default member for localization purposes.
		/// </summary>
		public static Culture Default = new Culture()
		{
			Country = "US",
			Language = "en"
		};
	}

	/// <summary>
	/// The button for uploads via FTP
	/// </summary>
	public class UploadButton
	{
		[XmlAttribute("configFile")]
		public string FTPConfigFile = "ftpconfig.xml";

		/// <summary>
		/// If the uploader could not find any valid configs it should auto-hide itself
		/// </summary>
		[XmlAttribute("autoHide")]
		public bool AutoHide = true;

		[XmlIgnore]
		public bool AnyConfigFileAvail
		{
			get
			{
				List<FTPConfigDescriptor> allFTPConfigDescrs = FTPConfigSelector.GetAvailFTPConfigDescriptors(FTPConfigFileFullName);
				return allFTPConfigDescrs != null && allFTPConfigDescrs.Count > 0;
			}
		}

		[XmlIgnore]
		public string FTPConfigFileFullName
		{
			get
			{
				// Relative names are resolved against AppDir\config, which differs from the
				// ConfigDir used by the network-copy buttons.
				if (Path.IsPathRooted(FTPConfigFile))
				{
					return FTPConfigFile;
				}


				return Config.ApplicationSettings.AppDir + "\\config\\" + FTPConfigFile;
			}
		}

		/// <summary>
		/// Default member for localization purposes.
		/// </summary>
		public static UploadButton Default = new UploadButton
		{
			FTPConfigFile = "ftpconfig.xml"
		};

	}


    [XmlRoot("NetworkCopying")]
    public class NetworkCopyingButton : DentalConfig.Utils.IXmlConvertible
    {
        [XmlAttribute("fileFilterDefFileName")]
        public string ConfigFile = "networkcopyingFilter.xml";

        /// <summary>
        /// If the uploader could not find any valid configs it should auto-hide itself
        /// </summary>
        [XmlAttribute("autoHide")]
        public bool AutoHide = true;

        [XmlAttribute("removeProjectDirectoryFromNetworkPath")]
        public bool RemoveProjectDirectoryFromNetworkPath { get; set; }

        /// <summary>
        /// Default member for localization purposes.
        /// </summary>
        public static NetworkCopyingButton Default = new NetworkCopyingButton
        {
            // UploadPath is now an XmlText node so XmlSerializer will serialize the property

        };

        [XmlText]
        public string UploadPath = "%d";

        [XmlIgnore]
        public string UploadPathResolved
		{
            get 
            {
                // Null or empty is returned unchanged, so callers must check IsUploadPathValid.
                if (string.IsNullOrEmpty(UploadPath))
                    return UploadPath;


                // "%d" expands to the current user's desktop folder, at every place it occurs.
                if (UploadPath.Contains("%d"))
                {
                    return UploadPath.Replace("%d", Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory));
                }

                return UploadPath;
            
            }
		}

        [XmlIgnore]
        public string ConfigFileFullName
        {
            get 
            {
                if (string.IsNullOrEmpty(this.ConfigFile))
                    return "";
                else
                {
                    // IsPathRooted can throw on invalid characters, and that case maps to "", the
                    // same result as a missing name.
                    try
                    {
                        if (!Path.IsPathRooted(this.ConfigFile))
                        {
                            return Config.ApplicationSettings.ConfigDir + @"\" + this.ConfigFile;
                        }
                    }
                    catch
                    {
                        return "";
                    }

                    return this.ConfigFile;
                }
            }
        }

        public bool IsUploadPathValid()
        {
            return !string.IsNullOrEmpty(this.UploadPath);
        }
        public bool IsConfigFilePresent()
        {
            return (!string.IsNullOrEmpty(this.ConfigFileFullName)) && File.Exists(this.ConfigFileFullName);
        }

        #region IXmlConvertible Members

        public bool IsConvertible
        {
            get { return true; }
        }

        public string GetObjectAsXML()
        {
            throw new NotSupportedException();
        }

        public DentalConfig.Utils.XmlConvertibleWriteType WriteType
        {
            get { return DentalConfig.Utils.XmlConvertibleWriteType.OuterText_without_outer_tags; }
        }

        public void WriteObjectInNode(XmlElement xmlElement)
        {
            // Rewrites the node in place: attributes are cleared first so stale ones do not
            // remain. The flag is written as "1" or "0", while autoHide is written as lowercase
            // true or false.
            xmlElement.RemoveAllAttributes();
            xmlElement.SetAttribute("fileFilterDefFileName", this.ConfigFile);
            xmlElement.SetAttribute("autoHide", this.AutoHide.ToString().ToLowerInvariant());
            xmlElement.SetAttribute("removeProjectDirectoryFromNetworkPath", this.RemoveProjectDirectoryFromNetworkPath == true ? "1" : "0");
            xmlElement.InnerText = this.UploadPath;
        }

        #endregion
    }


    /// <summary>
    /// The button for uploads to DentalShare service.
    /// </summary>
    [XmlRoot("DentalShareUpload")]
    public class DentalShareUploadButton : DentalConfig.Utils.IXmlConvertible
    {
        [XmlAttribute("fileFilterDefFileName")]
        public string ConfigFile { get; set; } = "uploadsettings-DentalShare.xml";

        /// <summary>
        /// If the uploader could not find any valid configs it should auto-hide itself
        /// </summary>
        [XmlAttribute("autoHide")]
        public bool AutoHide = true;

        /// <summary>
        /// Default member for localization purposes.
        /// </summary>
        public static DentalShareUploadButton Default = new DentalShareUploadButton
        {
            ConfigFile = "uploadsettings-DentalShare.xml"
        };

        [XmlIgnore]
        public string ConfigFileFullName
        {
            get 
            {
                if (string.IsNullOrEmpty(this.ConfigFile))
                    return "";
                else
                {
                    try
                    {
                        if (!Path.IsPathRooted(this.ConfigFile))
                        {
                            return Config.ApplicationSettings.ConfigDir + @"\" + this.ConfigFile;
                        }
                    }
                    catch
                    {
                        return "";
                    }

                    return this.ConfigFile;
                }
            }
        }


        public bool IsConfigFilePresent()
        {
            return (!string.IsNullOrEmpty(this.ConfigFileFullName)) && File.Exists(this.ConfigFileFullName);
        }

        #region IXmlConvertible Members

        public bool IsConvertible
        {
            get { return true; }
        }

        public string GetObjectAsXML()
        {
            throw new NotSupportedException();
        }

        public DentalConfig.Utils.XmlConvertibleWriteType WriteType
        {
            get { return DentalConfig.Utils.XmlConvertibleWriteType.OuterText_without_outer_tags; }
        }

        /// <summary>
        /// Unlike NetworkCopyingButton, the inner text is left untouched.
        /// </summary>
        public void WriteObjectInNode(XmlElement xmlElement)
        {
            xmlElement.RemoveAllAttributes();
            xmlElement.SetAttribute("autoHide", this.AutoHide.ToString().ToLowerInvariant());
            xmlElement.SetAttribute("fileFilterDefFileName", this.ConfigFile);
        }

        #endregion
    }
}
