    /*
     * Gives typed read and write access to a ParameterViewConfiguration XML element, extending the
     * work-type item view configuration with parameter display settings. Child elements go through
     * GetElement and SetElement, while attributes are parsed and written with built-in XSD
     * datatypes, and defaulted attributes fall back to static values. The two nested classes wrap
     * the Values and WrappedParameterValueSets children and expose their repeating children as
     * lists bound to the element. Each class's static constructor fills a name-to-type table that,
     * together with its sequence content model, is handed to the LINQ to XSD library through
     * IXMetaData, so the library can pick the class for each child and the position at which it is
     * inserted.
     */
    using System;
    using System.Diagnostics;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    using System.Xml.Linq;
    using System.Collections.Generic;
    using Xml.Schema.Linq;
    
    
    /// <summary>
    /// Extends the item view configuration with parameter-specific settings. The inherited
    /// VisibleWhen stays first in this class's own content model, so child order in the XML is
    /// VisibleWhen, Values, WrappedParameterShortName, WrappedParameterValueSets.
    /// </summary>
    public class ParameterViewConfiguration : WorkTypeItemViewConfiguration, IXMetaData {
        /// <summary>
        /// XmlConvert parses the XSD lexical form, so the fallback follows the same boolean rules
        /// as a real attribute value; the field is static and shared by every instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static bool NoWrapperDefaultValue = XmlConvert.ToBoolean(@"false");
        
        /// <summary>
        /// One shared default serves both TrueValue and FalseValue: an absent attribute reads as
        /// -1, so callers can tell "not configured" apart from a real 0 or 1, provided -1 is never
        /// used as a real value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static double EnumAsBoolDefaultValue = XmlConvert.ToDouble(@"-1");
        
        /// <summary>
        /// A new instance starts with no attributes or children, so every defaulted getter returns
        /// its fallback until a setter or the explicit conversion from an XElement supplies data.
        /// </summary>
        public ParameterViewConfiguration() {
        }
        
        /// <summary>
        /// Static table from child element name to CLR type, shared by all instances; the static
        /// constructor fills it and IXMetaData.LocalElementsDictionary hands it to the library.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Dictionary<XName, Type> localElementDictionary = new Dictionary<XName, Type>();
        
        public ParameterViewConfiguration.ValuesLocalType Values {
            get {
                // GetElement looks up the Values child by name and returns the typed wrapper
                // chosen through localElementDictionary; the cast depends on that table mapping
                // Values to ValuesLocalType.
                return ((ParameterViewConfiguration.ValuesLocalType)(GetElement(XName.Get("Values", ""))));
            }
            set {
                // SetElement places the child where the content model puts it, so Values goes
                // after VisibleWhen and before WrappedParameterShortName whatever order the
                // setters are called in.
                SetElement(XName.Get("Values", ""), ((XTypedElement)(value)));
            }
        }
        
        /// <summary>
        /// Unlike the other strings, this one is a child element rather than an attribute, so it
        /// takes part in the sequence order of the content model.
        /// </summary>
        public string WrappedParameterShortName {
            get {
                // The text content of the child element is parsed with the XSD string datatype, so
                // there is no default here as there is for the attribute-backed numbers.
                return XTypedServices.ParseValue<string>(GetElement(XName.Get("WrappedParameterShortName", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set {
                // Writes the string as the text of a child element, inserted in sequence order,
                // rather than as an attribute of this element.
                SetElement(XName.Get("WrappedParameterShortName", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        public ParameterViewConfiguration.WrappedParameterValueSetsLocalType WrappedParameterValueSets {
            get {
                return ((ParameterViewConfiguration.WrappedParameterValueSetsLocalType)(GetElement(XName.Get("WrappedParameterValueSets", ""))));
            }
            set {
                SetElement(XName.Get("WrappedParameterValueSets", ""), ((XTypedElement)(value)));
            }
        }
        
        public string DeselectValue {
            get {
                // String attributes have no default field, so an absent DeselectValue gets no
                // substitute value from this class.
                return XTypedServices.ParseValue<string>(Attribute(XName.Get("DeselectValue", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set {
                SetAttribute(XName.Get("DeselectValue", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        public string DisplayAs {
            get {
                // Read as plain XSD string text, with no check against any fixed set of display
                // modes.
                return XTypedServices.ParseValue<string>(Attribute(XName.Get("DisplayAs", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set {
                SetAttribute(XName.Get("DisplayAs", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        /// <summary>
        /// An absent NoWrapper attribute reads as false.
        /// </summary>
        public bool NoWrapper {
            get {
                // The XSD boolean datatype accepts "true", "false", "1" and "0", so NoWrapper="1"
                // reads as true and NoWrapper="0" reads as false.
                return XTypedServices.ParseValue<bool>(Attribute(XName.Get("NoWrapper", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype, ParameterViewConfiguration.NoWrapperDefaultValue);
            }
            set {
                // Writing goes through the boolean datatype, so the attribute is stored in XSD
                // boolean text form and always reads back as the same bool.
                SetAttribute(XName.Get("NoWrapper", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        /// Double-valued. For example, a parameter stored as 1 for true and 0 for false sets
        /// TrueValue="1" and FalseValue="0"; leaving either attribute out yields -1.
        /// </summary>
        public double TrueValue {
            get {
                // Parsed with the XSD double datatype, so TrueValue="2.5" reads 2.5 and the XSD
                // special form "INF" reads as positive infinity.
                return XTypedServices.ParseValue<double>(Attribute(XName.Get("TrueValue", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Double).Datatype, ParameterViewConfiguration.EnumAsBoolDefaultValue);
            }
            set {
                // Writing any value, including -1, creates the attribute, so afterwards the getter
                // cannot tell an explicit -1 from a missing one.
                SetAttribute(XName.Get("TrueValue", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
        }
        
        public double FalseValue {
            get {
                // Read independently of TrueValue: an element that sets only TrueValue="1" still
                // reads FalseValue as -1.
                return XTypedServices.ParseValue<double>(Attribute(XName.Get("FalseValue", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Double).Datatype, ParameterViewConfiguration.EnumAsBoolDefaultValue);
            }
            set {
                SetAttribute(XName.Get("FalseValue", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
        }
        
        public static explicit operator ParameterViewConfiguration(XElement xe) {
            // Lets callers write (ParameterViewConfiguration)xe; the type manager is the same
            // singleton that each IXMetaData member in this document returns.
            return XTypedServices.ToXTypedElement<ParameterViewConfiguration>(xe, LinqToXsdTypeManager.Instance);
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Dictionary<XName, Type> IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName {
            get {
                // Element name in the empty namespace, used when this type must be named as an
                // element of its own.
                return XName.Get("ParameterViewConfiguration", "");
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                // Marks the type as coming from the typed-XML schema mapping rather than from an
                // untyped element.
                return SchemaOrigin.TypedXml;
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                // Every class here returns this one instance, so lookups for nested and base types
                // resolve through the same manager.
                return LinqToXsdTypeManager.Instance;
            }
        }
        
        /// <summary>
        /// Sequence order fixes where SetElement inserts each child; for example, setting
        /// WrappedParameterShortName on an element that already holds Values and
        /// WrappedParameterValueSets puts it between those two.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel = new SequenceContentModelEntity(
                new ContentModelEntity[] {
                        new NamedContentModelEntity(XName.Get("VisibleWhen", "")),
                        new NamedContentModelEntity(XName.Get("Values", "")),
                        new NamedContentModelEntity(XName.Get("WrappedParameterShortName", "")),
                        new NamedContentModelEntity(XName.Get("WrappedParameterValueSets", ""))});
        
        /// <summary>
        /// Returns the shared static instance, so all ParameterViewConfiguration objects use one
        /// content model.
        /// </summary>
        ContentModelEntity IXMetaData.GetContentModel() {
            return contentModel;
        }
        
        public override XTypedElement Clone() {
            // CloneXTypedElement returns a new ParameterViewConfiguration over a copy of this
            // element, so later edits to the clone do not change the source tree.
            return XTypedServices.CloneXTypedElement<ParameterViewConfiguration>(this);
        }
        
        private static void BuildElementDictionary() {
            // VisibleWhen is mapped to typeof(void) in this subclass's table while its typed class
            // is declared in the base table; changing this entry alters how the library resolves
            // that child for this type.
            localElementDictionary.Add(XName.Get("VisibleWhen", ""), typeof(void));
            // Values maps to the nested wrapper class, which is what the Values getter casts to.
            localElementDictionary.Add(XName.Get("Values", ""), typeof(ParameterViewConfiguration.ValuesLocalType));
            // Mapping to string marks this child as simple text content, which matches the
            // ParseValue call in its getter.
            localElementDictionary.Add(XName.Get("WrappedParameterShortName", ""), typeof(string));
            // Must match the cast in the WrappedParameterValueSets getter, or reading that child
            // would fail.
            localElementDictionary.Add(XName.Get("WrappedParameterValueSets", ""), typeof(ParameterViewConfiguration.WrappedParameterValueSetsLocalType));
        }
        
        /// <summary>
        /// The static constructor fills the tables once per type. The base class keeps its own
        /// separate localElementDictionary, so the two never collide.
        /// </summary>
        static ParameterViewConfiguration() {
            // C# runs the static field initializers before this body, so localElementDictionary
            // already exists when BuildElementDictionary adds to it.
            BuildElementDictionary();
        }
        
        /// <summary>
        /// Container for the selectable entries: single Value items and grouped ValueSet items, in
        /// that order in the sequence.
        /// </summary>
        public class ValuesLocalType : XTypedElement, IXMetaData {
            /// <summary>
            /// An empty Values element holds no Value or ValueSet children, so both list getters
            /// return empty lists.
            /// </summary>
            public ValuesLocalType() {
            }
            
            /// <summary>
            /// This table belongs to ValuesLocalType alone, separate from the outer class's table
            /// of the same name.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static Dictionary<XName, Type> localElementDictionary = new Dictionary<XName, Type>();
            
            /// <summary>
            /// Cached list wrapper, null until the first get or a non-null set; clearing it does
            /// not remove any XML.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private IList<ParameterValueViewConfiguration> ValueField;

            /// <summary>
            /// The list is created lazily and bound to this element, so adding to it adds child
            /// Value elements to the XML.
            /// </summary>
            public IList<ParameterValueViewConfiguration> Value {
                get {
                    if ((this.ValueField == null)) {
                        // XTypedList filters this element's children by the Value name and wraps
                        // each one as ParameterValueViewConfiguration; with no such children the
                        // list is empty.
                        this.ValueField = new XTypedList<ParameterValueViewConfiguration>(
                                this, 
                                LinqToXsdTypeManager.Instance, 
                                XName.Get("Value", ""));
                    }
                    return this.ValueField;
                }
                // Setting null only drops the cached wrapper; the next get builds a fresh list
                // over whatever Value elements are still in the XML. A non-null value first
                // initialises the binding, and later sets replace the contents of the existing
                // list.
                set {
                    if ((value == null)) {
                        this.ValueField = null;
                    }
                    else {
                        if ((this.ValueField == null)) {
                            // Initialize binds a new list to this element and writes each supplied
                            // item as a Value child, in the order the caller gave them.
                            this.ValueField = XTypedList<ParameterValueViewConfiguration>.Initialize(
                                    this, 
                                    LinqToXsdTypeManager.Instance, value, 
                                    XName.Get("Value", ""));
                        }
                        else {
                            XTypedServices.SetList(this.ValueField, value);
                        }
                    }
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private IList<ParameterValueSetViewConfiguration> ValueSetField;

            /// <summary>
            /// Same lazy, XML-bound list pattern as Value, over ValueSet children.
            /// </summary>
            public IList<ParameterValueSetViewConfiguration> ValueSet {
                get {
                    // Same binding as Value, but filtered by the ValueSet name and typed as
                    // ParameterValueSetViewConfiguration.
                    if ((this.ValueSetField == null)) {
                        this.ValueSetField = new XTypedList<ParameterValueSetViewConfiguration>(
                                this, 
                                LinqToXsdTypeManager.Instance, 
                                XName.Get("ValueSet", ""));
                    }
                    return this.ValueSetField;
                }
                set {
                    if ((value == null)) {
                        this.ValueSetField = null;
                    }
                    else {
                        if ((this.ValueSetField == null)) {
                            // Binds the list on first assignment and writes the supplied items as
                            // ValueSet children.
                            this.ValueSetField = XTypedList<ParameterValueSetViewConfiguration>.Initialize(
                                    this, 
                                    LinqToXsdTypeManager.Instance, value, 
                                    XName.Get("ValueSet", ""));
                        }
                        else {
                            XTypedServices.SetList(this.ValueSetField, value);
                        }
                    }
                }
            }
            
            public static explicit operator ParameterViewConfiguration.ValuesLocalType(XElement xe) {
                // Wraps an existing Values element so its lists read and write that element's
                // children directly.
                return XTypedServices.ToXTypedElement<ParameterViewConfiguration.ValuesLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            Dictionary<XName, Type> IXMetaData.LocalElementsDictionary {
                get {
                    return localElementDictionary;
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName {
                get {
                    // Must equal the name the outer class uses for this child, because both refer
                    // to the same Values element.
                    return XName.Get("Values", "");
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
                    return SchemaOrigin.TypedXml;
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            /// <summary>
            /// Because Value comes before ValueSet here, adding a ValueSet entry and then a Value
            /// entry still leaves the Value child first in the XML.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel = new SequenceContentModelEntity(
                    new ContentModelEntity[] {
                            new NamedContentModelEntity(XName.Get("Value", "")),
                            new NamedContentModelEntity(XName.Get("ValueSet", ""))});
            
            ContentModelEntity IXMetaData.GetContentModel() {
                return contentModel;
            }
            
            public override XTypedElement Clone() {
                return XTypedServices.CloneXTypedElement<ParameterViewConfiguration.ValuesLocalType>(this);
            }
            
            private static void BuildElementDictionary() {
                // Must match the item type of the Value list, or list items could not be produced
                // as ParameterValueViewConfiguration.
                localElementDictionary.Add(XName.Get("Value", ""), typeof(ParameterValueViewConfiguration));
                // Must match the item type of the ValueSet list in this class.
                localElementDictionary.Add(XName.Get("ValueSet", ""), typeof(ParameterValueSetViewConfiguration));
            }
            
            static ValuesLocalType() {
                // Fills this class's own table once, before the first instance or static member is
                // used.
                BuildElementDictionary();
            }
        }
        
        /// <summary>
        /// Holds the value sets of the wrapped parameter named by WrappedParameterShortName; each
        /// ValueSet is a StringList.
        /// </summary>
        public class WrappedParameterValueSetsLocalType : XTypedElement, IXMetaData {
            /// <summary>
            /// Starts with no ValueSet children, so ValueSet first returns an empty bound list.
            /// </summary>
            public WrappedParameterValueSetsLocalType() {
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static Dictionary<XName, Type> localElementDictionary = new Dictionary<XName, Type>();
            
            /// <summary>
            /// Cached wrapper over the ValueSet children, built on the first get or the first
            /// non-null set.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private IList<StringList> ValueSetField;

            /// <summary>
            /// Lazily bound to the ValueSet child elements; setting null only clears the cache, as
            /// with the Values lists.
            /// </summary>
            public IList<StringList> ValueSet {
                get {
                    if ((this.ValueSetField == null)) {
                        // Each ValueSet child becomes one StringList, so two ValueSet children
                        // give a list of two StringList entries.
                        this.ValueSetField = new XTypedList<StringList>(
                                this, 
                                LinqToXsdTypeManager.Instance, 
                                XName.Get("ValueSet", ""));
                    }
                    return this.ValueSetField;
                }
                set {
                    if ((value == null)) {
                        this.ValueSetField = null;
                    }
                    else {
                        if ((this.ValueSetField == null)) {
                            // The first non-null assignment binds the list and writes each
                            // StringList as a ValueSet child of this element.
                            this.ValueSetField = XTypedList<StringList>.Initialize(
                                    this, 
                                    LinqToXsdTypeManager.Instance, value, 
                                    XName.Get("ValueSet", ""));
                        }
                        else {
                            // Later assignments replace the bound list's contents rather than
                            // building a new binding.
                            XTypedServices.SetList(this.ValueSetField, value);
                        }
                    }
                }
            }
            
            public static explicit operator ParameterViewConfiguration.WrappedParameterValueSetsLocalType(XElement xe) {
                // Wraps an existing WrappedParameterValueSets element so ValueSet edits change
                // that element's children.
                return XTypedServices.ToXTypedElement<ParameterViewConfiguration.WrappedParameterValueSetsLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            Dictionary<XName, Type> IXMetaData.LocalElementsDictionary {
                get {
                    return localElementDictionary;
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName {
                get {
                    // Must equal the child name used by the outer class's
                    // WrappedParameterValueSets property.
                    return XName.Get("WrappedParameterValueSets", "");
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
                    return SchemaOrigin.TypedXml;
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            /// <summary>
            /// A single entry, so ordering matters only among the ValueSet children themselves.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel = new SequenceContentModelEntity(
                    new ContentModelEntity[] {
                            new NamedContentModelEntity(XName.Get("ValueSet", ""))});
            
            ContentModelEntity IXMetaData.GetContentModel() {
                return contentModel;
            }
            
            public override XTypedElement Clone() {
                // Produces an independent copy, including all of its ValueSet children.
                return XTypedServices.CloneXTypedElement<ParameterViewConfiguration.WrappedParameterValueSetsLocalType>(this);
            }
            
            /// <summary>
            /// Must agree with the content model above; both list only ValueSet, mapped to
            /// StringList.
            /// </summary>
            private static void BuildElementDictionary() {
                localElementDictionary.Add(XName.Get("ValueSet", ""), typeof(StringList));
            }
            
            static WrappedParameterValueSetsLocalType() {
                // Runs once per AppDomain, before first use; a second Add of ValueSet would throw
                // during type initialisation.
                BuildElementDictionary();
            }
        }
    }
