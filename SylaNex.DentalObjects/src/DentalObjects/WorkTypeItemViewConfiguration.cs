    /*
     * Wraps an XML element as a typed object. The outer class exposes a Name string attribute, an
     * Ordinal integer attribute and one VisibleWhen child; the nested VisibleWhenLocalType exposes
     * a Parameter string, a CheckValueGroup boolean and a PossibleValues child of type StringList.
     * Getters read the underlying XML on every call through the XTypedElement base and parse it
     * with built-in XML Schema datatypes. Each class's static constructor fills a per-class
     * dictionary from child names to wrapper types. The IXMetaData members hand that dictionary, a
     * sequence content model and the LinqToXsd type manager to the library.
     */
    using System;
    using System.Diagnostics;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml.Linq;
    using System.Collections.Generic;
    using Xml.Schema.Linq;
    
    
    public class WorkTypeItemViewConfiguration : XTypedElement, IXMetaData {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static int OrdinalDefaultValue = XmlConvert.ToInt32(@"0");
        
        public WorkTypeItemViewConfiguration() {
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Dictionary<XName, Type> localElementDictionary = new Dictionary<XName, Type>();
        
        /// <summary>
        /// The getter casts whatever GetElement returns for the VisibleWhen child in no namespace;
        /// the setter passes the wrapper to SetElement under that same name.
        /// </summary>
        public WorkTypeItemViewConfiguration.VisibleWhenLocalType VisibleWhen {
            get {
                return ((WorkTypeItemViewConfiguration.VisibleWhenLocalType)(GetElement(XName.Get("VisibleWhen", ""))));
            }
            set {
                SetElement(XName.Get("VisibleWhen", ""), ((XTypedElement)(value)));
            }
        }
        
        public string Name {
            get {
                return XTypedServices.ParseValue<string>(Attribute(XName.Get("Name", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
            set {
                SetAttribute(XName.Get("Name", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }
        
        public int Ordinal {
            get {
                // Unlike Name, this getter passes a default, so an element with no Ordinal
                // attribute yields 0 instead of failing to parse.
                return XTypedServices.ParseValue<int>(Attribute(XName.Get("Ordinal", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Int).Datatype, WorkTypeItemViewConfiguration.OrdinalDefaultValue);
            }
            set {
                SetAttribute(XName.Get("Ordinal", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Int).Datatype);
            }
        }
        
        /// <summary>
        /// Wraps an existing XElement through the shared type manager, allowing code such as
        /// (WorkTypeItemViewConfiguration)element.
        /// </summary>
        public static explicit operator WorkTypeItemViewConfiguration(XElement xe) {
            return XTypedServices.ToXTypedElement<WorkTypeItemViewConfiguration>(xe, LinqToXsdTypeManager.Instance);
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
                // The element name is WorkTypeItemViewConfiguration with an empty namespace,
                // matching the empty namespace used for every attribute and child name here.
                return XName.Get("WorkTypeItemViewConfiguration", "");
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
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel = new SequenceContentModelEntity(
                new ContentModelEntity[] {
                        new NamedContentModelEntity(XName.Get("VisibleWhen", ""))});
        
        ContentModelEntity IXMetaData.GetContentModel() {
            return contentModel;
        }
        
        /// <summary>
        /// Returns a copy typed as this class, so callers can cast the result back without checks.
        /// </summary>
        public override XTypedElement Clone() {
            return XTypedServices.CloneXTypedElement<WorkTypeItemViewConfiguration>(this);
        }
        
        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("VisibleWhen", ""), typeof(WorkTypeItemViewConfiguration.VisibleWhenLocalType));
        }
        
        /// <summary>
        /// Runs once before the type is first used, so the dictionary is complete before
        /// IXMetaData.LocalElementsDictionary can be read.
        /// </summary>
        static WorkTypeItemViewConfiguration() {
            BuildElementDictionary();
        }
        
        /// <summary>
        /// Types the VisibleWhen child; its SchemaName is VisibleWhen, the same name the outer
        /// dictionary maps to this type.
        /// </summary>
        public class VisibleWhenLocalType : XTypedElement, IXMetaData {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static bool CheckValueGroupDefaultValue = XmlConvert.ToBoolean(@"false");
            
            public VisibleWhenLocalType() {
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static Dictionary<XName, Type> localElementDictionary = new Dictionary<XName, Type>();
            
            /// <summary>
            /// Reads and writes the PossibleValues child, cast to StringList, the type registered
            /// for that name in this class's own dictionary.
            /// </summary>
            public StringList PossibleValues {
                get {
                    return ((StringList)(GetElement(XName.Get("PossibleValues", ""))));
                }
                set {
                    SetElement(XName.Get("PossibleValues", ""), ((XTypedElement)(value)));
                }
            }
            
            public string Parameter {
                get {
                    return XTypedServices.ParseValue<string>(Attribute(XName.Get("Parameter", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
                }
                set {
                    SetAttribute(XName.Get("Parameter", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
                }
            }
            
            public bool CheckValueGroup {
                get {
                    // Falls back to CheckValueGroupDefaultValue, so absent and "false" give the
                    // same result, while "true" or "1" read as true under the schema boolean type.
                    return XTypedServices.ParseValue<bool>(Attribute(XName.Get("CheckValueGroup", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype, WorkTypeItemViewConfiguration.VisibleWhenLocalType.CheckValueGroupDefaultValue);
                }
                set {
                    SetAttribute(XName.Get("CheckValueGroup", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
                }
            }
            
            /// <summary>
            /// Same wrapping as the outer operator, for a VisibleWhen element taken on its own.
            /// </summary>
            public static explicit operator WorkTypeItemViewConfiguration.VisibleWhenLocalType(XElement xe) {
                return XTypedServices.ToXTypedElement<WorkTypeItemViewConfiguration.VisibleWhenLocalType>(xe, LinqToXsdTypeManager.Instance);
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
                    return XName.Get("VisibleWhen", "");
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
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel = new SequenceContentModelEntity(
                    new ContentModelEntity[] {
                            new NamedContentModelEntity(XName.Get("PossibleValues", ""))});
            
            ContentModelEntity IXMetaData.GetContentModel() {
                return contentModel;
            }
            
            public override XTypedElement Clone() {
                return XTypedServices.CloneXTypedElement<WorkTypeItemViewConfiguration.VisibleWhenLocalType>(this);
            }
            
            private static void BuildElementDictionary() {
                // This dictionary is separate from the outer class's, so PossibleValues is known
                // only inside VisibleWhen.
                localElementDictionary.Add(XName.Get("PossibleValues", ""), typeof(StringList));
            }
            
            /// <summary>
            /// Fills the nested dictionary once per type, independently of the outer class's static
            /// constructor.
            /// </summary>
            static VisibleWhenLocalType() {
                BuildElementDictionary();
            }
        }
    }
