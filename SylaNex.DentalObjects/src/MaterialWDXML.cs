/*
 * Typed LINQ to XSD wrappers over a material XML element: the outer class exposes an Id attribute
 * and two child elements, one holding numeric parameters and one holding textual parameters, each
 * wrapped by a nested class. An element is wrapped through the explicit XElement conversions,
 * which delegate to XTypedServices with the shared LinqToXsdTypeManager instance. The typed
 * properties then read and write the XML through the base element and attribute methods. Each
 * class fills a static name-to-type dictionary in its static constructor, and its IXMetaData
 * members expose that dictionary, the schema name, the type manager and a content model to the
 * library.
 */
using Xml.Schema.Linq;
    
    public partial class MaterialWDXML : XTypedElement, IXMetaData {
        
        /// <summary>
        /// Maps each child element name to the wrapper type for that child. It is shared by all
        /// instances and filled once by the static constructor.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary;
        
        /// <summary>
        /// Wraps an existing XElement as this type by delegating to XTypedServices with the shared
        /// type manager. This is the entry point for material XML that was parsed elsewhere.
        /// </summary>
        public static explicit operator MaterialWDXML(System.Xml.Linq.XElement xe) {
            return XTypedServices.ToXTypedElement<MaterialWDXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        /// Runs once before the type is first used. The dictionary must be created before
        /// BuildElementDictionary adds to it, or the Add calls would hit a null reference.
        /// </summary>
        static MaterialWDXML() {
            localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
            BuildElementDictionary();
        }
        
        public MaterialWDXML() {
        }
        
        /// <summary>
        /// The getter looks up the MaterialNumericParameters child by name through the base class
        /// and casts it to the nested wrapper type. The setter passes the value to SetElement under
        /// the same name, which matches the key registered in BuildElementDictionary.
        /// </summary>
        public MaterialNumericParametersLocalType MaterialNumericParameters {
            get {
                return ((MaterialNumericParametersLocalType)(base.GetElement(System.Xml.Linq.XName.Get("MaterialNumericParameters", ""))));
            }
            set {
                base.SetElement(System.Xml.Linq.XName.Get("MaterialNumericParameters", ""), value);
            }
        }
        
        /// <summary>
        /// Works the same way as MaterialNumericParameters, but for the textual parameters child
        /// and its own nested wrapper type.
        /// </summary>
        public MaterialTextualParametersLocalType MaterialTextualParameters {
            get {
                return ((MaterialTextualParametersLocalType)(base.GetElement(System.Xml.Linq.XName.Get("MaterialTextualParameters", ""))));
            }
            set {
                base.SetElement(System.Xml.Linq.XName.Get("MaterialTextualParameters", ""), value);
            }
        }
        
        /// <summary>
        /// Id is stored as an attribute, not a child element. Both directions use the built-in XML
        /// Schema string datatype: the getter parses the attribute through ParseValue, and the
        /// setter writes through SetAttribute with that same datatype.
        /// </summary>
        public string Id {
            get {
                return XTypedServices.ParseValue<string>(base.Attribute(System.Xml.Linq.XName.Get("Id", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set {
                base.SetAttribute(System.Xml.Linq.XName.Get("Id", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        /// <summary>
        /// Explicit IXMetaData members can only be reached through the interface and are hidden
        /// from the debugger. They hand the library this type's lookup table, schema name, origin
        /// and type manager.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        /// <summary>
        /// Must stay equal to the name of the element this class wraps.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Xml.Linq.XName IXMetaData.SchemaName {
            get {
                return System.Xml.Linq.XName.Get("MaterialWDXML", "");
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                return SchemaOrigin.Clr;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }
        
        /// <summary>
        /// Builds the copy through XTypedServices.CloneXTypedElement for this exact class. Callers
        /// receive an XTypedElement and must cast it back to MaterialWDXML.
        /// </summary>
        public override XTypedElement Clone() {
            return XTypedServices.CloneXTypedElement<MaterialWDXML>(this);
        }
        
        /// <summary>
        /// Registers both child element names. Dictionary.Add throws on a duplicate key, so a
        /// repeated name here would make the static constructor, and with it the whole type, fail
        /// to initialize.
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(System.Xml.Linq.XName.Get("MaterialNumericParameters", ""), typeof(MaterialNumericParametersLocalType));
            localElementDictionary.Add(System.Xml.Linq.XName.Get("MaterialTextualParameters", ""), typeof(MaterialTextualParametersLocalType));
        }
        
        /// <summary>
        /// Unlike the nested classes, the outer type returns ContentModelEntity.Default instead of
        /// an explicit sequence of child names.
        /// </summary>
        ContentModelEntity IXMetaData.GetContentModel() {
            return ContentModelEntity.Default;
        }
        
        public partial class MaterialNumericParametersLocalType : XTypedElement, IXMetaData {
            /// <summary>
            /// Cached list wrapper for the repeated MaterialNumericParameter children. It stays
            /// null until the property getter or setter first creates it.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private XTypedList<WorkTypeNumericParameterXML> MaterialNumericParameterField;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private XTypedList<WorkTypeNumericParameterEnumerativeXML> MaterialNumericParameterEnumerativeField;
            /// <summary>
            /// Both static members are built once per type by the static constructor and shared by
            /// every instance.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel;
            public static explicit operator MaterialNumericParametersLocalType(System.Xml.Linq.XElement xe) {
                return XTypedServices.ToXTypedElement<MaterialNumericParametersLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            /// <summary>
            /// Builds the name-to-type table first, then the sequence content model. The sequence
            /// lists MaterialNumericParameter before MaterialNumericParameterEnumerative, and that
            /// order is the child order it describes.
            /// </summary>
            static MaterialNumericParametersLocalType() {
                localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
                BuildElementDictionary();
                contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {
                            new NamedContentModelEntity(System.Xml.Linq.XName.Get("MaterialNumericParameter", "")),
                            new NamedContentModelEntity(System.Xml.Linq.XName.Get("MaterialNumericParameterEnumerative", ""))});
            }
            public MaterialNumericParametersLocalType() {
            }
            /// <summary>
            /// Lazy list: the first get creates an XTypedList bound to this element and the child
            /// name. Later gets return that same instance until the setter replaces or clears the
            /// field.
            /// </summary>
            public System.Collections.Generic.IList<WorkTypeNumericParameterXML> MaterialNumericParameter {
                get {
                    if ((MaterialNumericParameterField == null)) {
                        MaterialNumericParameterField = new XTypedList<WorkTypeNumericParameterXML>(
                                this, LinqToXsdTypeManager.Instance, System.Xml.Linq.XName.Get("MaterialNumericParameter", ""));
                    }
                    return MaterialNumericParameterField;
                }
                // Handles three cases. A null value drops the cached list field. A value with no
                // cached list builds a new list from that value through Initialize. A value with
                // an existing list replaces its contents through SetList and keeps the same list
                // object. For example, assigning a two-item list after the getter has already run
                // reuses the cached list and fills it from those two items.
                set {
                    if ((value == null)) {
                        MaterialNumericParameterField = null;
                    }
                    else {
                        if ((MaterialNumericParameterField == null)) {
                            MaterialNumericParameterField = XTypedList<WorkTypeNumericParameterXML>.Initialize(
                                    this, LinqToXsdTypeManager.Instance, value, System.Xml.Linq.XName.Get("MaterialNumericParameter", ""));
                        }
                        else {
                            XTypedServices.SetList<WorkTypeNumericParameterXML>(MaterialNumericParameterField, value);
                        }
                    }
                }
            }
            /// <summary>
            /// Follows the same lazy getter and three-case setter as MaterialNumericParameter, but
            /// for the enumerative children and with its own cached field.
            /// </summary>
            public System.Collections.Generic.IList<WorkTypeNumericParameterEnumerativeXML> MaterialNumericParameterEnumerative {
                get {
                    if ((MaterialNumericParameterEnumerativeField == null)) {
                        MaterialNumericParameterEnumerativeField = new XTypedList<WorkTypeNumericParameterEnumerativeXML>(
                                this, LinqToXsdTypeManager.Instance, System.Xml.Linq.XName.Get("MaterialNumericParameterEnumerative", ""));
                    }
                    return MaterialNumericParameterEnumerativeField;
                }
                set {
                    if ((value == null)) {
                        MaterialNumericParameterEnumerativeField = null;
                    }
                    else {
                        if ((MaterialNumericParameterEnumerativeField == null)) {
                            MaterialNumericParameterEnumerativeField = XTypedList<WorkTypeNumericParameterEnumerativeXML>.Initialize(
                                    this, LinqToXsdTypeManager.Instance, value, System.Xml.Linq.XName.Get("MaterialNumericParameterEnumerative", ""));
                        }
                        else {
                            XTypedServices.SetList<WorkTypeNumericParameterEnumerativeXML>(MaterialNumericParameterEnumerativeField, value);
                        }
                    }
                }
            }
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> IXMetaData.LocalElementsDictionary {
                get {
                    return localElementDictionary;
                }
            }
            /// <summary>
            /// Schema name of this nested element, the same name the outer class uses to read and
            /// write this child.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            System.Xml.Linq.XName IXMetaData.SchemaName {
                get {
                    return System.Xml.Linq.XName.Get("MaterialNumericParameters", "");
                }
            }
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
                    return SchemaOrigin.Clr;
                }
            }
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            /// <summary>
            /// Copies through XTypedServices typed to this nested class, so the result can be cast
            /// back to MaterialNumericParametersLocalType.
            /// </summary>
            public override XTypedElement Clone() {
                return XTypedServices.CloneXTypedElement<MaterialNumericParametersLocalType>(this);
            }
            /// <summary>
            /// Registers the two repeated child names with their wrapper types. The same name
            /// strings appear in the list properties and in the content model.
            /// </summary>
            private static void BuildElementDictionary() {
                localElementDictionary.Add(System.Xml.Linq.XName.Get("MaterialNumericParameter", ""), typeof(WorkTypeNumericParameterXML));
                localElementDictionary.Add(System.Xml.Linq.XName.Get("MaterialNumericParameterEnumerative", ""), typeof(WorkTypeNumericParameterEnumerativeXML));
            }
            /// <summary>
            /// Returns the sequence model built once in the static constructor, not a new object
            /// per call.
            /// </summary>
            ContentModelEntity IXMetaData.GetContentModel() {
                return contentModel;
            }
        }
        
        public partial class MaterialTextualParametersLocalType : XTypedElement, IXMetaData {
            /// <summary>
            /// Cached list wrapper for the repeated MaterialTextualParameter children. It stays
            /// null until the property first creates it.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private XTypedList<WorkTypeTextualParameterXML> MaterialTextualParameterField;
            /// <summary>
            /// Static lookup table and content model, shared by all instances and set up once by
            /// the static constructor.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel;
            public static explicit operator MaterialTextualParametersLocalType(System.Xml.Linq.XElement xe) {
                return XTypedServices.ToXTypedElement<MaterialTextualParametersLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            /// <summary>
            /// Same setup as the numeric wrapper, but the sequence here holds only
            /// MaterialTextualParameter.
            /// </summary>
            static MaterialTextualParametersLocalType() {
                localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
                BuildElementDictionary();
                contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {
                            new NamedContentModelEntity(System.Xml.Linq.XName.Get("MaterialTextualParameter", "")),
                            });
            }
            public MaterialTextualParametersLocalType() {
            }
            /// <summary>
            /// The first get creates an XTypedList bound to this element and the
            /// MaterialTextualParameter name, and caches it for later gets.
            /// </summary>
            public System.Collections.Generic.IList<WorkTypeTextualParameterXML> MaterialTextualParameter {
                get {
                    if ((MaterialTextualParameterField == null)) {
                        MaterialTextualParameterField = new XTypedList<WorkTypeTextualParameterXML>(
                                this, LinqToXsdTypeManager.Instance, System.Xml.Linq.XName.Get("MaterialTextualParameter", ""));
                    }
                    return MaterialTextualParameterField;
                }
                // A null value drops the cached list. Otherwise a new list is built through
                // Initialize, or the existing one is refilled through SetList while the same
                // object is kept.
                set {
                    if ((value == null)) {
                        MaterialTextualParameterField = null;
                    }
                    else {
                        if ((MaterialTextualParameterField == null)) {
                            MaterialTextualParameterField = XTypedList<WorkTypeTextualParameterXML>.Initialize(
                                    this, LinqToXsdTypeManager.Instance, value, System.Xml.Linq.XName.Get("MaterialTextualParameter", ""));
                        }
                        else {
                            XTypedServices.SetList<WorkTypeTextualParameterXML>(MaterialTextualParameterField, value);
                        }
                    }
                }
            }
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> IXMetaData.LocalElementsDictionary {
                get {
                    return localElementDictionary;
                }
            }
            /// <summary>
            /// Must stay equal to the child name the outer class uses for the textual parameters
            /// element.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            System.Xml.Linq.XName IXMetaData.SchemaName {
                get {
                    return System.Xml.Linq.XName.Get("MaterialTextualParameters", "");
                }
            }
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
                    return SchemaOrigin.Clr;
                }
            }
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            /// <summary>
            /// Returns an XTypedElement built by CloneXTypedElement for this nested class, which
            /// callers cast back.
            /// </summary>
            public override XTypedElement Clone() {
                return XTypedServices.CloneXTypedElement<MaterialTextualParametersLocalType>(this);
            }
            /// <summary>
            /// Only one child name is registered here. A second Add with the same name would throw
            /// during type initialization.
            /// </summary>
            private static void BuildElementDictionary() {
                localElementDictionary.Add(System.Xml.Linq.XName.Get("MaterialTextualParameter", ""), typeof(WorkTypeTextualParameterXML));
            }
            /// <summary>
            /// Returns the single-entry sequence model shared by every instance.
            /// </summary>
            ContentModelEntity IXMetaData.GetContentModel() {
                return contentModel;
            }
        }
    }
