using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model
{
    /// <summary>
    /// Name of an exported file and the name it gets beside the dental project.
    /// </summary>
    public class FileMapping
    {
        public string FileNameITero { get; set; }
        public string FileNameSylaNex { get; set; }
        public bool IsMarginLine { get; set; }
        public bool? ReferToUpperJaw { get; set; }
    }

    public class Vec3
    {
        [XmlAttribute]
        public double X { get; set; }
        [XmlAttribute]
        public double Y { get; set; }
        [XmlAttribute]
        public double Z { get; set; }
    }
}
