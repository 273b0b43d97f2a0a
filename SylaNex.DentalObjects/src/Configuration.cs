/*
 * Provides typed wrappers over XML view-configuration elements for a single parameter value, a set
 * of such values and a group of parameters. Each class exposes its repeating children as a list
 * that is created lazily over child elements of one fixed, unqualified name. Its attributes are
 * read and written as text through the built-in XSD string datatype. Each class's static
 * constructor fills a per-class table of child names to types and a sequence content model that
 * puts VisibleWhen first. The IXMetaData members hand that table and model, the schema name and
 * the shared LinqToXsdTypeManager to the LinqToXsd library.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using Xml.Schema.Linq;
using System.Diagnostics;
using System.Xml.Schema;

/// <summary>
/// Typed view over a ParameterValueViewConfiguration element. On top of its base configuration it
/// carries a MappedValue attribute and zero or more ActiveWhen children, each naming a Parameter
/// and a ValueString.
/// </summary>
public class ParameterValueViewConfiguration : WorkTypeItemViewConfiguration, IXMetaData
{
    /// <summary>
    /// Cache for the ActiveWhen wrapper; it stays null until the getter or setter first needs it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private XTypedList<ActiveWhenLocalType> ActiveWhenField;
    public IList<ActiveWhenLocalType> ActiveWhen
    {
        get
        {
            // Creates the list on first read, bound to this element and to unqualified ActiveWhen
            // children, so an element with no such children yields an empty list, never null.
            if ((ActiveWhenField == null))
            {
                ActiveWhenField = new XTypedList<ActiveWhenLocalType>(this, LinqToXsdTypeManager.Instance, XName.Get("ActiveWhen", ""));
            }
            return ActiveWhenField;
        }
        set
        {
            // A null value only drops the cached wrapper; the next read builds a new list over the
            // same child name.
            if ((value == null))
            {
                ActiveWhenField = null;
            }
            else
            {
                // The first assignment builds a list from the given items, while later ones
                // replace the contents of the existing list through SetList, so the cached list
                // object is kept.
                if ((ActiveWhenField == null))
                {
                    ActiveWhenField = XTypedList<ActiveWhenLocalType>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("ActiveWhen", ""));
                }
                else
                {
                    XTypedServices.SetList(ActiveWhenField, value);
                }
            }
        }
    }
    /// <summary>
    /// Stored as the unqualified MappedValue attribute; both directions pass through the XSD string
    /// datatype, so the value stays text and is not converted to a number.
    /// </summary>
    public string MappedValue
    {
        get
        {
            return XTypedServices.ParseValue<string>(this.Attribute(XName.Get("MappedValue", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
        set
        {
            this.SetAttribute(XName.Get("MappedValue", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
    }
    /// <summary>
    /// Per-class table mapping child element names to wrapper types, shared by every instance and
    /// filled once.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    System.Collections.Generic.Dictionary<XName, Type> IXMetaData.LocalElementsDictionary
    {
        get
        {
            return ParameterValueViewConfiguration.localElementDictionary;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    XName IXMetaData.SchemaName
    {
        get
        {
            return XName.Get("ParameterValueViewConfiguration", "");
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    SchemaOrigin IXMetaData.TypeOrigin
    {
        get
        {
            return Xml.Schema.Linq.SchemaOrigin.Fragment;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ILinqToXsdTypeManager IXMetaData.TypeManager
    {
        get
        {
            return LinqToXsdTypeManager.Instance;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static Dictionary<XName, Type> localElementDictionary;
    static ParameterValueViewConfiguration()
    {
        // The table must exist before BuildElementDictionary adds to it, or its Add calls would
        // throw a NullReferenceException. The content model built after it lists VisibleWhen
        // before ActiveWhen, which is the sequence order for the children.
        ParameterValueViewConfiguration.localElementDictionary = new Dictionary<XName, Type>();
        ParameterValueViewConfiguration.BuildElementDictionary();
        ParameterValueViewConfiguration.contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {new NamedContentModelEntity(XName.Get("VisibleWhen", "")), new NamedContentModelEntity(XName.Get("ActiveWhen", ""))});
    }
    /// <summary>
    /// Wraps an existing XElement as this class through the shared type manager, so property reads
    /// and writes act on that element.
    /// </summary>
    public static explicit operator ParameterValueViewConfiguration(XElement xe)
    {
        return XTypedServices.ToXTypedElement<ParameterValueViewConfiguration>(xe, LinqToXsdTypeManager.Instance);
    }
    /// <summary>
    /// Returns a new ParameterValueViewConfiguration that XTypedServices produces from this one.
    /// </summary>
    public override XTypedElement Clone()
    {
        return XTypedServices.CloneXTypedElement<ParameterValueViewConfiguration>(this);
    }
    private static void BuildElementDictionary()
    {
        // VisibleWhen is registered with typeof(void) while ActiveWhen maps to the nested class.
        // Dictionary.Add throws on a repeated key, so these calls rely on running once, from the
        // static constructor.
        ParameterValueViewConfiguration.localElementDictionary.Add(XName.Get("VisibleWhen", ""), typeof(void));
        ParameterValueViewConfiguration.localElementDictionary.Add(XName.Get("ActiveWhen", ""), typeof(ActiveWhenLocalType));
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static ContentModelEntity contentModel;
    ContentModelEntity IXMetaData.GetContentModel()
    {
        return ParameterValueViewConfiguration.contentModel;
    }
    /// <summary>
    /// One condition element with two string attributes, Parameter and ValueString, and no modeled
    /// child elements.
    /// </summary>
    public class ActiveWhenLocalType : XTypedElement, IXMetaData
    {
        public string Parameter
        {
            get
            {
                return XTypedServices.ParseValue<string>(this.Attribute(XName.Get("Parameter", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
            set
            {
                this.SetAttribute(XName.Get("Parameter", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
        }
        public string ValueString
        {
            get
            {
                return XTypedServices.ParseValue<string>(this.Attribute(XName.Get("ValueString", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
            set
            {
                this.SetAttribute(XName.Get("ValueString", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
        }
        public ActiveWhenLocalType()
            : 
                base()
        {
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName
        {
            get
            {
                // The schema name ActiveWhen matches the child name that the outer list binds to.
                return XName.Get("ActiveWhen", "");
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin
        {
            get
            {
                return Xml.Schema.Linq.SchemaOrigin.Fragment;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager
        {
            get
            {
                return LinqToXsdTypeManager.Instance;
            }
        }
        public static explicit operator ActiveWhenLocalType(XElement xe)
        {
            return XTypedServices.ToXTypedElement<ParameterValueViewConfiguration.ActiveWhenLocalType>(xe, LinqToXsdTypeManager.Instance);
        }
        public override XTypedElement Clone()
        {
            return XTypedServices.CloneXTypedElement<ParameterValueViewConfiguration.ActiveWhenLocalType>(this);
        }
        /// <summary>
        /// The default content model declares no sequence of children for this element.
        /// </summary>
        ContentModelEntity IXMetaData.GetContentModel()
        {
            return ContentModelEntity.Default;
        }
    }
}
/// <summary>
/// Typed view over a set element whose Value children are each a ParameterValueViewConfiguration,
/// so every item carries its own MappedValue and ActiveWhen conditions.
/// </summary>
public class ParameterValueSetViewConfiguration : WorkTypeItemViewConfiguration, IXMetaData
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private XTypedList<ParameterValueViewConfiguration> ValueField;
    public IList<ParameterValueViewConfiguration> Value
    {
        get
        {
            // Created on first read over unqualified Value children; an element with none gives an
            // empty list.
            if ((ValueField == null))
            {
                ValueField = new XTypedList<ParameterValueViewConfiguration>(this, LinqToXsdTypeManager.Instance, XName.Get("Value", ""));
            }
            return ValueField;
        }
        set
        {
            // Null clears only the cache; a later read rebuilds the list over Value children.
            if ((value == null))
            {
                ValueField = null;
            }
            else
            {
                // The first assignment initializes the list from the items, while later ones swap
                // its contents via SetList.
                if ((ValueField == null))
                {
                    ValueField = XTypedList<ParameterValueViewConfiguration>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("Value", ""));
                }
                else
                {
                    XTypedServices.SetList(ValueField, value);
                }
            }
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    System.Collections.Generic.Dictionary<XName, Type> IXMetaData.LocalElementsDictionary
    {
        get
        {
            return ParameterValueSetViewConfiguration.localElementDictionary;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    XName IXMetaData.SchemaName
    {
        get
        {
            return XName.Get("ParameterValueSetViewConfiguration", "");
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    SchemaOrigin IXMetaData.TypeOrigin
    {
        get
        {
            return Xml.Schema.Linq.SchemaOrigin.Fragment;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ILinqToXsdTypeManager IXMetaData.TypeManager
    {
        get
        {
            return LinqToXsdTypeManager.Instance;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static Dictionary<XName, Type> localElementDictionary;
    static ParameterValueSetViewConfiguration()
    {
        // The table is created first, then filled, then the sequence VisibleWhen followed by Value
        // is built.
        ParameterValueSetViewConfiguration.localElementDictionary = new Dictionary<XName, Type>();
        ParameterValueSetViewConfiguration.BuildElementDictionary();
        ParameterValueSetViewConfiguration.contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {new NamedContentModelEntity(XName.Get("VisibleWhen", "")), new NamedContentModelEntity(XName.Get("Value", ""))});
    }
    public static explicit operator ParameterValueSetViewConfiguration(XElement xe)
    {
        return XTypedServices.ToXTypedElement<ParameterValueSetViewConfiguration>(xe, LinqToXsdTypeManager.Instance);
    }
    public override XTypedElement Clone()
    {
        return XTypedServices.CloneXTypedElement<ParameterValueSetViewConfiguration>(this);
    }
    private static void BuildElementDictionary()
    {
        ParameterValueSetViewConfiguration.localElementDictionary.Add(XName.Get("VisibleWhen", ""), typeof(void));
        // Value children resolve to ParameterValueViewConfiguration, which links the set to its
        // item class.
        ParameterValueSetViewConfiguration.localElementDictionary.Add(XName.Get("Value", ""), typeof(ParameterValueViewConfiguration));
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static ContentModelEntity contentModel;
    ContentModelEntity IXMetaData.GetContentModel()
    {
        return ParameterValueSetViewConfiguration.contentModel;
    }
}
/// <summary>
/// Typed view over a group element whose Parameter children are ParameterViewConfiguration items.
/// It is laid out like the set class, with Parameter in place of Value.
/// </summary>
public class ParameterGroupViewConfiguration : WorkTypeItemViewConfiguration, IXMetaData
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private XTypedList<ParameterViewConfiguration> ParameterField;
    public IList<ParameterViewConfiguration> Parameter
    {
        get
        {
            if ((ParameterField == null))
            {
                // Bound lazily to unqualified Parameter children; an element without any gives an
                // empty list.
                ParameterField = new XTypedList<ParameterViewConfiguration>(this, LinqToXsdTypeManager.Instance, XName.Get("Parameter", ""));
            }
            return ParameterField;
        }
        set
        {
            // Null clears only the cache; otherwise the first assignment initializes the list and
            // later ones replace its contents.
            if ((value == null))
            {
                ParameterField = null;
            }
            else
            {
                if ((ParameterField == null))
                {
                    ParameterField = XTypedList<ParameterViewConfiguration>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("Parameter", ""));
                }
                else
                {
                    XTypedServices.SetList(ParameterField, value);
                }
            }
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    System.Collections.Generic.Dictionary<XName, Type> IXMetaData.LocalElementsDictionary
    {
        get
        {
            return ParameterGroupViewConfiguration.localElementDictionary;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    XName IXMetaData.SchemaName
    {
        get
        {
            return XName.Get("ParameterGroupViewConfiguration", "");
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    SchemaOrigin IXMetaData.TypeOrigin
    {
        get
        {
            return Xml.Schema.Linq.SchemaOrigin.Fragment;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ILinqToXsdTypeManager IXMetaData.TypeManager
    {
        get
        {
            return LinqToXsdTypeManager.Instance;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static Dictionary<XName, Type> localElementDictionary;
    static ParameterGroupViewConfiguration()
    {
        ParameterGroupViewConfiguration.localElementDictionary = new Dictionary<XName, Type>();
        ParameterGroupViewConfiguration.BuildElementDictionary();
        // The child order is VisibleWhen, then Parameter.
        ParameterGroupViewConfiguration.contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {new NamedContentModelEntity(XName.Get("VisibleWhen", "")), new NamedContentModelEntity(XName.Get("Parameter", ""))});
    }
    public static explicit operator ParameterGroupViewConfiguration(XElement xe)
    {
        return XTypedServices.ToXTypedElement<ParameterGroupViewConfiguration>(xe, LinqToXsdTypeManager.Instance);
    }
    public override XTypedElement Clone()
    {
        return XTypedServices.CloneXTypedElement<ParameterGroupViewConfiguration>(this);
    }
    private static void BuildElementDictionary()
    {
        ParameterGroupViewConfiguration.localElementDictionary.Add(XName.Get("VisibleWhen", ""), typeof(void));
        ParameterGroupViewConfiguration.localElementDictionary.Add(XName.Get("Parameter", ""), typeof(ParameterViewConfiguration));
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static ContentModelEntity contentModel;
    ContentModelEntity IXMetaData.GetContentModel()
    {
        return ParameterGroupViewConfiguration.contentModel;
    }
}
