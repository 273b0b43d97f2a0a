/*
 * Gives typed access to an XML element that holds a ShortName string, an optional HiddenFromUser
 * flag and a repeated ValueGroup child list. Every property reads from or writes to the underlying
 * XElement through LinqToXsd services. A static constructor builds the shared name-to-type map and
 * the sequence content model once for the type. The IXMetaData members pass these, together with
 * the schema name and the type manager, to the LinqToXsd runtime. Instances come from the explicit
 * XElement conversion, the parameterless constructor or Clone.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Linq;
using Xml.Schema.Linq;


public class DependentTextualParameterXML : XTypedElement, IXMetaData
{
    /// <summary>
    /// Cached list view over the ValueGroup children. The getter creates it on first use, and
    /// assigning null resets it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    private XTypedList<DependentParameterValueGroupXML> ValueGroupField;

    /// <summary>
    /// Shared by all instances and filled once in the static constructor. It maps each unqualified
    /// child element name to the type that element's content becomes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    private static Dictionary<XName, Type> localElementDictionary;

    /// <summary>
    /// Lists the three children in sequence: ShortName, HiddenFromUser, ValueGroup. It is built
    /// once and returned by GetContentModel.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    private static ContentModelEntity contentModel;

    /// <summary>
    /// Lets an existing XElement, such as one from a loaded document, be read through the typed
    /// properties using the shared type manager.
    /// </summary>
    public static explicit operator DependentTextualParameterXML(XElement xe)
    {
        return XTypedServices.ToXTypedElement<DependentTextualParameterXML>(xe, LinqToXsdTypeManager.Instance);
    }

    static DependentTextualParameterXML()
    {
        // The dictionary must exist before BuildElementDictionary adds to it, so these two lines
        // cannot swap order.
        localElementDictionary = new Dictionary<XName, Type>();
        BuildElementDictionary();
        contentModel = new SequenceContentModelEntity(new ContentModelEntity[] { new NamedContentModelEntity(XName.Get("ShortName", "")), new NamedContentModelEntity(XName.Get("HiddenFromUser", "")), new NamedContentModelEntity(XName.Get("ValueGroup", "")) });
    }

    public DependentTextualParameterXML()
    {
    }

    public string ShortName
    {
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
        get
        {
            // The element is looked up on every call with nothing cached, so changes to the
            // underlying XML show up at once.
            XElement xe = GetElement(XName.Get("ShortName", ""));
            return XTypedServices.ParseValue<string>(xe, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
        set
        {
            SetElement(XName.Get("ShortName", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
    }

    public Nullable<bool> HiddenFromUser
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
        get
        {
            XElement xe = GetElement(XName.Get("HiddenFromUser", ""));
            // An absent element gives null rather than false. A present one is parsed by
            // xs:boolean rules, so "1" and "true" both give true.
            return ((Nullable<bool>)(xe==null ? null : new Nullable<bool>(XTypedServices.ParseValue<bool>(xe, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype))));
        }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
        set
        {
            SetElement(XName.Get("HiddenFromUser", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
        }
    }

    public IList<DependentParameterValueGroupXML> ValueGroup
    {
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
        get
        {
            // The first access builds a list bound to this element and the ValueGroup name. Later
            // accesses return that same instance, so adding or removing items through it edits the
            // XML.
            return ValueGroupField ?? (ValueGroupField = new XTypedList<DependentParameterValueGroupXML>(this, LinqToXsdTypeManager.Instance, XName.Get("ValueGroup", "")));
        }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
        set
        {
            // A null value only clears the cached field. The first non-null assignment builds a
            // new bound list from the given items. Any later assignment replaces the contents of
            // the existing list through SetList.
            if (value == null)    
                ValueGroupField = null;
            else if (ValueGroupField == null)
                this.ValueGroupField = XTypedList<DependentParameterValueGroupXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("ValueGroup", ""));
            else
                XTypedServices.SetList(this.ValueGroupField, value);
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    Dictionary<XName, Type> IXMetaData.LocalElementsDictionary
    {
        get
        {
            return localElementDictionary;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    XName IXMetaData.SchemaName
    {
        get
        {
            // Empty namespace, matching the unqualified child names used throughout the class.
            return XName.Get("DependentTextualParameterXML", "");
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    SchemaOrigin IXMetaData.TypeOrigin
    {
        get
        {
            // Fragment marks this as a schema type rather than a global element.
            return SchemaOrigin.Fragment;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34236")]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    ILinqToXsdTypeManager IXMetaData.TypeManager
    {
        get
        {
            return LinqToXsdTypeManager.Instance;
        }
    }

    public override XTypedElement Clone()
    {
        // The result is typed as XTypedElement, so callers cast it back to
        // DependentTextualParameterXML.
        return XTypedServices.CloneXTypedElement<DependentTextualParameterXML>(this);
    }

    private static void BuildElementDictionary()
    {
        // Add throws on a duplicate key, so each child name can appear only once. HiddenFromUser
        // maps to bool, not the nullable type the property exposes.
        localElementDictionary.Add(XName.Get("ShortName", ""), typeof(string));
        localElementDictionary.Add(XName.Get("HiddenFromUser", ""), typeof(bool));
        localElementDictionary.Add(XName.Get("ValueGroup", ""), typeof(DependentParameterValueGroupXML));
    }

    ContentModelEntity IXMetaData.GetContentModel()
    {
        // Returns the single instance built in the static constructor, shared by every object of
        // this type.
        return contentModel;
    }
}
