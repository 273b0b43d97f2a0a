// Stand-in for the LINQ-to-XSD runtime (namespace Xml.Schema.Linq): the static services and the lists that
// write through to the XML, with only the members that the generated work-parameter classes use.
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace Xml.Schema.Linq;

public static class XTypedServices
{
    public static readonly Dictionary<Type, Type> EmptyTypeMappingDictionary = new Dictionary<Type, Type>();

    /// <summary>The typed view of an element (the one it already has, if any); null for null.</summary>
    public static T ToXTypedElement<T>(XElement xe, ILinqToXsdTypeManager typeManager) where T : XTypedElement, new()
    {
        if (xe == null)
        {
            return null;
        }
        T typed = xe.Annotation<T>();
        if (typed == null)
        {
            typed = new T();
            typed.Untyped = xe;
        }
        return typed;
    }

    public static T CloneXTypedElement<T>(T source) where T : XTypedElement, new()
    {
        return ToXTypedElement<T>(new XElement(source.Untyped), null);
    }

    /// <summary>Parses the text of an element as the schema type; a missing element gives null for reference types.</summary>
    public static T ParseValue<T>(XElement element, XmlSchemaDatatype datatype)
    {
        if (element == null && default(T) != null)
        {
            throw new ArgumentNullException(nameof(element), "Required element missing");
        }
        return element == null ? default : ParseValue<T>(element.Value, datatype);
    }

    public static T ParseValue<T>(XAttribute attribute, XmlSchemaDatatype datatype)
    {
        if (attribute == null && default(T) != null)
        {
            throw new ArgumentNullException(nameof(attribute), "Required attribute missing");
        }
        return attribute == null ? default : ParseValue<T>(attribute.Value, datatype);
    }

    public static T ParseValue<T>(XAttribute attribute, XmlSchemaDatatype datatype, T defaultValue)
    {
        return attribute == null ? defaultValue : ParseValue<T>(attribute.Value, datatype);
    }

    private static T ParseValue<T>(string text, XmlSchemaDatatype datatype)
    {
        object value = datatype.ParseValue(text, null, null);
        return value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }

    internal static string ToXmlString(object value, XmlSchemaDatatype datatype)
    {
        return value switch
        {
            string s => s,
            bool b => XmlConvert.ToString(b),
            double d => XmlConvert.ToString(d),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString(),
        };
    }

    /// <summary>Replaces the items of a list that writes through by the given items.</summary>
    public static void SetList<T>(IList<T> list, IList<T> value)
    {
        List<T> items = value.ToList();
        list.Clear();
        foreach (T item in items)
        {
            list.Add(item);
        }
    }

    public static T Load<T>(string xmlFile) where T : XTypedElement, new() => ToXTypedElement<T>(XElement.Load(xmlFile), null);

    public static T Parse<T>(string xml) where T : XTypedElement, new() => ToXTypedElement<T>(XElement.Parse(xml), null);

    public static void Save(string xmlFile, XElement xe) => xe.Save(xmlFile);

    public static void Save(TextWriter tw, XElement xe) => xe.Save(tw);

    public static void Save(XmlWriter xmlWriter, XElement xe) => xe.Save(xmlWriter);
}

/// <summary>
/// The children of one name of a container element, as a list: every change edits the XML. Enumeration
/// runs over a snapshot, so items may be removed while enumerating.
/// </summary>
public abstract class XListBase<T> : IList<T>
{
    private readonly XTypedElement container;
    protected readonly XName itemName;

    protected XListBase(XTypedElement container, XName itemName)
    {
        this.container = container;
        this.itemName = itemName;
    }

    private List<XElement> Elements => container.Untyped.Elements(itemName).ToList();

    protected abstract T FromElement(XElement element);

    protected abstract XElement ToElement(T item);

    protected abstract bool Matches(XElement element, T item);

    public T this[int index]
    {
        get => FromElement(Elements[index]);
        set
        {
            XElement old = Elements[index];
            XElement element = ToElement(value);
            if (element != old)
            {
                old.ReplaceWith(element);
            }
        }
    }

    public int Count => Elements.Count;

    public bool IsReadOnly => false;

    public void Add(T item) => container.AddChild(ToElement(item));

    public void Insert(int index, T item)
    {
        List<XElement> elements = Elements;
        if (index == elements.Count)
        {
            Add(item);
        }
        else
        {
            elements[index].AddBeforeSelf(ToElement(item));
        }
    }

    public int IndexOf(T item) => Elements.FindIndex(e => Matches(e, item));

    public bool Contains(T item) => IndexOf(item) >= 0;

    public bool Remove(T item)
    {
        XElement element = Elements.FirstOrDefault(e => Matches(e, item));
        element?.Remove();
        return element != null;
    }

    public void RemoveAt(int index) => Elements[index].Remove();

    public void Clear() => Elements.ForEach(e => e.Remove());

    public void CopyTo(T[] array, int arrayIndex) => Elements.Select(FromElement).ToArray().CopyTo(array, arrayIndex);

    public IEnumerator<T> GetEnumerator() => Elements.Select(FromElement).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>Child elements of one name as typed objects; an added object attached elsewhere is copied.</summary>
public class XTypedList<T> : XListBase<T> where T : XTypedElement, new()
{
    public XTypedList(XTypedElement container, ILinqToXsdTypeManager typeManager, XName itemName) : base(container, itemName) { }

    public static XTypedList<T> Initialize(XTypedElement container, ILinqToXsdTypeManager typeManager, IList<T> items, XName itemName)
    {
        XTypedList<T> list = new XTypedList<T>(container, typeManager, itemName);
        XTypedServices.SetList(list, items);
        return list;
    }

    protected override T FromElement(XElement element) => XTypedServices.ToXTypedElement<T>(element, null);

    protected override XElement ToElement(T item)
    {
        XElement element = item.Untyped;
        if (element.Parent != null)
        {
            element = new XElement(element);
        }
        element.Name = itemName;
        return element;
    }

    protected override bool Matches(XElement element, T item) => item != null && element == item.Untyped;
}

/// <summary>Child elements of one name as simple values.</summary>
public class XSimpleList<T> : XListBase<T>
{
    private readonly XmlSchemaDatatype datatype;

    public XSimpleList(XTypedElement container, XmlSchemaDatatype datatype, XName itemName) : base(container, itemName)
    {
        this.datatype = datatype;
    }

    public static XSimpleList<T> Initialize(XTypedElement container, XmlSchemaDatatype datatype, IList<T> items, XName itemName)
    {
        XSimpleList<T> list = new XSimpleList<T>(container, datatype, itemName);
        XTypedServices.SetList(list, items);
        return list;
    }

    protected override T FromElement(XElement element) => XTypedServices.ParseValue<T>(element, datatype);

    protected override XElement ToElement(T item) => new XElement(itemName, XTypedServices.ToXmlString(item, datatype));

    protected override bool Matches(XElement element, T item) => Equals(FromElement(element), item);
}
