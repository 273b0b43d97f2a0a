/*
 * Wraps XML elements as typed objects for three kinds of work-type parameter: numeric (minimum,
 * maximum, step and current value), numeric chosen from a list (default plus possible values) and
 * textual (a string value), each identified by a ParamId attribute. Every property reads or writes
 * a child element or attribute of the underlying element and converts text through an XML Schema
 * built-in datatype, so values like "1E3" come back as 1000. Each class has a static constructor
 * that fills a per-class map from child element name to CLR type. That map, the schema name and
 * LinqToXsdTypeManager.Instance are reported through IXMetaData for the LINQ to XSD runtime.
 * Warning 1591 (missing XML documentation) is turned off for the public members here.
 */
#pragma warning disable 1591

    /// <summary>
    /// Numeric parameter with optional bounds, step and value; all four children are doubles and
    /// each may be absent, so every getter returns a nullable.
    /// </summary>
    public class WorkTypeNumericParameterXML : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData
    {
        
        /// <summary>
        /// Shared by all instances; filled once by the static constructor and handed to the runtime
        /// through IXMetaData.LocalElementsDictionary.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary;
        
        public static explicit operator WorkTypeNumericParameterXML(System.Xml.Linq.XElement xe)
        {
            // Wraps an existing XElement as this class through the shared type manager, so
            // elements taken from a loaded document can be read with the typed properties below.
            return Xml.Schema.Linq.XTypedServices.ToXTypedElement<WorkTypeNumericParameterXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        static WorkTypeNumericParameterXML()
        {
            // The dictionary must exist before BuildElementDictionary adds to it; Dictionary.Add
            // would throw on a null field.
            localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
            BuildElementDictionary();
        }
        
        public WorkTypeNumericParameterXML() : 
                base()
        {
        }
        
        public System.Nullable<double> MinValue
        {
            get
            {
                // GetElement looks up the child by its local name; a null result means the element
                // is absent.
                System.Xml.Linq.XElement xElem = GetElement(@"MinValue");
                if ((xElem == null))
                {
                    // A missing MinValue yields null rather than 0, so callers can tell "no
                    // minimum" from a minimum of zero.
                    return null;
                }
                // Parses the element text as xs:double; for example "<MinValue>2.5</MinValue>"
                // gives 2.5 and "1E3" gives 1000.
                return Xml.Schema.Linq.XTypedServices.ParseValue<double>(xElem, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
            set
            {
                // Stores the nullable double back as the MinValue child, formatted with the same
                // xs:double datatype used for reading.
                SetElement(@"MinValue", value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
        }
        
        public System.Nullable<double> MaxValue
        {
            get
            {
                System.Xml.Linq.XElement xElem = GetElement(@"MaxValue");
                if ((xElem == null))
                {
                    return null;
                }
                // Same lookup-then-parse pattern as MinValue, with null for an absent MaxValue
                // element.
                return Xml.Schema.Linq.XTypedServices.ParseValue<double>(xElem, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
            set
            {
                SetElement(@"MaxValue", value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
        }
        
        public System.Nullable<double> StepSize
        {
            get
            {
                System.Xml.Linq.XElement xElem = GetElement(@"StepSize");
                if ((xElem == null))
                {
                    return null;
                }
                // StepSize follows the MinValue pattern: null when the child is missing, otherwise
                // its xs:double value.
                return Xml.Schema.Linq.XTypedServices.ParseValue<double>(xElem, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
            set
            {
                SetElement(@"StepSize", value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
        }
        
        public System.Nullable<double> Value
        {
            get
            {
                System.Xml.Linq.XElement xElem = GetElement(@"Value");
                if ((xElem == null))
                {
                    return null;
                }
                // The current value follows the same pattern; nothing here checks it against
                // MinValue, MaxValue or StepSize.
                return Xml.Schema.Linq.XTypedServices.ParseValue<double>(xElem, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
            set
            {
                SetElement(@"Value", value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
        }
        
        public string ParamId
        {
            get
            {
                // ParamId is an XML attribute, not a child element, so it is read through
                // Attribute and is not listed in the element dictionary.
                return Xml.Schema.Linq.XTypedServices.ParseValue<string>(Attribute(@"ParamId"), System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set
            {
                SetAttribute(@"ParamId", value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        /// <summary>
        /// Explicit interface member, so the static map is visible to the LINQ to XSD runtime but
        /// not on the public surface of the class.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
        {
            get
            {
                return localElementDictionary;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Xml.Linq.XName Xml.Schema.Linq.IXMetaData.SchemaName
        {
            get
            {
                // The type's schema name is its own class name; the nested PossibleValues type
                // below instead reports its element name.
                return @"WorkTypeNumericParameterXML";
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        Xml.Schema.Linq.SchemaOrigin Xml.Schema.Linq.IXMetaData.TypeOrigin
        {
            get
            {
                // Marks the type as coming from a schema fragment rather than a whole schema.
                return Xml.Schema.Linq.SchemaOrigin.Fragment;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        Xml.Schema.Linq.ILinqToXsdTypeManager Xml.Schema.Linq.IXMetaData.TypeManager
        {
            get
            {
                // Every class here returns the same type-manager singleton, which is also passed
                // to each explicit conversion and to the typed list.
                return LinqToXsdTypeManager.Instance;
            }
        }
        
        /// <summary>
        /// Clones the entire tree, starting from this instance object.
        /// </summary>
        /// <returns>
        /// A copy of the cloned object.
        /// </returns>
        public override Xml.Schema.Linq.XTypedElement Clone()
        {
            // The generic argument fixes the runtime class of the copy, so the clone is again a
            // WorkTypeNumericParameterXML.
            return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<WorkTypeNumericParameterXML>(this);
        }
        
        private static void BuildElementDictionary()
        {
            // One entry per child element read by the properties above; Dictionary.Add throws on a
            // repeated name, so each name may appear only once.
            localElementDictionary.Add(@"MinValue", typeof(double));
            localElementDictionary.Add(@"MaxValue", typeof(double));
            localElementDictionary.Add(@"StepSize", typeof(double));
            localElementDictionary.Add(@"Value", typeof(double));
        }
        
        Xml.Schema.Linq.ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel()
        {
            // This type uses the library's default content model, unlike PossibleValuesLocalType,
            // which declares an explicit sequence.
            return Xml.Schema.Linq.ContentModelEntity.Default;
        }
    }
    
    /// <summary>
    /// Numeric parameter whose value is picked from a list: an optional double default and a
    /// PossibleValues child holding the candidate values.
    /// </summary>
    public class WorkTypeNumericParameterEnumerativeXML : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData
    {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary;
        
        public static explicit operator WorkTypeNumericParameterEnumerativeXML(System.Xml.Linq.XElement xe)
        {
            return Xml.Schema.Linq.XTypedServices.ToXTypedElement<WorkTypeNumericParameterEnumerativeXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        static WorkTypeNumericParameterEnumerativeXML()
        {
            localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
            BuildElementDictionary();
        }
        
        public WorkTypeNumericParameterEnumerativeXML() : 
                base()
        {
        }
        
        public System.Nullable<double> DefaultValue
        {
            get
            {
                // Absent DefaultValue returns null, the same pattern as the numeric parameter
                // properties.
                System.Xml.Linq.XElement xElem = GetElement(@"DefaultValue");
                if ((xElem == null))
                {
                    return null;
                }
                return Xml.Schema.Linq.XTypedServices.ParseValue<double>(xElem, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
            set
            {
                SetElement(@"DefaultValue", value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
        }
        
        public WorkTypeNumericParameterEnumerativeXML.PossibleValuesLocalType PossibleValues
        {
            get
            {
                // The cast runs the explicit operator on PossibleValuesLocalType, wrapping the
                // child XElement as the nested typed class.
                return ((WorkTypeNumericParameterEnumerativeXML.PossibleValuesLocalType)(GetElement(@"PossibleValues")));
            }
            set
            {
                // Stores the nested typed element as the PossibleValues child; no datatype is
                // passed because the value is itself an element, not text.
                SetElement(@"PossibleValues", value);
            }
        }
        
        public string ParamId
        {
            get
            {
                // ParamId is an attribute here too, read and written with the xs:string datatype.
                return Xml.Schema.Linq.XTypedServices.ParseValue<string>(Attribute(@"ParamId"), System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set
            {
                SetAttribute(@"ParamId", value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
        {
            get
            {
                return localElementDictionary;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Xml.Linq.XName Xml.Schema.Linq.IXMetaData.SchemaName
        {
            get
            {
                return @"WorkTypeNumericParameterEnumerativeXML";
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        Xml.Schema.Linq.SchemaOrigin Xml.Schema.Linq.IXMetaData.TypeOrigin
        {
            get
            {
                return Xml.Schema.Linq.SchemaOrigin.Fragment;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        Xml.Schema.Linq.ILinqToXsdTypeManager Xml.Schema.Linq.IXMetaData.TypeManager
        {
            get
            {
                return LinqToXsdTypeManager.Instance;
            }
        }
        
        /// <summary>
        /// Clones the entire tree, starting from this instance object.
        /// </summary>
        /// <returns>
        /// A copy of the cloned object.
        /// </returns>
        public override Xml.Schema.Linq.XTypedElement Clone()
        {
            return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<WorkTypeNumericParameterEnumerativeXML>(this);
        }
        
        private static void BuildElementDictionary()
        {
            localElementDictionary.Add(@"DefaultValue", typeof(double));
            // The map ties the PossibleValues child to the nested class, so the runtime can build
            // that wrapper for the element.
            localElementDictionary.Add(@"PossibleValues", typeof(WorkTypeNumericParameterEnumerativeXML.PossibleValuesLocalType));
        }
        
        Xml.Schema.Linq.ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel()
        {
            return Xml.Schema.Linq.ContentModelEntity.Default;
        }
        
        /// <summary>
        /// Holds the repeated Value children of a PossibleValues element as a typed list of
        /// DoubleEnumValueXML items.
        /// </summary>
        public class PossibleValuesLocalType : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData
        {
            
            /// <summary>
            /// Cached list view over the Value children; created lazily by the Value getter and
            /// reset to null by assigning null.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            Xml.Schema.Linq.XTypedList<DoubleEnumValueXML> ValueField;
            
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary;
            
            /// <summary>
            /// Unlike the outer classes, this type has an explicit content model, built once in the
            /// static constructor.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            private static Xml.Schema.Linq.ContentModelEntity contentModel;
            
            public static explicit operator WorkTypeNumericParameterEnumerativeXML.PossibleValuesLocalType(System.Xml.Linq.XElement xe)
            {
                return Xml.Schema.Linq.XTypedServices.ToXTypedElement<WorkTypeNumericParameterEnumerativeXML.PossibleValuesLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            static PossibleValuesLocalType()
            {
                localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
                BuildElementDictionary();
                // Declares a sequence with one named particle, Value, as the child layout of
                // PossibleValues.
                contentModel = new Xml.Schema.Linq.SequenceContentModelEntity(new Xml.Schema.Linq.ContentModelEntity[] {
                            new Xml.Schema.Linq.NamedContentModelEntity(@"Value")});
            }
            
            public PossibleValuesLocalType() : 
                    base()
            {
            }
            
            public System.Collections.Generic.IList<DoubleEnumValueXML> Value
            {
                get
                {
                    if ((this.ValueField == null))
                    {
                        // First access creates a live list bound to this element and to child name
                        // "Value" in the empty namespace, so the getter returns a list even when
                        // there are no Value children.
                        this.ValueField = new Xml.Schema.Linq.XTypedList<DoubleEnumValueXML>(this, LinqToXsdTypeManager.Instance, System.Xml.Linq.XName.Get("Value", ""));
                    }
                    return this.ValueField;
                }
                set
                {
                    // Assigning null only drops the cached list; a later get creates a fresh list
                    // view.
                    if ((value == null))
                    {
                        this.ValueField = null;
                    }
                    else
                    {
                        if ((this.ValueField == null))
                        {
                            // On the first non-null assignment the list is built from the supplied
                            // items through Initialize.
                            this.ValueField = Xml.Schema.Linq.XTypedList<DoubleEnumValueXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, System.Xml.Linq.XName.Get("Value", ""));
                        }
                        else
                        {
                            // With a list already cached, SetList puts the supplied items into the
                            // existing list instead of creating a new one.
                            Xml.Schema.Linq.XTypedServices.SetList<DoubleEnumValueXML>(this.ValueField, value);
                        }
                    }
                }
            }
            
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
            {
                get
                {
                    return localElementDictionary;
                }
            }
            
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            System.Xml.Linq.XName Xml.Schema.Linq.IXMetaData.SchemaName
            {
                get
                {
                    // Reports the element name PossibleValues, matching the child name used by the
                    // outer class.
                    return @"PossibleValues";
                }
            }
            
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            Xml.Schema.Linq.SchemaOrigin Xml.Schema.Linq.IXMetaData.TypeOrigin
            {
                get
                {
                    return Xml.Schema.Linq.SchemaOrigin.Fragment;
                }
            }
            
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            Xml.Schema.Linq.ILinqToXsdTypeManager Xml.Schema.Linq.IXMetaData.TypeManager
            {
                get
                {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            /// <summary>
            /// Clones the entire tree, starting from this instance object.
            /// </summary>
            /// <returns>
            /// A copy of the cloned object.
            /// </returns>
            public override Xml.Schema.Linq.XTypedElement Clone()
            {
                return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<WorkTypeNumericParameterEnumerativeXML.PossibleValuesLocalType>(this);
            }
            
            private static void BuildElementDictionary()
            {
                // Each Value child maps to DoubleEnumValueXML, the item type of the list above.
                localElementDictionary.Add(@"Value", typeof(DoubleEnumValueXML));
            }
            
            Xml.Schema.Linq.ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel()
            {
                // Returns the sequence built in the static constructor instead of the default
                // model used by the outer classes.
                return contentModel;
            }
        }
    }
    
    /// <summary>
    /// Textual parameter: one string Value child plus the ParamId attribute.
    /// </summary>
    public class WorkTypeTextualParameterXML : Xml.Schema.Linq.XTypedElement, Xml.Schema.Linq.IXMetaData
    {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> localElementDictionary;
        
        public static explicit operator WorkTypeTextualParameterXML(System.Xml.Linq.XElement xe)
        {
            return Xml.Schema.Linq.XTypedServices.ToXTypedElement<WorkTypeTextualParameterXML>(xe, LinqToXsdTypeManager.Instance);
        }
        
        static WorkTypeTextualParameterXML()
        {
            localElementDictionary = new System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type>();
            BuildElementDictionary();
        }
        
        public WorkTypeTextualParameterXML() : 
                base()
        {
        }
        
        public string Value
        {
            get
            {
                // Passes the result of GetElement straight to ParseValue as xs:string, with no
                // separate null branch like the numeric getters have.
                return Xml.Schema.Linq.XTypedServices.ParseValue<string>(GetElement(@"Value"), System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set
            {
                // Writes the string as the Value child using the xs:string datatype.
                SetElement(@"Value", value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        public string ParamId
        {
            get
            {
                return Xml.Schema.Linq.XTypedServices.ParseValue<string>(Attribute(@"ParamId"), System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set
            {
                SetAttribute(@"ParamId", value, System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<System.Xml.Linq.XName, System.Type> Xml.Schema.Linq.IXMetaData.LocalElementsDictionary
        {
            get
            {
                return localElementDictionary;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Xml.Linq.XName Xml.Schema.Linq.IXMetaData.SchemaName
        {
            get
            {
                return @"WorkTypeTextualParameterXML";
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        Xml.Schema.Linq.SchemaOrigin Xml.Schema.Linq.IXMetaData.TypeOrigin
        {
            get
            {
                return Xml.Schema.Linq.SchemaOrigin.Fragment;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        Xml.Schema.Linq.ILinqToXsdTypeManager Xml.Schema.Linq.IXMetaData.TypeManager
        {
            get
            {
                return LinqToXsdTypeManager.Instance;
            }
        }
        
        /// <summary>
        /// Clones the entire tree, starting from this instance object.
        /// </summary>
        /// <returns>
        /// A copy of the cloned object.
        /// </returns>
        public override Xml.Schema.Linq.XTypedElement Clone()
        {
            return Xml.Schema.Linq.XTypedServices.CloneXTypedElement<WorkTypeTextualParameterXML>(this);
        }
        
        private static void BuildElementDictionary()
        {
            // Only Value is listed; ParamId is an attribute and has no entry in the element map.
            localElementDictionary.Add(@"Value", typeof(string));
        }
        
        Xml.Schema.Linq.ContentModelEntity Xml.Schema.Linq.IXMetaData.GetContentModel()
        {
            // Default content model, as in the numeric parameter class.
            return Xml.Schema.Linq.ContentModelEntity.Default;
        }
    }
