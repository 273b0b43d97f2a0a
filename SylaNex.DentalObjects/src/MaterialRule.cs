    /*
     * Wraps the XML element "MaterialRule" in a typed class. Its one child,
     * "MaterialCompatibilitySettings", is a nested typed class with a string attribute "Order" and
     * two MaterialList children, one for compatible and one for incompatible materials. Each class
     * fills a static map from child element name to CLR type in its static constructor and returns
     * that map through IXMetaData. Neither class keeps property values in fields. Every getter and
     * setter reads or writes the underlying XML directly, so the typed object and its element
     * always hold the same data.
     */
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Xml.Schema;
    using System.Xml.Linq;
    using Xml.Schema.Linq;
    
    
    /// <summary>
    ///Represents the global element "MaterialRule" defined in the schema.
    ///</summary>
    public class MaterialRule : XTypedElement, IXMetaData {
        
        /// <summary>
        /// Static and so shared by every instance; it maps each allowed child element name to the
        /// typed class that wraps it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Dictionary<XName, Type> localElementDictionary;
        
        /// <summary>
        /// Built once, in the static constructor, as a sequence with a single named entry.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;
        /// <summary>
        /// Lets code write (MaterialRule)someXElement; the conversion goes through the shared
        /// LinqToXsdTypeManager instance, the same one reported by IXMetaData.TypeManager.
        /// </summary>
        public static explicit operator MaterialRule(XElement xe) { return XTypedServices.ToXTypedElement<MaterialRule>(xe, LinqToXsdTypeManager.Instance); }
        
        #region Static Constructor
        /// <summary>
        /// The dictionary must exist before BuildElementDictionary runs, because that method calls
        /// Add on it; swapping these two steps would throw a NullReferenceException during type
        /// initialization.
        /// </summary>
        static MaterialRule() {
            localElementDictionary = new Dictionary<XName, Type>();
            BuildElementDictionary();
            // The sequence lists "MaterialCompatibilitySettings" as the only child, in the empty
            // namespace, matching the dictionary key.
            contentModel =
                            new SequenceContentModelEntity(
                                new ContentModelEntity[] {
                                        new NamedContentModelEntity(XName.Get("MaterialCompatibilitySettings", "")),
                                }
                            );
        }
        #endregion
        
        /// <summary>
        ///Initializes a new instance of the <see cref="MaterialRule" /> class.
        ///</summary>
        public MaterialRule() {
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
                // The empty namespace here agrees with every child name in this file, so all names
                // resolve without a namespace prefix.
                return XName.Get("MaterialRule", "");
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin {
            get {
                return SchemaOrigin.Fragment;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager {
            get {
                return LinqToXsdTypeManager.Instance;
            }
        }
        /// <summary>
        /// The generic argument makes the copy come back as a MaterialRule, not as a plain element.
        /// </summary>
        public override XTypedElement Clone() {
            return XTypedServices.CloneXTypedElement<MaterialRule>(this);
        }
        /// <summary>
        ///Gets or sets the strongly typed equivalent of the child element named "MaterialCompatibilitySettings".
        ///</summary>
        public MaterialCompatibilitySettingsLocalType MaterialCompatibilitySettings {
            get {
                // The cast depends on the dictionary entry that ties this name to
                // MaterialCompatibilitySettingsLocalType; changing one without the other breaks
                // the cast.
                return (MaterialCompatibilitySettingsLocalType) GetElement(XName.Get("MaterialCompatibilitySettings", ""));
            }
            set {
                SetElement(XName.Get("MaterialCompatibilitySettings", ""), value);
            }
        }
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so this must run only once; calling it solely
        /// from the static constructor ensures that.
        /// </summary>
        private static void BuildElementDictionary() {
            localElementDictionary.Add(XName.Get("MaterialCompatibilitySettings", ""), typeof(MaterialCompatibilitySettingsLocalType));
        }
        ContentModelEntity IXMetaData.GetContentModel() {
            return contentModel;
        }
        /// <summary>
        ///Represents the local complex type for the element named "MaterialCompatibilitySettings".
        ///</summary>
        public class MaterialCompatibilitySettingsLocalType : XTypedElement, IXMetaData {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static Dictionary<XName, Type> localElementDictionary;
            /// <summary>
            /// Works like the outer conversion operator, using the same shared type manager.
            /// </summary>
            public static explicit operator MaterialCompatibilitySettingsLocalType(XElement xe) { return XTypedServices.ToXTypedElement<MaterialCompatibilitySettingsLocalType>(xe, LinqToXsdTypeManager.Instance); }
            
            #region Static Constructor
            /// <summary>
            /// Same order as the outer static constructor: create the dictionary, then fill it.
            /// </summary>
            static MaterialCompatibilitySettingsLocalType() {
                localElementDictionary = new Dictionary<XName, Type>();
                BuildElementDictionary();
            }
            #endregion
            
            /// <summary>
            ///Initializes a new instance of the <see cref="MaterialCompatibilitySettingsLocalType" /> class.
            ///</summary>
            public MaterialCompatibilitySettingsLocalType() {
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
                    return XName.Get("MaterialCompatibilitySettings", "");
                }
            }            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin {
                get {
                    return SchemaOrigin.Fragment;
                }
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager {
                get {
                    return LinqToXsdTypeManager.Instance;
                }
            }
            public override XTypedElement Clone() {
                return XTypedServices.CloneXTypedElement<MaterialCompatibilitySettingsLocalType>(this);
            }
            /// <summary>
            ///Gets or sets the strongly typed equivalent of the attribute named "Order".
            ///</summary>
            public string Order {
                get {
                    // Parsed as the built-in xs:string type, so any attribute text is accepted as
                    // it is; for example, "2" stays the string "2" and is not turned into a
                    // number.
                    return XTypedServices.ParseValue<string>(base.Attribute(XName.Get("Order", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
                }
                set {
                    SetAttribute(XName.Get("Order", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
                }
            }
            /// <summary>
            ///Gets or sets the strongly typed equivalent of the child element named "CompatibleMaterials".
            ///</summary>
            public MaterialList CompatibleMaterials {
                get {
                    // Both material lists share the MaterialList type, so only the element name
                    // tells "CompatibleMaterials" apart from "IncompatibleMaterials".
                    return (MaterialList) GetElement(XName.Get("CompatibleMaterials", ""));
                }
                set {
                    SetElement(XName.Get("CompatibleMaterials", ""), value);
                }
            }
            /// <summary>
            ///Gets or sets the strongly typed equivalent of the child element named "IncompatibleMaterials".
            ///</summary>
            public MaterialList IncompatibleMaterials {
                get {
                    return (MaterialList) GetElement(XName.Get("IncompatibleMaterials", ""));
                }
                set {
                    SetElement(XName.Get("IncompatibleMaterials", ""), value);
                }
            }
            /// <summary>
            /// Two different keys map to the same type here. Each name needs its own entry so that
            /// both children resolve to MaterialList.
            /// </summary>
            private static void BuildElementDictionary() {
                localElementDictionary.Add(XName.Get("CompatibleMaterials", ""), typeof(MaterialList));
                localElementDictionary.Add(XName.Get("IncompatibleMaterials", ""), typeof(MaterialList));
            }
            ContentModelEntity IXMetaData.GetContentModel() {
                // Unlike the outer class, this returns the library's default model instead of a
                // sequence built here, so this class declares no child order of its own.
                return ContentModelEntity.Default;
            }
        }
    }
