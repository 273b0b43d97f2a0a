    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.Xml;
    using Xml.Schema.Linq;
    
    
    /// <summary>
    ///Typed Element(s):
    ///<para>
    ///        ShortName=http://www.w3.org/2001/XMLSchema:string {minOccurs=1, maxOccurs=1}
    ///    </para>
    ///<para>
    ///        HiddenFromUser=http://www.w3.org/2001/XMLSchema:boolean {minOccurs=1, maxOccurs=1}
    ///    </para>
    ///<para>
    ///        AdvancedParameter=http://www.w3.org/2001/XMLSchema:boolean {minOccurs=1, maxOccurs=1}
    ///    </para>
    ///<para>
    ///        ExcludeInMultiDieMode=http://www.w3.org/2001/XMLSchema:boolean {minOccurs=0, maxOccurs=1}
    ///    </para>
    ///<para>
    ///        UseLastSelectedValueAsDefaultInProject=http://www.w3.org/2001/XMLSchema:boolean {minOccurs=0, maxOccurs=1}
    ///    </para>
    ///</summary>
    public class ParameterXML : XTypedElement, IXMetaData {
        
        /// <summary>
        /// Maps each child element name to its CLR type; it is filled once in the static
        /// constructor and shared by every instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<XName, System.Type> localElementDictionary;
        
        /// <summary>
        /// Sequence content model; SetElement uses this order to place a newly added child, so it
        /// must match the order of the schema.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;
        
        /// <summary>
        ///To initialize a new instance of the ParameterXML class from an existing XElement instance
        ///</summary>
        /// <param name="xe">
        ///The XElement instance from which to initialize the ParameterXML instance
        ///</param>
        public static explicit operator ParameterXML(XElement xe) {
            // Wraps the given element rather than copying it, so later edits through the typed
            // instance change the same XML tree.
            return XTypedServices.ToXTypedElement<ParameterXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// The dictionary must exist before BuildElementDictionary runs, since that method adds to
        /// it and would fail on a null field.
        /// </summary>
        static ParameterXML() {
            localElementDictionary = new System.Collections.Generic.Dictionary<XName, System.Type>();
            BuildElementDictionary();
            // The element order here is ShortName, HiddenFromUser, AdvancedParameter,
            // ExcludeInMultiDieMode, then UseLastSelectedValueAsDefaultInProject; reordering it
            // changes where new children are inserted.
            contentModel = new SequenceContentModelEntity(
                new ContentModelEntity[] {
                        new NamedContentModelEntity(XName.Get("ShortName", "")),
                        new NamedContentModelEntity(XName.Get("HiddenFromUser", "")),
                        new NamedContentModelEntity(XName.Get("AdvancedParameter", "")),
                        new NamedContentModelEntity(
                            XName.Get("ExcludeInMultiDieMode", "")),
                        new NamedContentModelEntity(
                            XName.Get("UseLastSelectedValueAsDefaultInProject", ""))});
        }
        
        /// <summary>
        ///To initialize a new instance of the ParameterXML class
        ///</summary>
        public ParameterXML() {
        }
        
        /// <summary>
        ///Gets or sets the value of the System.String instance representing the text content of &lt;ShortName&gt;.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="ShortName" type="xs:string" /&gt;
        ///</para>
        ///</summary>
        public string ShortName {
            // ShortName is required, yet this getter has no null check, so a missing element goes
            // straight into ParseValue.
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
        ///Gets or sets the value of the System.Boolean instance representing the text content of &lt;HiddenFromUser&gt;.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="HiddenFromUser" type="xs:boolean" /&gt;
        ///</para>
        ///</summary>
        public bool HiddenFromUser {
            // Unlike the optional flags, a missing HiddenFromUser is not mapped to null here,
            // because the schema requires it.
            get {
                return XTypedServices.ParseValue<bool>(
                    this.GetElement(XName.Get("HiddenFromUser", "")), 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
            set {
                base.SetElement(
                    XName.Get("HiddenFromUser", ""), 
                    value, 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        ///Gets or sets the value of the System.Boolean instance representing the text content of &lt;AdvancedParameter&gt;.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="AdvancedParameter" type="xs:boolean" /&gt;
        ///</para>
        ///</summary>
        public bool AdvancedParameter {
            get {
                return XTypedServices.ParseValue<bool>(
                    this.GetElement(XName.Get("AdvancedParameter", "")), 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
            set {
                base.SetElement(
                    XName.Get("AdvancedParameter", ""), 
                    value, 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        ///Gets or sets the value of the Nullable&lt;System.Boolean&gt; instance representing the text content of &lt;ExcludeInMultiDieMode&gt;.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="ExcludeInMultiDieMode" type="xs:boolean" minOccurs="0" /&gt;
        ///</para>
        ///</summary>
        public System.Nullable<bool> ExcludeInMultiDieMode {
            get {
                // The element is optional, so absence is reported as null rather than false, which
                // keeps "not set" apart from an explicit false.
                XElement e = this.GetElement(XName.Get("ExcludeInMultiDieMode", ""));
                if ((e == null)) {
                    return null;
                }
                return new System.Nullable<bool>(
                    XTypedServices.ParseValue<bool>(
                        e, 
                        XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype));
            }
            // Assigning null goes through SetElement with a null value, which is how an optional
            // element is cleared.
            set {
                base.SetElement(
                    XName.Get("ExcludeInMultiDieMode", ""), 
                    value, 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        ///Gets or sets the value of the Nullable&lt;System.Boolean&gt; instance representing the text content of &lt;UseLastSelectedValueAsDefaultInProject&gt;.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="UseLastSelectedValueAsDefaultInProject" type="xs:boolean" minOccurs="0" /&gt;
        ///</para>
        ///</summary>
        public System.Nullable<bool> UseLastSelectedValueAsDefaultInProject {
            get {
                // A null result means the element is absent, so callers must supply their own
                // default in that case.
                XElement e = this.GetElement(XName.Get("UseLastSelectedValueAsDefaultInProject", ""));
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
                    XName.Get("UseLastSelectedValueAsDefaultInProject", ""), 
                    value, 
                    XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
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
                // The schema type name is used for metadata only and need not match the element
                // name in the document.
                return XName.Get("ParameterXML", "");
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

        /// <summary>
        /// Clones through the type manager, so the copy keeps its typed wrapper instead of becoming
        /// a plain XElement.
        /// </summary>
        public override XTypedElement Clone() => XTypedServices.CloneXTypedElement(this);
        
        /// <summary>
        /// Each name may be added only once, because Dictionary.Add throws on a duplicate key
        /// during static initialization.
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("ShortName", ""), typeof(string));
            localElementDictionary.Add(XName.Get("HiddenFromUser", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("AdvancedParameter", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("ExcludeInMultiDieMode", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("UseLastSelectedValueAsDefaultInProject", ""), typeof(bool));
        }
        
        ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return contentModel;
        }
    }
