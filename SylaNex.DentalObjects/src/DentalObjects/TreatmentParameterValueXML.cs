    
    
    /// <summary>
    ///Auto-generated class derived from element &quot;TreatmentParameterValueXML&quot; in Xsd &quot;TreatmentParameterDefinition.xml&quot; of &quot;SylaNex&quot;
    ///<Root>
    ///  <xsd:schema xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:xss="http://www.w3.org/2001/XMLSchema">
    ///    <xsd:include schemaLocation="tns:TreatmentParameterValume.xml"></xsd:include>
    ///    <xsd:element name="TreatmentParameterValueXML" type="TreatmentParameterValueXML"/>
    ///  </xsd:schema>
    ///</Root>
    ///</summary>
    public class TreatmentParameterValueXML : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData {
        
        /// <summary>
        /// Converts an XElement into this wrapper through the shared LinqToXsdTypeManager instance.
        /// </summary>
        public static explicit operator TreatmentParameterValueXML(System.Xml.Linq.XElement xe) {
            return Xml.Schema.Linq.XTypedServices.ToXTypedElement<TreatmentParameterValueXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        public TreatmentParameterValueXML() {
        }
        
        /// <summary>
        /// The element's own text content as a string. The getter parses the underlying untyped
        /// element with xsd:string, and the setter writes through SetValue with the same datatype,
        /// so a set followed by a get returns the same text.
        /// </summary>
        public string TypedValue {
            get {
                return Xml.Schema.Linq.XTypedServices.ParseValue<string>(this.Untyped, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set {
                this.SetValue(value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }

        /// <summary>
        /// Suppresses the code-analysis naming rule that objects to the type name bool in this
        /// identifier.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bool")]
        public bool? disabledOnSingleJaw {
            get {
                System.Xml.Linq.XAttribute attribute = Attribute("disabledOnSingleJaw");
                if ((null == attribute)) {
                    return null;
                }
                return Xml.Schema.Linq.XTypedServices.ParseValue<bool>(attribute, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
            }
            // Passes the nullable value to SetAttribute with the xsd:boolean datatype, the same
            // one the getter parses with.
            set {
                SetAttribute("disabledOnSingleJaw", value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        /// The unqualified element name this wrapper maps to. Typed conversion depends on it
        /// matching the XML.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Xml.Linq.XName Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return "TreatmentParameterValueXML";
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
        /// Returns a clone typed as TreatmentParameterValueXML, so the result can be cast back to
        /// this class.
        /// </summary>
        public override Xml.Schema.Linq.XTypedElement Clone() {
            return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<TreatmentParameterValueXML>(this);
        }
        
        /// <summary>
        /// Uses the library's default content model, because this type declares no child elements
        /// of its own.
        /// </summary>
        Xml.Schema.Linq.ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return Xml.Schema.Linq.ContentModelEntity.Default;
        }
    }
