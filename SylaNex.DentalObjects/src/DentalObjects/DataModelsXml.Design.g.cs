    using System.Xml.Linq;
    using Xml.Schema.Linq;

    public class ValueRestrictionGroupXml : XTypedElement, IXMetaData {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::System.Collections.Generic.Dictionary<XName, global::System.Type> localElementDictionary = new global::System.Collections.Generic.Dictionary<XName, global::System.Type>();

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;

        public static explicit operator ValueRestrictionGroupXml(XElement xe) {
            return XTypedServices.ToXTypedElement<ValueRestrictionGroupXml>(xe, LinqToXsdTypeManager.Instance as ILinqToXsdTypeManager);
        }

        static ValueRestrictionGroupXml() {
            BuildElementDictionary();
            contentModel = new SequenceContentModelEntity(new NamedContentModelEntity(XName.Get("ModuleRestriction", "")));
        }

        public ValueRestrictionGroupXml() {
        }

        public ModuleRestrictionLocalType ModuleRestriction {
            get {
                return ((ModuleRestrictionLocalType)(this.GetElement(XName.Get("ModuleRestriction", ""))));
            }
            set {
                this.SetElement(XName.Get("ModuleRestriction", ""), value);
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Collections.Generic.Dictionary<XName, global::System.Type> IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName {
            get {
                return XName.Get("ValueRestrictionGroupXml", "");
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                return SchemaOrigin.Fragment;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }

        public override XTypedElement Clone() {
            return XTypedServices.CloneXTypedElement(this);
        }

        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("ModuleRestriction", ""), typeof(ModuleRestrictionLocalType));
        }

        ContentModelEntity IXMetaData.GetContentModel() {
            return contentModel;
        }


        public class ModuleRestrictionLocalType : XTypedElement, IXMetaData {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static global::System.Collections.Generic.Dictionary<XName, global::System.Type> localElementDictionary = new global::System.Collections.Generic.Dictionary<XName, global::System.Type>();

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel;

            public static explicit operator ModuleRestrictionLocalType(XElement xe) {
                return XTypedServices.ToXTypedElement<ModuleRestrictionLocalType>(xe, LinqToXsdTypeManager.Instance as ILinqToXsdTypeManager);
            }

            static ModuleRestrictionLocalType() {
                BuildElementDictionary();
                contentModel = new ChoiceContentModelEntity(new NamedContentModelEntity(XName.Get("RequiredModule", "")), new NamedContentModelEntity(XName.Get("RequiredModules", "")));
            }

            public ModuleRestrictionLocalType() {
            }

            public ModuleRestrictionLocalType(string RequiredModule) {
                this.RequiredModule = RequiredModule;
            }

            public ModuleRestrictionLocalType(ModuleComposition RequiredModules) {
                this.RequiredModules = RequiredModules;
            }

            public string RequiredModule {
                get {
                    return XTypedServices.ParseValue<string>(this.GetElement(XName.Get("RequiredModule", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
                }
                set {
                    this.SetElement(XName.Get("RequiredModule", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
                }
            }

            public ModuleComposition RequiredModules {
                get {
                    return ((ModuleComposition)(this.GetElement(XName.Get("RequiredModules", ""))));
                }
                set {
                    this.SetElement(XName.Get("RequiredModules", ""), value);
                }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            global::System.Collections.Generic.Dictionary<XName, global::System.Type> IXMetaData.LocalElementsDictionary {
                get {
                    return localElementDictionary;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName {
                get {
                    return XName.Get("ModuleRestriction", "");
                }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
                    return SchemaOrigin.Fragment;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }

            public override XTypedElement Clone() {
                return XTypedServices.CloneXTypedElement(this);
            }

            private static void BuildElementDictionary() {
                localElementDictionary.Add(XName.Get("RequiredModule", ""), typeof(string));
                localElementDictionary.Add(XName.Get("RequiredModules", ""), typeof(ModuleComposition));
            }

            ContentModelEntity IXMetaData.GetContentModel() {
                return contentModel;
            }
        }
    }

    public class ModuleComposition : XTypedElement, IXMetaData {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.IList<string> ModuleField;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.IList<ModuleComposition> ModulesField;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private static string TestDefaultValue = "All";

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private static bool InvertDefaultValue = System.Xml.XmlConvert.ToBoolean("false");

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::System.Collections.Generic.Dictionary<XName, global::System.Type> localElementDictionary = new global::System.Collections.Generic.Dictionary<XName, global::System.Type>();

        public static explicit operator ModuleComposition(XElement xe) {
            return XTypedServices.ToXTypedElement<ModuleComposition>(xe, LinqToXsdTypeManager.Instance as ILinqToXsdTypeManager);
        }

        static ModuleComposition() {
            BuildElementDictionary();
        }

        public ModuleComposition() {
        }

        public global::System.Collections.Generic.IList<string> Module {
            get {
                if ((this.ModuleField == null)) {
                    this.ModuleField = new XSimpleList<string>(this, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype, XName.Get("Module", ""));
                }
                return this.ModuleField;
            }
            set {
                if ((value == null)) {
                    this.ModuleField = null;
                }
                else {
                    if ((ModuleField == null)) {
                        this.ModuleField = XSimpleList<string>.Initialize(this, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype, value, XName.Get("Module", ""));
                    }
                    else {
                        XTypedServices.SetList(this.ModuleField, value);
                    }
                }
            }
        }

        public global::System.Collections.Generic.IList<ModuleComposition> Modules {
            get {
                if ((this.ModulesField == null)) {
                    this.ModulesField = new XTypedList<ModuleComposition>(this, LinqToXsdTypeManager.Instance, XName.Get("Modules", ""));
                }
                return this.ModulesField;
            }
            set {
                if ((value == null)) {
                    this.ModulesField = null;
                }
                else {
                    if ((ModulesField == null)) {
                        this.ModulesField = XTypedList<ModuleComposition>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("Modules", ""));
                    }
                    else {
                        XTypedServices.SetList(this.ModulesField, value);
                    }
                }
            }
        }

        public string Test {
            get {
                return XTypedServices.ParseValue<string>(this.Attribute(XName.Get("Test", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype, TestDefaultValue);
            }
            set {
                this.SetAttribute(XName.Get("Test", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
            }
        }

        public bool Invert {
            get {
                return XTypedServices.ParseValue<bool>(this.Attribute(XName.Get("Invert", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype, InvertDefaultValue);
            }
            set {
                this.SetAttribute(XName.Get("Invert", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Boolean).Datatype);
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Collections.Generic.Dictionary<XName, global::System.Type> IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName {
            get {
                return XName.Get("ModuleComposition", "");
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                return SchemaOrigin.Fragment;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }

        public override XTypedElement Clone() {
            return XTypedServices.CloneXTypedElement(this);
        }

        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("Module", ""), typeof(string));
            localElementDictionary.Add(XName.Get("Modules", ""), typeof(ModuleComposition));
        }

        ContentModelEntity IXMetaData.GetContentModel() {
            return ContentModelEntity.Default;
        }
    }

    public class PointXml : XTypedElement, IXMetaData {
        public static explicit operator PointXml(XElement xe) {
            return XTypedServices.ToXTypedElement<PointXml>(xe, LinqToXsdTypeManager.Instance as ILinqToXsdTypeManager);
        }

        public PointXml() {
        }

        public double X {
            get {
                return XTypedServices.ParseValue<double>(this.Attribute(XName.Get("X", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
            set {
                this.SetAttribute(XName.Get("X", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
        }

        public double Y {
            get {
                return XTypedServices.ParseValue<double>(this.Attribute(XName.Get("Y", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
            set {
                this.SetAttribute(XName.Get("Y", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Double).Datatype);
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName {
            get {
                return XName.Get("PointXml", "");
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                return SchemaOrigin.Fragment;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }

        public override XTypedElement Clone() {
            return XTypedServices.CloneXTypedElement(this);
        }

        ContentModelEntity IXMetaData.GetContentModel() {
            return ContentModelEntity.Default;
        }
    }

    public class LinearGradientColor : XTypedElement, IXMetaData {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.IList<StopLocalType> StopField;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::System.Collections.Generic.Dictionary<XName, global::System.Type> localElementDictionary = new global::System.Collections.Generic.Dictionary<XName, global::System.Type>();

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;

        public static explicit operator LinearGradientColor(XElement xe) {
            return XTypedServices.ToXTypedElement<LinearGradientColor>(xe, LinqToXsdTypeManager.Instance as ILinqToXsdTypeManager);
        }

        static LinearGradientColor() {
            BuildElementDictionary();
            contentModel = new SequenceContentModelEntity(new NamedContentModelEntity(XName.Get("StartPoint", "")), new NamedContentModelEntity(XName.Get("EndPoint", "")), new NamedContentModelEntity(XName.Get("Stop", "")));
        }

        public LinearGradientColor() {
        }

        public PointXml StartPoint {
            get {
                return ((PointXml)(this.GetElement(XName.Get("StartPoint", ""))));
            }
            set {
                this.SetElement(XName.Get("StartPoint", ""), value);
            }
        }

        public PointXml EndPoint {
            get {
                return ((PointXml)(this.GetElement(XName.Get("EndPoint", ""))));
            }
            set {
                this.SetElement(XName.Get("EndPoint", ""), value);
            }
        }

        public global::System.Collections.Generic.IList<StopLocalType> Stop {
            get {
                if ((this.StopField == null)) {
                    this.StopField = new XTypedList<StopLocalType>(this, LinqToXsdTypeManager.Instance, XName.Get("Stop", ""));
                }
                return this.StopField;
            }
            set {
                if ((value == null)) {
                    this.StopField = null;
                }
                else {
                    if ((StopField == null)) {
                        this.StopField = XTypedList<StopLocalType>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("Stop", ""));
                    }
                    else {
                        XTypedServices.SetList(this.StopField, value);
                    }
                }
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Collections.Generic.Dictionary<XName, global::System.Type> IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName {
            get {
                return XName.Get("LinearGradientColor", "");
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                return SchemaOrigin.Fragment;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }

        public override XTypedElement Clone() {
            return XTypedServices.CloneXTypedElement(this);
        }

        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("StartPoint", ""), typeof(PointXml));
            localElementDictionary.Add(XName.Get("EndPoint", ""), typeof(PointXml));
            localElementDictionary.Add(XName.Get("Stop", ""), typeof(StopLocalType));
        }

        ContentModelEntity IXMetaData.GetContentModel() {
            return contentModel;
        }


        public class StopLocalType : XTypedElement, IXMetaData {
            public static explicit operator StopLocalType(XElement xe) {
                return XTypedServices.ToXTypedElement<StopLocalType>(xe, LinqToXsdTypeManager.Instance as ILinqToXsdTypeManager);
            }

            public StopLocalType() {
            }

            public string Color {
                get {
                    return XTypedServices.ParseValue<string>(this.Attribute(XName.Get("Color", "")), global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
                }
                set {
                    this.SetAttribute(XName.Get("Color", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.String).Datatype);
                }
            }

            public global::System.Nullable<double> Offset {
                get {
                    XAttribute attr = this.Attribute(XName.Get("Offset", ""));
                    if ((attr == null)) {
                        return new global::System.Nullable<double>();
                    }
                    else {
                        return new global::System.Nullable<double>(XTypedServices.ParseValue<double>(attr, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Double).Datatype));
                    }
                }
                set {
                    this.SetAttribute(XName.Get("Offset", ""), value, global::System.Xml.Schema.XmlSchemaType.GetBuiltInSimpleType(global::System.Xml.Schema.XmlTypeCode.Double).Datatype);
                }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName {
                get {
                    return XName.Get("Stop", "");
                }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
                    return SchemaOrigin.Fragment;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }

            public override XTypedElement Clone() {
                return XTypedServices.CloneXTypedElement(this);
            }

            ContentModelEntity IXMetaData.GetContentModel() {
                return ContentModelEntity.Default;
            }
        }
    }

    public class ParameterValueDisplayOptionsXml : XTypedElement, IXMetaData {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private static global::System.Collections.Generic.Dictionary<XName, global::System.Type> localElementDictionary = new global::System.Collections.Generic.Dictionary<XName, global::System.Type>();

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;

        public static explicit operator ParameterValueDisplayOptionsXml(XElement xe) {
            return XTypedServices.ToXTypedElement<ParameterValueDisplayOptionsXml>(xe, LinqToXsdTypeManager.Instance as ILinqToXsdTypeManager);
        }

        static ParameterValueDisplayOptionsXml() {
            BuildElementDictionary();
            contentModel = new SequenceContentModelEntity(new NamedContentModelEntity(XName.Get("BackgroundColor", "")));
        }

        public ParameterValueDisplayOptionsXml() {
        }

        public LinearGradientColor BackgroundColor {
            get {
                return ((LinearGradientColor)(this.GetElement(XName.Get("BackgroundColor", ""))));
            }
            set {
                this.SetElement(XName.Get("BackgroundColor", ""), value);
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        global::System.Collections.Generic.Dictionary<XName, global::System.Type> IXMetaData.LocalElementsDictionary {
            get {
                return localElementDictionary;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName {
            get {
                return XName.Get("ParameterValueDisplayOptionsXml", "");
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                return SchemaOrigin.Fragment;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }

        public override XTypedElement Clone() {
            return XTypedServices.CloneXTypedElement(this);
        }

        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("BackgroundColor", ""), typeof(LinearGradientColor));
        }

        ContentModelEntity IXMetaData.GetContentModel() {
            return contentModel;
        }
    }
