    /*
     * Binds a metadata element that pairs ValueRestrictions and DisplayOptions child elements with
     * an AffectedValue attribute. PossibleValuesLocalType in NumericParameterEnumerativeXML keeps
     * a list of these elements. Unlike the parameter classes, this class builds only a
     * name-to-type dictionary and declares no element sequence. GetContentModel returns
     * ContentModelEntity.Default instead.
     */
    using System;
    using System.Xml.Serialization;
    using Xml.Schema.Linq;
    using System.Xml.Schema;
    using System.Xml.Linq;
    
    
    /// <summary>
    ///Created from element with NamedTypeSpecifier of 'ParameterValueMetadataXml'
    ///</summary>
    public class ParameterValueMetadataXml : XTypedElement, IXMetaData {
        
        /// <summary>
        /// Static name-to-type map for the two child elements. This class has no content model
        /// field, because GetContentModel returns the library default.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<XName, System.Type> localElementDictionary;
        
        /// <summary>
        ///Explicit conversion operator to create a new instance of this type from an XML Node  
        ///</summary>
        public static explicit operator ParameterValueMetadataXml (XElement xe) {
            // Wraps an XElement as this class through the shared LinqToXsdTypeManager instance.
            return XTypedServices.ToXTypedElement<ParameterValueMetadataXml>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// Only the dictionary is built here; no sequence is created, unlike the other classes in
        /// these files.
        /// </summary>
        static ParameterValueMetadataXml() {
            localElementDictionary = new System.Collections.Generic.Dictionary<XName, System.Type>();
            BuildElementDictionary();
        }
        
        /// <summary>
        ///Default constructor.
        ///</summary>
        public ParameterValueMetadataXml() {
        }
        
        /// <summary>
        ///Get or set ValueRestrictions.
        ///</summary>
        public ValueRestrictionGroupXml ValueRestrictions {
            get {
                // The base element is cast to ValueRestrictionGroupXml. A null lookup result
                // passes through the cast as null.
                return ((ValueRestrictionGroupXml)(base.GetElement(XName.Get("ValueRestrictions", ""))));
            }
            set {
                base.SetElement(XName.Get("ValueRestrictions", ""), value);
            }
        }
        
        /// <summary>
        ///Get or set DisplayOptions.
        ///</summary>
        public ParameterValueDisplayOptionsXml DisplayOptions {
            get {
                // Same get-and-cast pattern, using the ParameterValueDisplayOptionsXml type that
                // NumericParameterEnumerativeXML.ValueDisplayOptions also uses.
                return ((ParameterValueDisplayOptionsXml)(base.GetElement(XName.Get("DisplayOptions", ""))));
            }
            set {
                base.SetElement(XName.Get("DisplayOptions", ""), value);
            }
        }
        
        /// <summary>
        ///Get or set AffectedValue.  This property represents XSD built-in type string.
        ///</summary>
        public string AffectedValue {
            get {
                // AffectedValue is an attribute, not a child element. It is read through Attribute
                // and written through SetAttribute, so it has no entry in the element dictionary.
                return XTypedServices.ParseValue<string>(base.Attribute(XName.Get("AffectedValue", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
            set {
                // Writes the attribute with the xs:string datatype, the same one the getter parses
                // with.
                base.SetAttribute(XName.Get("AffectedValue", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary {
            get {
                // Returns the shared static dictionary itself, not a copy.
                return localElementDictionary;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName {
            get {
                // Type name in the empty namespace.
                return XName.Get("ParameterValueMetadataXml", "");
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                return SchemaOrigin.Fragment;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }
        
        public override  XTypedElement Clone() {
            // Delegates to XTypedServices.CloneXTypedElement with this instance.
            return XTypedServices.CloneXTypedElement(this);
        }
        
        /// <summary>
        /// Registers only the two child elements. AffectedValue stays out because it is an
        /// attribute.
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("ValueRestrictions", ""), typeof(ValueRestrictionGroupXml));
            localElementDictionary.Add(XName.Get("DisplayOptions", ""), typeof(ParameterValueDisplayOptionsXml));
        }
        
        ContentModelEntity IXMetaData.GetContentModel() {
            // Returns the library's default content model rather than a sequence, so this class
            // imposes no child order of its own.
            return ContentModelEntity.Default;
        }
    }
