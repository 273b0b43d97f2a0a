/*
 * Typed wrappers over XML elements for material images, job custom info fields and treatment
 * parameters. Each class derives from XTypedElement, so property reads and writes go straight to
 * the child elements and attributes of the wrapped XElement. An XElement comes in through an
 * explicit cast operator, which hands it to XTypedServices.ToXTypedElement with the shared type
 * manager instance. Each class fills a static name-to-type dictionary once in its static
 * constructor and exposes it, its schema name and its content model through explicit IXMetaData
 * members. Repeated children are reached through lazily created XTypedList views bound to the
 * parent, and nested local types model the TreatmentParameterValues and Values children.
 */
using System.Collections.Generic;
using Xml.Schema.Linq;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Diagnostics;
using System;
using System.Xml.XPath;
using System.Xml.Serialization;
/// <summary>
/// Wraps an element with Name and Base64Content children, both read and written as xs:string text
/// in the empty namespace.
/// </summary>
public class MaterialImageXML: XTypedElement, IXMetaData
{
    #region LinqToXsd Part I
    /// <summary>
    /// Shared by every instance of the class. It maps each child element name to the CLR type that
    /// child is read as, is filled once by the static constructor, and is handed out through
    /// IXMetaData.LocalElementsDictionary.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static Dictionary<XName, System.Type> localElementDictionary;

    /// <summary>
    /// Converts an existing XElement into this wrapper by passing it to XTypedServices together
    /// with the shared type manager instance.
    /// </summary>
    public static explicit operator MaterialImageXML(XElement xe)
    {
        return XTypedServices.ToXTypedElement<MaterialImageXML>(xe, LinqToXsdTypeManager.Instance);
    }
    #endregion

