/*
 * Start button bound to a plugin named in an XML attribute, with an optional LauncherButton
 * template; MenuSeparation defaults to MultipleButtonsOnly, and unmatched XML elements are kept in
 * PluginOptions.
 */
using System.Xml.Linq;
using System.Xml.Serialization;

namespace SylaNex
{
    public class PluginStartButton : StartButton
    {
        [XmlAttribute]
        public string Plugin { get; set; }

        [XmlElement]
        public LauncherButton LauncherButtonTemplate { get; set; }

        [XmlAttribute]
        public PluginStartButtonMenuSeparation MenuSeparation { get; set; } = PluginStartButtonMenuSeparation.MultipleButtonsOnly;

        [XmlAnyElement]
        public XElement[] PluginOptions { get; set; }
    }
}
