/*
 * Turns a nested XML configuration document into typed C# objects through the LINQ to XSD runtime
 * (Xml.Schema.Linq). Each class wraps one XElement and reads or writes its child elements and
 * attributes through base-class calls. The root has a MaterialParameterViewConfiguration child and
 * a WorkTypeParameterViewConfiguration child. The first holds a list of MaterialParameterView
 * entries, each with MatPropId and DefaultView attributes and a CustomRules child that carries two
 * rule lists. The second lists Parameter and ParameterGroup entries. Every class fills a static
 * name-to-type dictionary in its static constructor and exposes it, with its element name and
 * content model, through IXMetaData; a document enters the typed tree through an explicit
 * conversion from XElement.
 */
#pragma warning disable 1591

    using System;
    using Diagnostics = global::System.Diagnostics;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.Xml;
    using System.Xml.Schema;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using Xml.Schema.Linq;
    
   
    [Diagnostics.DebuggerStepThroughAttribute()]
    [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
    public partial class ParameterViewConfigurationXML : XTypedElement, IXMetaData
    {
        /// <summary>
        /// Shared by every instance and filled once by the static constructor. It maps each child
        /// element name the root knows to the wrapper type the runtime should build for it, here
        /// the two nested configuration types.
        /// </summary>
        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<XName, Type> localElementDictionary;
        
        /// <summary>
        /// Turns a loaded XElement into the typed root by passing it to XTypedServices with the
        /// shared type manager, as in (ParameterViewConfigurationXML)XElement.Parse(text). The
        /// typed properties are then read from and written to that element's tree.
        /// </summary>
        public static explicit operator ParameterViewConfigurationXML (XElement xe) {
            return XTypedServices.ToXTypedElement<ParameterViewConfigurationXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// Runs once, before the type is first used. The dictionary must be created before
        /// BuildElementDictionary adds to it: Add on a null field throws NullReferenceException,
        /// and inside a static constructor that surfaces as TypeInitializationException on every
        /// later use of the type.
        /// </summary>
        static ParameterViewConfigurationXML () {
            localElementDictionary = new System.Collections.Generic.Dictionary<XName, Type>();
            BuildElementDictionary();
        }
        
        public ParameterViewConfigurationXML() {
        }
        
        /// <summary>
        /// Reads and writes the single MaterialParameterViewConfiguration child through the base
        /// class's GetElement and SetElement. The cast relies on that name being registered in
        /// localElementDictionary with MaterialParameterViewConfigurationLocalType, which tells the
        /// runtime which wrapper to build for the child.
        /// </summary>
        public ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType MaterialParameterViewConfiguration {
            get {
                return ((ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType)(base.GetElement(XName.Get("MaterialParameterViewConfiguration", ""))));
            }
            set {
                base.SetElement(XName.Get("MaterialParameterViewConfiguration", ""), value);
            }
        }
        
        /// <summary>
        /// Same pattern for the WorkTypeParameterViewConfiguration child. Every name in this file
        /// is looked up in the empty namespace, so elements placed in a namespace would not match
        /// these lookups.
        /// </summary>
        public ParameterViewConfigurationXML.WorkTypeParameterViewConfigurationLocalType WorkTypeParameterViewConfiguration {
            get {
                return ((ParameterViewConfigurationXML.WorkTypeParameterViewConfigurationLocalType)(base.GetElement(XName.Get("WorkTypeParameterViewConfiguration", ""))));
            }
            set {
                base.SetElement(XName.Get("WorkTypeParameterViewConfiguration", ""), value);
            }
        }
        
        /// <summary>
        /// Hands the runtime the shared name-to-type map. The explicit interface implementation
        /// keeps it off the class's public surface.
        /// </summary>
        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
        Dictionary<XName, Type> IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        /// <summary>
        /// The root element name, in the empty namespace, that this type stands for.
        /// </summary>
        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName {
            get {
                return XName.Get("ParameterViewConfigurationXML", "");
            }
        }
        
        /// <summary>
        /// Reports the type as declared inline, as every class here does.
        /// </summary>
        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                return SchemaOrigin.Inline;
            }
        }
        
        /// <summary>
        /// Every class here returns LinqToXsdTypeManager.Instance, the same manager passed to the
        /// conversion operators and typed lists, so type lookups all go through one manager.
        /// </summary>
        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager
        {
            get
            {
                return LinqToXsdTypeManager.Instance;
            }
        }

        /// <summary>
        /// Returns a copy made by XTypedServices, typed as XTypedElement; callers cast it back to
        /// ParameterViewConfigurationXML to use the typed properties.
        /// </summary>
        public override XTypedElement Clone() {
            return XTypedServices.CloneXTypedElement(this);
        }
        
        /// <summary>
        /// Each name may be added only once, because Dictionary.Add throws ArgumentException on a
        /// duplicate key and that would break the static constructor. A new typed child of the root
        /// needs both an entry here and a property.
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("MaterialParameterViewConfiguration", ""), typeof(MaterialParameterViewConfigurationLocalType));
            localElementDictionary.Add(XName.Get("WorkTypeParameterViewConfiguration", ""), typeof(WorkTypeParameterViewConfigurationLocalType));
        }
        
        /// <summary>
        /// Returns ContentModelEntity.Default rather than a sequence, so the root declares no order
        /// for its two children, unlike the nested types that build a SequenceContentModelEntity.
        /// </summary>
        ContentModelEntity IXMetaData.GetContentModel() {
            return ContentModelEntity.Default;
        }
        
        [Diagnostics.DebuggerStepThroughAttribute()]
        [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
        public partial class MaterialParameterViewConfigurationLocalType : XTypedElement, IXMetaData
        {
            
            /// <summary>
            /// Cache for the list returned by MaterialParameterView. It stays null until the getter
            /// or setter first binds a list to this element.
            /// </summary>
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            private XTypedList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType> MaterialParameterViewField;
            
            /// <summary>
            /// Holds one entry, mapping MaterialParameterView to MaterialParameterViewLocalType, so
            /// list items come back as that nested type.
            /// </summary>
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            private static System.Collections.Generic.Dictionary<XName, Type> localElementDictionary;
            
            /// <summary>
            /// Built once by the static constructor and returned from GetContentModel. It declares
            /// MaterialParameterView as the named child of a sequence.
            /// </summary>
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel;
            
            /// <summary>
            /// Wraps a MaterialParameterViewConfiguration element on its own, for code that holds
            /// the XElement rather than the typed root.
            /// </summary>
            public static explicit operator ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType (XElement xe) {
                return XTypedServices.ToXTypedElement<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            /// <summary>
            /// Same order as the root: create the dictionary, fill it, then build the content
            /// model. Only the first two steps depend on each other.
            /// </summary>
            static MaterialParameterViewConfigurationLocalType () {
                localElementDictionary = new System.Collections.Generic.Dictionary<XName, Type>();
                BuildElementDictionary();
                // A sequence with one named entry, the repeated MaterialParameterView element. The
                // runtime reaches it through GetContentModel.
                contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {
                            new NamedContentModelEntity(XName.Get("MaterialParameterView", ""))});
            }
            
            public MaterialParameterViewConfigurationLocalType() {
            }
            
            /// <summary>
            /// Exposes the MaterialParameterView children as a list. For an element with three such
            /// children, Count is 3 and index 0 is the first of them in the document.
            /// </summary>
            public System.Collections.Generic.IList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType> MaterialParameterView {
                get {
                    // Binds the list lazily on the first read. Later reads return the same object,
                    // so a reference a caller keeps stays in step with the element.
                    if ((this.MaterialParameterViewField == null)) {
                        this.MaterialParameterViewField = new XTypedList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType>(this, LinqToXsdTypeManager.Instance, XName.Get("MaterialParameterView", ""));
                    }
                    return this.MaterialParameterViewField;
                }
                // Three cases: null clears the cache; with no list yet, a new list is initialised
                // from value; otherwise the existing list gets the new items.
                set {
                    // Assigning null clears only the cached field. The setter removes no child
                    // elements itself, and the next read binds a fresh list to this element.
                    if ((value == null)) {
                        this.MaterialParameterViewField = null;
                    }
                    else {
                        if ((this.MaterialParameterViewField == null)) {
                            // Initialize creates a list tied to this element and the
                            // MaterialParameterView name, and fills it from value.
                            this.MaterialParameterViewField = XTypedList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("MaterialParameterView", ""));
                        }
                        else {
                            // Reuses the list that is already bound and replaces its contents
                            // through SetList, so references handed out earlier by the getter see
                            // the new items.
                            Xml.Schema.Linq.XTypedServices.SetList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType>(this.MaterialParameterViewField, value);
                        }
                    }
                }
            }
            
            /// <summary>
            /// Exposes the one-entry map built by the static constructor.
            /// </summary>
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            Dictionary<XName, Type> IXMetaData.LocalElementsDictionary {
                get {
                    return localElementDictionary;
                }
            }
            
            /// <summary>
            /// MaterialParameterViewConfiguration is the name the root's property uses to reach
            /// this element.
            /// </summary>
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName {
                get {
                    return XName.Get("MaterialParameterViewConfiguration", "");
                }
            }
            
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
                    return SchemaOrigin.Inline;
                }
            }
            
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            /// <summary>
            /// Copy via XTypedServices; cast the result back to this nested type.
            /// </summary>
            public override XTypedElement Clone() {
                return XTypedServices.CloneXTypedElement(this);
            }
            
            /// <summary>
            /// The only entry lets the runtime build MaterialParameterViewLocalType for each list
            /// item; the list property's item type must match it.
            /// </summary>
            private static void BuildElementDictionary() {
                localElementDictionary.Add(XName.Get("MaterialParameterView", ""), typeof(MaterialParameterViewLocalType));
            }
            
            /// <summary>
            /// Returns the sequence model made once in the static constructor, so every instance
            /// shares it.
            /// </summary>
            ContentModelEntity IXMetaData.GetContentModel() {
                return contentModel;
            }
            
            [Diagnostics.DebuggerStepThroughAttribute()]
            [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
            [Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
            public partial class MaterialParameterViewLocalType : XTypedElement, IXMetaData
            {
                
                /// <summary>
                /// One entry, CustomRules to CustomRulesLocalType, filled by the static
                /// constructor.
                /// </summary>
                [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                private static System.Collections.Generic.Dictionary<XName, Type> localElementDictionary;
                
                /// <summary>
                /// Wraps a single MaterialParameterView element taken straight from an XElement.
                /// </summary>
                public static explicit operator ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType (XElement xe) {
                    return XTypedServices.ToXTypedElement<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType>(xe, LinqToXsdTypeManager.Instance);
                }
                
                /// <summary>
                /// Creates the dictionary before filling it, for the same reason as the root's
                /// static constructor.
                /// </summary>
                static MaterialParameterViewLocalType () {
                    localElementDictionary = new System.Collections.Generic.Dictionary<XName, Type>();
                    BuildElementDictionary();
                }
                
                public MaterialParameterViewLocalType() {
                }
                
                /// <summary>
                /// Reads and writes the CustomRules child through GetElement and SetElement. The
                /// cast depends on the CustomRules entry in localElementDictionary.
                /// </summary>
                public ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType CustomRules {
                    get {
                        return ((ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType)(base.GetElement(XName.Get("CustomRules", ""))));
                    }
                    set {
                        base.SetElement(XName.Get("CustomRules", ""), value);
                    }
                }
                
                /// <summary>
                /// MatPropId is an attribute, not a child element. It is parsed and written with
                /// the built-in xs:string datatype, so the getter and the setter use one
                /// conversion.
                /// </summary>
                public string MatPropId {
                    get {
                        // ParseValue takes the attribute found by base.Attribute and converts its
                        // text through the string datatype.
                        return Xml.Schema.Linq.XTypedServices.ParseValue<string>(base.Attribute(XName.Get("MatPropId", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
                    }
                    set {
                        base.SetAttribute(XName.Get("MatPropId", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
                    }
                }
                
                /// <summary>
                /// DefaultView is another string attribute, handled exactly like MatPropId.
                /// </summary>
                public string DefaultView {
                    get {
                        return Xml.Schema.Linq.XTypedServices.ParseValue<string>(base.Attribute(XName.Get("DefaultView", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
                    }
                    set {
                        // SetAttribute writes the value through the same xs:string datatype the
                        // getter parses with.
                        base.SetAttribute(XName.Get("DefaultView", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
                    }
                }
                
                [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                Dictionary<XName, Type> IXMetaData.LocalElementsDictionary {
                    get {
                        return localElementDictionary;
                    }
                }
                
                [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                XName IXMetaData.SchemaName {
                    get {
                        // The element name that ties this type to the MaterialParameterView list
                        // items.
                        return XName.Get("MaterialParameterView", "");
                    }
                }
                
                [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                SchemaOrigin IXMetaData.TypeOrigin {
                    get {
                        return SchemaOrigin.Inline;
                    }
                }
                
                [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                ILinqToXsdTypeManager IXMetaData.TypeManager {
                    get {
                        return LinqToXsdTypeManager.Instance;
                    }
                }
                
                /// <summary>
                /// Copy via XTypedServices; cast the result back to MaterialParameterViewLocalType.
                /// </summary>
                public override XTypedElement Clone() {
                    return XTypedServices.CloneXTypedElement(this);
                }
                
                /// <summary>
                /// Registers CustomRules so the CustomRules property's cast receives a
                /// CustomRulesLocalType.
                /// </summary>
                private static void BuildElementDictionary() {
                    localElementDictionary.Add(XName.Get("CustomRules", ""), typeof(CustomRulesLocalType));
                }
                
                /// <summary>
                /// Default content model: no child order is declared for the CustomRules child.
                /// </summary>
                ContentModelEntity IXMetaData.GetContentModel() {
                    return ContentModelEntity.Default;
                }
                
                [Diagnostics.DebuggerStepThroughAttribute()]
                [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
                [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
                [Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
                public partial class CustomRulesLocalType : XTypedElement, IXMetaData
                {
                    
                    /// <summary>
                    /// Cache for the ForceDropdownOnTooLongValueRule list. It stays null until
                    /// first read or assigned.
                    /// </summary>
                    [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                    private XTypedList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceDropdownOnTooLongValueRuleLocalType> ForceDropdownOnTooLongValueRuleField;
                    
                    /// <summary>
                    /// Separate cache for the ForceViewRule list. The two rule lists never share a
                    /// field or items.
                    /// </summary>
                    [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                    private XTypedList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceViewRuleLocalType> ForceViewRuleField;
                    
                    /// <summary>
                    /// Maps both rule element names to their nested rule types and is filled once.
                    /// </summary>
                    [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                    private static System.Collections.Generic.Dictionary<XName, Type> localElementDictionary;
                    
                    /// <summary>
                    /// Wraps a lone CustomRules element from an XElement.
                    /// </summary>
                    public static explicit operator ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType (XElement xe) {
                        return XTypedServices.ToXTypedElement<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType>(xe, LinqToXsdTypeManager.Instance);
                    }
                    
                    /// <summary>
                    /// Runs once: creates the dictionary, then registers the two rule names.
                    /// </summary>
                    static CustomRulesLocalType () {
                        localElementDictionary = new System.Collections.Generic.Dictionary<XName, Type>();
                        BuildElementDictionary();
                    }
                    
                    public CustomRulesLocalType() {
                    }
                    
                    /// <summary>
                    /// Lists the ForceDropdownOnTooLongValueRule children of this CustomRules
                    /// element, binding the list on the first read and returning the same list
                    /// afterwards.
                    /// </summary>
                    public System.Collections.Generic.IList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceDropdownOnTooLongValueRuleLocalType> ForceDropdownOnTooLongValueRule {
                        get {
                            if ((this.ForceDropdownOnTooLongValueRuleField == null)) {
                                this.ForceDropdownOnTooLongValueRuleField = new XTypedList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceDropdownOnTooLongValueRuleLocalType>(this, LinqToXsdTypeManager.Instance, XName.Get("ForceDropdownOnTooLongValueRule", ""));
                            }
                            return this.ForceDropdownOnTooLongValueRuleField;
                        }
                        // Same three cases as the other list setters: null only clears the cache,
                        // with no list yet Initialize binds and fills one, and an existing list is
                        // refilled through SetList.
                        set {
                            if ((value == null)) {
                                this.ForceDropdownOnTooLongValueRuleField = null;
                            }
                            else {
                                if ((this.ForceDropdownOnTooLongValueRuleField == null)) {
                                    this.ForceDropdownOnTooLongValueRuleField = XTypedList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceDropdownOnTooLongValueRuleLocalType>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("ForceDropdownOnTooLongValueRule", ""));
                                }
                                else {
                                    Xml.Schema.Linq.XTypedServices.SetList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceDropdownOnTooLongValueRuleLocalType>(this.ForceDropdownOnTooLongValueRuleField, value);
                                }
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Lists the ForceViewRule children. This list is bound under its own element
                    /// name, so it holds only ForceViewRule items and the dropdown rules stay in
                    /// the other list.
                    /// </summary>
                    public System.Collections.Generic.IList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceViewRuleLocalType> ForceViewRule {
                        get {
                            if ((this.ForceViewRuleField == null)) {
                                this.ForceViewRuleField = new XTypedList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceViewRuleLocalType>(this, LinqToXsdTypeManager.Instance, XName.Get("ForceViewRule", ""));
                            }
                            return this.ForceViewRuleField;
                        }
                        // Null clears only the cached list; otherwise the list is either created
                        // by Initialize or refilled in place by SetList.
                        set {
                            if ((value == null)) {
                                this.ForceViewRuleField = null;
                            }
                            else {
                                if ((this.ForceViewRuleField == null)) {
                                    this.ForceViewRuleField = XTypedList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceViewRuleLocalType>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("ForceViewRule", ""));
                                }
                                else {
                                    Xml.Schema.Linq.XTypedServices.SetList<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceViewRuleLocalType>(this.ForceViewRuleField, value);
                                }
                            }
                        }
                    }
                    
                    [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                    Dictionary<XName, Type> IXMetaData.LocalElementsDictionary {
                        get {
                            return localElementDictionary;
                        }
                    }
                    
                    [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                    XName IXMetaData.SchemaName {
                        get {
                            // CustomRules is the name MaterialParameterViewLocalType registers for
                            // this type.
                            return XName.Get("CustomRules", "");
                        }
                    }
                    
                    [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                    SchemaOrigin IXMetaData.TypeOrigin {
                        get {
                            return SchemaOrigin.Inline;
                        }
                    }
                    
                    [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                    ILinqToXsdTypeManager IXMetaData.TypeManager {
                        get {
                            return LinqToXsdTypeManager.Instance;
                        }
                    }
                    
                    /// <summary>
                    /// Copy via XTypedServices; cast the result back to CustomRulesLocalType.
                    /// </summary>
                    public override XTypedElement Clone() {
                        return XTypedServices.CloneXTypedElement(this);
                    }
                    
                    /// <summary>
                    /// Two entries, one per rule list. Each list's item type must match the type
                    /// registered here, or the items would not come back as the expected rule
                    /// class.
                    /// </summary>
                    private static void BuildElementDictionary() {
                        localElementDictionary.Add(XName.Get("ForceDropdownOnTooLongValueRule", ""), typeof(ForceDropdownOnTooLongValueRuleLocalType));
                        localElementDictionary.Add(XName.Get("ForceViewRule", ""), typeof(ForceViewRuleLocalType));
                    }
                    
                    /// <summary>
                    /// Default content model, so no order is declared between the two rule lists.
                    /// </summary>
                    ContentModelEntity IXMetaData.GetContentModel() {
                        return ContentModelEntity.Default;
                    }
                    
                    [Diagnostics.DebuggerStepThroughAttribute()]
                    [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
                    [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
                    [Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
                    public partial class ForceDropdownOnTooLongValueRuleLocalType
                         : MaterialRule, IXMetaData
                    {
                        
                        /// <summary>
                        /// Filled by the static constructor with the one name that also appears in
                        /// the content model.
                        /// </summary>
                        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                        private static System.Collections.Generic.Dictionary<XName, Type> localElementDictionary;
                        
                        /// <summary>
                        /// Sequence model built once and shared by all instances.
                        /// </summary>
                        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                        private static ContentModelEntity contentModel;
                        
                        /// <summary>
                        /// Wraps a single ForceDropdownOnTooLongValueRule element from an XElement.
                        /// </summary>
                        public static explicit operator ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceDropdownOnTooLongValueRuleLocalType (XElement xe) {
                            return XTypedServices.ToXTypedElement<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceDropdownOnTooLongValueRuleLocalType>(xe, LinqToXsdTypeManager.Instance);
                        }
                        
                        /// <summary>
                        /// Creates and fills the dictionary first, then builds the content model.
                        /// </summary>
                        static ForceDropdownOnTooLongValueRuleLocalType () {
                            localElementDictionary = new System.Collections.Generic.Dictionary<XName, Type>();
                            BuildElementDictionary();
                            // Declares MaterialCompatibilitySettings as the named child in
                            // sequence. ForceViewRuleLocalType declares the same child.
                            contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {
                                        new NamedContentModelEntity(XName.Get("MaterialCompatibilitySettings", ""))});
                        }
                        
                        public ForceDropdownOnTooLongValueRuleLocalType() {
                        }
                        
                        /// <summary>
                        /// Threshold is an int attribute converted through the built-in xs:int
                        /// datatype, whose range is that of Int32, -2147483648 to 2147483647.
                        /// </summary>
                        public int Threshold {
                            get {
                                // Parses the attribute text as xs:int; for example Threshold="40"
                                // reads back as 40.
                                return Xml.Schema.Linq.XTypedServices.ParseValue<int>(base.Attribute(XName.Get("Threshold", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Int).Datatype);
                            }
                            set {
                                // Writes through the same xs:int datatype; assigning 40 stores the
                                // attribute text "40".
                                base.SetAttribute(XName.Get("Threshold", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Int).Datatype);
                            }
                        }

                        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                        Dictionary<XName, Type> IXMetaData.LocalElementsDictionary {
                            get {
                                return localElementDictionary;
                            }
                        }
                        
                        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                        XName IXMetaData.SchemaName {
                            get {
                                // The element name under which CustomRules lists this rule.
                                return XName.Get("ForceDropdownOnTooLongValueRule", "");
                            }
                        }
                        
                        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                        SchemaOrigin IXMetaData.TypeOrigin {
                            get {
                                return SchemaOrigin.Inline;
                            }
                        }
                        
                        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                        ILinqToXsdTypeManager IXMetaData.TypeManager {
                            get {
                                return LinqToXsdTypeManager.Instance;
                            }
                        }
                        
                        /// <summary>
                        /// Copy via XTypedServices; cast the result back to this rule type.
                        /// </summary>
                        public override XTypedElement Clone() {
                            return XTypedServices.CloneXTypedElement(this);
                        }
                        
                        /// <summary>
                        /// Registers the same name the content model declares, which keeps the
                        /// dictionary and the model in step.
                        /// </summary>
                        private static void BuildElementDictionary() {
                            localElementDictionary.Add(XName.Get("MaterialCompatibilitySettings", ""), typeof(void));
                        }
                        
                        /// <summary>
                        /// Returns the shared sequence model from the static constructor.
                        /// </summary>
                        ContentModelEntity IXMetaData.GetContentModel() {
                            return contentModel;
                        }
                    }
                    
                    [Diagnostics.DebuggerStepThroughAttribute()]
                    [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
                    [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
                    [Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
                    public partial class ForceViewRuleLocalType
                         : MaterialRule, IXMetaData
                    {
                        
                        /// <summary>
                        /// Map with one entry, filled once by the static constructor.
                        /// </summary>
                        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                        private static System.Collections.Generic.Dictionary<XName, Type> localElementDictionary;
                        
                        /// <summary>
                        /// Sequence model shared by every ForceViewRule instance.
                        /// </summary>
                        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                        private static ContentModelEntity contentModel;
                        
                        /// <summary>
                        /// Wraps a single ForceViewRule element from an XElement.
                        /// </summary>
                        public static explicit operator ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceViewRuleLocalType (XElement xe) {
                            return XTypedServices.ToXTypedElement<ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType.MaterialParameterViewLocalType.CustomRulesLocalType.ForceViewRuleLocalType>(xe, LinqToXsdTypeManager.Instance);
                        }
                        
                        /// <summary>
                        /// Same order as the other static constructors: dictionary first, then
                        /// content model.
                        /// </summary>
                        static ForceViewRuleLocalType () {
                            localElementDictionary = new System.Collections.Generic.Dictionary<XName, Type>();
                            BuildElementDictionary();
                            // Lists MaterialCompatibilitySettings as the one named child, the same
                            // child as the dropdown rule.
                            contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {
                                        new NamedContentModelEntity(XName.Get("MaterialCompatibilitySettings", ""))});
                        }
                        
                        public ForceViewRuleLocalType() {
                        }
                        
                        /// <summary>
                        /// View is a string attribute and the only member this rule adds to its
                        /// base type. It is read and written with the xs:string datatype.
                        /// </summary>
                        public string View {
                            get {
                                return Xml.Schema.Linq.XTypedServices.ParseValue<string>(base.Attribute(XName.Get("View", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
                            }
                            set {
                                // The setter writes through the same datatype the getter parses
                                // with.
                                base.SetAttribute(XName.Get("View", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
                            }
                        }
                        
                        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                        Dictionary<XName, Type> IXMetaData.LocalElementsDictionary {
                            get {
                                return localElementDictionary;
                            }
                        }
                        
                        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                        XName IXMetaData.SchemaName {
                            get {
                                // The element name under which CustomRules lists this rule.
                                return XName.Get("ForceViewRule", "");
                            }
                        }
                        
                        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                        SchemaOrigin IXMetaData.TypeOrigin {
                            get {
                                return SchemaOrigin.Inline;
                            }
                        }
                        
                        [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
                        ILinqToXsdTypeManager IXMetaData.TypeManager {
                            get {
                                return LinqToXsdTypeManager.Instance;
                            }
                        }
                        
                        /// <summary>
                        /// Copy via XTypedServices; cast the result back to ForceViewRuleLocalType.
                        /// </summary>
                        public override XTypedElement Clone() {
                            return XTypedServices.CloneXTypedElement(this);
                        }
                        
                        /// <summary>
                        /// Mirrors the name declared by the content model.
                        /// </summary>
                        private static void BuildElementDictionary() {
                            localElementDictionary.Add(XName.Get("MaterialCompatibilitySettings", ""), typeof(void));
                        }
                        
                        /// <summary>
                        /// Returns the sequence model built once in the static constructor.
                        /// </summary>
                        ContentModelEntity IXMetaData.GetContentModel() {
                            return contentModel;
                        }
                    }
                }
            }
        }
        
        [Diagnostics.DebuggerStepThroughAttribute()]
        [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
        public partial class WorkTypeParameterViewConfigurationLocalType : XTypedElement, IXMetaData
        {
            
            /// <summary>
            /// Cache for the Parameter list. Its items are ParameterViewConfiguration, a type
            /// declared outside this class.
            /// </summary>
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            private XTypedList<ParameterViewConfiguration> ParameterField;
            
            /// <summary>
            /// Cache for the ParameterGroup list, with items of type
            /// ParameterGroupViewConfiguration.
            /// </summary>
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            private XTypedList<ParameterGroupViewConfiguration> ParameterGroupField;
            
            /// <summary>
            /// Maps Parameter and ParameterGroup to their item types and is filled once.
            /// </summary>
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            private static System.Collections.Generic.Dictionary<XName, Type> localElementDictionary;
            
            /// <summary>
            /// Sequence model that names Parameter before ParameterGroup.
            /// </summary>
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel;
            
            /// <summary>
            /// Wraps a WorkTypeParameterViewConfiguration element taken straight from an XElement.
            /// </summary>
            public static explicit operator ParameterViewConfigurationXML.WorkTypeParameterViewConfigurationLocalType (XElement xe) {
                return XTypedServices.ToXTypedElement<ParameterViewConfigurationXML.WorkTypeParameterViewConfigurationLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            /// <summary>
            /// Creates the dictionary, fills it, then builds the two-entry sequence model.
            /// </summary>
            static WorkTypeParameterViewConfigurationLocalType () {
                localElementDictionary = new System.Collections.Generic.Dictionary<XName, Type>();
                BuildElementDictionary();
                // The entries are in order, Parameter first and ParameterGroup second; this is the
                // child order the runtime receives through GetContentModel.
                contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {
                            new NamedContentModelEntity(XName.Get("Parameter", "")),
                            new NamedContentModelEntity(XName.Get("ParameterGroup", ""))});
            }
            
            public WorkTypeParameterViewConfigurationLocalType() {
            }
            
            /// <summary>
            /// Lists the Parameter children, binding the list on the first read and returning the
            /// same list afterwards.
            /// </summary>
            public System.Collections.Generic.IList<ParameterViewConfiguration> Parameter {
                get {
                    if ((this.ParameterField == null)) {
                        this.ParameterField = new XTypedList<ParameterViewConfiguration>(this, LinqToXsdTypeManager.Instance, XName.Get("Parameter", ""));
                    }
                    return this.ParameterField;
                }
                // Null clears only the cache; otherwise the list is created by Initialize or
                // refilled through SetList.
                set {
                    if ((value == null)) {
                        this.ParameterField = null;
                    }
                    else {
                        if ((this.ParameterField == null)) {
                            this.ParameterField = XTypedList<ParameterViewConfiguration>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("Parameter", ""));
                        }
                        else {
                            Xml.Schema.Linq.XTypedServices.SetList<ParameterViewConfiguration>(this.ParameterField, value);
                        }
                    }
                }
            }
            
            /// <summary>
            /// Lists the ParameterGroup children in its own list, separate from Parameter.
            /// </summary>
            public System.Collections.Generic.IList<ParameterGroupViewConfiguration> ParameterGroup {
                get {
                    if ((this.ParameterGroupField == null)) {
                        this.ParameterGroupField = new XTypedList<ParameterGroupViewConfiguration>(this, LinqToXsdTypeManager.Instance, XName.Get("ParameterGroup", ""));
                    }
                    return this.ParameterGroupField;
                }
                // Same three cases as the Parameter setter.
                set {
                    if ((value == null)) {
                        this.ParameterGroupField = null;
                    }
                    else {
                        if ((this.ParameterGroupField == null)) {
                            this.ParameterGroupField = XTypedList<ParameterGroupViewConfiguration>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("ParameterGroup", ""));
                        }
                        else {
                            Xml.Schema.Linq.XTypedServices.SetList<ParameterGroupViewConfiguration>(this.ParameterGroupField, value);
                        }
                    }
                }
            }
            
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            Dictionary<XName, Type> IXMetaData.LocalElementsDictionary {
                get {
                    return localElementDictionary;
                }
            }
            
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName {
                get {
                    // The name the root's WorkTypeParameterViewConfiguration property uses for
                    // this child.
                    return XName.Get("WorkTypeParameterViewConfiguration", "");
                }
            }
            
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
                    return SchemaOrigin.Inline;
                }
            }
            
            [Diagnostics.DebuggerBrowsableAttribute(Diagnostics.DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager
            {
                get
                {
                    return LinqToXsdTypeManager.Instance;
                }
            }

            /// <summary>
            /// Copy via XTypedServices; cast the result back to
            /// WorkTypeParameterViewConfigurationLocalType.
            /// </summary>
            public override XTypedElement Clone() {
                return XTypedServices.CloneXTypedElement(this);
            }
            
            /// <summary>
            /// Both list item types must stay registered here, and each name only once, because a
            /// duplicate key makes Dictionary.Add throw inside the static constructor.
            /// </summary>
            private static void BuildElementDictionary() {
                localElementDictionary.Add(XName.Get("Parameter", ""), typeof(ParameterViewConfiguration));
                localElementDictionary.Add(XName.Get("ParameterGroup", ""), typeof(ParameterGroupViewConfiguration));
            }
            
            /// <summary>
            /// Returns the shared two-entry sequence model.
            /// </summary>
            ContentModelEntity IXMetaData.GetContentModel() {
                return contentModel;
            }
        }
    }
#pragma warning restore 1591