    /// <summary>
    /// An explicit interface implementation, so the dictionary is reachable only through an
    /// IXMetaData reference and not as a public member; DebuggerBrowsable Never hides it from
    /// debugger variable windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary
    {
        get
        {
            return localElementDictionary;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    XName IXMetaData.SchemaName
    {
        get
        {
            // The schema name uses the empty namespace, matching every child name lookup in this
            // class.
            return XName.Get("MaterialImageXML", "");
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    SchemaOrigin IXMetaData.TypeOrigin
    {
        get
        {
            return SchemaOrigin.Fragment;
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


    /// <summary>
    /// The parameterless constructor adds no children, so properties read on a fresh instance find
    /// no child elements until they are set.
    /// </summary>
    public MaterialImageXML()
    {
    }

    #region predefined type properties
    public string Name
    {
        get
        {
            // Looks up the Name child by local name in the empty namespace and parses its text as
            // xs:string. An element called Name in any other namespace is not matched.
            return XTypedServices.ParseValue<string>(GetElement(XName.Get("Name", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
        set
        {
            SetElement(XName.Get("Name", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
    }

    public string Base64Content
    {
        get
        {
            // Returns the raw string stored in the element; no Base64 decoding is done here, so
            // callers decode it themselves if they need bytes.
            return XTypedServices.ParseValue<string>(GetElement(XName.Get("Base64Content", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
        set
        {
            SetElement(XName.Get("Base64Content", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
    }
    #endregion

    /// <summary>
    /// Cloning goes through XTypedServices.CloneXTypedElement, and the result is typed as
    /// XTypedElement, so callers cast it back to MaterialImageXML.
    /// </summary>
    public override XTypedElement Clone()
    {
        return XTypedServices.CloneXTypedElement<MaterialImageXML>(this);
    }

    #region LinqToXsd Part II
    /// <summary>
    /// Runs once, before the class is first used. Dictionary.Add throws on a repeated key, so
    /// listing the same child name twice in BuildElementDictionary would make this constructor fail
    /// and leave the type unusable.
    /// </summary>
    static MaterialImageXML()
    {
        localElementDictionary = new Dictionary<XName, System.Type>();
        BuildElementDictionary();
    }

    /// <summary>
    /// Must run after the static constructor creates the dictionary, because it only adds entries
    /// to that existing instance.
    /// </summary>
    private static void BuildElementDictionary()
    {
        localElementDictionary.Add(XName.Get("Name", ""), typeof(string));
        localElementDictionary.Add(XName.Get("Base64Content", ""), typeof(string));
    }

    /// <summary>
    /// Returns the library's default content model rather than a declared sequence, unlike
    /// JobCustomInfoFieldXML, which builds a sequence naming ShortName.
    /// </summary>
    ContentModelEntity IXMetaData.GetContentModel()
    {
        return ContentModelEntity.Default;
    }
    #endregion
}
#pragma warning disable 1591

/// <summary>
/// Wraps one custom info field. ShortName is a child element, while IsRequired, KeepHistory,
/// UseLastEnteredAsDefaultValue and HistorySize are attributes on the field element itself.
/// </summary>
public class JobCustomInfoFieldXML: XTypedElement, IXMetaData
{
    #region LinqToXsd Part I
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static Dictionary<XName, System.Type> localElementDictionary;
    /// <summary>
    /// Built once in the static constructor as a one-entry sequence naming ShortName, and returned
    /// by GetContentModel.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static ContentModelEntity contentModel;

    public static explicit operator JobCustomInfoFieldXML(XElement xe)
    {
        return XTypedServices.ToXTypedElement<JobCustomInfoFieldXML>(xe, LinqToXsdTypeManager.Instance);
    }
    #endregion

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary
    {
        get
        {
            return localElementDictionary;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    XName IXMetaData.SchemaName
    {
        get
        {
            return XName.Get("JobCustomInfoFieldXML", "");
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    SchemaOrigin IXMetaData.TypeOrigin
    {
        get
        {
            return SchemaOrigin.Fragment;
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


    public JobCustomInfoFieldXML()
    {
    }

    #region predefined type properties

    public string ShortName
    {
        get
        {
            return XTypedServices.ParseValue<string>(GetElement(XName.Get("ShortName", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
        set
        {
            SetElement(XName.Get("ShortName", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
    }

    /// <summary>
    /// Tri-state: null means the IsRequired attribute is absent, which is distinct from an explicit
    /// false. A present value is parsed as xs:boolean, so "true" or "1" gives true and "false" or
    /// "0" gives false.
    /// </summary>
    public bool? IsRequired
    {
        get
        {
            XAttribute attr = Attribute(XName.Get("IsRequired", ""));
            return (attr != null) ? new Nullable<bool>(XTypedServices.ParseValue<bool>(attr, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype)) : null;
        }
        set
        {
            // Writes through SetAttribute with the xs:boolean datatype, under the same attribute
            // name the getter reads.
            SetAttribute(XName.Get("IsRequired", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
        }
    }

    /// <summary>
    /// Same tri-state pattern as IsRequired: an absent attribute gives null, otherwise the value is
    /// parsed as xs:boolean.
    /// </summary>
    public bool? KeepHistory
    {
        get
        {
            XAttribute attr = Attribute(XName.Get("KeepHistory", ""));
            return (attr != null) ? new Nullable<bool>(XTypedServices.ParseValue<bool>(attr, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype)) : null;
        }
        set
        {
            SetAttribute(XName.Get("KeepHistory", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
        }
    }

    /// <summary>
    /// Another attribute-backed flag, read and written exactly like IsRequired and KeepHistory
    /// under its own attribute name.
    /// </summary>
    public bool? UseLastEnteredAsDefaultValue
    {
        get
        {
            XAttribute attr = Attribute(XName.Get("UseLastEnteredAsDefaultValue", ""));
            return (attr != null) ? new Nullable<bool>(XTypedServices.ParseValue<bool>(attr, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype)) : null;
        }
        set
        {
            SetAttribute(XName.Get("UseLastEnteredAsDefaultValue", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
        }
    }

    /// <summary>
    /// Parsed as xs:unsignedInt, so an attribute value of "5" yields 5u, while an absent attribute
    /// yields null rather than zero.
    /// </summary>
    public uint? HistorySize
    {
        get
        {
            XAttribute attr = Attribute(XName.Get("HistorySize", ""));
            return (attr != null) ? new Nullable<uint>(XTypedServices.ParseValue<uint>(attr, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.UnsignedInt).Datatype)) : null;
        }
        set
        {
            SetAttribute(XName.Get("HistorySize", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.UnsignedInt).Datatype);
        }
    }
    #endregion

    #region LinqToXsd Part II
    /// <summary>
    /// The dictionary is created and filled before the content model is built. Both are static, so
    /// all instances share one sequence model whose only named entry is ShortName.
    /// </summary>
    static JobCustomInfoFieldXML()
    {
        localElementDictionary = new Dictionary<XName, System.Type>();
        BuildElementDictionary();
        ContentModelEntity[] contentModelEntities = new ContentModelEntity[] {
                new NamedContentModelEntity(XName.Get("ShortName", ""))};
        contentModel = new SequenceContentModelEntity(contentModelEntities);
    }

    private static void BuildElementDictionary()
    {
        // Only ShortName is listed. The attributes such as IsRequired and HistorySize are read
        // through Attribute and never appear in this element dictionary.
        localElementDictionary.Add(XName.Get("ShortName", ""), typeof(string));
    }

    ContentModelEntity IXMetaData.GetContentModel()
    {
        return contentModel;
    }
    #endregion

    public override XTypedElement Clone()
    {
        return XTypedServices.CloneXTypedElement<JobCustomInfoFieldXML>(this);
    }

}
#pragma warning disable 1591

/// <summary>
/// Container for repeated JobCustomInfoField children, each exposed as a JobCustomInfoFieldXML
/// through a list view over this element.
/// </summary>
public class JobCustomInfoFields: XTypedElement, IXMetaData
{
    #region LinqToXsd Part I
    /// <summary>
    /// Per-instance cache of the list view. It is null until the getter first runs, and again after
    /// the setter is given null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private XTypedList<JobCustomInfoFieldXML> JobCustomInfoFieldField;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static Dictionary<XName, System.Type> localElementDictionary;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static ContentModelEntity contentModel;

    public static explicit operator JobCustomInfoFields(XElement xe)
    {
        return XTypedServices.ToXTypedElement<JobCustomInfoFields>(xe, LinqToXsdTypeManager.Instance);
    }
    #endregion

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary
    {
        get
        {
            return localElementDictionary;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    XName IXMetaData.SchemaName
    {
        get
        {
            return XName.Get("JobCustomInfoFields", "");
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    SchemaOrigin IXMetaData.TypeOrigin
    {
        get
        {
            return SchemaOrigin.Fragment;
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


    public JobCustomInfoFields()
    {
    }

    #region child elements
    /// <summary>
    /// Items are stored under the element name JobCustomInfoField; the name JobCustomInfoFieldXML
    /// appears only as the schema name of the item type.
    /// </summary>
    public IList<JobCustomInfoFieldXML> JobCustomInfoField
    {
        get
        {
            // Creates the list view on first read and reuses it afterwards, so repeated gets
            // return the same XTypedList object bound to this element and item name.
            if ((JobCustomInfoFieldField == null))
            {
                JobCustomInfoFieldField = new XTypedList<JobCustomInfoFieldXML>(this, LinqToXsdTypeManager.Instance, XName.Get("JobCustomInfoField", ""));
            }
            return JobCustomInfoFieldField;
        }
        set
        {
            // Assigning null only clears the cached field and touches no XML in this branch. The
            // next get builds a fresh list view over whatever JobCustomInfoField children are
            // present.
            if ((value == null))
            {
                JobCustomInfoFieldField = null;
            }
            else
            {
                // The first non-null assignment builds the list with Initialize from the supplied
                // items. Once a list exists, SetList replaces its contents and the same list
                // object is kept.
                if ((JobCustomInfoFieldField == null))
                {
                    JobCustomInfoFieldField = XTypedList<JobCustomInfoFieldXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("JobCustomInfoField", ""));
                }
                else
                {
                    XTypedServices.SetList(JobCustomInfoFieldField, value);
                }
            }
        }
    }
    #endregion

    public override XTypedElement Clone()
    {
        return XTypedServices.CloneXTypedElement<JobCustomInfoFields>(this);
    }

    #region LinqToXsd Part II
    /// <summary>
    /// Builds the dictionary first, then a one-entry sequence model naming JobCustomInfoField,
    /// shared by every container instance.
    /// </summary>
    static JobCustomInfoFields()
    {
        localElementDictionary = new Dictionary<XName, System.Type>();
        BuildElementDictionary();
        ContentModelEntity[] contentModelEntities = new ContentModelEntity[] {
                new NamedContentModelEntity(XName.Get("JobCustomInfoField", ""))};
        contentModel = new SequenceContentModelEntity(contentModelEntities);
    }

    private static void BuildElementDictionary()
    {
        // Maps JobCustomInfoField to JobCustomInfoFieldXML, so typed reads of those children
        // produce the wrapper type.
        localElementDictionary.Add(XName.Get("JobCustomInfoField", ""), typeof(JobCustomInfoFieldXML));
    }

    ContentModelEntity IXMetaData.GetContentModel()
    {
        return contentModel;
    }
    #endregion
}
#pragma warning disable 1591

/// <summary>
/// Wraps one treatment parameter. ShortName, DefaultValue and DefaultValueOnBothJaws are string
/// children, EnabledOnBothJaws is a boolean child element, and TreatmentParameterValues holds
/// nested values and categories.
/// </summary>
public class TreatmentParameterXML: XTypedElement, IXMetaData
{
    #region LinqToXsd Part I
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static Dictionary<XName, System.Type> localElementDictionary;

    public static explicit operator TreatmentParameterXML(XElement xe)
    {
        return XTypedServices.ToXTypedElement<TreatmentParameterXML>(xe, LinqToXsdTypeManager.Instance);
    }
    #endregion

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary
    {
        get
        {
            return localElementDictionary;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    XName IXMetaData.SchemaName
    {
        get
        {
            return XName.Get("TreatmentParameterXML", "");
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    SchemaOrigin IXMetaData.TypeOrigin
    {
        get
        {
            return SchemaOrigin.Fragment;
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


    public TreatmentParameterXML()
    {
    }

    #region predefined type properties

    public string ShortName
    {
        get
        {
            return XTypedServices.ParseValue<string>(GetElement(XName.Get("ShortName", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
        set
        {
            SetElement(XName.Get("ShortName", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
    }

    /// <summary>
    /// Unlike the boolean flags on JobCustomInfoFieldXML, this flag is a child element, not an
    /// attribute. A missing element gives null and a present one is parsed as xs:boolean.
    /// </summary>
    public bool? EnabledOnBothJaws
    {
        get
        {
            XElement el = GetElement(XName.Get("EnabledOnBothJaws", ""));
            return (el != null) ? new Nullable<bool>(XTypedServices.ParseValue<bool>(el, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype)) : null;
        }
        set
        {
            SetElement(XName.Get("EnabledOnBothJaws", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
        }
    }

    /// <summary>
    /// Plain string child, read and written like ShortName; it is kept separate from
    /// DefaultValueOnBothJaws, which has its own element.
    /// </summary>
    public string DefaultValue
    {
        get
        {
            return XTypedServices.ParseValue<string>(GetElement(XName.Get("DefaultValue", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
        set
        {
            SetElement(XName.Get("DefaultValue", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
    }

    public string DefaultValueOnBothJaws
    {
        get
        {
            return XTypedServices.ParseValue<string>(GetElement(XName.Get("DefaultValueOnBothJaws", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
        set
        {
            SetElement(XName.Get("DefaultValueOnBothJaws", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
    }
    #endregion

    #region child elements
    /// <summary>
    /// Casts the element found under TreatmentParameterValues through the nested type's explicit
    /// operator, so the result is a TreatmentParameterValuesLocalType wrapping that child.
    /// </summary>
    public TreatmentParameterValuesLocalType TreatmentParameterValues
    {
        get
        {
            return ((TreatmentParameterValuesLocalType) (GetElement(XName.Get("TreatmentParameterValues", ""))));
        }
        set
        {
            // Stores the typed child under the name TreatmentParameterValues, the same name the
            // getter looks up.
            SetElement(XName.Get("TreatmentParameterValues", ""), value);
        }
    }
    #endregion

    public override XTypedElement Clone()
    {
        return XTypedServices.CloneXTypedElement<TreatmentParameterXML>(this);
    }

    #region LinqToXsd Part II
    static TreatmentParameterXML()
    {
        localElementDictionary = new Dictionary<XName, System.Type>();
        BuildElementDictionary();
    }

    /// <summary>
    /// Entries are added in a different order from the property declarations. The dictionary is
    /// only looked up by name, so the order here has no effect on reads.
    /// </summary>
    private static void BuildElementDictionary()
    {
        localElementDictionary.Add(XName.Get("ShortName", ""), typeof(string));
        localElementDictionary.Add(XName.Get("TreatmentParameterValues", ""), typeof(TreatmentParameterValuesLocalType));
        localElementDictionary.Add(XName.Get("DefaultValue", ""), typeof(string));
        localElementDictionary.Add(XName.Get("EnabledOnBothJaws", ""), typeof(bool));
        localElementDictionary.Add(XName.Get("DefaultValueOnBothJaws", ""), typeof(string));
    }

    /// <summary>
    /// Like MaterialImageXML, this class declares no sequence and returns the default content
    /// model.
    /// </summary>
    ContentModelEntity IXMetaData.GetContentModel()
    {
        return ContentModelEntity.Default;
    }
    #endregion

    /// <summary>
    /// Nested type for the TreatmentParameterValues child. Its schema name is that element name,
    /// not the class name.
    /// </summary>
    public class TreatmentParameterValuesLocalType: XTypedElement, IXMetaData
    {
        #region LinqToXsd Part I
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private XTypedList<TreatmentParameterCategoryXML> TreatmentParameterCategoryField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Dictionary<XName, System.Type> localElementDictionary;
        /// <summary>
        /// Static sequence model built once in the static constructor and shared by all instances
        /// of this nested type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;

        public static explicit operator TreatmentParameterValuesLocalType(XElement xe)
        {
            return XTypedServices.ToXTypedElement<TreatmentParameterValuesLocalType>(xe, LinqToXsdTypeManager.Instance);
        }
        #endregion

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary
        {
            get
            {
                return localElementDictionary;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName
        {
            get
            {
                return XName.Get("TreatmentParameterValues", "");
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin
        {
            get
            {
                return SchemaOrigin.Fragment;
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


        public TreatmentParameterValuesLocalType()
        {
        }

        #region child elements
        /// <summary>
        /// A single Values child holding the repeated Value items, cast through ValuesLocalType's
        /// explicit operator in the same way as TreatmentParameterValues.
        /// </summary>
        public ValuesLocalType Values
        {
            get
            {
                return ((ValuesLocalType) (GetElement(XName.Get("Values", ""))));
            }
            set
            {
                SetElement(XName.Get("Values", ""), value);
            }
        }

        /// <summary>
        /// Lazily built list view over repeated TreatmentParameterCategory children. It follows the
        /// same rules as JobCustomInfoFields.JobCustomInfoField: null clears the cache, the first
        /// set uses Initialize, and later sets use SetList.
        /// </summary>
        public IList<TreatmentParameterCategoryXML> TreatmentParameterCategory
        {
            get
            {
                if ((TreatmentParameterCategoryField == null))
                {
                    TreatmentParameterCategoryField = new XTypedList<TreatmentParameterCategoryXML>(this, LinqToXsdTypeManager.Instance, XName.Get("TreatmentParameterCategory", ""));
                }
                return TreatmentParameterCategoryField;
            }
            set
            {
                if ((value == null))
                {
                    TreatmentParameterCategoryField = null;
                }
                else
                {
                    if ((TreatmentParameterCategoryField == null))
                    {
                        TreatmentParameterCategoryField = XTypedList<TreatmentParameterCategoryXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("TreatmentParameterCategory", ""));
                    }
                    else
                    {
                        XTypedServices.SetList(TreatmentParameterCategoryField, value);
                    }
                }
            }
        }
        #endregion

        public override XTypedElement Clone()
        {
            return XTypedServices.CloneXTypedElement<TreatmentParameterValuesLocalType>(this);
        }

        #region LinqToXsd Part II
        /// <summary>
        /// The sequence lists Values before TreatmentParameterCategory, recording the order of
        /// these two children inside TreatmentParameterValues.
        /// </summary>
        static TreatmentParameterValuesLocalType()
        {
            localElementDictionary = new Dictionary<XName, System.Type>();
            BuildElementDictionary();
            ContentModelEntity[] contentModelEntities = new ContentModelEntity[] {
                    new NamedContentModelEntity(XName.Get("Values", "")),
                    new NamedContentModelEntity(XName.Get("TreatmentParameterCategory", ""))};
            contentModel = new SequenceContentModelEntity(contentModelEntities);
        }

        private static void BuildElementDictionary()
        {
            // Both children map to their wrapper types, so typed reads produce ValuesLocalType and
            // TreatmentParameterCategoryXML rather than raw elements.
            localElementDictionary.Add(XName.Get("Values", ""), typeof(ValuesLocalType));
            localElementDictionary.Add(XName.Get("TreatmentParameterCategory", ""), typeof(TreatmentParameterCategoryXML));
        }

        ContentModelEntity IXMetaData.GetContentModel()
        {
            return contentModel;
        }
        #endregion

        /// <summary>
        /// Nested type for the Values child, holding zero or more Value elements typed as
        /// TreatmentParameterValueXML; its schema name is the element name Values.
        /// </summary>
        public class ValuesLocalType: XTypedElement, IXMetaData
        {
            #region LinqToXsd Part I
            /// <summary>
            /// Per-instance cache of the Value list view, created on first read.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private XTypedList<TreatmentParameterValueXML> ValueField;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static Dictionary<XName, System.Type> localElementDictionary;

            public static explicit operator ValuesLocalType(XElement xe)
            {
                return XTypedServices.ToXTypedElement<ValuesLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            #endregion

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary
            {
                get
                {
                    return localElementDictionary;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName
            {
                get
                {
                    return XName.Get("Values", "");
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin
            {
                get
                {
                    return SchemaOrigin.Fragment;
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


            public ValuesLocalType()
            {
            }

            #region child elements
            /// <summary>
            /// Items live under the child name Value. Setting null clears only the cache, the first
            /// non-null set uses Initialize, and later sets replace the contents via SetList.
            /// </summary>
            public IList<TreatmentParameterValueXML> Value
            {
                get
                {
                    if ((ValueField == null))
                    {
                        ValueField = new XTypedList<TreatmentParameterValueXML>(this, LinqToXsdTypeManager.Instance, XName.Get("Value", ""));
                    }
                    return ValueField;
                }
                set
                {
                    if ((value == null))
                    {
                        ValueField = null;
                    }
                    else
                    {
                        if ((ValueField == null))
                        {
                            ValueField = XTypedList<TreatmentParameterValueXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("Value", ""));
                        }
                        else
                        {
                            XTypedServices.SetList(ValueField, value);
                        }
                    }
                }
            }
            #endregion

            public override XTypedElement Clone()
            {
                return XTypedServices.CloneXTypedElement<ValuesLocalType>(this);
            }

            #region LinqToXsd Part II
            /// <summary>
            /// Unlike its parent type, this builds no sequence model, so GetContentModel returns
            /// the default model.
            /// </summary>
            static ValuesLocalType()
            {
                localElementDictionary = new Dictionary<XName, System.Type>();
                BuildElementDictionary();
            }

            private static void BuildElementDictionary()
            {
                // Value is the only entry, mapped to TreatmentParameterValueXML; adding a second
                // entry with the same name would make this type's static constructor throw.
                localElementDictionary.Add(XName.Get("Value", ""), typeof(TreatmentParameterValueXML));
            }

            ContentModelEntity IXMetaData.GetContentModel()
            {
                return ContentModelEntity.Default;
            }
            #endregion
        }
    }
}
