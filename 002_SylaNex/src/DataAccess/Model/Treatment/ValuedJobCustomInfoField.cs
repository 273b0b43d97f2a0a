using System.Xml.Serialization;

namespace SylaNex.DataAccess.Model.Treatment
{
    /// <summary>
    /// The value of a job custom info field (defined in the work params), e.g. an order number.
    /// Written into project files as &lt;CustomInfoField ShortName="FieldId"&gt;Value&lt;/CustomInfoField&gt;.
    /// </summary>
    public class ValuedJobCustomInfoField
    {
        private int Id { get; set; }

        [XmlAttribute("ShortName")]
        public string FieldId { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
