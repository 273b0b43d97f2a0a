/*
 * Layout options for a material configuration view, each read from an XML attribute; uint keeps
 * Columns and RowHeight non-negative.
 */
using System.Xml.Serialization;

namespace SylaNex
{
    public class MaterialConfigLayoutInfo
    {
        [XmlAttribute] public string Id { get; set; }
        [XmlAttribute] public uint Columns { get; set; }
        [XmlAttribute] public uint RowHeight { get; set; }
        [XmlAttribute] public bool HideMaterialName { get; set; }
        [XmlAttribute] public bool ShowShadow { get; set; }
    }
}
