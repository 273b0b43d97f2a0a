/*
 * Gives typed read and write access to an XML element that holds a ShortName text child and a
 * Values child, which in turn carries repeated Value strings and repeated ValueMetadata entries.
 * Properties hold no values of their own: each get reads the wrapped XElement tree through LINQ to
 * XSD helpers, and each set writes back into it. Each type's static constructor fills a map from
 * child element name to .NET type, which the library reads through IXMetaData when it turns child
 * elements into typed objects. Instances come from the parameterless constructor or from an
 * explicit cast of an existing XElement.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Linq;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Collections;
using Xml.Schema.Linq;

public class MaterialParameterCategoryXML : XTypedElement, IXMetaData {
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static Dictionary<XName, System.Type> localElementDictionary;
    
    /// <summary>
    /// Wraps an existing XElement as this type through the shared type manager; this is how parsed
    /// XML is given the typed properties below.
    /// </summary>
    public static explicit operator MaterialParameterCategoryXML(XElement xe) {
        return XTypedServices.ToXTypedElement<MaterialParameterCategoryXML>(xe, LinqToXsdTypeManager.Instance);
    }
    
    static MaterialParameterCategoryXML() {
        // The dictionary has to exist before BuildElementDictionary adds to it, and because a
        // static constructor runs once per type, each entry is added only once.
        localElementDictionary = new Dictionary<XName, System.Type>();
        BuildElementDictionary();
    }

    public MaterialParameterCategoryXML() {
    }

    public string ShortName {
        get {
            // Reads the unqualified ShortName child and parses its text as an XSD string.
            return XTypedServices.ParseValue<string>(this.GetElement(XName.Get("ShortName", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
        set {
            this.SetElement(XName.Get("ShortName", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
    }

    public ValuesLocalType Values {
        get {
            // The cast matches the type registered for Values in BuildElementDictionary, so
            // changing one without the other breaks this getter.
            return ((ValuesLocalType)(this.GetElement(XName.Get("Values", ""))));
        }
        set {
            this.SetElement(XName.Get("Values", ""), value);
        }
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary {
        get {
            return localElementDictionary;
        }
    }
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    XName IXMetaData.SchemaName {
        get {
            return XName.Get("MaterialParameterCategoryXML", "");
        }
    }
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    SchemaOrigin IXMetaData.TypeOrigin {
        get {
            return SchemaOrigin.LinqToXsd;
        }
    }
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    ILinqToXsdTypeManager IXMetaData.TypeManager {
        get {
            return LinqToXsdTypeManager.Instance;
        }
    }

    public override XTypedElement Clone() {
        return XTypedServices.CloneXTypedElement(this);
    }

    private static void BuildElementDictionary() {
        // Dictionary.Add throws on a duplicate key, so each name appears once; adding a child
        // element needs both an entry here and a property above.
        localElementDictionary.Add(XName.Get("ShortName", ""), typeof(string));
        localElementDictionary.Add(XName.Get("Values", ""), typeof(ValuesLocalType));
    }

    ContentModelEntity IXMetaData.GetContentModel() {
        // Reports the default content model, so no order of ShortName and Values is declared for
        // this type.
        return ContentModelEntity.Default;
    }
    
    /// <summary>
    /// Typed view of the Values child: repeated Value strings and repeated ValueMetadata elements,
    /// each exposed as a list bound to this element.
    /// </summary>
    public class ValuesLocalType : XTypedElement, IXMetaData {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private XSimpleList<string> ValueField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private XTypedList<ParameterValueMetadataXml> ValueMetadataField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static Dictionary<XName, System.Type> localElementDictionary;
        
        public static explicit operator ValuesLocalType(XElement xe) {
            return XTypedServices.ToXTypedElement<ValuesLocalType>(xe, LinqToXsdTypeManager.Instance);
        }
        static ValuesLocalType() {
            localElementDictionary = new Dictionary<XName, System.Type>();
            BuildElementDictionary();
        }
        
        public ValuesLocalType() {
        }

        public IList<string> Value {
            get {
                // Lazy creation binds the list to this element and the Value child name, so
                // adding, changing or removing items edits the Value children themselves.
                if ((ValueField == null)) {
                    ValueField = new XSimpleList<string>(this, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype, XName.Get("Value", ""));
                }
                return ValueField;
            }
            set {
                // A null assignment only drops the cached list object; the next get builds a new
                // one over the Value children then present.
                if ((value == null)) {
                    ValueField = null;
                }
                else {
                    // With no cached list, Initialize builds one and loads the given items;
                    // otherwise SetList replaces the items of the existing list, so references
                    // handed out earlier see the change. Assigning {"a", "b"} gives two Value
                    // children holding a and b.
                    if ((ValueField == null)) {
                        ValueField = XSimpleList<string>.Initialize(this, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype, value, XName.Get("Value", ""));
                    }
                    else {
                        XTypedServices.SetList(ValueField, value);
                    }
                }
            }
        }

        public IList<ParameterValueMetadataXml> ValueMetadata {
            get {
                // Same lazy pattern as Value, but items are typed ParameterValueMetadataXml
                // elements resolved through the shared type manager.
                if ((ValueMetadataField == null)) {
                    ValueMetadataField = new XTypedList<ParameterValueMetadataXml>(this, LinqToXsdTypeManager.Instance, XName.Get("ValueMetadata", ""));
                }
                return ValueMetadataField;
            }
            set {
                // As with Value, null drops only the cached list, and a non-null list either
                // initializes a new one or has its items copied into the existing one.
                if ((value == null)) {
                    ValueMetadataField = null;
                }
                else {
                    if ((ValueMetadataField == null)) {
                        ValueMetadataField = XTypedList<ParameterValueMetadataXml>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("ValueMetadata", ""));
                    }
                    else {
                        XTypedServices.SetList(ValueMetadataField, value);
                    }
                }
            }
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName {
            get {
                return XName.Get("Values", "");
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                return SchemaOrigin.LinqToXsd;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }

        public override XTypedElement Clone() {
            return XTypedServices.CloneXTypedElement(this);
        }

        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("Value", ""), typeof(string));
            localElementDictionary.Add(XName.Get("ValueMetadata", ""), typeof(ParameterValueMetadataXml));
        }

        /// <summary>
        /// Default content model here too, unlike the similarly shaped ValuesLocalType nested in
        /// MaterialParameterXML, which declares a Value then ValueMetadata sequence.
        /// </summary>
        ContentModelEntity IXMetaData.GetContentModel() {
            return ContentModelEntity.Default;
        }
    }
}
