    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.Xml;
    using Xml.Schema.Linq;
    
    
    /// <summary>
    ///Typed Element(s):
    ///<para>
    ///        DependentTextualParameter=http://www.w3.org/2001/XMLSchema:anyType {minOccurs=0, maxOccurs=*}
    ///    </para>
    ///<para>
    ///        DependentNumericEnumParameter=http://www.w3.org/2001/XMLSchema:anyType {minOccurs=0, maxOccurs=*}
    ///    </para>
    ///</summary>
    public class DependentParameterCollection : XTypedElement, IXMetaData {
        
        /// <summary>
        /// Created on first read and bound to this element, so items added to the list are written
        /// as child elements.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private XTypedList<DependentParameterXML> DependentTextualParameterField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private XTypedList<DependentParameterXML> DependentNumericEnumParameterField;
        
        /// <summary>
        /// Both child element names map to DependentParameterXML, so textual and numeric-enum
        /// parameters share one wrapper type and differ only by element name.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<XName, System.Type> localElementDictionary;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;
        
        /// <summary>
        ///To initialize a new instance of the DependentParameterCollection class from an existing XElement instance
        ///</summary>
        /// <param name="xe">
        ///The XElement instance from which to initialize the DependentParameterCollection instance
        ///</param>
        public static explicit operator DependentParameterCollection(XElement xe) {
            // Wraps the existing element in place without copying it.
            return XTypedServices.ToXTypedElement<DependentParameterCollection>(xe, LinqToXsdTypeManager.Instance);
        }
        
        static DependentParameterCollection() {
            localElementDictionary = new System.Collections.Generic.Dictionary<XName, System.Type>();
            BuildElementDictionary();
            // Because the sequence puts all DependentTextualParameter entries before all
            // DependentNumericEnumParameter entries, the two lists stay in separate runs.
            contentModel = new SequenceContentModelEntity(
                new ContentModelEntity[] {
                        new NamedContentModelEntity(
                            XName.Get("DependentTextualParameter", "")),
                        new NamedContentModelEntity(
                            XName.Get("DependentNumericEnumParameter", ""))});
        }
        
        /// <summary>
        ///To initialize a new instance of the DependentParameterCollection class
        ///</summary>
        public DependentParameterCollection() {
        }
        
        /// <summary>
        ///Gets the XTypedList&lt;DependentParameterXML&gt; list of XElement instances. Each XElement instance represents an occurrence of &lt;DependentTextualParameter&gt;, which in turn can be used to set the value for the list.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="DependentTextualParameter" type="xs:anyType" minOccurs="0" maxOccurs="unbounded" /&gt;
        ///</para>
        ///</summary>
        public System.Collections.Generic.IList<DependentParameterXML> DependentTextualParameter {
            get {
                // A new list is a live view over the matching children, so an element with no such
                // children yields an empty list instead of null.
                if ((this.DependentTextualParameterField == null)) {
                    this.DependentTextualParameterField = new XTypedList<DependentParameterXML>(
                        this, LinqToXsdTypeManager.Instance, XName.Get("DependentTextualParameter", ""));
                }
                return this.DependentTextualParameterField;
            }
            set {
                // Setting null only drops the cached list; the next read builds a fresh view over
                // whatever child elements remain.
                if ((value == null)) {
                    this.DependentTextualParameterField = null;
                }
                else {
                    if ((this.DependentTextualParameterField == null)) {
                        // Initialize builds the list and writes the given items as children under
                        // this element's name.
                        this.DependentTextualParameterField = XTypedList<DependentParameterXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("DependentTextualParameter", ""));
                    }
                    else {
                        // Replaces the contents of the existing list, which keeps the reference
                        // returned by an earlier read valid.
                        XTypedServices.SetList(this.DependentTextualParameterField, value);
                    }
                }
            }
        }
        
        /// <summary>
        ///Gets the XTypedList&lt;DependentParameterXML&gt; list of XElement instances. Each XElement instance represents an occurrence of &lt;DependentNumericEnumParameter&gt;, which in turn can be used to set the value for the list.
        ///<para>
        ///C# representation for the schema component:
        ///&lt;xs:element name="DependentNumericEnumParameter" type="xs:anyType" minOccurs="0" maxOccurs="unbounded" /&gt;
        ///</para>
        ///</summary>
        public System.Collections.Generic.IList<DependentParameterXML> DependentNumericEnumParameter {
            get {
                if ((this.DependentNumericEnumParameterField == null)) {
                    this.DependentNumericEnumParameterField = new XTypedList<DependentParameterXML>(
                        this, LinqToXsdTypeManager.Instance, XName.Get("DependentNumericEnumParameter", ""));
                }
                return this.DependentNumericEnumParameterField;
            }
            set {
                // Setting null clears only the cached field, as for the textual list.
                if ((value == null)) {
                    this.DependentNumericEnumParameterField = null;
                }
                else {
                    if ((this.DependentNumericEnumParameterField == null)) {
                        this.DependentNumericEnumParameterField = XTypedList<DependentParameterXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("DependentNumericEnumParameter", ""));
                    }
                    else {
                        XTypedServices.SetList(this.DependentNumericEnumParameterField, value);
                    }
                }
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
                return XName.Get("DependentParameterCollection", "");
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
            // Both entries use the same type, so the element name is the only thing that tells the
            // two kinds apart.
            localElementDictionary.Add(XName.Get("DependentTextualParameter", ""), typeof(DependentParameterXML));
            localElementDictionary.Add(
                XName.Get("DependentNumericEnumParameter", ""),
                typeof(DependentParameterXML));
        }
        
        ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return contentModel;
        }
    }
