    /*
     * Extends ParameterXML with a DefaultValue element that is read and written as an xs:double.
     * The class also supplies the six-name dictionary and sequence that
     * NumericParameterEnumerativeXML and NumericParameterRangedXML repeat and extend. Its metadata
     * is built once per type in the static constructor and exposed only through explicit
     * IXMetaData members.
     */
    using System;
    using System.Xml.Serialization;
    using Xml.Schema.Linq;
    using System.Xml.Schema;
    using System.Xml.Linq;
    
    
    /// <summary>
    ///Created from element with NamedTypeSpecifier of 'NumericParameterXML'
    ///</summary>
    public class NumericParameterXML : ParameterXML, IXMetaData {
        
        /// <summary>
        /// Static name-to-type map for this class alone. Subclasses keep their own larger
        /// dictionaries rather than adding to this one.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<XName, System.Type> localElementDictionary;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;
        
        /// <summary>
        ///Explicit conversion operator to create a new instance of this type from an XML Node  
        ///</summary>
        public static explicit operator NumericParameterXML (XElement xe) {
            // Wraps an XElement as this class through the shared LinqToXsdTypeManager instance.
            return XTypedServices.ToXTypedElement<NumericParameterXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// Creates the dictionary before BuildElementDictionary adds to it; the Add calls would
        /// otherwise hit a null field.
        /// </summary>
        static NumericParameterXML() {
            localElementDictionary = new System.Collections.Generic.Dictionary<XName, System.Type>();
            BuildElementDictionary();
            // These six names open the sequences of both subclasses in the same order. Changing
            // the order or the names here means changing both subclasses to keep them aligned.
            contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {
                        new NamedContentModelEntity(XName.Get("ShortName", "")),
                        new NamedContentModelEntity(XName.Get("HiddenFromUser", "")),
                        new NamedContentModelEntity(XName.Get("AdvancedParameter", "")),
                        new NamedContentModelEntity(XName.Get("ExcludeInMultiDieMode", "")),
                        new NamedContentModelEntity(XName.Get("UseLastSelectedValueAsDefaultInProject", "")),
                        new NamedContentModelEntity(XName.Get("DefaultValue", ""))});
        }
        
        /// <summary>
        ///Default constructor.
        ///</summary>
        public NumericParameterXML() {
        }
        
        /// <summary>
        ///Get or set DefaultValue.  This property represents XSD built-in type double.
        ///</summary>
        public double DefaultValue {
            get {
                // Parses the DefaultValue element text with the xs:double datatype; for example,
                // text 3 reads as 3.0.
                return XTypedServices.ParseValue<double>(base.GetElement(XName.Get("DefaultValue", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Double).Datatype);
            }
            set {
                // Writes with the same xs:double datatype used for reading.
                base.SetElement(XName.Get("DefaultValue", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Double).Datatype);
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
                return XName.Get("NumericParameterXML", "");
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
            // Delegates to XTypedServices.CloneXTypedElement; each subclass overrides Clone the
            // same way.
            return XTypedServices.CloneXTypedElement(this);
        }
        
        /// <summary>
        /// Called only from the static constructor. Dictionary.Add rejects a repeated key with
        /// ArgumentException.
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("ShortName", ""), typeof(string));
            localElementDictionary.Add(XName.Get("HiddenFromUser", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("AdvancedParameter", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("ExcludeInMultiDieMode", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("UseLastSelectedValueAsDefaultInProject", ""), typeof(bool));
            // DefaultValue maps to double, and both subclasses register the same mapping.
            localElementDictionary.Add(XName.Get("DefaultValue", ""), typeof(double));
        }
        
        ContentModelEntity IXMetaData.GetContentModel() {
            // Returns the six-name sequence shared by all instances.
            return contentModel;
        }
    }
