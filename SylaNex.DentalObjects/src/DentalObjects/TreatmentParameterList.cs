    
    
    /// <summary>
    ///Auto-generated class derived from element &quot;TreatmentParameterList&quot; in Xsd &quot;TreatmentParameterDefinition.xml&quot; of &quot;SylaNex&quot;
    ///<Root>
    ///  <xsd:schema xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:xss="http://www.w3.org/2001/XMLSchema">
    ///    <xsd:element name="TreatmentParameterList">
    ///      <xsd:complexType>
    ///        <xsd:sequence>
    ///          <xsd:element minOccurs="0" maxOccurs="unbounded" name="TreatmentParameter" type="TreatmentParameterXML"/>
    ///        </xsd:sequence>
    ///      </xsd:complexType>
    ///    </xsd:element>
    ///  </xsd:schema>
    ///</Root>
    ///</summary>
    public class TreatmentParameterList : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData {
        
        /// <summary>
        /// Cached typed list over the TreatmentParameter children. It is created on first read or a
        /// non-null assignment and reset to null when null is assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Xml.Schema.Linq.XTypedList<TreatmentParameterXML> TreatmentParameterField;
        
        /// <summary>
        /// Static map of child names to CLR types, shared by all instances and initialized before
        /// the static constructor adds to it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
        
        /// <summary>
        /// Declares the content as a sequence with the single unqualified name TreatmentParameter.
        /// It is built once and shared, and GetContentModel returns it each time.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static Xml.Schema.Linq.ContentModelEntity contentModel = new Xml.Schema.Linq.SequenceContentModelEntity(new Xml.Schema.Linq.ContentModelEntity[] {
                    new Xml.Schema.Linq.NamedContentModelEntity(((System.Xml.Linq.XName)("TreatmentParameter")))});
        
        /// <summary>
        /// Wraps an existing XElement as a TreatmentParameterList via
        /// LinqToXsdTypeManager.Instance, matching what TypeManager reports.
        /// </summary>
        public static explicit operator TreatmentParameterList(System.Xml.Linq.XElement xe) {
            return Xml.Schema.Linq.XTypedServices.ToXTypedElement<TreatmentParameterList>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// Runs once per type before first use. It registers TreatmentParameter, and a duplicate
        /// add would throw and fail type initialization.
        /// </summary>
        static TreatmentParameterList() {
            BuildElementDictionary();
        }
        
        public TreatmentParameterList() {
        }
        
        /// <summary>
        /// Lists each TreatmentParameter child as a TreatmentParameterXML. The first read binds a
        /// list to this element under the name TreatmentParameter with no namespace, and later
        /// reads return the same object, so adding to it adds to this element.
        /// </summary>
        public System.Collections.Generic.IList<TreatmentParameterXML> TreatmentParameter {
            get {
                if ((this.TreatmentParameterField == null)) {
                    this.TreatmentParameterField = new Xml.Schema.Linq.XTypedList<TreatmentParameterXML>(this, LinqToXsdTypeManager.Instance, ((System.Xml.Linq.XName)("TreatmentParameter")));
                }
                return this.TreatmentParameterField;
            }
            // Null clears only the cached list and removes no XML here. A non-null list is used
            // through Initialize when no wrapper exists yet, and is otherwise copied into the
            // existing wrapper by SetList, which keeps earlier references to the wrapper valid.
            set {
                if ((value == null)) {
                    this.TreatmentParameterField = null;
                }
                else {
                    if ((this.TreatmentParameterField == null)) {
                        this.TreatmentParameterField = Xml.Schema.Linq.XTypedList<TreatmentParameterXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, ((System.Xml.Linq.XName)("TreatmentParameter")));
                    }
                    else {
                        Xml.Schema.Linq.XTypedServices.SetList(this.TreatmentParameterField, value);
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the static map, whose single entry maps TreatmentParameter to
        /// TreatmentParameterXML.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
            get {
                return TreatmentParameterList.localElementDictionary;
            }
        }
        
        /// <summary>
        /// The unqualified element name this wrapper represents.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Xml.Linq.XName Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return "TreatmentParameterList";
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
        /// Returns a clone typed as TreatmentParameterList, so the XTypedElement result casts back.
        /// </summary>
        public override Xml.Schema.Linq.XTypedElement Clone() {
            return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<TreatmentParameterList>(this);
        }
        
        /// <summary>
        /// The registered name must match the one the TreatmentParameter property binds its list
        /// to, or typed lookups of those children would not resolve.
        /// </summary>
        private static void BuildElementDictionary() {
            TreatmentParameterList.localElementDictionary.Add(((System.Xml.Linq.XName)("TreatmentParameter")), typeof(TreatmentParameterXML));
        }
        
        /// <summary>
        /// Hands the library the shared sequence model built above instead of the default one.
        /// </summary>
        Xml.Schema.Linq.ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return TreatmentParameterList.contentModel;
        }
    }
