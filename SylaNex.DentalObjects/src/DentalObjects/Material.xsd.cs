    
    
    /// <summary>
    /// MaterialXML gives typed access to an XML element that describes a material, without parsing
    /// the element into separate fields. Each property reads or writes a child element with an
    /// unqualified name and converts its text through a built-in XML Schema datatype: string,
    /// anyUri or boolean. Two nested wrapper types model the repeated children:
    /// MaterialParametersLocalType holds MaterialParameterXML items and
    /// CompatibleMaterialNamesLocalType holds MaterialId strings. Static constructors fill per-type
    /// dictionaries that map child names to CLR types. The explicit IXMetaData members expose those
    /// dictionaries, the schema names, content models and LinqToXsdTypeManager.Instance so the LINQ
    /// to XSD runtime can resolve children. The scalar getters call GetElement on every access, so
    /// they reflect the current state of the underlying tree rather than a cached value.
    /// </summary>
    public class MaterialXML : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData {

        /// <summary>
        /// Casting hands the XElement to the runtime together with the shared type manager, so
        /// (MaterialXML)element yields this typed view instead of a plain XElement.
        /// </summary>
        public static explicit operator MaterialXML(System.Xml.Linq.XElement xe) {
            return Xml.Schema.Linq.XTypedServices.ToXTypedElement<MaterialXML>(xe, LinqToXsdTypeManager.Instance);
        }

        public MaterialXML() {
        }

        /// <summary>
        /// The name is built with an empty namespace, so a child ImageName element that carries any
        /// namespace will not be found by this getter or replaced by the setter.
        /// </summary>
        public string ImageName {
            get {
                return Xml.Schema.Linq.XTypedServices.ParseValue<string>(this.GetElement(global::System.Xml.Linq.XName.Get("ImageName", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("ImageName", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        public string ShortName {
            get {
                return Xml.Schema.Linq.XTypedServices.ParseValue<string>(this.GetElement(global::System.Xml.Linq.XName.Get("ShortName", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("ShortName", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        public string DisplayName {
            get {
                return Xml.Schema.Linq.XTypedServices.ParseValue<string>(this.GetElement(global::System.Xml.Linq.XName.Get("DisplayName", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("DisplayName", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        /// <summary>
        /// The text is converted through the anyUri datatype into a System.Uri, and the setter
        /// writes a Uri back through the same datatype.
        /// </summary>
        public System.Uri InfoPageUrl {
            get {
                return Xml.Schema.Linq.XTypedServices.ParseValue<System.Uri>(this.GetElement(global::System.Xml.Linq.XName.Get("InfoPageUrl", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.AnyUri).Datatype);
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("InfoPageUrl", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.AnyUri).Datatype);
            }
        }
        
        /// <summary>
        /// The type is nullable so a missing element can be told apart from an explicit false.
        /// </summary>
        public bool? NoBridgeConnectors {
            get {
                global::System.Xml.Linq.XElement x = this.GetElement(global::System.Xml.Linq.XName.Get("NoBridgeConnectors", ""));
                // An absent NoBridgeConnectors child yields null, and only an existing element is
                // parsed as an XML boolean.
                if ((x == null)) {
                    return null;
                }
                return Xml.Schema.Linq.XTypedServices.ParseValue<bool>(x, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
            }
            set {
                // The bool? value goes to SetElement unchanged, together with the boolean
                // datatype.
                this.SetElement(global::System.Xml.Linq.XName.Get("NoBridgeConnectors", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        /// The child element is wrapped through the nested type's explicit operator, so it is
        /// resolved with the same type manager as the parent.
        /// </summary>
        public MaterialXML.MaterialParametersLocalType MaterialParameters {
            get {
                return ((MaterialXML.MaterialParametersLocalType)(this.GetElement(global::System.Xml.Linq.XName.Get("MaterialParameters", ""))));
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("MaterialParameters", ""), value);
            }
        }
        
        /// <summary>
        /// This works the same way as MaterialParameters, but the child is wrapped as
        /// CompatibleMaterialNamesLocalType, whose items are plain strings.
        /// </summary>
        public MaterialXML.CompatibleMaterialNamesLocalType CompatibleMaterialNames {
            get {
                return ((MaterialXML.CompatibleMaterialNamesLocalType)(this.GetElement(global::System.Xml.Linq.XName.Get("CompatibleMaterialNames", ""))));
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("CompatibleMaterialNames", ""), value);
            }
        }
        
        /// <summary>
        /// The clone helper is typed as MaterialXML, so the copy keeps this class and is not
        /// returned as a bare XTypedElement.
        /// </summary>
        public override Xml.Schema.Linq.XTypedElement Clone() {
            return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<MaterialXML>(this);
        }

        /// <summary>
        /// This static map is shared by all instances and is filled once by the static constructor.
        /// Each child name maps to the CLR type the runtime should use for it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
        
        /// <summary>
        /// The dictionary has to exist before BuildElementDictionary runs, because that method only
        /// adds entries and would fail on a null field.
        /// </summary>
        static MaterialXML() {
            localElementDictionary = new System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
            BuildElementDictionary();
        }
        
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each child name may appear only once. The
        /// seven entries match the seven public properties. NoBridgeConnectors is registered as
        /// bool, not bool?, because the map records the value type of the element.
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("ImageName", ""), typeof(string));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("ShortName", ""), typeof(string));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("DisplayName", ""), typeof(string));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("InfoPageUrl", ""), typeof(global::System.Uri));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("NoBridgeConnectors", ""), typeof(bool));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialParameters", ""), typeof(MaterialXML.MaterialParametersLocalType));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("CompatibleMaterialNames", ""), typeof(MaterialXML.CompatibleMaterialNamesLocalType));
        }

        /// <summary>
        /// This is an explicit interface implementation, so the member is only reachable through an
        /// IXMetaData reference and stays out of the class's public surface.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        /// <summary>
        /// MaterialXML is reported as the schema name, in no namespace.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return global::System.Xml.Linq.XName.Get("MaterialXML", "");
            }
        }
        
        /// <summary>
        /// Fragment is the origin value reported for this type and for both nested types.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin {
            get {
                return global::Xml.Schema.Linq.SchemaOrigin.Fragment;
            }
        }
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }
        
        /// <summary>
        /// Unlike the nested types, the outer element gets no sequence model built from its
        /// children; it returns the library's default entity.
        /// </summary>
        global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return global::Xml.Schema.Linq.ContentModelEntity.Default;
        }

        /// <summary>
        /// This wraps the MaterialParameters child, whose content is a sequence of
        /// MaterialParameter elements. Each of those elements is exposed as a MaterialParameterXML.
        /// </summary>
        public class MaterialParametersLocalType : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData {
            
            /// <summary>
            /// The list wrapper is cached per instance. It stays null until the MaterialParameter
            /// property is first read or assigned.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private Xml.Schema.Linq.XTypedList<MaterialParameterXML> MaterialParameterField;
            
            public static explicit operator MaterialXML.MaterialParametersLocalType(System.Xml.Linq.XElement xe) {
                return Xml.Schema.Linq.XTypedServices.ToXTypedElement<MaterialXML.MaterialParametersLocalType>(xe, LinqToXsdTypeManager.Instance);
            }

            public MaterialParametersLocalType() {
            }
            
            /// <summary>
            /// The first read builds an XTypedList bound to this element and to the
            /// MaterialParameter name, so Add or Remove on the returned list work on child elements
            /// of this element.
            /// </summary>
            public System.Collections.Generic.IList<MaterialParameterXML> MaterialParameter {
                get {
                    if ((MaterialParameterField == null)) {
                        MaterialParameterField = new Xml.Schema.Linq.XTypedList<MaterialParameterXML>(this, LinqToXsdTypeManager.Instance, global::System.Xml.Linq.XName.Get("MaterialParameter", ""));
                    }
                    return MaterialParameterField;
                }
                set {
                    // Assigning null clears only the cached wrapper, and the next read builds a
                    // fresh list over the same element.
                    if ((value == null)) {
                        MaterialParameterField = null;
                    }
                    else {
                        // The first non-null assignment creates the wrapper from the supplied
                        // items through Initialize. Later assignments call SetList, which keeps
                        // the existing wrapper object, so a list reference obtained earlier stays
                        // the same object.
                        if ((MaterialParameterField == null)) {
                            MaterialParameterField = Xml.Schema.Linq.XTypedList<MaterialParameterXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, global::System.Xml.Linq.XName.Get("MaterialParameter", ""));
                        }
                        else {
                            Xml.Schema.Linq.XTypedServices.SetList(MaterialParameterField, value);
                        }
                    }
                }
            }
            
            public override Xml.Schema.Linq.XTypedElement Clone() {
                return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<MaterialXML.MaterialParametersLocalType>(this);
            }
        
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
            
            /// <summary>
            /// The steps run in a fixed order: the dictionary is created, then filled, and then the
            /// content model is stored for GetContentModel to return.
            /// </summary>
            static MaterialParametersLocalType() {
                localElementDictionary = new System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
                BuildElementDictionary();
                // The content model is a sequence with a single named entry, MaterialParameter,
                // which is the only child this element declares.
                contentModel = new Xml.Schema.Linq.SequenceContentModelEntity(new Xml.Schema.Linq.ContentModelEntity[] {
                            new Xml.Schema.Linq.NamedContentModelEntity(global::System.Xml.Linq.XName.Get("MaterialParameter", ""))});
            }
            
            /// <summary>
            /// Only one child name is registered, mapped to MaterialParameterXML so the runtime
            /// wraps each item in that type.
            /// </summary>
            private static void BuildElementDictionary() {
                localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialParameter", ""), typeof(MaterialParameterXML));
            }
        
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
                get {
                    return localElementDictionary;
                }
            }
            
            /// <summary>
            /// This is written once in the static constructor and is shared by all instances.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static Xml.Schema.Linq.ContentModelEntity contentModel;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName {
                get {
                    // The schema name reported here is the element name MaterialParameters, not
                    // the name of the nested class.
                    return global::System.Xml.Linq.XName.Get("MaterialParameters", "");
                }
            }
        
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin {
                get {
                    return global::Xml.Schema.Linq.SchemaOrigin.Fragment;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            /// <summary>
            /// This returns the sequence model built in the static constructor, which is not null
            /// once the type has been initialised.
            /// </summary>
            global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel() {
                return contentModel;
            }
        }

        /// <summary>
        /// This follows the same pattern as MaterialParametersLocalType, but its items are plain
        /// strings held in MaterialId child elements rather than typed elements.
        /// </summary>
        public class CompatibleMaterialNamesLocalType : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData {
            
            /// <summary>
            /// The simple-list wrapper is cached per instance and stays null until the MaterialId
            /// property is first read or assigned.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private Xml.Schema.Linq.XSimpleList<string> MaterialIdField;
            
            public static explicit operator MaterialXML.CompatibleMaterialNamesLocalType(System.Xml.Linq.XElement xe) {
                return Xml.Schema.Linq.XTypedServices.ToXTypedElement<MaterialXML.CompatibleMaterialNamesLocalType>(xe, LinqToXsdTypeManager.Instance);
            }

            public CompatibleMaterialNamesLocalType() {
            }
            
            /// <summary>
            /// Each string in the list corresponds to one MaterialId child element, converted
            /// through the XML string datatype.
            /// </summary>
            public System.Collections.Generic.IList<string> MaterialId {
                get {
                    if ((MaterialIdField == null)) {
                        // The first read binds the list to this element, the string datatype and
                        // the MaterialId name, so changes to the list act on MaterialId children.
                        MaterialIdField = new Xml.Schema.Linq.XSimpleList<string>(this, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype, global::System.Xml.Linq.XName.Get("MaterialId", ""));
                    }
                    return MaterialIdField;
                }
                set {
                    // As with MaterialParameter, null drops only the cached wrapper, and the next
                    // read rebuilds it.
                    if ((value == null)) {
                        MaterialIdField = null;
                    }
                    else {
                        // The first assignment builds the wrapper from the supplied strings
                        // through Initialize. Later assignments pass the new values to SetList on
                        // the wrapper that already exists.
                        if ((MaterialIdField == null)) {
                            MaterialIdField = Xml.Schema.Linq.XSimpleList<string>.Initialize(this, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype, value, global::System.Xml.Linq.XName.Get("MaterialId", ""));
                        }
                        else {
                            Xml.Schema.Linq.XTypedServices.SetList(MaterialIdField, value);
                        }
                    }
                }
            }
            
            public override Xml.Schema.Linq.XTypedElement Clone() {
                return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<MaterialXML.CompatibleMaterialNamesLocalType>(this);
            }
        
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
            
            /// <summary>
            /// The same order is needed here as in the sibling type: create the dictionary, fill
            /// it, then build the sequence model around MaterialId.
            /// </summary>
            static CompatibleMaterialNamesLocalType() {
                localElementDictionary = new System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
                BuildElementDictionary();
                contentModel = new Xml.Schema.Linq.SequenceContentModelEntity(new Xml.Schema.Linq.ContentModelEntity[] {
                            new Xml.Schema.Linq.NamedContentModelEntity(global::System.Xml.Linq.XName.Get("MaterialId", ""))});
            }
            
            /// <summary>
            /// MaterialId is registered as string, matching the datatype the property's list
            /// converts through.
            /// </summary>
            private static void BuildElementDictionary() {
                localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialId", ""), typeof(string));
            }
        
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
                get {
                    return localElementDictionary;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static Xml.Schema.Linq.ContentModelEntity contentModel;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName {
                get {
                    return global::System.Xml.Linq.XName.Get("CompatibleMaterialNames", "");
                }
            }
        
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin {
                get {
                    return global::Xml.Schema.Linq.SchemaOrigin.Fragment;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            /// <summary>
            /// This returns the static single-entry sequence for MaterialId, which the static
            /// constructor sets before any instance exists.
            /// </summary>
            global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel() {
                return contentModel;
            }
        }
    }
