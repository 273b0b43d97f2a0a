using System.IO;
using System.Xml.Linq;
using Xml.Schema.Linq;

/// <summary>
/// Document wrapper of the work-parameter schema: the XDocument and its typed root element.
/// </summary>
public class XRootNamespace
{
    private XDocument doc;
    private XTypedElement rootObject;

    private XRootNamespace(XDocument doc)
    {
        // Only the schema's global element can be the root.
        if (!((ILinqToXsdTypeManager)LinqToXsdTypeManager.Instance).GlobalElementDictionary.ContainsKey(doc.Root.Name))
        {
            throw new System.Xml.XmlException("Element not recognized as root of the work parameters: " + doc.Root.Name);
        }
        this.doc = doc;
        rootObject = (WorkParameterDB)doc.Root;
    }

    public XDocument XDocument
    {
        get { return doc; }
    }

    public WorkParameterDB WorkParameterDB
    {
        get { return rootObject as WorkParameterDB; }
    }

    public static XRootNamespace Load(TextReader textReader)
    {
        return new XRootNamespace(XDocument.Load(textReader));
    }

    public void Save(string fileName)
    {
        doc.Save(fileName);
    }

    public void Save(TextWriter textWriter)
    {
        doc.Save(textWriter);
    }
}
