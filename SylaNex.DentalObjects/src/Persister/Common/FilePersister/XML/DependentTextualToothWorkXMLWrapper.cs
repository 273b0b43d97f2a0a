using SylaNex.DataAccess.Model.Treatment;

using System.Web;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML;

/// <summary>
/// An XML wrapper around a ToothWork class where the ParamList is encoded
/// only as one string
/// </summary>
public class DependentTextualToothWorkXMLWrapper
{
    /// <summary>
    /// Serialized as an attribute on the element, with Value as its text content. Both can be set
    /// from a file.
    /// </summary>
    [XmlAttribute(AttributeName = "ParentParamRef")]
    public string ParentParamString { get; set; }

    [XmlText]
    public string Value { get; set; }

    /// <summary>
    /// Empty constructor
    /// </summary>
    public DependentTextualToothWorkXMLWrapper()
    {
    }
}
