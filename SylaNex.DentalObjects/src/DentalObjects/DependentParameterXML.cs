    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.Xml;
    using Xml.Schema.Linq;
    
    
    /// <summary>
    ///ValueGroup a well formatted and formed list of values/attributes for value metadata
    ///    ValueMetadata will be a list of technical validation rules and reasons why this value is not
    ///    in the list or is grayed out in the list
    ///    
    ///Typed Element(s):
    ///<para>
    ///        ShortName=http://www.w3.org/2001/XMLSchema:string {minOccurs=1, maxOccurs=1}
    ///    </para>
    ///<para>
    ///        HiddenFromUser=http://www.w3.org/2001/XMLSchema:boolean {minOccurs=0, maxOccurs=1}
    ///    </para>
    ///<para>
    ///        ValueGroup=http://www.w3.org/2001/XMLSchema:anyType {minOccurs=0, maxOccurs=*}
    ///    </para>
    ///<para>
    ///        ValueDisplayOptions=T-ParameterValueDisplayOptions {minOccurs=0, maxOccurs=1}
    ///    </para>
    ///</summary>
    public class DependentParameterXML : XTypedElement, IXMetaData {
        
        /// <summary>
        /// Cached live view over the ValueGroup children, created on first read.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private XTypedList<DependentParameterValueGroupXML> ValueGroupField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<XName, System.Type> localElementDictionary;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;
        
        /// <summary>
        ///To initialize a new instance of the DependentParameterXML class from an existing XElement instance
        ///</summary>
        /// <param name="xe">
        ///The XElement instance from which to initialize the DependentParameterXML instance
        ///</param>
        public static explicit operator DependentParameterXML(XElement xe) {
            // Wraps the element in place rather than copying it.
            return XTypedServices.ToXTypedElement<DependentParameterXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// The dictionary is filled before the content model is built; both are shared by all
        /// instances.
        /// </summary>
        static DependentParameterXML() {
            localElementDictionary = new System.Collections.Generic.Dictionary<XName, System.Type>();
            BuildElementDictionary();
            // Children follow the order ShortName, HiddenFromUser, ValueGroup,
            // ValueDisplayOptions; new elements are inserted according to this order.
            contentModel = new SequenceContentModelEntity(
                new ContentModelEntity[] {
                        new NamedContentModelEntity(XName.Get("ShortName", "")),
                        new NamedContentModelEntity(XName.Get("HiddenFromUser", "")),
                        new NamedContentModelEntity(XName.Get("ValueGroup", "")),
                        new NamedContentModelEntity(XName.Get("ValueDisplayOptions", ""))});
        }
        
        /// <summary>
        ///To initialize a new instance of the DependentParameterXML class
        ///</summary>
        public DependentParameterXML() {
        }
        
        /// <summary>
        ///Gets or sets the value of the System.String instance representing the text content of &lt;ShortName&gt;.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="ShortName" type="xs:string" /&gt;
        ///</para>
        ///</summary>
        public string ShortName {
            get {
                return XTypedServices.ParseValue<string>(
                    this.GetElement(XName.Get("ShortName", "")), 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
            set {
                base.SetElement(
                    XName.Get("ShortName", ""), 
                    value, 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
        }
        
        /// <summary>
        ///Gets or sets the value of the Nullable&lt;System.Boolean&gt; instance representing the text content of &lt;HiddenFromUser&gt;.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="HiddenFromUser" type="xs:boolean" minOccurs="0" /&gt;
        ///</para>
        ///</summary>
        public System.Nullable<bool> HiddenFromUser {
            get {
                // HiddenFromUser is optional here but required on ParameterXML, so this returns
                // null when the element is absent.
                XElement e = this.GetElement(XName.Get("HiddenFromUser", ""));
                if ((e == null)) {
                    return null;
                }
                return new System.Nullable<bool>(
                    XTypedServices.ParseValue<bool>(
                        e, 
                        XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype));
            }
            set {
                base.SetElement(
                    XName.Get("HiddenFromUser", ""), 
                    value, 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        ///Gets the XTypedList&lt;DependentParameterValueGroupXML&gt; list of XElement instances. Each XElement instance represents an occurrence of &lt;ValueGroup&gt;, which in turn can be used to set the value for the list.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="ValueGroup" type="xs:anyType" minOccurs="0" maxOccurs="unbounded" /&gt;
        ///</para>
        ///</summary>
        public System.Collections.Generic.IList<DependentParameterValueGroupXML> ValueGroup {
            get {
                // With no ValueGroup children the result is an empty list, never null.
                if ((this.ValueGroupField == null)) {
                    this.ValueGroupField = new XTypedList<DependentParameterValueGroupXML>(
                        this, LinqToXsdTypeManager.Instance, XName.Get("ValueGroup", ""));
                }
                return this.ValueGroupField;
            }
            set {
                if ((value == null)) {
                    // Assigning null clears only the cache, and the underlying children are left
                    // as they are.
                    this.ValueGroupField = null;
                }
                else {
                    if ((this.ValueGroupField == null)) {
                        this.ValueGroupField = XTypedList<DependentParameterValueGroupXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("ValueGroup", ""));
                    }
                    else {
                        // Reuses the existing list instance, so earlier references to it see the
                        // new contents.
                        XTypedServices.SetList(this.ValueGroupField, value);
                    }
                }
            }
        }
        
        /// <summary>
        ///Gets or sets the System.Xml.Linq.XElement instance representing &lt;ValueDisplayOptions&gt;.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="ValueDisplayOptions" type="T-ParameterValueDisplayOptions" minOccurs="0" /&gt;
        ///</para>
        ///</summary>
        public ParameterValueDisplayOptionsXml ValueDisplayOptions {
            get {
                // The cast returns null when the optional ValueDisplayOptions element is absent.
                return ((ParameterValueDisplayOptionsXml)(GetElement(XName.Get("ValueDisplayOptions", ""))));
            }
            set {
                SetElement(XName.Get("ValueDisplayOptions", ""), value);
            }
        }
        
        /// <summary>
        ///Gets the XML Schema metadata for this runtime type.
        ///</summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<XName, System.Type> Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        XName Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return XName.Get("DependentParameterXML", "");
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        SchemaOrigin Xml.Schema.Linq.IXMetaData.TypeOrigin {
            get {
                return SchemaOrigin.Text;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        Xml.Schema.Linq.ILinqToXsdTypeManager Xml.Schema.Linq.IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }

        public override XTypedElement Clone() => XTypedServices.CloneXTypedElement(this);
        
        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("ShortName", ""), typeof(string));
            localElementDictionary.Add(XName.Get("HiddenFromUser", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("ValueGroup", ""), typeof(DependentParameterValueGroupXML));
            localElementDictionary.Add(
                XName.Get("ValueDisplayOptions", ""),
                typeof(ParameterValueDisplayOptionsXml));
        }
        
        ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return contentModel;
        }
    }
