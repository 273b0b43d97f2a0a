    /*
     * Binds an XML element for a numeric parameter bounded by a range, extending
     * NumericParameterXML with MinValue, MaxValue, StepSize and Unit. Each property converts
     * between element text and a .NET double or string through an XSD built-in datatype, calling
     * the base GetElement and SetElement. A static constructor fills a name-to-type dictionary and
     * an ordered ten-name sequence once. The explicit IXMetaData members hand both to LINQ to XSD.
     */
    using System;
    using System.Xml.Serialization;
    using Xml.Schema.Linq;
    using System.Xml.Schema;
    using System.Xml.Linq;
    
    
    /// <summary>
    ///Created from element with NamedTypeSpecifier of 'NumericParameterRangedXML'
    ///</summary>
    public class NumericParameterRangedXML : NumericParameterXML, IXMetaData {
        
        /// <summary>
        /// Static name-to-type map shared by all instances and filled once by
        /// BuildElementDictionary.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<XName, System.Type> localElementDictionary;
        
        /// <summary>
        /// Ordered sequence of the ten child element names, shared by all instances.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;
        
        /// <summary>
        ///Explicit conversion operator to create a new instance of this type from an XML Node  
        ///</summary>
        public static explicit operator NumericParameterRangedXML (XElement xe) {
            // Wraps an existing XElement as this class through the shared LinqToXsdTypeManager, so
            // callers write (NumericParameterRangedXML)element.
            return XTypedServices.ToXTypedElement<NumericParameterRangedXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// The dictionary must exist before BuildElementDictionary adds to it. The sequence is
        /// built afterwards, and both are ready before any instance is used.
        /// </summary>
        static NumericParameterRangedXML() {
            localElementDictionary = new System.Collections.Generic.Dictionary<XName, System.Type>();
            BuildElementDictionary();
            // The six names NumericParameterXML lists come first, in its order, followed by the
            // four range elements.
            contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {
                        new NamedContentModelEntity(XName.Get("ShortName", "")),
                        new NamedContentModelEntity(XName.Get("HiddenFromUser", "")),
                        new NamedContentModelEntity(XName.Get("AdvancedParameter", "")),
                        new NamedContentModelEntity(XName.Get("ExcludeInMultiDieMode", "")),
                        new NamedContentModelEntity(XName.Get("UseLastSelectedValueAsDefaultInProject", "")),
                        new NamedContentModelEntity(XName.Get("DefaultValue", "")),
                        new NamedContentModelEntity(XName.Get("MinValue", "")),
                        new NamedContentModelEntity(XName.Get("MaxValue", "")),
                        new NamedContentModelEntity(XName.Get("StepSize", "")),
                        new NamedContentModelEntity(XName.Get("Unit", ""))});
        }
        
        /// <summary>
        ///Default constructor.
        ///</summary>
        public NumericParameterRangedXML() {
        }
        
        /// <summary>
        ///Get or set MinValue.  This property represents XSD built-in type double.
        ///</summary>
        public double MinValue {
            get {
                // Parses the MinValue element text with the xs:double datatype; for example,
                // element text 0.5 reads back as 0.5.
                return XTypedServices.ParseValue<double>(base.GetElement(XName.Get("MinValue", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Double).Datatype);
            }
            set {
                // Writes with the same xs:double datatype the getter parses with, so a value set
                // here is read back through the same conversion.
                base.SetElement(XName.Get("MinValue", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Double).Datatype);
            }
        }
        
        /// <summary>
        ///Get or set MaxValue.  This property represents XSD built-in type double.
        ///</summary>
        public double MaxValue {
            get {
                // Each of MinValue, MaxValue and StepSize reads and writes only its own element.
                // Nothing in this class relates them to one another or to DefaultValue.
                return XTypedServices.ParseValue<double>(base.GetElement(XName.Get("MaxValue", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Double).Datatype);
            }
            set {
                base.SetElement(XName.Get("MaxValue", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Double).Datatype);
            }
        }
        
        /// <summary>
        ///Get or set StepSize.  This property represents XSD built-in type double.
        ///</summary>
        public double StepSize {
            get {
                // StepSize follows the same double parse-and-write pattern as MinValue and
                // MaxValue.
                return XTypedServices.ParseValue<double>(base.GetElement(XName.Get("StepSize", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Double).Datatype);
            }
            set {
                base.SetElement(XName.Get("StepSize", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Double).Datatype);
            }
        }
        
        /// <summary>
        ///Get or set Unit.  This property represents XSD built-in type string.
        ///</summary>
        public string Unit {
            get {
                // Unit is the only string-typed property added here; it is converted with the
                // xs:string datatype.
                return XTypedServices.ParseValue<string>(base.GetElement(XName.Get("Unit", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
            set {
                base.SetElement(XName.Get("Unit", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary {
            get {
                // Returns the static dictionary itself, not a copy, through the explicit interface
                // member.
                return localElementDictionary;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName {
            get {
                // Type name in the empty namespace, like every child element name in this class.
                return XName.Get("NumericParameterRangedXML", "");
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                // Reports a schema-fragment origin, as the other classes in these files do.
                return SchemaOrigin.Fragment;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }
        
        public override  XTypedElement Clone() {
            // Delegates to XTypedServices.CloneXTypedElement with this instance.
            return XTypedServices.CloneXTypedElement(this);
        }
        
        /// <summary>
        /// Ten Add calls, one for each name in the content model sequence. A duplicate name would
        /// throw ArgumentException inside the static constructor, which then surfaces as
        /// TypeInitializationException on any later use of the type.
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("ShortName", ""), typeof(string));
            localElementDictionary.Add(XName.Get("HiddenFromUser", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("AdvancedParameter", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("ExcludeInMultiDieMode", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("UseLastSelectedValueAsDefaultInProject", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("DefaultValue", ""), typeof(double));
            localElementDictionary.Add(XName.Get("MinValue", ""), typeof(double));
            localElementDictionary.Add(XName.Get("MaxValue", ""), typeof(double));
            localElementDictionary.Add(XName.Get("StepSize", ""), typeof(double));
            // Unit maps to string, matching the Unit property's xs:string conversion.
            localElementDictionary.Add(XName.Get("Unit", ""), typeof(string));
        }
        
        ContentModelEntity IXMetaData.GetContentModel() {
            // Returns the shared ten-name sequence built in the static constructor.
            return contentModel;
        }
    }
