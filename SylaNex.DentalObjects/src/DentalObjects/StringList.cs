    
    
    /// <summary>
    ///Auto-generated class derived from element &quot;StringList&quot; in Xsd &quot;TreatmentParameterDefinition.xml&quot; of &quot;SylaNex&quot;
    ///<Root>
    ///  <xsd:schema xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:xss="http://www.w3.org/2001/XMLSchema">
    ///    <xsd:element name="StringList">
    ///      <xsd:complexType>
    ///        <xsd:sequence>
    ///          <xsd:element minOccurs="0" maxOccurs="unbounded" name="Value" type="xsd:string"/>
    ///        </xsd:sequence>
    ///      </xsd:complexType>
    ///    </xsd:element>
    ///  </xsd:schema>
    ///</Root>
    ///</summary>
    public class StringList : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData {
        
        /// <summary>
        /// Cached list view over the Value children. It stays null until Value is read or given a
        /// non-null list, so an instance that never touches Value never builds a wrapper.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Xml.Schema.Linq.XSimpleList<string> ValueField;
        
        /// <summary>
        /// Maps each child element name this type knows to its CLR type, shared by all instances.
        /// C# runs this field initializer before the static constructor body, so the dictionary
        /// already exists when BuildElementDictionary adds to it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
        
        /// <summary>
        /// Wraps an existing XElement as a StringList through LinqToXsdTypeManager.Instance, the
        /// same manager that TypeManager reports, so converted objects and metadata lookups agree.
        /// </summary>
        public static explicit operator StringList(System.Xml.Linq.XElement xe) {
            return Xml.Schema.Linq.XTypedServices.ToXTypedElement<StringList>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// Runs once per type, before first use. Dictionary.Add throws on a duplicate key, so
        /// adding a name twice in BuildElementDictionary would make type initialization fail.
        /// </summary>
        static StringList() {
            BuildElementDictionary();
        }
        
        public StringList() {
        }

        /// <summary>
        /// Exposes the repeated Value children as strings. The getter builds the wrapper lazily,
        /// bound to this element, the xsd:string datatype and the name Value with no namespace, so
        /// Value elements in a namespace are not matched.
        /// </summary>
        public System.Collections.Generic.IList<string> Value {
            get {
                if ((this.ValueField == null)) {
                    this.ValueField = new Xml.Schema.Linq.XSimpleList<string>(this, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype, ((System.Xml.Linq.XName)("Value")));
                }
                return this.ValueField;
            }
            // Null only drops the cached wrapper and removes no XML here, and the next get builds
            // a fresh one. For a non-null list, Initialize seeds a new wrapper, or SetList
            // replaces the contents of the existing one so the same wrapper object is kept.
            set {
                if ((value == null)) {
                    this.ValueField = null;
                }
                else {
                    if ((this.ValueField == null)) {
                        this.ValueField = Xml.Schema.Linq.XSimpleList<string>.Initialize(this, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype, value, ((System.Xml.Linq.XName)("Value")));
                    }
                    else {
                        Xml.Schema.Linq.XTypedServices.SetList(this.ValueField, value);
                    }
                }
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
            get {
                return StringList.localElementDictionary;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Xml.Linq.XName Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return "StringList";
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
        /// The generic argument fixes the result as a StringList, so callers can cast Clone's
        /// XTypedElement result back safely.
        /// </summary>
        public override Xml.Schema.Linq.XTypedElement Clone() {
            return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<StringList>(this);
        }
        
        private static void BuildElementDictionary() {
            // Registers the unqualified name Value as a string child, matching the name the Value
            // property binds its list to.
            StringList.localElementDictionary.Add(((System.Xml.Linq.XName)("Value")), typeof(string));
        }
        
        Xml.Schema.Linq.ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return Xml.Schema.Linq.ContentModelEntity.Default;
        }
    }
