    
    
    /// <summary>
    ///Auto-generated class derived from element &quot;TreatmentParameterCategoryXML&quot; in Xsd &quot;TreatmentParameterDefinition.xml&quot; of &quot;SylaNex&quot;
    ///<Root>
    ///  <xsd:schema xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:xss="http://www.w3.org/2001/XMLSchema">
    ///    <xsd:include schemaLocation="tns:TreatmentParameterValume.xml"></xsd:include>
    ///    <xsd:element name="TreatmentParameterValue" type="TreatmentParameterValueXML" abstract="true"/>
    ///    <xsd:element name="TreatmentParameterCategoryXML">
    ///      <xsd:complexType>
    ///        <xsd:sequence>
    ///          <xsd:element name="ShortName" type="xsd:string"/>
    ///          <xsd:element name="Values">
    ///            <xsd:complexType>
    ///              <xsd:sequence>
    ///                <xsd:element ref="TreatmentParameterValue" minOccurs="0" maxOccurs="unbounded"/>
    ///              </xsd:sequence>
    ///            </xsd:complexType>
    ///          </xsd:element>
    ///        </xsd:sequence>
    ///      </xsd:complexType>
    ///    </xsd:element>
    ///  </xsd:schema>
    ///</Root>
    ///</summary>
    public class TreatmentParameterCategoryXML : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData {
        
        /// <summary>
        /// Per-type map of child names to CLR types, created by the field initializer before the
        /// static constructor body runs and filled there.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
        
        /// <summary>
        /// Wraps an XElement as TreatmentParameterCategoryXML through the shared
        /// LinqToXsdTypeManager instance, the same one TypeManager returns.
        /// </summary>
        public static explicit operator TreatmentParameterCategoryXML(System.Xml.Linq.XElement xe) {
            return Xml.Schema.Linq.XTypedServices.ToXTypedElement<TreatmentParameterCategoryXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// Builds the child map once per type before first use. A repeated name would throw from
        /// Dictionary.Add and fail type initialization.
        /// </summary>
        static TreatmentParameterCategoryXML() {
            BuildElementDictionary();
        }
        
        public TreatmentParameterCategoryXML() {
        }
        
        /// <summary>
        /// Gets the ShortName child's content parsed as xsd:string. Both accessors use the same
        /// built-in datatype, so set and get are symmetric.
        /// </summary>
        public string ShortName {
            get {
                return Xml.Schema.Linq.XTypedServices.ParseValue<string>(base.GetElement("ShortName"), System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            // Writes the ShortName child with the xsd:string datatype the getter reads back with.
            set {
                base.SetElement("ShortName", value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        /// <summary>
        /// Fetches the Values child and casts it to the nested ValuesLocalType, whose Value list
        /// holds the TreatmentParameterValueXML entries.
        /// </summary>
        public TreatmentParameterCategoryXML.ValuesLocalType Values {
            get {
                return ((TreatmentParameterCategoryXML.ValuesLocalType)(base.GetElement("Values")));
            }
            // Stores the given wrapper as the Values child of this element.
            set {
                base.SetElement("Values", value);
            }
        }
        
        /// <summary>
        /// Shares one static map across all instances. It holds exactly ShortName and Values, as
        /// added in BuildElementDictionary.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
            get {
                return TreatmentParameterCategoryXML.localElementDictionary;
            }
        }
        
        /// <summary>
        /// The unqualified element name this class maps to. It must match the XML element name for
        /// typed conversion to apply.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Xml.Linq.XName Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return "TreatmentParameterCategoryXML";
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
        /// Returns a clone typed as TreatmentParameterCategoryXML, so callers can cast Clone's
        /// result back.
        /// </summary>
        public override Xml.Schema.Linq.XTypedElement Clone() {
            return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<TreatmentParameterCategoryXML>(this);
        }
        
        /// <summary>
        /// Registers ShortName as string and Values as the nested ValuesLocalType, both without a
        /// namespace.
        /// </summary>
        private static void BuildElementDictionary() {
            TreatmentParameterCategoryXML.localElementDictionary.Add(((System.Xml.Linq.XName)("ShortName")), typeof(string));
            TreatmentParameterCategoryXML.localElementDictionary.Add(((System.Xml.Linq.XName)("Values")), typeof(TreatmentParameterCategoryXML.ValuesLocalType));
        }
        
        /// <summary>
        /// Uses the library's default content model rather than an explicit sequence.
        /// </summary>
        Xml.Schema.Linq.ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return Xml.Schema.Linq.ContentModelEntity.Default;
        }
        
        /// <summary>
        ///Auto-generated class derived from anonymous type decendent of element &quot;TreatmentParameterCategoryXML&quot; in Xsd &quot;TreatmentParameterDefinition.xml&quot; of &quot;SylaNex&quot;
        ///<Root>
        ///  <xsd:schema xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:xss="http://www.w3.org/2001/XMLSchema">
        ///    <xsd:include schemaLocation="tns:TreatmentParameterValume.xml"></xsd:include>
        ///    <xsd:element name="TreatmentParameterValue" type="TreatmentParameterValueXML" abstract="true"/>
        ///    <xsd:element name="TreatmentParameterCategoryXML">
        ///      <xsd:complexType>
        ///        <xsd:sequence>
        ///          <xsd:element name="ShortName" type="xsd:string"/>
        ///          <xsd:element name="Values">
        ///            <xsd:complexType>
        ///              <xsd:sequence>
        ///                <xsd:element ref="TreatmentParameterValue" minOccurs="0" maxOccurs="unbounded"/>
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
            /// TreatmentParameterValueXML. It stays null until first read or a non-null assignment.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private Xml.Schema.Linq.XTypedList<TreatmentParameterValueXML> ValueField;
            
            /// <summary>
            /// Child map for this nested type alone, with its single entry Value added by its own
            /// static constructor.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
            
            /// <summary>
            /// Converts an XElement to this nested Values wrapper through the shared type manager.
            /// </summary>
            public static explicit operator ValuesLocalType(System.Xml.Linq.XElement xe) {
                return Xml.Schema.Linq.XTypedServices.ToXTypedElement<TreatmentParameterCategoryXML.ValuesLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            /// <summary>
            /// Runs once for the nested type, before any use, to register the Value child.
            /// </summary>
            static ValuesLocalType() {
                BuildElementDictionary();
            }
            
            public ValuesLocalType() {
            }

            /// <summary>
            /// Presents the Value children as TreatmentParameterValueXML items. On first read the
            /// getter binds a list to this element, the shared type manager and the unqualified
            /// name Value, and later reads return that same object, so edits made through it go to
            /// this element.
            /// </summary>
            public System.Collections.Generic.IList<TreatmentParameterValueXML> Value {
                get {
                    if ((this.ValueField == null)) {
                        this.ValueField = new Xml.Schema.Linq.XTypedList<TreatmentParameterValueXML>(this, LinqToXsdTypeManager.Instance, ((System.Xml.Linq.XName)("Value")));
                    }
                    return this.ValueField;
                }
                // Null discards only the cached list and removes no XML in this code, so the next
                // get rebuilds a list over the same element. A non-null list seeds a new wrapper
                // through Initialize, or SetList swaps the contents of the existing one in place.
                set {
                    if ((value == null)) {
                        this.ValueField = null;
                    }
                    else {
                        if ((this.ValueField == null)) {
                            this.ValueField = Xml.Schema.Linq.XTypedList<TreatmentParameterValueXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, ((System.Xml.Linq.XName)("Value")));
                        }
                        else {
                            Xml.Schema.Linq.XTypedServices.SetList(this.ValueField, value);
                        }
                    }
                }
            }
            
            /// <summary>
            /// Returns the static map whose single entry maps Value to TreatmentParameterValueXML.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
                get {
                    return TreatmentParameterCategoryXML.ValuesLocalType.localElementDictionary;
                }
            }
            
            /// <summary>
            /// Reports Values, the name of the child element this nested type wraps inside
            /// TreatmentParameterCategoryXML.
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
            /// Returns a clone typed as the nested ValuesLocalType, so the result casts back
            /// cleanly.
            /// </summary>
            public override Xml.Schema.Linq.XTypedElement Clone() {
                return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<TreatmentParameterCategoryXML.ValuesLocalType>(this);
            }
            
            /// <summary>
            /// Maps the unqualified name Value to TreatmentParameterValueXML, which is the item
            /// type the Value list wraps each child in.
            /// </summary>
            private static void BuildElementDictionary() {
                TreatmentParameterCategoryXML.ValuesLocalType.localElementDictionary.Add(((System.Xml.Linq.XName)("Value")), typeof(TreatmentParameterValueXML));
            }
            
            /// <summary>
            /// Returns the default content model rather than an explicit sequence of Value.
            /// </summary>
            Xml.Schema.Linq.ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel() {
                return Xml.Schema.Linq.ContentModelEntity.Default;
            }
        }
    }
