/*
 * A start button that also carries an action, written as an XML attribute.
 */
using System.Xml.Serialization;

namespace SylaNex
{
    public class ActionButton : StartButton
    {
        [XmlAttribute]
        public virtual SylaNexAction ButtonAction { get; set; }
    }
}
