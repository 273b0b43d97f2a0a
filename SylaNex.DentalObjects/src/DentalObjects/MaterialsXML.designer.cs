#pragma warning disable 1591
    
    public class MaterialsXML : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData
    {
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
        
        /// <summary>
        ///Cast operator overload to support explicit cast from XElement
        ///</summary>
        public static explicit operator MaterialsXML(global::System.Xml.Linq.XElement xe)
        {
            return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<MaterialsXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        static MaterialsXML()
        {
            localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
            BuildElementDictionary();
        }
        
        /// <summary>
        ///Default constructor
        ///</summary>
        public MaterialsXML()
        {
        }
        
        public MaterialFilterDefinitionLocalType MaterialFilterDefinition
        {
            get
            {
                return ((MaterialFilterDefinitionLocalType)(base.GetElement(global::System.Xml.Linq.XName.Get("MaterialFilterDefinition", ""))));
            }
            set
            {
                base.SetElement(global::System.Xml.Linq.XName.Get("MaterialFilterDefinition", ""), value);
            }
        }
        
        public string MaterialSortOrderRaw
        {
            get
            {
                return global::Xml.Schema.Linq.XTypedServices.ParseValue<string>(base.GetElement(global::System.Xml.Linq.XName.Get("MaterialSortOrderRaw", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set
            {
                base.SetElement(global::System.Xml.Linq.XName.Get("MaterialSortOrderRaw", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        public MaterialListLayoutLocalType MaterialListLayout
        {
            get
            {
                return ((MaterialListLayoutLocalType)(base.GetElement(global::System.Xml.Linq.XName.Get("MaterialListLayout", ""))));
            }
            set
            {
                base.SetElement(global::System.Xml.Linq.XName.Get("MaterialListLayout", ""), value);
            }
        }
        
        public MaterialImagesLocalType MaterialImages
        {
            get
            {
                return ((MaterialImagesLocalType)(base.GetElement(global::System.Xml.Linq.XName.Get("MaterialImages", ""))));
            }
            set
            {
                base.SetElement(global::System.Xml.Linq.XName.Get("MaterialImages", ""), value);
            }
        }
        
        public MaterialPropertiesLocalType MaterialProperties
        {
            get
            {
                return ((MaterialPropertiesLocalType)(base.GetElement(global::System.Xml.Linq.XName.Get("MaterialProperties", ""))));
            }
            set
            {
                base.SetElement(global::System.Xml.Linq.XName.Get("MaterialProperties", ""), value);
            }
        }
        
        public MaterialListLocalType MaterialList
        {
            get
            {
                return ((MaterialListLocalType)(base.GetElement(global::System.Xml.Linq.XName.Get("MaterialList", ""))));
            }
            set
            {
                base.SetElement(global::System.Xml.Linq.XName.Get("MaterialList", ""), value);
            }
        }
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
        {
            get
            {
                return localElementDictionary;
            }
        }
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
         global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName
        {
            get
            {
                return global::System.Xml.Linq.XName.Get("MaterialsXML", "");
            }
        }
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
         global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin
        {
            get
            {
                return global::Xml.Schema.Linq.SchemaOrigin.Inline;
            }
        }
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
         global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager
        {
            get
            {
                return LinqToXsdTypeManager.Instance;
            }
        }
        
        /// <summary>
        ///Creates a deep copy of the current MaterialsXML object
        ///</summary>
        public override global::Xml.Schema.Linq.XTypedElement Clone()
        {
            return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<MaterialsXML>(this);
        }
        
        private static void BuildElementDictionary()
        {
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialFilterDefinition", ""), typeof(MaterialFilterDefinitionLocalType));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialSortOrderRaw", ""), typeof(string));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialListLayout", ""), typeof(MaterialListLayoutLocalType));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialImages", ""), typeof(MaterialImagesLocalType));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialProperties", ""), typeof(MaterialPropertiesLocalType));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialList", ""), typeof(MaterialListLocalType));
        }
        
        /// <summary>
        ///An object representation of an unnamed xsd:sequence local particle
        ///</summary>
        public class MaterialFilterDefinitionLocalType : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData
        {
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static global::Xml.Schema.Linq.ContentModelEntity contentModel;
            
            /// <summary>
            ///Cast operator overload to support explicit cast from XElement
            ///</summary>
            public static explicit operator MaterialFilterDefinitionLocalType(global::System.Xml.Linq.XElement xe)
            {
                return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<MaterialFilterDefinitionLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            static MaterialFilterDefinitionLocalType()
            {
                localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
                BuildElementDictionary();
                contentModel = new global::Xml.Schema.Linq.SequenceContentModelEntity(new global::Xml.Schema.Linq.ContentModelEntity[] {
                            new global::Xml.Schema.Linq.NamedContentModelEntity(global::System.Xml.Linq.XName.Get("MaterialFilterList", "")),
                            new global::Xml.Schema.Linq.NamedContentModelEntity(global::System.Xml.Linq.XName.Get("AlwaysShow", ""))});
            }
            
            /// <summary>
            ///Default constructor
            ///</summary>
            public MaterialFilterDefinitionLocalType()
            {
            }
            
            public MaterialFilterListLocalType MaterialFilterList
            {
                get
                {
                    return ((MaterialFilterListLocalType)(base.GetElement(global::System.Xml.Linq.XName.Get("MaterialFilterList", ""))));
                }
                set
                {
                    base.SetElement(global::System.Xml.Linq.XName.Get("MaterialFilterList", ""), value);
                }
            }
            
            public AlwaysShowLocalType AlwaysShow
            {
                get
                {
                    return ((AlwaysShowLocalType)(base.GetElement(global::System.Xml.Linq.XName.Get("AlwaysShow", ""))));
                }
                set
                {
                    base.SetElement(global::System.Xml.Linq.XName.Get("AlwaysShow", ""), value);
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
            {
                get
                {
                    return localElementDictionary;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName
            {
                get
                {
                    return global::System.Xml.Linq.XName.Get("MaterialFilterDefinition", "");
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin
            {
                get
                {
                    return global::Xml.Schema.Linq.SchemaOrigin.Inline;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager
            {
                get
                {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            /// <summary>
            ///Creates a deep copy of the current MaterialFilterDefinitionLocalType object
            ///</summary>
            public override global::Xml.Schema.Linq.XTypedElement Clone()
            {
                return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<MaterialFilterDefinitionLocalType>(this);
            }
            
            private static void BuildElementDictionary()
            {
                localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialFilterList", ""), typeof(MaterialFilterListLocalType));
                localElementDictionary.Add(global::System.Xml.Linq.XName.Get("AlwaysShow", ""), typeof(AlwaysShowLocalType));
            }
            
            global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel()
            {
                return contentModel;
            }
            
            /// <summary>
            ///An object representation of an unnamed xsd:sequence local particle
            ///</summary>
            public class MaterialFilterListLocalType : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData
            {
                
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                private global::Xml.Schema.Linq.XTypedList<MaterialFilterLocalType> MaterialFilterField;
                
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
                
                /// <summary>
                ///Cast operator overload to support explicit cast from XElement
                ///</summary>
                public static explicit operator MaterialFilterListLocalType(global::System.Xml.Linq.XElement xe)
                {
                    return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<MaterialFilterListLocalType>(xe, LinqToXsdTypeManager.Instance);
                }
                
                static MaterialFilterListLocalType()
                {
                    localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
                    BuildElementDictionary();
                }
                
                /// <summary>
                ///Default constructor
                ///</summary>
                public MaterialFilterListLocalType()
                {
                }
                
                public global::System.Collections.Generic.IList<MaterialFilterLocalType> MaterialFilter
                {
                    get
                    {
                        if ((this.MaterialFilterField == null))
                        {
                            this.MaterialFilterField = new global::Xml.Schema.Linq.XTypedList<MaterialFilterLocalType>(this, LinqToXsdTypeManager.Instance, global::System.Xml.Linq.XName.Get("MaterialFilter", ""));
                        }
                        return this.MaterialFilterField;
                    }
                    set
                    {
                        if ((value == null))
                        {
                            this.MaterialFilterField = null;
                        }
                        else
                        {
                            if ((this.MaterialFilterField == null))
                            {
                                this.MaterialFilterField = global::Xml.Schema.Linq.XTypedList<MaterialFilterLocalType>.Initialize(this, LinqToXsdTypeManager.Instance, value, global::System.Xml.Linq.XName.Get("MaterialFilter", ""));
                            }
                            else
                            {
                                global::Xml.Schema.Linq.XTypedServices.SetList(this.MaterialFilterField, value);
                            }
                        }
                    }
                }
                
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
                {
                    get
                    {
                        return localElementDictionary;
                    }
                }
                
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                 global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName
                {
                    get
                    {
                        return global::System.Xml.Linq.XName.Get("MaterialFilterList", "");
                    }
                }
                
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                 global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin
                {
                    get
                    {
                        return global::Xml.Schema.Linq.SchemaOrigin.Inline;
                    }
                }
                
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                 global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager
                {
                    get
                    {
                        return LinqToXsdTypeManager.Instance;
                    }
                }
                
                /// <summary>
                ///Creates a deep copy of the current MaterialFilterListLocalType object
                ///</summary>
                public override global::Xml.Schema.Linq.XTypedElement Clone()
                {
                    return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<MaterialFilterListLocalType>(this);
                }
                
                private static void BuildElementDictionary()
                {
                    localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialFilter", ""), typeof(MaterialFilterLocalType));
                }
                
                global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel()
                {
                    return global::Xml.Schema.Linq.ContentModelEntity.Default;
                }
                
                /// <summary>
                ///An object representation of an unnamed xsd:sequence local particle
                ///</summary>
                public class MaterialFilterLocalType : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData
                {
                    
                    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                    private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
                    
                    /// <summary>
                    ///Cast operator overload to support explicit cast from XElement
                    ///</summary>
                    public static explicit operator MaterialFilterLocalType(global::System.Xml.Linq.XElement xe)
                    {
                        return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<MaterialFilterLocalType>(xe, LinqToXsdTypeManager.Instance);
                    }
                    
                    static MaterialFilterLocalType()
                    {
                        localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
                        BuildElementDictionary();
                    }
                    
                    /// <summary>
                    ///Default constructor
                    ///</summary>
                    public MaterialFilterLocalType()
                    {
                    }
                    
                    public string Keyword
                    {
                        get
                        {
                            return global::Xml.Schema.Linq.XTypedServices.ParseValue<string>(base.GetElement(global::System.Xml.Linq.XName.Get("Keyword", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
                        }
                        set
                        {
                            base.SetElement(global::System.Xml.Linq.XName.Get("Keyword", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
                        }
                    }
                    
                    public string Regexp
                    {
                        get
                        {
                            return global::Xml.Schema.Linq.XTypedServices.ParseValue<string>(base.GetElement(global::System.Xml.Linq.XName.Get("Regexp", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
                        }
                        set
                        {
                            base.SetElement(global::System.Xml.Linq.XName.Get("Regexp", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
                        }
                    }
                    
                    public System.Nullable<bool> IsDefault
                    {
                        get
                        {
                            global::System.Xml.Linq.XElement e = base.GetElement(global::System.Xml.Linq.XName.Get("IsDefault", ""));
                            if ((e == null))
                            {
                                return default(System.Nullable<bool>);
                            }
                            return global::Xml.Schema.Linq.XTypedServices.ParseValue<bool>(e, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
                        }
                        set
                        {
                            base.SetElement(global::System.Xml.Linq.XName.Get("IsDefault", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
                        }
                    }
                    
                    public System.Nullable<bool> IsOptional
                    {
                        get
                        {
                            global::System.Xml.Linq.XAttribute a = base.Attribute(global::System.Xml.Linq.XName.Get("IsOptional", ""));
                            if ((a == null))
                            {
                                return default(System.Nullable<bool>);
                            }
                            return global::Xml.Schema.Linq.XTypedServices.ParseValue<bool>(a, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
                        }
                        set
                        {
                            base.SetAttribute(global::System.Xml.Linq.XName.Get("IsOptional", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
                        }
                    }
                    
                    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                    global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
                    {
                        get
                        {
                            return localElementDictionary;
                        }
                    }
                    
                    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                     global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName
                    {
                        get
                        {
                            return global::System.Xml.Linq.XName.Get("MaterialFilter", "");
                        }
                    }
                    
                    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                     global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin
                    {
                        get
                        {
                            return global::Xml.Schema.Linq.SchemaOrigin.Inline;
                        }
                    }
                    
                    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                     global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager
                    {
                        get
                        {
                            return LinqToXsdTypeManager.Instance;
                        }
                    }
                    
                    /// <summary>
                    ///Creates a deep copy of the current MaterialFilterLocalType object
                    ///</summary>
                    public override global::Xml.Schema.Linq.XTypedElement Clone()
                    {
                        return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<MaterialFilterLocalType>(this);
                    }
                    
                    private static void BuildElementDictionary()
                    {
                        localElementDictionary.Add(global::System.Xml.Linq.XName.Get("Keyword", ""), typeof(string));
                        localElementDictionary.Add(global::System.Xml.Linq.XName.Get("Regexp", ""), typeof(string));
                        localElementDictionary.Add(global::System.Xml.Linq.XName.Get("IsDefault", ""), typeof(bool));
                    }
                    
                    global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel()
                    {
                        return global::Xml.Schema.Linq.ContentModelEntity.Default;
                    }
                }
            }
            
            /// <summary>
            ///An object representation of an unnamed xsd:sequence local particle
            ///</summary>
            public class AlwaysShowLocalType : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData
            {
                
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                private global::Xml.Schema.Linq.XSimpleList<string> stringField;
                
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
                
                /// <summary>
                ///Cast operator overload to support explicit cast from XElement
                ///</summary>
                public static explicit operator AlwaysShowLocalType(global::System.Xml.Linq.XElement xe)
                {
                    return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<AlwaysShowLocalType>(xe, LinqToXsdTypeManager.Instance);
                }
                
                static AlwaysShowLocalType()
                {
                    localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
                    BuildElementDictionary();
                }
                
                /// <summary>
                ///Default constructor
                ///</summary>
                public AlwaysShowLocalType()
                {
                }
                
                public global::System.Collections.Generic.IList<string> @string
                {
                    get
                    {
                        if ((this.stringField == null))
                        {
                            this.stringField = new global::Xml.Schema.Linq.XSimpleList<string>(this, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype, global::System.Xml.Linq.XName.Get("string", ""));
                        }
                        return this.stringField;
                    }
                    set
                    {
                        if ((value == null))
                        {
                            this.stringField = null;
                        }
                        else
                        {
                            if ((this.stringField == null))
                            {
                                this.stringField = global::Xml.Schema.Linq.XSimpleList<string>.Initialize(this, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype, value, global::System.Xml.Linq.XName.Get("string", ""));
                            }
                            else
                            {
                                global::Xml.Schema.Linq.XTypedServices.SetList(this.stringField, value);
                            }
                        }
                    }
                }
                
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
                {
                    get
                    {
                        return localElementDictionary;
                    }
                }
                
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                 global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName
                {
                    get
                    {
                        return global::System.Xml.Linq.XName.Get("AlwaysShow", "");
                    }
                }
                
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                 global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin
                {
                    get
                    {
                        return global::Xml.Schema.Linq.SchemaOrigin.Inline;
                    }
                }
                
                [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                 global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager
                {
                    get
                    {
                        return LinqToXsdTypeManager.Instance;
                    }
                }
                
                /// <summary>
                ///Creates a deep copy of the current AlwaysShowLocalType object
                ///</summary>
                public override global::Xml.Schema.Linq.XTypedElement Clone()
                {
                    return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<AlwaysShowLocalType>(this);
                }
                
                private static void BuildElementDictionary()
                {
                    localElementDictionary.Add(global::System.Xml.Linq.XName.Get("string", ""), typeof(string));
                }
                
                global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel()
                {
                    return global::Xml.Schema.Linq.ContentModelEntity.Default;
                }
            }
        }
        
        /// <summary>
        ///An object representation of an unnamed xsd:sequence local particle
        ///</summary>
        public class MaterialListLayoutLocalType : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData
        {
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
            
            /// <summary>
            ///Cast operator overload to support explicit cast from XElement
            ///</summary>
            public static explicit operator MaterialListLayoutLocalType(global::System.Xml.Linq.XElement xe)
            {
                return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<MaterialListLayoutLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            static MaterialListLayoutLocalType()
            {
                localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
                BuildElementDictionary();
            }
            
            /// <summary>
            ///Default constructor
            ///</summary>
            public MaterialListLayoutLocalType()
            {
            }
            
            public uint Columns
            {
                get
                {
                    return global::Xml.Schema.Linq.XTypedServices.ParseValue<uint>(base.GetElement(global::System.Xml.Linq.XName.Get("Columns", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.UnsignedInt).Datatype);
                }
                set
                {
                    base.SetElement(global::System.Xml.Linq.XName.Get("Columns", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.UnsignedInt).Datatype);
                }
            }
            
            public uint RowHeight
            {
                get
                {
                    return global::Xml.Schema.Linq.XTypedServices.ParseValue<uint>(base.GetElement(global::System.Xml.Linq.XName.Get("RowHeight", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.UnsignedInt).Datatype);
                }
                set
                {
                    base.SetElement(global::System.Xml.Linq.XName.Get("RowHeight", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.UnsignedInt).Datatype);
                }
            }
            
            public bool ShowMaterialName
            {
                get
                {
                    return global::Xml.Schema.Linq.XTypedServices.ParseValue<bool>(base.GetElement(global::System.Xml.Linq.XName.Get("ShowMaterialName", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
                }
                set
                {
                    base.SetElement(global::System.Xml.Linq.XName.Get("ShowMaterialName", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
                }
            }
            
            public bool ShowShadow
            {
                get
                {
                    return global::Xml.Schema.Linq.XTypedServices.ParseValue<bool>(base.GetElement(global::System.Xml.Linq.XName.Get("ShowShadow", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
                }
                set
                {
                    base.SetElement(global::System.Xml.Linq.XName.Get("ShowShadow", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
            {
                get
                {
                    return localElementDictionary;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName
            {
                get
                {
                    return global::System.Xml.Linq.XName.Get("MaterialListLayout", "");
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin
            {
                get
                {
                    return global::Xml.Schema.Linq.SchemaOrigin.Inline;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager
            {
                get
                {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            /// <summary>
            ///Creates a deep copy of the current MaterialListLayoutLocalType object
            ///</summary>
            public override global::Xml.Schema.Linq.XTypedElement Clone()
            {
                return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<MaterialListLayoutLocalType>(this);
            }
            
            private static void BuildElementDictionary()
            {
                localElementDictionary.Add(global::System.Xml.Linq.XName.Get("Columns", ""), typeof(uint));
                localElementDictionary.Add(global::System.Xml.Linq.XName.Get("RowHeight", ""), typeof(uint));
                localElementDictionary.Add(global::System.Xml.Linq.XName.Get("ShowMaterialName", ""), typeof(bool));
                localElementDictionary.Add(global::System.Xml.Linq.XName.Get("ShowShadow", ""), typeof(bool));
            }
            
            global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel()
            {
                return global::Xml.Schema.Linq.ContentModelEntity.Default;
            }
        }
        
        /// <summary>
        ///An object representation of an unnamed xsd:sequence local particle
        ///</summary>
        public class MaterialImagesLocalType : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData
        {
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private global::Xml.Schema.Linq.XTypedList<MaterialImageXML> MaterialImageField;
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static global::Xml.Schema.Linq.ContentModelEntity contentModel;
            
            /// <summary>
            ///Cast operator overload to support explicit cast from XElement
            ///</summary>
            public static explicit operator MaterialImagesLocalType(global::System.Xml.Linq.XElement xe)
            {
                return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<MaterialImagesLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            static MaterialImagesLocalType()
            {
                localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
                BuildElementDictionary();
                contentModel = new global::Xml.Schema.Linq.SequenceContentModelEntity(new global::Xml.Schema.Linq.ContentModelEntity[] {
                            new global::Xml.Schema.Linq.NamedContentModelEntity(global::System.Xml.Linq.XName.Get("MaterialImage", ""))});
            }
            
            /// <summary>
            ///Default constructor
            ///</summary>
            public MaterialImagesLocalType()
            {
            }
            
            public global::System.Collections.Generic.IList<MaterialImageXML> MaterialImage
            {
                get
                {
                    if ((this.MaterialImageField == null))
                    {
                        this.MaterialImageField = new global::Xml.Schema.Linq.XTypedList<MaterialImageXML>(this, LinqToXsdTypeManager.Instance, global::System.Xml.Linq.XName.Get("MaterialImage", ""));
                    }
                    return this.MaterialImageField;
                }
                set
                {
                    if ((value == null))
                    {
                        this.MaterialImageField = null;
                    }
                    else
                    {
                        if ((this.MaterialImageField == null))
                        {
                            this.MaterialImageField = global::Xml.Schema.Linq.XTypedList<MaterialImageXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, global::System.Xml.Linq.XName.Get("MaterialImage", ""));
                        }
                        else
                        {
                            global::Xml.Schema.Linq.XTypedServices.SetList(this.MaterialImageField, value);
                        }
                    }
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
            {
                get
                {
                    return localElementDictionary;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName
            {
                get
                {
                    return global::System.Xml.Linq.XName.Get("MaterialImages", "");
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin
            {
                get
                {
                    return global::Xml.Schema.Linq.SchemaOrigin.Inline;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager
            {
                get
                {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            /// <summary>
            ///Creates a deep copy of the current MaterialImagesLocalType object
            ///</summary>
            public override global::Xml.Schema.Linq.XTypedElement Clone()
            {
                return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<MaterialImagesLocalType>(this);
            }
            
            private static void BuildElementDictionary()
            {
                localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialImage", ""), typeof(MaterialImageXML));
            }
            
            global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel()
            {
                return contentModel;
            }
        }
        
        /// <summary>
        ///An object representation of an unnamed xsd:sequence local particle
        ///</summary>
        public class MaterialPropertiesLocalType : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData
        {
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private global::Xml.Schema.Linq.XTypedList<MaterialPropertyXML> MaterialPropertyField;
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static global::Xml.Schema.Linq.ContentModelEntity contentModel;
            
            /// <summary>
            ///Cast operator overload to support explicit cast from XElement
            ///</summary>
            public static explicit operator MaterialPropertiesLocalType(global::System.Xml.Linq.XElement xe)
            {
                return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<MaterialPropertiesLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            static MaterialPropertiesLocalType()
            {
                localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
                BuildElementDictionary();
                contentModel = new global::Xml.Schema.Linq.SequenceContentModelEntity(new global::Xml.Schema.Linq.ContentModelEntity[] {
                            new global::Xml.Schema.Linq.NamedContentModelEntity(global::System.Xml.Linq.XName.Get("MaterialProperty", ""))});
            }
            
            /// <summary>
            ///Default constructor
            ///</summary>
            public MaterialPropertiesLocalType()
            {
            }
            
            public global::System.Collections.Generic.IList<MaterialPropertyXML> MaterialProperty
            {
                get
                {
                    if ((this.MaterialPropertyField == null))
                    {
                        this.MaterialPropertyField = new global::Xml.Schema.Linq.XTypedList<MaterialPropertyXML>(this, LinqToXsdTypeManager.Instance, global::System.Xml.Linq.XName.Get("MaterialProperty", ""));
                    }
                    return this.MaterialPropertyField;
                }
                set
                {
                    if ((value == null))
                    {
                        this.MaterialPropertyField = null;
                    }
                    else
                    {
                        if ((this.MaterialPropertyField == null))
                        {
                            this.MaterialPropertyField = global::Xml.Schema.Linq.XTypedList<MaterialPropertyXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, global::System.Xml.Linq.XName.Get("MaterialProperty", ""));
                        }
                        else
                        {
                            global::Xml.Schema.Linq.XTypedServices.SetList(this.MaterialPropertyField, value);
                        }
                    }
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
            {
                get
                {
                    return localElementDictionary;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName
            {
                get
                {
                    return global::System.Xml.Linq.XName.Get("MaterialProperties", "");
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin
            {
                get
                {
                    return global::Xml.Schema.Linq.SchemaOrigin.Inline;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager
            {
                get
                {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            /// <summary>
            ///Creates a deep copy of the current MaterialPropertiesLocalType object
            ///</summary>
            public override global::Xml.Schema.Linq.XTypedElement Clone()
            {
                return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<MaterialPropertiesLocalType>(this);
            }
            
            private static void BuildElementDictionary()
            {
                localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialProperty", ""), typeof(MaterialPropertyXML));
            }
            
            global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel()
            {
                return contentModel;
            }
        }
        
        /// <summary>
        ///An object representation of an unnamed xsd:sequence local particle
        ///</summary>
        public class MaterialListLocalType : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData
        {
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private global::Xml.Schema.Linq.XTypedList<MaterialXML> MaterialField;
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
            
            /// <summary>
            ///Cast operator overload to support explicit cast from XElement
            ///</summary>
            public static explicit operator MaterialListLocalType(global::System.Xml.Linq.XElement xe)
            {
                return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<MaterialListLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            static MaterialListLocalType()
            {
                localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
                BuildElementDictionary();
            }
            
            /// <summary>
            ///Default constructor
            ///</summary>
            public MaterialListLocalType()
            {
            }
            
            public global::System.Collections.Generic.IList<MaterialXML> Material
            {
                get
                {
                    if ((this.MaterialField == null))
                    {
                        this.MaterialField = new global::Xml.Schema.Linq.XTypedList<MaterialXML>(this, LinqToXsdTypeManager.Instance, global::System.Xml.Linq.XName.Get("Material", ""));
                    }
                    return this.MaterialField;
                }
                set
                {
                    if ((value == null))
                    {
                        this.MaterialField = null;
                    }
                    else
                    {
                        if ((this.MaterialField == null))
                        {
                            this.MaterialField = global::Xml.Schema.Linq.XTypedList<MaterialXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, global::System.Xml.Linq.XName.Get("Material", ""));
                        }
                        else
                        {
                            global::Xml.Schema.Linq.XTypedServices.SetList(this.MaterialField, value);
                        }
                    }
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
            {
                get
                {
                    return localElementDictionary;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName
            {
                get
                {
                    return global::System.Xml.Linq.XName.Get("MaterialList", "");
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin
            {
                get
                {
                    return global::Xml.Schema.Linq.SchemaOrigin.Inline;
                }
            }
            
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
             global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager
            {
                get
                {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            /// <summary>
            ///Creates a deep copy of the current MaterialListLocalType object
            ///</summary>
            public override global::Xml.Schema.Linq.XTypedElement Clone()
            {
                return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<MaterialListLocalType>(this);
            }
            
            private static void BuildElementDictionary()
            {
                localElementDictionary.Add(global::System.Xml.Linq.XName.Get("Material", ""), typeof(MaterialXML));
            }
            
            global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel()
            {
                return global::Xml.Schema.Linq.ContentModelEntity.Default;
            }
        }

        /// <summary>
        ///Get the ContentModel of the current type. This is mainly used by LINQ to XSD internal and One may not use this directly in its own code
        ///</summary>
        global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel()
        {
            return global::Xml.Schema.Linq.ContentModelEntity.Default;
        }
    }
#pragma warning restore 1591
