// Stand-in for the LINQ-to-XSD runtime (namespace Xml.Schema.Linq): the typed-element base, its metadata
// interfaces and content models, with only the members that the generated work-parameter classes use.
// The typed objects are views over System.Xml.Linq elements: every read and write goes to the XElement.
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Xml.Schema.Linq;

public enum SchemaOrigin
{
    Fragment, Inline, LinqToXsd, Element, Text, TypedXml, LocalSchemaSet, LocalElement, Clr, LocalTyped
}

public interface ILinqToXsdTypeManager
{
    XmlSchemaSet Schemas { get; set; }
    Dictionary<XName, Type> GlobalTypeDictionary { get; }
    Dictionary<XName, Type> GlobalElementDictionary { get; }
    Dictionary<Type, Type> RootContentTypeMapping { get; }
}

public interface IXMetaData
{
    Dictionary<XName, Type> LocalElementsDictionary => new Dictionary<XName, Type>();
    XName SchemaName { get; }
    SchemaOrigin TypeOrigin { get; }
    ILinqToXsdTypeManager TypeManager { get; }
    ContentModelEntity GetContentModel();
}

/// <summary>Child order of an element; only the order of the names is used, to place new children.</summary>
public class ContentModelEntity
{
    public static readonly ContentModelEntity Default = new ContentModelEntity();

    internal virtual IEnumerable<XName> Names => Enumerable.Empty<XName>();
}

public class NamedContentModelEntity : ContentModelEntity
{
    private readonly XName name;

    public NamedContentModelEntity(XName name) { this.name = name; }

    internal override IEnumerable<XName> Names => new[] { name };
}

public class SequenceContentModelEntity : ContentModelEntity
{
    private readonly ContentModelEntity[] items;

    public SequenceContentModelEntity(params ContentModelEntity[] items) { this.items = items; }

    internal override IEnumerable<XName> Names => items.SelectMany(i => i.Names);
}

public class ChoiceContentModelEntity : SequenceContentModelEntity
{
    public ChoiceContentModelEntity(params ContentModelEntity[] items) : base(items) { }
}

/// <summary>
/// A typed view of one XElement. The element carries its view as an annotation, so reading the same
/// element twice gives the same object.
/// </summary>
public abstract class XTypedElement : IXmlSerializable
{
    private XElement xElement;

    public XElement Untyped
    {
        get
        {
            if (xElement == null)
            {
                Untyped = new XElement((this as IXMetaData)?.SchemaName ?? XName.Get(GetType().Name, ""));
            }
            return xElement;
        }
        internal set
        {
            xElement = value;
            value.AddAnnotation(this);
        }
    }

    public abstract XTypedElement Clone();

    protected XElement GetElement(XName name) => Untyped.Element(name);

    /// <summary>Replaces the child of that name by the element of the value; null removes the child.</summary>
    protected void SetElement(XName name, XTypedElement value)
    {
        XElement old = Untyped.Element(name);
        if (value == null)
        {
            old?.Remove();
            return;
        }
        XElement element = value.Untyped;
        if (element == old)
        {
            return;
        }
        if (element.Parent != null)
        {
            element = new XElement(element);
        }
        element.Name = name;
        if (old != null)
        {
            old.ReplaceWith(element);
        }
        else
        {
            AddChild(element);
        }
    }

    /// <summary>Sets the text of the child of that name; null removes the child.</summary>
    protected void SetElement(XName name, object value, XmlSchemaDatatype datatype)
    {
        XElement old = Untyped.Element(name);
        if (value == null)
        {
            old?.Remove();
        }
        else if (old != null)
        {
            old.Value = XTypedServices.ToXmlString(value, datatype);
        }
        else
        {
            AddChild(new XElement(name, XTypedServices.ToXmlString(value, datatype)));
        }
    }

    protected XAttribute Attribute(XName name) => Untyped.Attribute(name);

    protected void SetAttribute(XName name, object value, XmlSchemaDatatype datatype)
    {
        Untyped.SetAttributeValue(name, value == null ? null : XTypedServices.ToXmlString(value, datatype));
    }

    protected void SetValue(object value, XmlSchemaDatatype datatype)
    {
        Untyped.Value = XTypedServices.ToXmlString(value, datatype);
    }

    /// <summary>Adds a child where the sequence of the content model puts it, else at the end.</summary>
    internal void AddChild(XElement child)
    {
        List<XName> order = ((this as IXMetaData)?.GetContentModel() ?? ContentModelEntity.Default).Names.ToList();
        int index = order.IndexOf(child.Name);
        XElement next = index < 0 ? null : Untyped.Elements().FirstOrDefault(e => order.IndexOf(e.Name) > index);
        if (next != null)
        {
            next.AddBeforeSelf(child);
        }
        else
        {
            Untyped.Add(child);
        }
    }

    public override string ToString() => Untyped.ToString();

    XmlSchema IXmlSerializable.GetSchema() => null;

    void IXmlSerializable.ReadXml(XmlReader reader)
    {
        reader.MoveToContent();
        Untyped = (XElement)XNode.ReadFrom(reader);
    }

    void IXmlSerializable.WriteXml(XmlWriter writer)
    {
        foreach (XAttribute attribute in Untyped.Attributes().Where(a => !a.IsNamespaceDeclaration))
        {
            writer.WriteAttributeString(attribute.Name.LocalName, attribute.Name.NamespaceName, attribute.Value);
        }
        foreach (XNode node in Untyped.Nodes())
        {
            node.WriteTo(writer);
        }
    }
}
