    
    
    /// <summary>
    ///Auto-generated class derived from element &quot;TextualParameterCategoryXML&quot; in Xsd &quot;TreatmentParameterDefinition.xml&quot; of &quot;SylaNex&quot;
    ///<Root>
    ///  <xsd:schema xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:xss="http://www.w3.org/2001/XMLSchema">
    ///    <xsd:element name="TextualParameterCategoryXML">
    ///      <xsd:complexType>
    ///        <xsd:sequence>
    ///          <xsd:element name="ShortName" type="xsd:string"/>
    ///          <xsd:element name="Values">
    ///            <xsd:complexType>
    ///              <xsd:sequence>
    ///                <xsd:element minOccurs="0" maxOccurs="unbounded" name="Value" type="TextParamValueType"/>
    ///              </xsd:sequence>
    ///            </xsd:complexType>
    ///          </xsd:element>
    ///        </xsd:sequence>
    ///      </xsd:complexType>
    ///    </xsd:element>
    ///  </xsd:schema>
    ///</Root>
    ///</summary>
    public class TextualParameterCategoryXML : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData {
        
        /// <summary>
        /// Per-type map from child names to CLR types, filled once by the static constructor. The
        /// field initializer runs before the static constructor body, so the map is never null when
        /// entries are added.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
        
        /// <summary>
        /// Converts an XElement into this typed wrapper through the shared LinqToXsdTypeManager
        /// instance, the same one the TypeManager property returns.
        /// </summary>
        public static explicit operator TextualParameterCategoryXML(System.Xml.Linq.XElement xe) {
            return Xml.Schema.Linq.XTypedServices.ToXTypedElement<TextualParameterCategoryXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// Fills the element dictionary once per type, before any instance or static member is
        /// used. A duplicate key here would throw from Dictionary.Add and break type
        /// initialization.
        /// </summary>
        static TextualParameterCategoryXML() {
            BuildElementDictionary();
        }
        
        public TextualParameterCategoryXML() {
        }
        
        /// <summary>
        /// Reads the ShortName child and parses its content with the built-in xsd:string datatype,
        /// so the text comes back as a plain string.
        /// </summary>
        public string ShortName {
            get {
                return Xml.Schema.Linq.XTypedServices.ParseValue<string>(base.GetElement("ShortName"), System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            // Writes the value into the ShortName child using the same xsd:string datatype the
            // getter parses with, so a round trip returns the same text.
            set {
                base.SetElement("ShortName", value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        /// <summary>
        /// Fetches the child named Values and casts it to ValuesLocalType, which carries the nested
        /// list of Value entries. The cast relies on ValuesLocalType's explicit conversion being
        /// registered for that child in BuildElementDictionary.
        /// </summary>
        public TextualParameterCategoryXML.ValuesLocalType Values {
            get {
                return ((TextualParameterCategoryXML.ValuesLocalType)(base.GetElement("Values")));
            }
            // Stores the given ValuesLocalType as the Values child of this element.
            set {
                base.SetElement("Values", value);
            }
        }
        
        /// <summary>
        /// Returns the static map built in BuildElementDictionary, so every instance reports the
        /// same two entries, ShortName and Values.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
            get {
                return TextualParameterCategoryXML.localElementDictionary;
            }
        }
        
        /// <summary>
        /// The element name this wrapper stands for, with no namespace. It must match the element
        /// name in the XML for typed conversion to line up.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Xml.Linq.XName Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return "TextualParameterCategoryXML";
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Xml.Schema.Linq.SchemaOrigin Xml.Schema.Linq.IXMetaData.TypeOrigin {
            get {
                return Xml.Schema.Linq.SchemaOrigin.Element;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Xml.Schema.Linq.ILinqToXsdTypeManager Xml.Schema.Linq.IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }

        /// <summary>
        /// Returns a clone typed as TextualParameterCategoryXML, so the result can be cast back to
        /// this class.
        /// </summary>
        public override Xml.Schema.Linq.XTypedElement Clone() {
            return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<TextualParameterCategoryXML>(this);
        }
        
        /// <summary>
        /// Declares the two known children: ShortName as string and Values as the nested
        /// ValuesLocalType. Both names are unqualified, and ShortName is added before Values, in
        /// schema order.
        /// </summary>
        private static void BuildElementDictionary() {
            TextualParameterCategoryXML.localElementDictionary.Add(((System.Xml.Linq.XName)("ShortName")), typeof(string));
            TextualParameterCategoryXML.localElementDictionary.Add(((System.Xml.Linq.XName)("Values")), typeof(TextualParameterCategoryXML.ValuesLocalType));
        }
        
        /// <summary>
        /// Returns the library's default content model, unlike the nested ValuesLocalType, which
        /// supplies an explicit sequence.
        /// </summary>
        Xml.Schema.Linq.ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return Xml.Schema.Linq.ContentModelEntity.Default;
        }
        
        /// <summary>
        ///Auto-generated class derived from anonymous type decendent of element &quot;TextualParameterCategoryXML&quot; in Xsd &quot;TreatmentParameterDefinition.xml&quot; of &quot;SylaNex&quot;
        ///<Root>
        ///  <xsd:schema xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:xss="http://www.w3.org/2001/XMLSchema">
        ///    <xsd:element name="TextualParameterCategoryXML">
        ///      <xsd:complexType>
        ///        <xsd:sequence>
        ///          <xsd:element name="ShortName" type="xsd:string"/>
        ///          <xsd:element name="Values">
        ///            <xsd:complexType>
        ///              <xsd:sequence>
        ///                <xsd:element minOccurs="0" maxOccurs="unbounded" name="Value" type="TextParamValueType"/>
        ///              </xsd:sequence>
        ///            </xsd:complexType>
        ///          </xsd:element>
        ///        </xsd:sequence>
        ///      </xsd:complexType>
        ///    </xsd:element>
        ///  </xsd:schema>
        ///</Root>
        ///</summary>
        public class ValuesLocalType : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData {
            
            /// <summary>
            /// Lazily created typed list over the Value children, each wrapped as
            /// TextParamValueType. It stays null until Value is read or set to a non-null list.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private Xml.Schema.Linq.XTypedList<TextParamValueType> ValueField;
            
            /// <summary>
            /// Per-type child map for the nested Values element, separate from the outer class's
            /// map even though the names look alike.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
            
            /// <summary>
            /// Describes the content of Values as a sequence holding the single unqualified name
            /// Value. GetContentModel hands this same shared object to the library.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static Xml.Schema.Linq.ContentModelEntity contentModel = new Xml.Schema.Linq.SequenceContentModelEntity(new Xml.Schema.Linq.ContentModelEntity[] {
                        new Xml.Schema.Linq.NamedContentModelEntity(((System.Xml.Linq.XName)("Value")))});
            
            /// <summary>
            /// Converts an XElement into the nested Values wrapper through the shared type manager.
            /// </summary>
            public static explicit operator ValuesLocalType(System.Xml.Linq.XElement xe) {
                return Xml.Schema.Linq.XTypedServices.ToXTypedElement<TextualParameterCategoryXML.ValuesLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            /// <summary>
            /// Runs once for the nested type and registers Value before any instance is used.
            /// </summary>
            static ValuesLocalType() {
                BuildElementDictionary();
            }
            
            public ValuesLocalType() {
            }

            /// <summary>
            /// Exposes the Value children as TextParamValueType items. The getter binds a new
            /// XTypedList to this element, the shared type manager and the unqualified name Value
            /// on first read, then keeps returning that same list object.
            /// </summary>
            public System.Collections.Generic.IList<TextParamValueType> Value {
                get {
                    if ((this.ValueField == null)) {
                        this.ValueField = new Xml.Schema.Linq.XTypedList<TextParamValueType>(this, LinqToXsdTypeManager.Instance, ((System.Xml.Linq.XName)("Value")));
                    }
                    return this.ValueField;
                }
                // Null drops only the cached list and changes no XML in this setter. A non-null
                // list either builds a new wrapper through Initialize or, if one exists, replaces
                // its contents via SetList, so references already handed out by the getter remain
                // the live list.
                set {
                    if ((value == null)) {
                        this.ValueField = null;
                    }
                    else {
                        if ((this.ValueField == null)) {
                            this.ValueField = Xml.Schema.Linq.XTypedList<TextParamValueType>.Initialize(this, LinqToXsdTypeManager.Instance, value, ((System.Xml.Linq.XName)("Value")));
                        }
                        else {
                            Xml.Schema.Linq.XTypedServices.SetList(this.ValueField, value);
                        }
                    }
                }
            }
            
            /// <summary>
            /// Returns the static map, whose only entry is Value mapped to TextParamValueType.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
                get {
                    return TextualParameterCategoryXML.ValuesLocalType.localElementDictionary;
                }
            }
            
            /// <summary>
            /// Reports the unqualified name Values, the name of the child this type wraps inside
            /// its parent, not the parent's own name.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            System.Xml.Linq.XName Xml.Schema.Linq.IXMetaData.SchemaName {
                get {
                    return "Values";
                }
            }
            
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            Xml.Schema.Linq.SchemaOrigin Xml.Schema.Linq.IXMetaData.TypeOrigin {
                get {
                    return Xml.Schema.Linq.SchemaOrigin.Element;
                }
            }
            
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            Xml.Schema.Linq.ILinqToXsdTypeManager Xml.Schema.Linq.IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }

            /// <summary>
            /// Returns a clone typed as the nested ValuesLocalType, so the result can be cast back.
            /// </summary>
            public override Xml.Schema.Linq.XTypedElement Clone() {
                return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<TextualParameterCategoryXML.ValuesLocalType>(this);
            }
            
            private static void BuildElementDictionary() {
                // Maps Value to TextParamValueType so the library knows which wrapper to build for
                // each child with that name.
                TextualParameterCategoryXML.ValuesLocalType.localElementDictionary.Add(((System.Xml.Linq.XName)("Value")), typeof(TextParamValueType));
            }
            
            /// <summary>
            /// Returns the static sequence model declared above rather than building a new one on
            /// each call.
            /// </summary>
            Xml.Schema.Linq.ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel() {
                return TextualParameterCategoryXML.ValuesLocalType.contentModel;
            }
        }
    }
