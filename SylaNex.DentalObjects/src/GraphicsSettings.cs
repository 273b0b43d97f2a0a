/*
 * Two XML-mapped settings classes for upload buttons: one for copying files to a network path, one
 * for DentalShare uploads. Each resolves its config-file name against
 * Config.ApplicationSettings.ConfigDir and reports whether that file exists. Reading goes through
 * the XmlSerializer attributes. Writing goes through IXmlConvertible.WriteObjectInNode, which
 * rewrites the attributes of an existing element by hand, so the attribute names in both places
 * must stay in step.
 */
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

        /// <summary>
        /// Serialized as the element's text content, not as an attribute; the default "%d" is
        /// expanded by UploadPathResolved.
        /// </summary>
        [XmlText]
        public string UploadPath = "%d";

        [XmlIgnore]
        public string UploadPathResolved
		{
            get 
            {
                if (string.IsNullOrEmpty(UploadPath))
                    return UploadPath;


                // Each occurrence of %d becomes the current user's desktop directory, e.g.
                // "%d\Export" turns into that directory followed by "\Export"; a path without %d
                // is returned unchanged.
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
                    try
                    {
                        // A relative name is joined to ConfigDir with a backslash, e.g.
                        // "networkcopyingFilter.xml" becomes ConfigDir +
                        // "\networkcopyingFilter.xml"; a rooted path falls through and is returned
                        // as given.
                        if (!Path.IsPathRooted(this.ConfigFile))
                        {
                            return Config.ApplicationSettings.ConfigDir + @"\" + this.ConfigFile;
                        }
                    }
                    catch
                    {
                        // Any exception while checking or building the path yields "", which
                        // IsConfigFilePresent treats as absent.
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
            // Always throws; the element is written through WriteObjectInNode instead.
            throw new NotSupportedException();
        }

        public DentalConfig.Utils.XmlConvertibleWriteType WriteType
        {
            get { return DentalConfig.Utils.XmlConvertibleWriteType.OuterText_without_outer_tags; }
        }

        public void WriteObjectInNode(XmlElement xmlElement)
        {
            // Existing attributes are cleared first so the element ends up with exactly the three
            // attributes written below and no stale ones.
            xmlElement.RemoveAllAttributes();
            xmlElement.SetAttribute("fileFilterDefFileName", this.ConfigFile);
            xmlElement.SetAttribute("autoHide", this.AutoHide.ToString().ToLowerInvariant());
            // autoHide is written as "true"/"false" but this flag as "1"/"0"; both are valid
            // xsd:boolean forms, which XmlSerializer reads back into bool.
            xmlElement.SetAttribute("removeProjectDirectoryFromNetworkPath", this.RemoveProjectDirectoryFromNetworkPath == true ? "1" : "0");
            // The text content holds UploadPath, matching its XmlText mapping, so the unexpanded
            // %d form is stored rather than UploadPathResolved.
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

        /// <summary>
        /// Same resolution as in NetworkCopyingButton: "" when unset or on an exception, ConfigDir
        /// plus a backslash for a relative name, the name itself when rooted.
        /// </summary>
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

        public void WriteObjectInNode(XmlElement xmlElement)
        {
            // Only autoHide and fileFilterDefFileName are written; clearing first drops any other
            // attribute already on the element, and no inner text is set.
            xmlElement.RemoveAllAttributes();
            xmlElement.SetAttribute("autoHide", this.AutoHide.ToString().ToLowerInvariant());
            xmlElement.SetAttribute("fileFilterDefFileName", this.ConfigFile);
        }

        #endregion
    }
}
