using System.Xml.Serialization;

namespace SylaNex.DataAccess.Model.Treatment
{
    /// <summary>
    /// The value of a job custom info field (JobCustomInfoField short name) of a treatment; in a project file
    /// &lt;CustomInfoField ShortName="FieldId"&gt;Value&lt;/CustomInfoField&gt;.
    /// </summary>
    public class ValuedJobCustomInfoField
    {
        [XmlAttribute("ShortName")]
        public string FieldId { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
