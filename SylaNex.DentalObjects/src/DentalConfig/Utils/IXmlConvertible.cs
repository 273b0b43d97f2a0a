using System.Xml;

namespace DentalConfig.Utils
{
    /// <summary> How an IXmlConvertible settings value is written into its settings element. </summary>
    public enum XmlConvertibleWriteType
    {
        /// <summary> GetObjectAsXML gives the element's content. </summary>
        MixedContent,
        /// <summary> WriteObjectInNode writes attributes and text into the element itself. </summary>
        OuterText_without_outer_tags
    }

    /// <summary> A settings value that writes its own XML. </summary>
    public interface IXmlConvertible
    {
        XmlConvertibleWriteType WriteType { get; }

        string GetObjectAsXML();

        void WriteObjectInNode(XmlElement xmlElement);
    }
}
