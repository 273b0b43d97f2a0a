

    /// <summary>
    ///An object representation of the WorkTypes element
    /// </summary>
    public partial class WorkTypes : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData {

        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
        
        public WorkTypes() {
        }
        
        /// <summary>
        ///Explicitly cast an XML element to a <see cref='WorkTypes' />
        /// </summary>
        public static explicit operator WorkTypes(global::System.Xml.Linq.XElement xe) {
            return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<WorkTypes>(xe, global::LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        ///Gets the typed content of the WorkTypes element
        /// </summary>
        public WorkTypes.TextualParametersLocalType TextualParameters {
            get {
                return ((global::WorkTypes.TextualParametersLocalType)(this.GetElement(global::System.Xml.Linq.XName.Get("TextualParameters", ""))));
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("TextualParameters", ""), value);
            }
        }
        
        /// <summary>
        ///Gets the typed content of the WorkTypes element
        /// </summary>
        public WorkTypes.NumericParametersLocalType NumericParameters {
            get {
                return ((global::WorkTypes.NumericParametersLocalType)(this.GetElement(global::System.Xml.Linq.XName.Get("NumericParameters", ""))));
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("NumericParameters", ""), value);
            }
        }
        
        /// <summary>
        ///Gets the typed content of the WorkTypes element
        /// </summary>
        public WorkTypes.WorkTypeListLocalType WorkTypeList {
            get {
                return ((global::WorkTypes.WorkTypeListLocalType)(this.GetElement(global::System.Xml.Linq.XName.Get("WorkTypeList", ""))));
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("WorkTypeList", ""), value);
            }
        }
        
        /// <summary>
        ///Gets the typed content of the WorkTypes element
        /// </summary>
        public WorkTypes.ParameterSortOrderLocalType ParameterSortOrder {
            get {
                return ((global::WorkTypes.ParameterSortOrderLocalType)(this.GetElement(global::System.Xml.Linq.XName.Get("ParameterSortOrder", ""))));
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("ParameterSortOrder", ""), value);
            }
        }
        
        /// <summary>
        ///Gets the dictionary of global and local element classes
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns an XName that identifies this schema uniquely
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return global::System.Xml.Linq.XName.Get("WorkTypes", "");
            }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns the origin.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin {
            get {
                return global::Xml.Schema.Linq.SchemaOrigin.LinqToXsd;
            }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns the type manager.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager {
            get {
                return global::LinqToXsdTypeManager.Instance;
            }
        }
        
        /// <summary>
        ///For type override if any
        /// </summary>
        public override global::Xml.Schema.Linq.XTypedElement Clone() {
            return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<WorkTypes>(this);
        }
        
        /// <summary>
        ///For internal use only
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("TextualParameters", ""), typeof(WorkTypes.TextualParametersLocalType));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("NumericParameters", ""), typeof(WorkTypes.NumericParametersLocalType));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("WorkTypeList", ""), typeof(WorkTypes.WorkTypeListLocalType));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("ParameterSortOrder", ""), typeof(WorkTypes.ParameterSortOrderLocalType));
        }
        
        static WorkTypes() {
            localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
            BuildElementDictionary();
        }
        
        /// <summary>
        ///ContentModel Metadata
        /// </summary>
        global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return global::Xml.Schema.Linq.ContentModelEntity.Default;
        }
    }


    public partial class WorkTypes {

    /// <summary>
    ///An object representation of an anonymous complex type.
    /// </summary>
    public partial class TextualParametersLocalType : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData {

        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Xml.Schema.Linq.XTypedList<global::TextualParameterXML> TextualParameterField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::Xml.Schema.Linq.ContentModelEntity contentModel;
        
        public TextualParametersLocalType() {
        }
        
        /// <summary>
        ///Explicitly cast an XML element to a <see cref='WorkTypes.TextualParametersLocalType'/>
        /// </summary>
        public static explicit operator WorkTypes.TextualParametersLocalType(global::System.Xml.Linq.XElement xe) {
            return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<WorkTypes.TextualParametersLocalType>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        ///Gets the typed content of the TextualParameters element
        /// </summary>
        public global::System.Collections.Generic.IList<global::TextualParameterXML> TextualParameter {
            get {
                if ((this.TextualParameterField == null)) {
                    this.TextualParameterField = new global::Xml.Schema.Linq.XTypedList<global::TextualParameterXML>(this, LinqToXsdTypeManager.Instance, global::System.Xml.Linq.XName.Get("TextualParameter", ""));
                }
                return this.TextualParameterField;
            }
            set {
                if ((value == null)) {
                    this.TextualParameterField = null;
                }
                else {
                    if ((this.TextualParameterField == null)) {
                        this.TextualParameterField = global::Xml.Schema.Linq.XTypedList<global::TextualParameterXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, global::System.Xml.Linq.XName.Get("TextualParameter", ""));
                    }
                    else {
                        global::Xml.Schema.Linq.XTypedServices.SetList<global::TextualParameterXML>(this.TextualParameterField, value);
                    }
                }
            }
        }
        
        /// <summary>
        ///Gets the dictionary of global and local element classes
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns an XName that identifies this schema uniquely
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return global::System.Xml.Linq.XName.Get("TextualParameters", "");
        }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns the origin.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin {
            get {
                return global::Xml.Schema.Linq.SchemaOrigin.LinqToXsd;
        }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns the type manager.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager {
            get {
                return global::LinqToXsdTypeManager.Instance;
        }
        }

        /// <summary>
        ///For type override if any
        /// </summary>
        public override global::Xml.Schema.Linq.XTypedElement Clone() {
            return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<global::WorkTypes.TextualParametersLocalType>(this);
        }
        
        /// <summary>
        ///For internal use only
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("TextualParameter", ""), typeof(global::TextualParameterXML));
        }
        
        static TextualParametersLocalType() {
            localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
            BuildElementDictionary();
            contentModel = new global::Xml.Schema.Linq.SequenceContentModelEntity(
            new global::Xml.Schema.Linq.ContentModelEntity[] {
                        new global::Xml.Schema.Linq.NamedContentModelEntity(global::System.Xml.Linq.XName.Get("TextualParameter", ""))});
        }
        
        /// <summary>
        ///ContentModel Metadata
        /// </summary>
        global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return contentModel;
        }
    }

    /// <summary>
    ///An object representation of an anonymous complex type.
    /// </summary>
    public partial class NumericParametersLocalType : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData {

        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Xml.Schema.Linq.XTypedList<global::NumericParameterEnumerativeXML> NumericParameterEnumerativeField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Xml.Schema.Linq.XTypedList<NumericParameterRangedXML> NumericParameterField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::Xml.Schema.Linq.ContentModelEntity contentModel;
        
        public NumericParametersLocalType() {
        }
        
        /// <summary>
        ///Explicitly cast an XML element to a <see cref='WorkTypes.NumericParametersLocalType'/>
        /// </summary>
        public static explicit operator WorkTypes.NumericParametersLocalType(global::System.Xml.Linq.XElement xe) {
            return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<WorkTypes.NumericParametersLocalType>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        ///Gets the typed content of the NumericParameters element
        /// </summary>
        public global::System.Collections.Generic.IList<global::NumericParameterEnumerativeXML> NumericParameterEnumerative {
            get {
                if ((this.NumericParameterEnumerativeField == null)) {
                    this.NumericParameterEnumerativeField = new global::Xml.Schema.Linq.XTypedList<global::NumericParameterEnumerativeXML>(this, LinqToXsdTypeManager.Instance, global::System.Xml.Linq.XName.Get("NumericParameterEnumerative", ""));
                }
                return this.NumericParameterEnumerativeField;
            }
            set {
                if ((value == null)) {
                    this.NumericParameterEnumerativeField = null;
                }
                else {
                    if ((this.NumericParameterEnumerativeField == null)) {
                        this.NumericParameterEnumerativeField = global::Xml.Schema.Linq.XTypedList<global::NumericParameterEnumerativeXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, global::System.Xml.Linq.XName.Get("NumericParameterEnumerative", ""));
                    }
                    else {
                        global::Xml.Schema.Linq.XTypedServices.SetList<NumericParameterEnumerativeXML>(this.NumericParameterEnumerativeField, value);
                    }
                }
            }
        }
        
        /// <summary>
        ///Gets the typed content of the NumericParameters element
        /// </summary>
        public global::System.Collections.Generic.IList<NumericParameterRangedXML> NumericParameter {
            get {
                if ((this.NumericParameterField == null)) {
                    this.NumericParameterField = new global::Xml.Schema.Linq.XTypedList<global::NumericParameterRangedXML>(this, LinqToXsdTypeManager.Instance, global::System.Xml.Linq.XName.Get("NumericParameter", ""));
                }
                return this.NumericParameterField;
            }
            set {
                if ((value == null)) {
                    this.NumericParameterField = null;
                }
                else {
                    if ((this.NumericParameterField == null)) {
                        this.NumericParameterField = global::Xml.Schema.Linq.XTypedList<global::NumericParameterRangedXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, global::System.Xml.Linq.XName.Get("NumericParameter", ""));
                    }
                    else {
                        global::Xml.Schema.Linq.XTypedServices.SetList<NumericParameterRangedXML>(this.NumericParameterField, value);
                    }
                }
            }
        }
        
        /// <summary>
        ///Gets the dictionary of global and local element classes
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns an XName that identifies this schema uniquely
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return global::System.Xml.Linq.XName.Get("NumericParameters", "");
        }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns the origin.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin {
            get {
                return global::Xml.Schema.Linq.SchemaOrigin.LinqToXsd;
        }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns the type manager.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager {
            get {
                return global::LinqToXsdTypeManager.Instance;
        }
        }

        /// <summary>
        ///For type override if any
        /// </summary>
        public override global::Xml.Schema.Linq.XTypedElement Clone() {
            return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<global::WorkTypes.NumericParametersLocalType>(this);
        }
        
        /// <summary>
        ///For internal use only
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("NumericParameterEnumerative", ""), typeof(global::NumericParameterEnumerativeXML));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("NumericParameter", ""), typeof(NumericParameterRangedXML));
        }
        
        static NumericParametersLocalType() {
            localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
            BuildElementDictionary();
            contentModel = new global::Xml.Schema.Linq.SequenceContentModelEntity(
            new global::Xml.Schema.Linq.ContentModelEntity[] {
                        new global::Xml.Schema.Linq.NamedContentModelEntity(global::System.Xml.Linq.XName.Get("NumericParameterEnumerative", "")),
                        new global::Xml.Schema.Linq.NamedContentModelEntity(global::System.Xml.Linq.XName.Get("NumericParameter", ""))});
        }
        
        /// <summary>
        ///ContentModel Metadata
        /// </summary>
        global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return contentModel;
        }
    }

    /// <summary>
    ///An object representation of an anonymous complex type.
    /// </summary>
    public partial class WorkTypeListLocalType : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData {

        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Xml.Schema.Linq.XTypedList<global::WorkTypeXML> WorkTypeField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::Xml.Schema.Linq.ContentModelEntity contentModel;
        
        public WorkTypeListLocalType() {
        }
        
        /// <summary>
        ///Explicitly cast an XML element to a <see cref='WorkTypes.WorkTypeListLocalType'/>
        /// </summary>
        public static explicit operator WorkTypes.WorkTypeListLocalType(global::System.Xml.Linq.XElement xe) {
            return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<WorkTypes.WorkTypeListLocalType>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        ///Gets the typed content of the WorkTypeList element
        /// </summary>
        public global::System.Collections.Generic.IList<WorkTypeXML> WorkType {
            get {
                if ((this.WorkTypeField == null)) {
                    this.WorkTypeField = new global::Xml.Schema.Linq.XTypedList<global::WorkTypeXML>(this, LinqToXsdTypeManager.Instance, global::System.Xml.Linq.XName.Get("WorkType", ""));
                }
                return this.WorkTypeField;
            }
            set {
                if ((value == null)) {
                    this.WorkTypeField = null;
                }
                else {
                    if ((this.WorkTypeField == null)) {
                        this.WorkTypeField = global::Xml.Schema.Linq.XTypedList<global::WorkTypeXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, global::System.Xml.Linq.XName.Get("WorkType", ""));
                    }
                    else {
                        global::Xml.Schema.Linq.XTypedServices.SetList<WorkTypeXML>(this.WorkTypeField, value);
                    }
                }
            }
        }
        
        /// <summary>
        ///Gets the dictionary of global and local element classes
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns an XName that identifies this schema uniquely
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return global::System.Xml.Linq.XName.Get("WorkTypeList", "");
        }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns the origin.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin {
            get {
                return global::Xml.Schema.Linq.SchemaOrigin.LinqToXsd;
        }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns the type manager.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager {
            get {
                return global::LinqToXsdTypeManager.Instance;
        }
        }
        
        /// <summary>
        ///ContentModel Metadata
        /// </summary>
        global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return contentModel;
        }

        /// <summary>
        ///For type override if any
        /// </summary>
        public override global::Xml.Schema.Linq.XTypedElement Clone() {
            return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<global::WorkTypes.WorkTypeListLocalType>(this);
        }
        
        /// <summary>
        ///For internal use only
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("WorkType", ""), typeof(global::WorkTypeXML));
        }
        
        static WorkTypeListLocalType() {
            localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
            BuildElementDictionary();
            contentModel = new global::Xml.Schema.Linq.SequenceContentModelEntity(
            new global::Xml.Schema.Linq.ContentModelEntity[] {
                        new global::Xml.Schema.Linq.NamedContentModelEntity(global::System.Xml.Linq.XName.Get("WorkType", ""))});
        }
    }

    /// <summary>
    ///An object representation of an anonymous complex type.
    /// </summary>
    public partial class ParameterSortOrderLocalType : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData {

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;

        public ParameterSortOrderLocalType() {
        }
        
        /// <summary>
        ///Explicitly cast an XML element to a <see cref='WorkTypes.ParameterSortOrderLocalType'/>
        /// </summary>
        public static explicit operator WorkTypes.ParameterSortOrderLocalType(global::System.Xml.Linq.XElement xe) {
            return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<WorkTypes.ParameterSortOrderLocalType>(xe, LinqToXsdTypeManager.Instance);
        }

        /// <summary>
        ///Gets the typed content of the ParameterSortOrder element
        /// </summary>
        public string Textual {
            get {
                return ((string)(global::Xml.Schema.Linq.XTypedServices.ParseValue<string>(this.GetElement(global::System.Xml.Linq.XName.Get("Textual", "")), ((global::System.Xml.Schema.XmlSchemaType)(global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String))).Datatype)));
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("Textual", ""), value, ((global::System.Xml.Schema.XmlSchemaType)(global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String))).Datatype);
            }
        }
        
        /// <summary>
        ///Gets the typed content of the ParameterSortOrder element
        /// </summary>
        public string Numeric {
            get {
                return ((string)(global::Xml.Schema.Linq.XTypedServices.ParseValue<string>(this.GetElement(global::System.Xml.Linq.XName.Get("Numeric", "")), ((global::System.Xml.Schema.XmlSchemaType)(global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String))).Datatype)));
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("Numeric", ""), value, ((global::System.Xml.Schema.XmlSchemaType)(global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String))).Datatype);
            }
        }
        
        /// <summary>
        ///Gets the typed content of the ParameterSortOrder element
        /// </summary>
        public string NumericEnumerative {
            get {
                return ((string)(global::Xml.Schema.Linq.XTypedServices.ParseValue<string>(this.GetElement(global::System.Xml.Linq.XName.Get("NumericEnumerative", "")), ((global::System.Xml.Schema.XmlSchemaType)(global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String))).Datatype)));
            }
            set {
                this.SetElement(global::System.Xml.Linq.XName.Get("NumericEnumerative", ""), value, ((global::System.Xml.Schema.XmlSchemaType)(global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String))).Datatype);
            }
        }

        /// <summary>
        ///Gets an attribute of the ParameterSortOrder element
        /// </summary>
        public string GroupOrder {
            get {
                return ((string)(global::Xml.Schema.Linq.XTypedServices.ParseValue<string>(this.Attribute(global::System.Xml.Linq.XName.Get("GroupOrder", "")), ((global::System.Xml.Schema.XmlSchemaType)(global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String))).Datatype)));
            }
            set {
                this.SetAttribute(global::System.Xml.Linq.XName.Get("GroupOrder", ""), value, ((global::System.Xml.Schema.XmlSchemaType)(global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String))).Datatype);
            }
        }

        /// <summary>
        ///Gets the dictionary of global and local element classes
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns an XName that identifies this schema uniquely
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return global::System.Xml.Linq.XName.Get("ParameterSortOrder", "");
        }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns the origin.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin {
            get {
                return global::Xml.Schema.Linq.SchemaOrigin.LinqToXsd;
        }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns the type manager.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager {
            get {
                return global::LinqToXsdTypeManager.Instance;
        }
        }

        /// <summary>
        ///For type override if any
        /// </summary>
        public override global::Xml.Schema.Linq.XTypedElement Clone() {
            return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<global::WorkTypes.ParameterSortOrderLocalType>(this);
        }
        
        /// <summary>
        ///For internal use only
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("Textual", ""), typeof(string));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("Numeric", ""), typeof(string));
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("NumericEnumerative", ""), typeof(string));
        }
        
        static ParameterSortOrderLocalType() {
            localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
            BuildElementDictionary();
        }
        
        /// <summary>
        ///ContentModel Metadata
        /// </summary>
        global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return global::Xml.Schema.Linq.ContentModelEntity.Default;
        }
    }
    }



    /// <summary>
    ///An object representation of an anonymous complex type.
    /// </summary>
    public partial class MaterialList : global::Xml.Schema.Linq.XTypedElement, global::Xml.Schema.Linq.IXMetaData {

        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Xml.Schema.Linq.XSimpleList<string> MaterialKeywordRegexField;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> localElementDictionary;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::Xml.Schema.Linq.ContentModelEntity contentModel;

        public MaterialList() {
        }
        
        /// <summary>
        ///Explicitly cast an XML element to a <see cref='MaterialList'/>
        /// </summary>
        public static explicit operator MaterialList(global::System.Xml.Linq.XElement xe) {
            return global::Xml.Schema.Linq.XTypedServices.ToXTypedElement<MaterialList>(xe, LinqToXsdTypeManager.Instance);
        }
        
        /// <summary>
        ///Gets the typed content of the MaterialList element
        /// </summary>
        public global::System.Collections.Generic.IList<string> MaterialKeywordRegex {
            get {
                if ((this.MaterialKeywordRegexField == null)) {
                    this.MaterialKeywordRegexField = new global::Xml.Schema.Linq.XSimpleList<string>(this, ((global::System.Xml.Schema.XmlSchemaType)(global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String))).Datatype, global::System.Xml.Linq.XName.Get("MaterialKeywordRegex", ""));
                }
                return this.MaterialKeywordRegexField;
            }
            set {
                if ((value == null)) {
                    this.MaterialKeywordRegexField = null;
                }
                else {
                    if ((this.MaterialKeywordRegexField == null)) {
                        this.MaterialKeywordRegexField = global::Xml.Schema.Linq.XSimpleList<string>.Initialize(this, ((global::System.Xml.Schema.XmlSchemaType)(global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String))).Datatype, value, global::System.Xml.Linq.XName.Get("MaterialKeywordRegex", ""));
                    }
                    else {
                        global::Xml.Schema.Linq.XTypedServices.SetList<string>(this.MaterialKeywordRegexField, value);
                    }
                }
            }
        }

        /// <summary>
        ///Gets the dictionary of global and local element classes
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type> global::Xml.Schema.Linq.IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns an XName that identifies this schema uniquely
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Xml.Linq.XName global::Xml.Schema.Linq.IXMetaData.SchemaName {
            get {
                return global::System.Xml.Linq.XName.Get("MaterialList", "");
        }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns the origin.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.SchemaOrigin global::Xml.Schema.Linq.IXMetaData.TypeOrigin {
            get {
                return global::Xml.Schema.Linq.SchemaOrigin.LinqToXsd;
        }
        }
        
        /// <summary>Gets metadata for type.
        /// Returns the type manager.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        global::Xml.Schema.Linq.ILinqToXsdTypeManager global::Xml.Schema.Linq.IXMetaData.TypeManager {
            get {
                return global::LinqToXsdTypeManager.Instance;
        }
        }

        /// <summary>
        ///For type override if any
        /// </summary>
        public override global::Xml.Schema.Linq.XTypedElement Clone() {
            return global::Xml.Schema.Linq.XTypedServices.CloneXTypedElement<global::MaterialList>(this);
        }
        
        /// <summary>
        ///For internal use only
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(global::System.Xml.Linq.XName.Get("MaterialKeywordRegex", ""), typeof(string));
        }
        
        static MaterialList() {
            localElementDictionary = new global::System.Collections.Generic.Dictionary<global::System.Xml.Linq.XName, global::System.Type>();
            BuildElementDictionary();
            contentModel = new global::Xml.Schema.Linq.SequenceContentModelEntity(
            new global::Xml.Schema.Linq.ContentModelEntity[] {
                        new global::Xml.Schema.Linq.NamedContentModelEntity(global::System.Xml.Linq.XName.Get("MaterialKeywordRegex", ""))});
        }
        
        /// <summary>
        ///ContentModel Metadata
        /// </summary>
        global::Xml.Schema.Linq.ContentModelEntity global::Xml.Schema.Linq.IXMetaData.GetContentModel() {
            return contentModel;
        }
    }
