/*
 * Maps a material parameter XML element to typed properties: a MatPropId attribute, a DefaultValue
 * text child and a MaterialParameterValues child. MaterialParameterValues holds a Values block of
 * repeated Value strings and ValueMetadata entries, plus repeated MaterialParameterCategory
 * children typed as MaterialParameterCategoryXML, so a whole parameter tree can be walked as
 * objects. Every property reads from and writes to the wrapped XElement through LINQ to XSD
 * helpers, and list properties are created lazily and stay bound to their parent element. Each
 * type's static constructor fills a child-name-to-type map and, for the nested types, a sequence
 * content model that the library reads through IXMetaData.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Linq;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Collections;
using Xml.Schema.Linq;

public class MaterialParameterXML : XTypedElement, IXMetaData {
    
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static Dictionary<XName, System.Type> localElementDictionary;
    
    /// <summary>
    /// Wraps an existing XElement as MaterialParameterXML through the shared type manager, giving
    /// parsed XML the typed properties below.
    /// </summary>
    public static explicit operator MaterialParameterXML(XElement xe) {
        return XTypedServices.ToXTypedElement<MaterialParameterXML>(xe, LinqToXsdTypeManager.Instance);
    }
    
    static MaterialParameterXML() {
        // Creating the dictionary first is required, since BuildElementDictionary adds to it and
        // would otherwise hit a null field.
        localElementDictionary = new Dictionary<XName, System.Type>();
        BuildElementDictionary();
    }

    public MaterialParameterXML() {
    }

    public MaterialParameterValuesLocalType MaterialParameterValues {
        get {
            // The cast matches the type registered for MaterialParameterValues in
            // BuildElementDictionary; both have to change together.
            return ((MaterialParameterValuesLocalType)(this.GetElement(XName.Get("MaterialParameterValues", ""))));
        }
        set {
            this.SetElement(XName.Get("MaterialParameterValues", ""), value);
        }
    }

    public string DefaultValue {
        get {
            // Reads the DefaultValue child element and parses its text as an XSD string.
            return XTypedServices.ParseValue<string>(this.GetElement(XName.Get("DefaultValue", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
        set {
            this.SetElement(XName.Get("DefaultValue", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
    }

    public string MatPropId {
        get {
            // MatPropId is an attribute rather than a child element, so it is read with Attribute
            // instead of GetElement and has no entry in the element dictionary.
            return XTypedServices.ParseValue<string>(this.Attribute(XName.Get("MatPropId", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
        }
        set {
            this.SetAttribute(XName.Get("MatPropId", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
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
            // Unqualified name with an empty namespace, like every element and attribute name in
            // this file.
            return XName.Get("MaterialParameterXML", "");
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
        // Only child elements are listed; the MatPropId attribute needs no entry. Dictionary.Add
        // throws if the same name is added twice.
        localElementDictionary.Add(XName.Get("MaterialParameterValues", ""), typeof(MaterialParameterValuesLocalType));
        localElementDictionary.Add(XName.Get("DefaultValue", ""), typeof(string));
    }

    ContentModelEntity IXMetaData.GetContentModel() {
        // Default content model: no order is declared for MaterialParameterValues and
        // DefaultValue, unlike the nested types below, which return a sequence.
        return ContentModelEntity.Default;
    }
    
    /// <summary>
    /// Typed view of MaterialParameterValues: one Values child followed by any number of
    /// MaterialParameterCategory children, each with its own ShortName and Values.
    /// </summary>
    public class MaterialParameterValuesLocalType : XTypedElement, IXMetaData {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private XTypedList<MaterialParameterCategoryXML> MaterialParameterCategoryField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static Dictionary<XName, System.Type> localElementDictionary;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;
        
        public static explicit operator MaterialParameterValuesLocalType(XElement xe) {
            return XTypedServices.ToXTypedElement<MaterialParameterValuesLocalType>(xe, LinqToXsdTypeManager.Instance);
        }
        static MaterialParameterValuesLocalType() {
            localElementDictionary = new Dictionary<XName, System.Type>();
            BuildElementDictionary();
            // Declares Values before MaterialParameterCategory; the library consults this sequence
            // when placing children it writes, so a Values set after categories already exist
            // still goes ahead of them.
            contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {
                        new NamedContentModelEntity(XName.Get("Values", "")),
                        new NamedContentModelEntity(XName.Get("MaterialParameterCategory", ""))});
        }
        
        public MaterialParameterValuesLocalType() {
        }

        public ValuesLocalType Values {
            get {
                // Values here is the ValuesLocalType nested in this class, a separate type from
                // MaterialParameterCategoryXML.ValuesLocalType even though both share a shape, so
                // an instance of one cannot be assigned to the other.
                return ((ValuesLocalType)(this.GetElement(XName.Get("Values", ""))));
            }
            set {
                this.SetElement(XName.Get("Values", ""), value);
            }
        }

        public IList<MaterialParameterCategoryXML> MaterialParameterCategory {
            get {
                // First access creates a list bound to this element and the
                // MaterialParameterCategory name; adding or removing items edits those child
                // elements directly.
                if ((MaterialParameterCategoryField == null)) {
                    MaterialParameterCategoryField = new XTypedList<MaterialParameterCategoryXML>(this, LinqToXsdTypeManager.Instance, XName.Get("MaterialParameterCategory", ""));
                }
                return MaterialParameterCategoryField;
            }
            set {
                // Null only drops the cached list object; the next get builds a new one over the
                // category children then present.
                if ((value == null)) {
                    MaterialParameterCategoryField = null;
                }
                else {
                    // On a fresh instance, assigning a list of two categories makes Initialize
                    // write two MaterialParameterCategory children; if a list is already cached,
                    // SetList replaces its items so earlier references see them.
                    if ((MaterialParameterCategoryField == null)) {
                        MaterialParameterCategoryField = XTypedList<MaterialParameterCategoryXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("MaterialParameterCategory", ""));
                    }
                    else {
                        XTypedServices.SetList(MaterialParameterCategoryField, value);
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
                // Matches the child name that MaterialParameterXML.MaterialParameterValues reads
                // and writes.
                return XName.Get("MaterialParameterValues", "");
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
            localElementDictionary.Add(XName.Get("Values", ""), typeof(ValuesLocalType));
            // Registering MaterialParameterCategoryXML here is what lets category children come
            // back as that class rather than as plain elements.
            localElementDictionary.Add(XName.Get("MaterialParameterCategory", ""), typeof(MaterialParameterCategoryXML));
        }

        ContentModelEntity IXMetaData.GetContentModel() {
            // Returns the Values-then-categories sequence built in the static constructor instead
            // of the default model.
            return contentModel;
        }
        
        /// <summary>
        /// Typed view of the Values child inside MaterialParameterValues: repeated Value strings
        /// followed by repeated ValueMetadata elements, in that declared order.
        /// </summary>
        public class ValuesLocalType : XTypedElement, IXMetaData {
            
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private XSimpleList<string> ValueField;
            
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private XTypedList<ParameterValueMetadataXml> ValueMetadataField;
            
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static Dictionary<XName, System.Type> localElementDictionary;
            
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel;
            
            public static explicit operator ValuesLocalType(XElement xe) {
                return XTypedServices.ToXTypedElement<ValuesLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            static ValuesLocalType() {
                localElementDictionary = new Dictionary<XName, System.Type>();
                BuildElementDictionary();
                // With this sequence, a Value written after ValueMetadata children exist is still
                // placed ahead of them.
                contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {
                            new NamedContentModelEntity(XName.Get("Value", "")),
                            new NamedContentModelEntity(XName.Get("ValueMetadata", ""))});
            }
            
            public ValuesLocalType() {
            }

            public IList<string> Value {
                get {
                    // Lazy creation binds the list to this element and the Value name; list edits
                    // become edits to Value child elements.
                    if ((ValueField == null)) {
                        ValueField = new XSimpleList<string>(this, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype, XName.Get("Value", ""));
                    }
                    return ValueField;
                }
                set {
                    // A null assignment clears only the cached list reference, and the next get
                    // creates a new list over the current Value children.
                    if ((value == null)) {
                        ValueField = null;
                    }
                    else {
                        // A new list is filled by Initialize, and an existing one has its items
                        // replaced by SetList; assigning {"x"} to an element that had two Value
                        // items leaves one item, x.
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
                    if ((ValueMetadataField == null)) {
                        // Same lazy binding as Value, with items typed as
                        // ParameterValueMetadataXml and resolved through the shared type manager.
                        ValueMetadataField = new XTypedList<ParameterValueMetadataXml>(this, LinqToXsdTypeManager.Instance, XName.Get("ValueMetadata", ""));
                    }
                    return ValueMetadataField;
                }
                set {
                    // Null, first assignment and later assignment follow the same three cases as
                    // the Value setter above.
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
                    // Both ValuesLocalType classes report Values, so this name alone does not tell
                    // them apart.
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
                // Dictionary.Add throws on a repeated name, so each child appears once; a new
                // child element needs an entry here, a property and a place in the sequence above.
                localElementDictionary.Add(XName.Get("ValueMetadata", ""), typeof(ParameterValueMetadataXml));
            }

            ContentModelEntity IXMetaData.GetContentModel() {
                // Returns the shared Value-then-ValueMetadata sequence rather than the default
                // model.
                return contentModel;
            }
        }
    }
}
