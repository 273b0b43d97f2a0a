/*
 * Upload button settings read from XML that locate an FTP configuration file and report whether it
 * offers any configuration.
 */
using System.IO;
using System.Xml.Serialization;

using SylaNex.Utils.FTP;

namespace SylaNex
{
    public class UploadButton
    {
        [XmlAttribute("configFile")]
        public string FTPConfigFile = "ftpconfig.xml";

        [XmlAttribute("autoHide")]
        public bool AutoHide = true;

        [XmlIgnore]
        public bool AnyConfigFileAvail
        {
            // Reads the descriptors again on every access; a null or empty result gives false.
            get
            {
                var descriptors = FTPConfigSelector.GetAvailFTPConfigDescriptors(FTPConfigFileFullName);
                return descriptors != null && descriptors.Count > 0;
            }
        }
        

        [XmlIgnore]
        public string FTPConfigFileFullName
        {
            // A rooted path is used as given; a relative name resolves under AppDir, so
            // "ftpconfig.xml" becomes AppDir\config\ftpconfig.xml.
            get
            {
                if (Path.IsPathRooted(FTPConfigFile))
                {
                    return FTPConfigFile;
                }
                else
                {
                    return Config.ApplicationSettings.AppDir + "\\config\\" + FTPConfigFile;
                }
            }
        }

        /// <summary>
        /// Shared static default instance with the standard file name.
        /// </summary>
        public static UploadButton Default = new UploadButton
        {
			FTPConfigFile = "ftpconfig.xml"
        };
    }
}
