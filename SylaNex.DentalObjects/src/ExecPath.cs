/*
 * Describes an external program for XML configuration: a path in a value attribute, a
 * user-configurable flag and an optional Params element whose text is cleaned on read. A relative
 * path is resolved against the configured application directory, and a rooted path is returned
 * unchanged.
 */
using DentalConfig;

using System.IO;
using System.Xml.Serialization;

namespace SylaNex
{
    public class ExecPath
    {
        [XmlAttribute("value")]
        public string ProgramPath { get; set; }

        [XmlIgnore]
        public string ProgramPathRooted
        {
            get
            {
                if (string.IsNullOrEmpty(ProgramPath))
                    return "";

                if (Path.IsPathRooted(ProgramPath))
                {
                    return ProgramPath;
                }

                // E.g. AppDir C:\App and path tools\x.exe give C:\App\tools\x.exe; GetFullPath
                // also resolves any .. segments.
                return Path.GetFullPath(Path.Combine(Config.ApplicationSettings.AppDir, ProgramPath));
            }
        }

        #region UserConfigurable
        [XmlAttribute("userConfigurable")]
        public bool UserConfigurable { get; set; }
        #endregion

        #region Params
        [XmlElement("Params")]
        public ParamClass Params { get; set; }

        public class ParamClass
        {
            [XmlAttribute("value")]
            public string ParamString { get; set; }

            [XmlIgnore]
            public string ParamStringSanitized
            {
                get
                {
                    string param = ParamString;
                    // Null or empty parameters give null, unlike ProgramPathRooted, which gives an
                    // empty string.
                    if (string.IsNullOrEmpty(param)) return null;

                    // Replace the Non-Ascii Space with normal one...
                    return param.Replace('\u00A0', ' ');
                }
            }
        }
        #endregion
    }
}
