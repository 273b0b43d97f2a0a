    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.Xml;
    using Xml.Schema.Linq;
    
    
    /// <summary>
    ///Typed Element(s):
    ///<para>
    ///        http://www.w3.org/2001/XMLSchema:anyType {minOccurs=1, maxOccurs=1}
    ///    </para>
    ///</summary>
    public class DependentParameterValueXml : XTypedElement, IXMetaData {
        
        /// <summary>
        ///To initialize a new instance of the DependentParameterValueXml class from an existing XElement instance
        ///</summary>
        /// <param name="xe">
        ///The XElement instance from which to initialize the DependentParameterValueXml instance
        ///</param>
        public static explicit operator DependentParameterValueXml(XElement xe) {
            // Wraps the element in place; the value comes from the element's own text and its
            // attributes.
            return XTypedServices.ToXTypedElement<DependentParameterValueXml>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        ///To initialize a new instance of the DependentParameterValueXml class
        ///</summary>
        public DependentParameterValueXml() {
        }
        
        /// <summary>
        ///Gets or sets the value of the System.String instance representing the text (including
        ///CDATA sections) content of this element. The text content is the value returned by the 
        ///XText.Value property of the first occurrence of XText selected by the expression untyped.Nodes().OfType&lt;XText&gt;().FirstOrDefault().
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:anyType /&gt;
        ///</para>
        ///</summary>
        public string TypedValue {
            // Reads the element's text content, including CDATA sections, as a plain string with
            // no further typing.
            get {
                return XTypedServices.ParseValue<string>(
                    this.Untyped, 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
            set {
                // Writes the text content of this element itself, not of a child element.
                base.SetValue(
                    value, 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
        }
        
        /// <summary>
        ///Gets or sets the attribute value of the System.String instance representing the XML schema attribute &lt;Category&gt;.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:attribute name="Category" type="xs:string" use="required" /&gt;
        ///</para>
        ///</summary>
        public string Category {
            // Category is a required attribute and, like Keyword, is read without a presence
            // check.
            get {
                return XTypedServices.ParseValue<string>(
                    this.Attribute(XName.Get("Category", "")), 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
            set {
                base.SetAttribute(
                    XName.Get("Category", ""), 
                    value, 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
        }
        
        /// <summary>
        ///Gets or sets the attribute value of the System.String instance representing the XML schema attribute &lt;Keyword&gt;.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:attribute name="Keyword" type="xs:string" use="required" /&gt;
        ///</para>
        ///</summary>
        public string Keyword {
            get {
                return XTypedServices.ParseValue<string>(
                    this.Attribute(XName.Get("Keyword", "")), 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
            set {
                base.SetAttribute(
                    XName.Get("Keyword", ""), 
                    value, 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        XName Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return XName.Get("DependentParameterValueXml", "");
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
        
        ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel() {
            // There are no child elements to order, so the default content model is returned and
            // no element dictionary is kept.
            return ContentModelEntity.Default;
        }
    }
