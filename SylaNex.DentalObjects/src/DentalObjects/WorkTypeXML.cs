    /*
     * Wraps an XML element describing a work type in typed properties through the LINQ to XSD
     * runtime, so every property reads or writes a child element of the underlying XElement rather
     * than a private field. Scalar properties parse and format child text with built-in XML Schema
     * datatypes. The three nested types wrap the container children WorkTypeNumericParameters,
     * WorkTypeTextualParameters and MaterialList, and each exposes a list of repeated child
     * elements. Each class fills a static name-to-type dictionary in its static constructor and
     * reports it, with a schema name and content model, through IXMetaData. WorkTypeXML keeps no
     * instance state of its own, so every read goes back to the XML tree.
     */
    using System.Xml.Schema;
    using System.Diagnostics;
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using Xml.Schema.Linq;
    
    
    /// <summary>
    ///The type WorkTypeXML.
    ///</summary>
    public class WorkTypeXML : XTypedElement, IXMetaData {
        /// <summary>
        /// Maps each child element name this type knows to its CLR type. It is static, so all
        /// instances share one table, and it is hidden from debugger views. It is filled once by
        /// the static constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Dictionary<XName, System.Type> localElementDictionary;
        /// <summary>
        /// Explicit cast from a raw XElement. The conversion is delegated to
        /// XTypedServices.ToXTypedElement with the shared type manager, so the library produces the
        /// typed view rather than this class.
        /// </summary>
        public static explicit operator WorkTypeXML(XElement xe) {
            return XTypedServices.ToXTypedElement<WorkTypeXML>(xe, LinqToXsdTypeManager.Instance);
        }
        /// <summary>
        /// Runs once before the type is first used. The dictionary must be created before
        /// BuildElementDictionary adds to it, otherwise the Add calls would hit a null reference.
        /// </summary>
        static WorkTypeXML() {
            localElementDictionary = new Dictionary<XName, System.Type>();
            BuildElementDictionary();
        }
        
        /// <summary>
        /// Default constructor of WorkTypeXML
        /// </summary>
        public WorkTypeXML() {
        }
        
        /// <summary>
        ///The Element property.
        ///</summary>
        public System.String ShortName {
            // Looks up the ShortName child and parses its text as xs:string. The element is
            // fetched again on every read, so the value reflects the current XML rather than a
            // cached copy.
            get {
                return XTypedServices.ParseValue<System.String>(GetElement(XName.Get("ShortName", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
            // Writes the value as the ShortName child, formatted with the same string datatype the
            // getter parses with, so a write followed by a read gives back the same text.
            set {
                SetElement(XName.Get("ShortName", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
            }
        }
        
        /// <summary>
        ///The Element property.
        ///</summary>
        public System.Boolean ConnectorPossible {
            // Parses the ConnectorPossible child as xs:boolean, whose lexical forms are true,
            // false, 1 and 0; for example, child text 1 reads as true. The return type is a plain
            // bool, so unlike the Nullable properties there is no branch for an absent element
            // here.
            get {
                return XTypedServices.ParseValue<System.Boolean>(GetElement(XName.Get("ConnectorPossible", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
            // Stored through the boolean datatype, so setting true writes the text true into the
            // ConnectorPossible child.
            set {
                SetElement(XName.Get("ConnectorPossible", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        ///The Element property.
        ///</summary>
        public Nullable<System.Boolean> ConnectorCanConnectThrough {
            // Fetches the element once into xem so that the null check and the parse act on the
            // same node.
            get {
                XElement xem = GetElement(XName.Get("ConnectorCanConnectThrough", ""));
                // An absent ConnectorCanConnectThrough child yields a Nullable with HasValue false
                // rather than false, which lets callers tell a missing setting from an explicit
                // false. A present child is parsed as xs:boolean.
                return ((xem == null)? new Nullable<System.Boolean>() : XTypedServices.ParseValue<System.Boolean>(xem, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype));
            }
            // The Nullable value, including null, is handed to SetElement unchanged together with
            // the boolean datatype.
            set {
                SetElement(XName.Get("ConnectorCanConnectThrough", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        ///The Element property.
        ///</summary>
        public System.Boolean AutoConnector {
            // Reads AutoConnector the same way as ConnectorPossible: a plain bool result with no
            // separate case for a missing element.
            get {
                return XTypedServices.ParseValue<System.Boolean>(GetElement(XName.Get("AutoConnector", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
            set {
                SetElement(XName.Get("AutoConnector", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        ///The Element property.
        ///</summary>
        public System.Boolean SeparateGingivaScanPossible {
            // Same non-nullable boolean read as ConnectorPossible, keyed on
            // SeparateGingivaScanPossible.
            get {
                return XTypedServices.ParseValue<System.Boolean>(GetElement(XName.Get("SeparateGingivaScanPossible", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
            set {
                SetElement(XName.Get("SeparateGingivaScanPossible", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        ///The Element property.
        ///</summary>
        public System.Boolean ExcludeInMultiDieMode {
            // Same non-nullable boolean read, keyed on ExcludeInMultiDieMode.
            get {
                return XTypedServices.ParseValue<System.Boolean>(GetElement(XName.Get("ExcludeInMultiDieMode", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
            set {
                SetElement(XName.Get("ExcludeInMultiDieMode", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        ///The Element property.
        ///</summary>
        public Nullable<System.Boolean> ImplantPossible {
            // Follows the null-check pattern of ConnectorCanConnectThrough: with no
            // ImplantPossible child the result is null, otherwise the text is parsed as a boolean.
            get {
                XElement xem = GetElement(XName.Get("ImplantPossible", ""));
                return ((xem == null)? new Nullable<System.Boolean>() : XTypedServices.ParseValue<System.Boolean>(xem, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype));
            }
            set {
                SetElement(XName.Get("ImplantPossible", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        ///The Element property.
        ///</summary>
        public Nullable<System.Boolean> RequiresAdvancedModule {
            // Same pattern as ImplantPossible: a missing RequiresAdvancedModule child gives null
            // instead of false.
            get {
                XElement xem = GetElement(XName.Get("RequiresAdvancedModule", ""));
                return ((xem == null)? new Nullable<System.Boolean>() : XTypedServices.ParseValue<System.Boolean>(xem, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype));
            }
            set {
                SetElement(XName.Get("RequiresAdvancedModule", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Boolean).Datatype);
            }
        }
        
        /// <summary>
        ///The Element property.
        ///</summary>
        public WorkTypeNumericParametersLocalType WorkTypeNumericParameters {
            // The cast from the fetched XElement invokes the nested type's explicit operator, so
            // the container child is turned into a WorkTypeNumericParametersLocalType by
            // XTypedServices.ToXTypedElement.
            get {
                return ((WorkTypeNumericParametersLocalType)(GetElement(XName.Get("WorkTypeNumericParameters", ""))));
            }
            // No datatype is passed because the value is a typed element rather than a simple
            // value that needs formatting.
            set {
                SetElement(XName.Get("WorkTypeNumericParameters", ""), value);
            }
        }
        
        /// <summary>
        ///The Element property.
        ///</summary>
        public WorkTypeTextualParametersLocalType WorkTypeTextualParameters {
            // Same cast-based read as WorkTypeNumericParameters, producing the textual parameters
            // wrapper.
            get {
                return ((WorkTypeTextualParametersLocalType)(GetElement(XName.Get("WorkTypeTextualParameters", ""))));
            }
            set {
                SetElement(XName.Get("WorkTypeTextualParameters", ""), value);
            }
        }
        
        /// <summary>
        ///The Element property.
        ///</summary>
        public MaterialListLocalType MaterialList {
            // Same cast-based read, producing the MaterialList wrapper whose Material list holds
            // the repeated entries.
            get {
                return ((MaterialListLocalType)(GetElement(XName.Get("MaterialList", ""))));
            }
            set {
                SetElement(XName.Get("MaterialList", ""), value);
            }
        }
        
        /// <summary>
        /// Explicit interface implementation that hands the static table to the LINQ to XSD runtime
        /// without adding it to the public members of WorkTypeXML.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        #region IXMetaData Members
        
        /// <summary>
        /// Name this type reports to the runtime, matching the element it wraps.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName {
            get {
                return XName.Get("WorkTypeXML", "");
            }
        }
        
        /// <summary>
        /// Reports that the type comes from a local schema set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                return SchemaOrigin.LocalSchemaSet;
            }
        }
        
        /// <summary>
        /// Every class in this file returns LinqToXsdTypeManager.Instance here, and the casts and
        /// list wrappers use the same instance, so element types are resolved through one manager
        /// throughout.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }
        
        #endregion
        
        /// <summary>
        /// Creates a copy of the current object.
        /// </summary>
        /// <returns>Returns the cloned object.</returns>
        public override XTypedElement Clone() {
            // Copying is left to XTypedServices.CloneXTypedElement. The result is typed as
            // XTypedElement, so callers cast it back to WorkTypeXML.
            return XTypedServices.CloneXTypedElement(this);
        }
        
        /// <summary>
        /// Registers eleven child names with their types. Dictionary.Add throws on a repeated key,
        /// so each name may appear only once and this method must run only once, which the static
        /// constructor ensures.
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("ShortName", ""), typeof(System.String));
            localElementDictionary.Add(XName.Get("ConnectorPossible", ""), typeof(System.Boolean));
            // The Nullable properties are registered with plain System.Boolean, because the table
            // records the value type of an element, not whether it is optional.
            localElementDictionary.Add(XName.Get("ConnectorCanConnectThrough", ""), typeof(System.Boolean));
            localElementDictionary.Add(XName.Get("AutoConnector", ""), typeof(System.Boolean));
            localElementDictionary.Add(XName.Get("SeparateGingivaScanPossible", ""), typeof(System.Boolean));
            localElementDictionary.Add(XName.Get("ExcludeInMultiDieMode", ""), typeof(System.Boolean));
            localElementDictionary.Add(XName.Get("ImplantPossible", ""), typeof(System.Boolean));
            localElementDictionary.Add(XName.Get("RequiresAdvancedModule", ""), typeof(System.Boolean));
            // Container children map to the nested wrapper classes, so a lookup by these names
            // gives those classes rather than a simple type.
            localElementDictionary.Add(XName.Get("WorkTypeNumericParameters", ""), typeof(WorkTypeNumericParametersLocalType));
            localElementDictionary.Add(XName.Get("WorkTypeTextualParameters", ""), typeof(WorkTypeTextualParametersLocalType));
            localElementDictionary.Add(XName.Get("MaterialList", ""), typeof(MaterialListLocalType));
        }
        
        /// <summary>
        /// Unlike the nested types, which build an ordered sequence from their child names, this
        /// class returns the library's default content model.
        /// </summary>
        ContentModelEntity IXMetaData.GetContentModel() {
            return ContentModelEntity.Default;
        }
        
        /// <summary>
        /// Typed view of the WorkTypeNumericParameters element, holding two kinds of repeated
        /// child, plain numeric parameters and enumerative ones, each exposed as its own list.
        /// </summary>
        public class WorkTypeNumericParametersLocalType : XTypedElement, IXMetaData {
            /// <summary>
            /// Cached list wrapper. It is null until the getter first runs, and it becomes null
            /// again after the setter receives null.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private XTypedList<WorkTypeNumericParameterXML> WorkTypeNumericParameterField;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private XTypedList<WorkTypeNumericParameterEnumerativeXML> WorkTypeNumericParameterEnumerativeField;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static Dictionary<XName, System.Type> localElementDictionary;
            public static explicit operator WorkTypeNumericParametersLocalType(XElement xe) {
                return XTypedServices.ToXTypedElement<WorkTypeNumericParametersLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            /// <summary>
            /// Default constructor of WorkTypeNumericParametersLocalType
            /// </summary>
            public WorkTypeNumericParametersLocalType() {
            }
            
            /// <summary>
            /// Built once in the static constructor and returned unchanged by GetContentModel.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel;
            /// <summary>
            /// Creates and fills the dictionary before building the content model. The model names
            /// WorkTypeNumericParameter before WorkTypeNumericParameterEnumerative, so the two
            /// groups form an ordered sequence.
            /// </summary>
            static WorkTypeNumericParametersLocalType() {
                localElementDictionary = new Dictionary<XName, System.Type>();
                BuildElementDictionary();
                contentModel = new SequenceContentModelEntity(new NamedContentModelEntity(XName.Get("WorkTypeNumericParameter", "")), new NamedContentModelEntity(XName.Get("WorkTypeNumericParameterEnumerative", "")));
            }
            
            /// <summary>
            ///The Element property.
            ///Represents the XML XElement for WorkTypeNumericParameterXML.
            ///</summary>
            public IList<WorkTypeNumericParameterXML> WorkTypeNumericParameter {
                // Creates the XTypedList on first access, bound to this element, the shared type
                // manager and the WorkTypeNumericParameter name. Later reads reuse the same
                // wrapper instead of building a new one.
                get {
                    if ((WorkTypeNumericParameterField == null)) {
                        WorkTypeNumericParameterField = new XTypedList<WorkTypeNumericParameterXML>(this, LinqToXsdTypeManager.Instance, XName.Get("WorkTypeNumericParameter", ""));
                    }
                    return WorkTypeNumericParameterField;
                }
                // There are three cases. Null only clears the cached field, with no SetList call,
                // so the next get builds a fresh wrapper. A non-null value with no wrapper yet
                // goes to XTypedList.Initialize. Otherwise SetList replaces the contents of the
                // existing wrapper.
                set {
                    if ((value == null)) {
                        WorkTypeNumericParameterField = null;
                    }
                    else {
                        if ((WorkTypeNumericParameterField == null)) {
                            WorkTypeNumericParameterField = XTypedList<WorkTypeNumericParameterXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("WorkTypeNumericParameter", ""));
                        }
                        else {
                            XTypedServices.SetList(WorkTypeNumericParameterField, value);
                        }
                    }
                }
            }
            
            /// <summary>
            ///The Element property.
            ///Represents the XML XElement for WorkTypeNumericParameterEnumerativeXML.
            ///</summary>
            public IList<WorkTypeNumericParameterEnumerativeXML> WorkTypeNumericParameterEnumerative {
                // Same lazy creation as WorkTypeNumericParameter, but keyed on
                // WorkTypeNumericParameterEnumerative, so the two lists track different children
                // of the same element.
                get {
                    if ((WorkTypeNumericParameterEnumerativeField == null)) {
                        WorkTypeNumericParameterEnumerativeField = new XTypedList<WorkTypeNumericParameterEnumerativeXML>(this, LinqToXsdTypeManager.Instance, XName.Get("WorkTypeNumericParameterEnumerative", ""));
                    }
                    return WorkTypeNumericParameterEnumerativeField;
                }
                // Same three cases as the WorkTypeNumericParameter setter, applied to the
                // enumerative list field.
                set {
                    if ((value == null)) {
                        WorkTypeNumericParameterEnumerativeField = null;
                    }
                    else {
                        if ((WorkTypeNumericParameterEnumerativeField == null)) {
                            WorkTypeNumericParameterEnumerativeField = XTypedList<WorkTypeNumericParameterEnumerativeXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("WorkTypeNumericParameterEnumerative", ""));
                        }
                        else {
                            XTypedServices.SetList(WorkTypeNumericParameterEnumerativeField, value);
                        }
                    }
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary {
                get {
                    return localElementDictionary;
                }
            }
            
            #region IXMetaData Members
            
            /// <summary>
            /// Matches the container name under which WorkTypeXML stores and registers this type.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName {
                get {
                    return XName.Get("WorkTypeNumericParameters", "");
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
                    return SchemaOrigin.LocalSchemaSet;
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            #endregion
            
            /// <summary>
            /// Creates a copy of the current object.
            /// </summary>
            /// <returns>Returns the cloned object.</returns>
            public override XTypedElement Clone() {
                return XTypedServices.CloneXTypedElement(this);
            }
            
            /// <summary>
            /// Registers the same two names that the sequence content model in the static
            /// constructor lists.
            /// </summary>
            private static void BuildElementDictionary() {
                localElementDictionary.Add(XName.Get("WorkTypeNumericParameter", ""), typeof(WorkTypeNumericParameterXML));
                localElementDictionary.Add(XName.Get("WorkTypeNumericParameterEnumerative", ""), typeof(WorkTypeNumericParameterEnumerativeXML));
            }
            
            ContentModelEntity IXMetaData.GetContentModel() {
                return contentModel;
            }
        }
        
        /// <summary>
        /// Typed view of WorkTypeTextualParameters with a single repeated child list. It follows
        /// the same lazy-list and static-metadata pattern as the numeric parameters type.
        /// </summary>
        public class WorkTypeTextualParametersLocalType : XTypedElement, IXMetaData {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private XTypedList<WorkTypeTextualParameterXML> WorkTypeTextualParameterField;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static Dictionary<XName, System.Type> localElementDictionary;
            public static explicit operator WorkTypeTextualParametersLocalType(XElement xe) {
                return XTypedServices.ToXTypedElement<WorkTypeTextualParametersLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            /// <summary>
            /// Default constructor of WorkTypeTextualParametersLocalType
            /// </summary>
            public WorkTypeTextualParametersLocalType() {
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel;
            /// <summary>
            /// Builds a one-entry sequence model naming only WorkTypeTextualParameter, after the
            /// dictionary has been created and filled.
            /// </summary>
            static WorkTypeTextualParametersLocalType() {
                localElementDictionary = new Dictionary<XName, System.Type>();
                BuildElementDictionary();
                contentModel = new SequenceContentModelEntity(new NamedContentModelEntity(XName.Get("WorkTypeTextualParameter", "")));
            }
            
            /// <summary>
            ///The Element property.
            ///Represents the XML XElement for WorkTypeTextualParameterXML.
            ///</summary>
            public IList<WorkTypeTextualParameterXML> WorkTypeTextualParameter {
                // Lazily creates the list bound to WorkTypeTextualParameter children and reuses it
                // on later reads.
                get {
                    if ((WorkTypeTextualParameterField == null)) {
                        WorkTypeTextualParameterField = new XTypedList<WorkTypeTextualParameterXML>(this, LinqToXsdTypeManager.Instance, XName.Get("WorkTypeTextualParameter", ""));
                    }
                    return WorkTypeTextualParameterField;
                }
                // Null clears only the cached field; otherwise the value either initializes a new
                // wrapper or replaces the contents of the existing one through SetList.
                set {
                    if ((value == null)) {
                        WorkTypeTextualParameterField = null;
                    }
                    else {
                        if ((WorkTypeTextualParameterField == null)) {
                            WorkTypeTextualParameterField = XTypedList<WorkTypeTextualParameterXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("WorkTypeTextualParameter", ""));
                        }
                        else {
                            XTypedServices.SetList(WorkTypeTextualParameterField, value);
                        }
                    }
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary {
                get {
                    return localElementDictionary;
                }
            }
            
            #region IXMetaData Members
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName {
                get {
                    return XName.Get("WorkTypeTextualParameters", "");
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
                    return SchemaOrigin.LocalSchemaSet;
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            #endregion
            
            /// <summary>
            /// Creates a copy of the current object.
            /// </summary>
            /// <returns>Returns the cloned object.</returns>
            public override XTypedElement Clone() {
                return XTypedServices.CloneXTypedElement(this);
            }
            
            private static void BuildElementDictionary() {
                // The only entry, matching the single name in the content model.
                localElementDictionary.Add(XName.Get("WorkTypeTextualParameter", ""), typeof(WorkTypeTextualParameterXML));
            }
            
            ContentModelEntity IXMetaData.GetContentModel() {
                return contentModel;
            }
        }
        
        /// <summary>
        ///The type MaterialListLocalType.
        ///</summary>
        public class MaterialListLocalType : XTypedElement, IXMetaData {
            /// <summary>
            /// Cached list wrapper for the repeated Material children, typed as MaterialWDXML. Like
            /// the other list fields, it is null until first read or after being set to null.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private XTypedList<MaterialWDXML> MaterialField;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static Dictionary<XName, System.Type> localElementDictionary;
            public static explicit operator MaterialListLocalType(XElement xe) {
                return XTypedServices.ToXTypedElement<MaterialListLocalType>(xe, LinqToXsdTypeManager.Instance);
            }
            
            /// <summary>
            /// Default constructor of MaterialListLocalType
            /// </summary>
            public MaterialListLocalType() {
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel;
            /// <summary>
            /// Same static setup order as the other nested types: dictionary, then its entries,
            /// then a one-entry sequence model naming Material.
            /// </summary>
            static MaterialListLocalType() {
                localElementDictionary = new Dictionary<XName, System.Type>();
                BuildElementDictionary();
                contentModel = new SequenceContentModelEntity(new NamedContentModelEntity(XName.Get("Material", "")));
            }
            
            /// <summary>
            ///The Element property.
            ///Represents the XML XElement for MaterialWDXML.
            ///</summary>
            public IList<MaterialWDXML> Material {
                // Creates the Material list on first access and returns the same wrapper
                // afterwards.
                get {
                    if ((MaterialField == null)) {
                        MaterialField = new XTypedList<MaterialWDXML>(this, LinqToXsdTypeManager.Instance, XName.Get("Material", ""));
                    }
                    return MaterialField;
                }
                // Same null, initialize or replace branching as the other list setters.
                set {
                    if ((value == null)) {
                        MaterialField = null;
                    }
                    else {
                        if ((MaterialField == null)) {
                            MaterialField = XTypedList<MaterialWDXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("Material", ""));
                        }
                        else {
                            XTypedServices.SetList(MaterialField, value);
                        }
                    }
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            Dictionary<XName, System.Type> IXMetaData.LocalElementsDictionary {
                get {
                    return localElementDictionary;
                }
            }
            
            #region IXMetaData Members
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName {
                get {
                    // Matches the MaterialList name under which WorkTypeXML registers this type.
                    return XName.Get("MaterialList", "");
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
                    return SchemaOrigin.LocalSchemaSet;
                }
            }
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            
            #endregion
            
            /// <summary>
            /// Creates a copy of the current object.
            /// </summary>
            /// <returns>Returns the cloned object.</returns>
            public override XTypedElement Clone() {
                // Delegates to the same library clone routine as the outer and sibling types.
                return XTypedServices.CloneXTypedElement(this);
            }
            
            private static void BuildElementDictionary() {
                // Material maps to MaterialWDXML, the element type held by the Material list.
                localElementDictionary.Add(XName.Get("Material", ""), typeof(MaterialWDXML));
            }
            
            ContentModelEntity IXMetaData.GetContentModel() {
                return contentModel;
            }
        }
    }
#pragma warning restore 1591
