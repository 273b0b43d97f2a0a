    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.Xml;
    using Xml.Schema.Linq;
    
    
    /// <summary>
    ///IdenticalParameterValueGroup Identifies which values for which other parameters will change, after
    ///    a selection is made in the parent parameter
    ///Typed Element(s):
    ///<para>
    ///        Value=http://www.w3.org/2001/XMLSchema:anyType {minOccurs=0, maxOccurs=*}
    ///    </para>
    ///<para>
    ///        ValueMetadata=http://www.w3.org/2001/XMLSchema:anyType {minOccurs=0, maxOccurs=*}
    ///    </para>
    ///<para>
    ///        DependentParameterList=http://www.w3.org/2001/XMLSchema:anyType {minOccurs=0, maxOccurs=1}
    ///    </para>
    ///<para>
    ///        valueId=http://www.w3.org/2001/XMLSchema:anyType {minOccurs=1, maxOccurs=1}
    ///    </para>
    ///</summary>
    public class DependentParameterValueGroupXML : XTypedElement, IXMetaData {
        
        /// <summary>
        /// Cached live view over the Value children, created on first read.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private XTypedList<DependentParameterValueXml> ValueField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private XTypedList<ParameterValueMetadataXml> ValueMetadataField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<XName, System.Type> localElementDictionary;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;
        
        /// <summary>
        ///To initialize a new instance of the DependentParameterValueGroupXML class from an existing XElement instance
        ///</summary>
        /// <param name="xe">
        ///The XElement instance from which to initialize the DependentParameterValueGroupXML instance
        ///</param>
        public static explicit operator DependentParameterValueGroupXML(XElement xe) {
            // Wraps the element in place, so edits through the typed view change the source tree.
            return XTypedServices.ToXTypedElement<DependentParameterValueGroupXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// The static constructor runs once per type, before first use, so the shared dictionary
        /// and content model are built a single time.
        /// </summary>
        static DependentParameterValueGroupXML() {
            localElementDictionary = new System.Collections.Generic.Dictionary<XName, System.Type>();
            BuildElementDictionary();
            // valueId is an attribute, so it is absent from this element sequence even though the
            // class summary lists it.
            contentModel = new SequenceContentModelEntity(
                new ContentModelEntity[] {
                        new NamedContentModelEntity(XName.Get("Value", "")),
                        new NamedContentModelEntity(XName.Get("ValueMetadata", "")),
                        new NamedContentModelEntity(
                            XName.Get("DependentParameterList", ""))});
        }
        
        /// <summary>
        ///To initialize a new instance of the DependentParameterValueGroupXML class
        ///</summary>
        public DependentParameterValueGroupXML() {
        }
        
        /// <summary>
        ///Gets the XTypedList&lt;DependentParameterValueXml&gt; list of XElement instances. Each XElement instance represents an occurrence of &lt;Value&gt;, which in turn can be used to set the value for the list.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="Value" type="xs:anyType" minOccurs="0" maxOccurs="unbounded" /&gt;
        ///</para>
        ///</summary>
        public System.Collections.Generic.IList<DependentParameterValueXml> Value {
            get {
                // With no Value children the result is an empty list and never null.
                if ((this.ValueField == null)) {
                    this.ValueField = new XTypedList<DependentParameterValueXml>(
                        this, LinqToXsdTypeManager.Instance, XName.Get("Value", ""));
                }
                return this.ValueField;
            }
            set {
                // Assigning null drops the cached view only, so a later read rebuilds it from the
                // current XML.
                if ((value == null)) {
                    this.ValueField = null;
                }
                else {
                    if ((this.ValueField == null)) {
                        this.ValueField = XTypedList<DependentParameterValueXml>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("Value", ""));
                    }
                    else {
                        XTypedServices.SetList(this.ValueField, value);
                    }
                }
            }
        }
        
        /// <summary>
        ///Gets the XTypedList&lt;ParameterValueMetadataXml&gt; list of XElement instances. Each XElement instance represents an occurrence of &lt;ValueMetadata&gt;, which in turn can be used to set the value for the list.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="ValueMetadata" type="xs:anyType" minOccurs="0" maxOccurs="unbounded" /&gt;
        ///</para>
        ///</summary>
        public System.Collections.Generic.IList<ParameterValueMetadataXml> ValueMetadata {
            get {
                if ((this.ValueMetadataField == null)) {
                    this.ValueMetadataField = new XTypedList<ParameterValueMetadataXml>(
                        this, LinqToXsdTypeManager.Instance, XName.Get("ValueMetadata", ""));
                }
                return this.ValueMetadataField;
            }
            set {
                if ((value == null)) {
                    this.ValueMetadataField = null;
                }
                else {
                    if ((this.ValueMetadataField == null)) {
                        this.ValueMetadataField = XTypedList<ParameterValueMetadataXml>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("ValueMetadata", ""));
                    }
                    else {
                        XTypedServices.SetList(this.ValueMetadataField, value);
                    }
                }
            }
        }
        
        /// <summary>
        ///Gets or sets the System.Xml.Linq.XElement instance representing &lt;DependentParameterList&gt;.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="DependentParameterList" type="xs:anyType" minOccurs="0" /&gt;
        ///</para>
        ///</summary>
        public DependentParameterCollection DependentParameterList {
            get {
                // The cast yields null when the optional DependentParameterList child is absent,
                // so callers must check before use.
                return ((DependentParameterCollection)(GetElement(XName.Get("DependentParameterList", ""))));
            }
            set {
                // Passing null removes the child; a non-null value replaces it at the position the
                // sequence allows.
                SetElement(XName.Get("DependentParameterList", ""), value);
            }
        }
        
        /// <summary>
        ///Gets or sets the attribute value of the System.String instance representing the XML schema attribute &lt;valueId&gt;.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:attribute name="valueId" type="xs:string" use="required" /&gt;
        ///</para>
        ///</summary>
        public string valueId {
            get {
                // valueId is a required attribute but is read without a presence check, so a
                // missing attribute goes straight into ParseValue.
                return XTypedServices.ParseValue<string>(
                    Attribute(XName.Get("valueId", "")), 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
            set {
                // Writes the attribute and adds it if it is not present yet.
                SetAttribute(
                    XName.Get("valueId", ""), 
                    value, 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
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
                return XName.Get("DependentParameterValueGroupXML", "");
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
            // Value and ValueMetadata map to different wrapper types, so each list yields its own
            // element kind.
            localElementDictionary.Add(XName.Get("Value", ""), typeof(DependentParameterValueXml));
            localElementDictionary.Add(XName.Get("ValueMetadata", ""), typeof(ParameterValueMetadataXml));
            localElementDictionary.Add(
                XName.Get("DependentParameterList", ""),
                typeof(DependentParameterCollection));
        }
        
        ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return contentModel;
        }
    }
