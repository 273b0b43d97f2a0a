    /*
     * Binds an XML element for a numeric parameter whose value comes from a listed set to typed
     * .NET properties through LINQ to XSD. The outer class extends NumericParameterXML with three
     * child elements: PossibleValues, DependentParameterList and ValueDisplayOptions. It reads and
     * writes each of them through the base GetElement and SetElement calls. The nested
     * PossibleValuesLocalType wraps the PossibleValues element and exposes its repeated Value and
     * ValueMetadata children as lists bound to that element. Each class fills a static
     * name-to-type dictionary and an ordered sequence content model once, in its static
     * constructor. It hands both to the library only through its explicit IXMetaData members.
     */
    using System;
    using System.Xml.Serialization;
    using Xml.Schema.Linq;
    using System.Xml.Schema;
    using System.Xml.Linq;
    using System.Collections.Generic;
    
    
    /// <summary>
    ///Created from element with NamedTypeSpecifier of 'NumericParameterEnumerativeXML'
    ///</summary>
    public class NumericParameterEnumerativeXML : NumericParameterXML, IXMetaData {
        
        /// <summary>
        /// Maps each child element name this type knows to the CLR type it binds to. The field is
        /// static, so one dictionary is shared by every instance and filled once. The
        /// DebuggerBrowsable attribute keeps it out of debugger variable windows.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<XName, System.Type> localElementDictionary;
        
        /// <summary>
        /// Ordered sequence of the nine child element names. It is built once in the static
        /// constructor and returned unchanged by GetContentModel.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;
        
        /// <summary>
        ///Explicit conversion operator to create a new instance of this type from an XML Node  
        ///</summary>
        public static explicit operator NumericParameterEnumerativeXML (XElement xe) {
            // Wraps an existing XElement as this typed class through the shared
            // LinqToXsdTypeManager instance, so callers write
            // (NumericParameterEnumerativeXML)element.
            return XTypedServices.ToXTypedElement<NumericParameterEnumerativeXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// Runs once, before the first use of the type. The dictionary must be created before
        /// BuildElementDictionary runs, because that method calls Add on the field and would throw
        /// NullReferenceException on a null one.
        /// </summary>
        static NumericParameterEnumerativeXML() {
            localElementDictionary = new System.Collections.Generic.Dictionary<XName, System.Type>();
            BuildElementDictionary();
            // The sequence lists the six names NumericParameterXML declares first, in the same
            // order, and then the three added here. The same nine names appear in the same order
            // in BuildElementDictionary.
            contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {
                        new NamedContentModelEntity(XName.Get("ShortName", "")),
                        new NamedContentModelEntity(XName.Get("HiddenFromUser", "")),
                        new NamedContentModelEntity(XName.Get("AdvancedParameter", "")),
                        new NamedContentModelEntity(XName.Get("ExcludeInMultiDieMode", "")),
                        new NamedContentModelEntity(XName.Get("UseLastSelectedValueAsDefaultInProject", "")),
                        new NamedContentModelEntity(XName.Get("DefaultValue", "")),
                        new NamedContentModelEntity(XName.Get("PossibleValues", "")),
                        new NamedContentModelEntity(XName.Get("DependentParameterList", "")),
                        new NamedContentModelEntity(XName.Get("ValueDisplayOptions", ""))});
        }
        
        /// <summary>
        ///Default constructor.
        ///</summary>
        public NumericParameterEnumerativeXML() {
        }
        
        /// <summary>
        ///Get or set PossibleValues.
        ///</summary>
        public NumericParameterEnumerativeXML.PossibleValuesLocalType PossibleValues {
            get {
                // The base result is cast to the nested local type. If the base lookup yields
                // null, the property returns null, since casting null gives null.
                return ((NumericParameterEnumerativeXML.PossibleValuesLocalType)(base.GetElement(XName.Get("PossibleValues", ""))));
            }
            set {
                // Writes through the base class under the same empty-namespace name the getter
                // reads, so a value set here reads back from PossibleValues.
                base.SetElement(XName.Get("PossibleValues", ""), value);
            }
        }
        
        /// <summary>
        ///Get or set DependentParameterList.
        ///</summary>
        public DependentParameterCollection DependentParameterList {
            get {
                // Same get-and-cast pattern as PossibleValues, bound to the DependentParameterList
                // element and its DependentParameterCollection type.
                return ((DependentParameterCollection)(base.GetElement(XName.Get("DependentParameterList", ""))));
            }
            set {
                base.SetElement(XName.Get("DependentParameterList", ""), value);
            }
        }
        
        /// <summary>
        ///Get or set ValueDisplayOptions.
        ///</summary>
        public ParameterValueDisplayOptionsXml ValueDisplayOptions {
            get {
                // Same get-and-cast pattern again, bound to the ValueDisplayOptions element.
                // ParameterValueMetadataXml.DisplayOptions uses this type too.
                return ((ParameterValueDisplayOptionsXml)(base.GetElement(XName.Get("ValueDisplayOptions", ""))));
            }
            set {
                base.SetElement(XName.Get("ValueDisplayOptions", ""), value);
            }
        }
        
        /// <summary>
        /// Explicit interface members keep the metadata off the public surface; the library reads
        /// it through IXMetaData. The static dictionary itself is returned, not a copy, so any
        /// change a caller makes shows up for every instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName {
            get {
                // The type name uses the empty namespace, like every element name in this file.
                return XName.Get("NumericParameterEnumerativeXML", "");
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                // Reports a schema-fragment origin, the same origin every class in these files
                // returns.
                return SchemaOrigin.Fragment;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                // Same singleton manager the cast operator passes, so conversion and metadata
                // lookups use one manager.
                return LinqToXsdTypeManager.Instance;
            }
        }
        
        public override  XTypedElement Clone() {
            // Delegates to XTypedServices.CloneXTypedElement with this instance. Each class in
            // this hierarchy overrides Clone in the same way.
            return XTypedServices.CloneXTypedElement(this);
        }
        
        /// <summary>
        /// Called only from the static constructor. Dictionary.Add throws ArgumentException on a
        /// repeated key, so each name may appear once. A new child element needs an entry both here
        /// and in the content model sequence.
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("ShortName", ""), typeof(string));
            localElementDictionary.Add(XName.Get("HiddenFromUser", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("AdvancedParameter", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("ExcludeInMultiDieMode", ""), typeof(bool));
            localElementDictionary.Add(XName.Get("UseLastSelectedValueAsDefaultInProject", ""), typeof(bool));
            // DefaultValue binds to double, the same type NumericParameterXML.DefaultValue
            // exposes.
            localElementDictionary.Add(XName.Get("DefaultValue", ""), typeof(double));
            // PossibleValues maps to the nested class rather than a simple type, because that
            // element carries its own children.
            localElementDictionary.Add(XName.Get("PossibleValues", ""), typeof(NumericParameterEnumerativeXML.PossibleValuesLocalType));
            localElementDictionary.Add(XName.Get("DependentParameterList", ""), typeof(DependentParameterCollection));
            localElementDictionary.Add(XName.Get("ValueDisplayOptions", ""), typeof(ParameterValueDisplayOptionsXml));
        }
        
        ContentModelEntity IXMetaData.GetContentModel() {
            // Returns the shared sequence built in the static constructor; every instance gets the
            // same object.
            return contentModel;
        }
        
        /// <summary>
        ///Local type of the 'PossibleValues' element
        ///</summary>
        public class PossibleValuesLocalType : XTypedElement, IXMetaData {
            
            /// <summary>
            /// Cached list wrapper for the repeated Value children. It stays null until the getter
            /// or setter first creates it.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private XTypedList<DoubleEnumValueXML> ValueField;
            
            /// <summary>
            /// Cached list wrapper for the repeated ValueMetadata children, with the same lazy
            /// lifecycle as ValueField.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private XTypedList<ParameterValueMetadataXml> ValueMetadataField;
            
            /// <summary>
            /// Static dictionary of the nested type, holding only its two child names. Inside this
            /// class the simple name refers to this field, not the outer class's field of the same
            /// name.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static System.Collections.Generic.Dictionary<XName, System.Type> localElementDictionary;
            
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel;
            
            /// <summary>
            ///Explicit conversion operator to create a new instance of this type from an XML Node  
            ///</summary>
            public static explicit operator NumericParameterEnumerativeXML.PossibleValuesLocalType (XElement xe) {
                // Wraps an XElement as the nested type, using the same shared type manager as the
                // outer cast.
                return XTypedServices.ToXTypedElement<NumericParameterEnumerativeXML.PossibleValuesLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            /// <summary>
            /// Same ordering rule as the outer static constructor: create the dictionary, fill it,
            /// then build the Value-then-ValueMetadata sequence.
            /// </summary>
            static PossibleValuesLocalType() {
                localElementDictionary = new System.Collections.Generic.Dictionary<XName, System.Type>();
                BuildElementDictionary();
                contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {
                            new NamedContentModelEntity(XName.Get("Value", "")),
                            new NamedContentModelEntity(XName.Get("ValueMetadata", ""))});
            }
            
            /// <summary>
            ///Default constructor.
            ///</summary>
            public PossibleValuesLocalType() {
            }
            
            /// <summary>
            ///Get or set Value.
            ///</summary>
            public IList<DoubleEnumValueXML> Value {
                get {
                    // Lazy creation means the getter never returns null. The first read builds a
                    // list bound to this element under the name Value, and later reads return that
                    // same wrapper.
                    if ((this.ValueField == null)) {
                        this.ValueField = new XTypedList<DoubleEnumValueXML>(this, LinqToXsdTypeManager.Instance, XName.Get("Value", ""));
                    }
                    return this.ValueField;
                }
                set {
                    // Assigning null only clears the cached wrapper; the next read builds a fresh
                    // one over this element.
                    if ((value == null)) {
                        this.ValueField = null;
                    }
                    else {
                        if ((this.ValueField == null)) {
                            // The first non-null assignment builds the wrapper from the given
                            // items through XTypedList.Initialize.
                            this.ValueField = XTypedList<DoubleEnumValueXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("Value", ""));
                        }
                        else {
                            // Once a wrapper exists, later assignments pass the new items to
                            // SetList on that same wrapper instead of replacing the field. A list
                            // obtained from an earlier read therefore remains the wrapper in use.
                            XTypedServices.SetList(this.ValueField, value);
                        }
                    }
                }
            }
            
            /// <summary>
            ///Get or set ValueMetadata.
            ///</summary>
            public IList<ParameterValueMetadataXml> ValueMetadata {
                // Same lazy-wrapper pattern as Value, for the ValueMetadata children. Assigning
                // null clears the cache, the first assignment uses Initialize, and later
                // assignments use SetList.
                get {
                    if ((this.ValueMetadataField == null)) {
                        this.ValueMetadataField = new XTypedList<ParameterValueMetadataXml>(this, LinqToXsdTypeManager.Instance, XName.Get("ValueMetadata", ""));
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
            
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            System.Collections.Generic.Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary {
                get {
                    // Returns the nested type's own dictionary, which holds only Value and
                    // ValueMetadata.
                    return localElementDictionary;
                }
            }
            
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName {
                get {
                    // The schema name is the element name PossibleValues, matching the summary's
                    // description of this as that element's local type.
                    return XName.Get("PossibleValues", "");
                }
            }
            
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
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
                // Same cloning delegation as the outer class, applied to the nested instance.
                return XTypedServices.CloneXTypedElement(this);
            }
            
            private static void BuildElementDictionary() {
                // Value items bind to DoubleEnumValueXML. ValueMetadata items bind to
                // ParameterValueMetadataXml, whose properties include ValueRestrictions,
                // DisplayOptions and the AffectedValue attribute.
                localElementDictionary.Add(XName.Get("Value", ""), typeof(DoubleEnumValueXML));
                localElementDictionary.Add(XName.Get("ValueMetadata", ""), typeof(ParameterValueMetadataXml));
            }
            
            ContentModelEntity IXMetaData.GetContentModel() {
                // Returns the two-name sequence built in the nested static constructor.
                return contentModel;
            }
        }
    }
