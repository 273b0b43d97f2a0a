/*
 * XML model for the preview configuration: a list of ColorMapping elements, each tying a file-name
 * pattern to a color keyword with an optional companion-file condition.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SylaNex.WebView
{
    public class _3DPreviewConfiguration
    {
        [XmlElement("ColorMapping")]
        public List<ColorMapping> ColorMappings { get; set; }
    }
    public class ColorMapping
    {
        public string FileNameRegex { get; set; }
        public string ColorKeyword { get; set; }
        public string RequiresAnotherFileNameWithAtLeastTheSameTeethRegex { get; set; }
    }
}
