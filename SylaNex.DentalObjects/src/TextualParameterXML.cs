/*
 * Maps a textual parameter element and its nested value structures onto typed C# properties using
 * LINQ to XSD. Each class's static constructor first fills a dictionary from child element names
 * to CLR types and then builds a sequence content model that lists those names in schema order.
 * IXMetaData hands both to the library, which consults them when reading and writing children.
 * Single children go through GetElement and SetElement, while repeated children are exposed as
 * lazily created XTypedList wrappers cached in per-instance fields. Nesting runs
 * TextualParameterXML, then TextualParameterValues, then Values and MaterialRestrictionList.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using System.Xml.Schema;

using Xml.Schema.Linq;
using System.ComponentModel;

#region Global suppression(s)
#pragma warning disable 1591
#pragma warning disable 1570
#pragma warning disable 1572
#endregion

/// <summary>
/// Adds to its base class the children for dependent parameters, the block of allowed text values,
/// a default text and display options.
/// </summary>
public class TextualParameterXML : ParameterXML, IXMetaData
{
    /// <summary>
    /// Converts a loaded XElement to this typed view through the shared type manager, for elements
    /// that came from parsing raw XML.
    /// </summary>
    public static explicit operator TextualParameterXML(System.Xml.Linq.XElement xe) { return XTypedServices.ToXTypedElement<TextualParameterXML>(xe, LinqToXsdTypeManager.Instance); }
    /// <summary>
    /// Runs once per class before first use. The dictionary must exist before
    /// BuildElementDictionary fills it, or the Add calls would hit a null field. A duplicate name
    /// there makes Add throw, which then surfaces as a TypeInitializationException on every later
    /// use of the type.
    /// </summary>
    static TextualParameterXML()
    {
        localElementDictionary = new Dictionary<XName, Type>();
        BuildElementDictionary();
        // The sequence also names ShortName through UseLastSelectedValueAsDefaultInProject, which
        // this class declares no properties for, so the model describes the full child order. Its
        // names must match the dictionary keys exactly, including the empty namespace.
        contentModel = new Xml.Schema.Linq.SequenceContentModelEntity(
            new Xml.Schema.Linq.ContentModelEntity[] {
                new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("ShortName", ""))
                , new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("HiddenFromUser", ""))
                , new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("AdvancedParameter", ""))
                , new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("ExcludeInMultiDieMode", ""))
                , new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("UseLastSelectedValueAsDefaultInProject", ""))
                , new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("DependentParameterList", ""))
                , new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("TextualParameterValues", ""))
                , new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("DefaultValue", ""))
                , new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("ValueDisplayOptions", ""))
            });
    }

    public TextualParameterXML() : base() { }
    /// <summary>
    /// GetElement returns the child typed by the dictionary entry for this name, which is
    /// DependentParameterCollection, so the cast holds only while the two stay in step.
    /// </summary>
    public DependentParameterCollection DependentParameterList
    {
        get { return (DependentParameterCollection)GetElement(XName.Get("DependentParameterList", "")); }
        set { SetElement(XName.Get("DependentParameterList", ""), value); }
    }

    public TextualParameterValuesLocalType TextualParameterValues
    {
        get { return (TextualParameterValuesLocalType)GetElement(XName.Get("TextualParameterValues", "")); }
        set { SetElement(XName.Get("TextualParameterValues", ""), value); }
    }

    /// <summary>
    /// DefaultValue is a child element rather than an attribute, and its text is read and written
    /// as xs:string. Nothing here checks that it equals one of the values under
    /// TextualParameterValues.
    /// </summary>
    public string DefaultValue
    {
        get { return XTypedServices.ParseValue<string>(GetElement(XName.Get("DefaultValue", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype); }
        set { SetElement(XName.Get("DefaultValue", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype); }
    }

    public ParameterValueDisplayOptionsXml ValueDisplayOptions
    {
        get { return (ParameterValueDisplayOptionsXml)GetElement(XName.Get("ValueDisplayOptions", "")); }
        set { SetElement(XName.Get("ValueDisplayOptions", ""), value); }
    }
    #region IXMetaData Members

    /// <summary>
    /// All instances return the same static map, so any change to it would affect every instance of
    /// the class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Dictionary<XName, Type> IXMetaData.LocalElementsDictionary
    {
        get { return localElementDictionary; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    XName IXMetaData.SchemaName
    {
        get { return XName.Get("TextualParameterXML", ""); }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    SchemaOrigin IXMetaData.TypeOrigin
    {
        get { return SchemaOrigin.Fragment; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ILinqToXsdTypeManager IXMetaData.TypeManager
    {
        get { return LinqToXsdTypeManager.Instance; }
    }

    #endregion

    /// <summary>
    /// Returns a copy typed as TextualParameterXML rather than the base type, so the result can be
    /// cast straight back.
    /// </summary>
    public override XTypedElement Clone()
    {
        return XTypedServices.CloneXTypedElement<TextualParameterXML>(this);
    }

    #region Private members

    /// <summary>
    /// Insertion order does not matter for lookups; child order comes from the content model. Each
    /// name passed to Add must be distinct or the static constructor fails.
    /// </summary>
    private static void BuildElementDictionary()
    {
        localElementDictionary.Add(XName.Get("ShortName", ""), typeof(string));
        localElementDictionary.Add(XName.Get("HiddenFromUser", ""), typeof(bool));
        localElementDictionary.Add(XName.Get("AdvancedParameter", ""), typeof(bool));
        localElementDictionary.Add(XName.Get("ExcludeInMultiDieMode", ""), typeof(bool));
        localElementDictionary.Add(XName.Get("UseLastSelectedValueAsDefaultInProject", ""), typeof(bool));
        localElementDictionary.Add(XName.Get("DependentParameterList", ""), typeof(DependentParameterCollection));
        localElementDictionary.Add(XName.Get("TextualParameterValues", ""), typeof(TextualParameterValuesLocalType));
        localElementDictionary.Add(XName.Get("DefaultValue", ""), typeof(string));
        localElementDictionary.Add(XName.Get("ValueDisplayOptions", ""), typeof(ParameterValueDisplayOptionsXml));
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static Dictionary<XName, Type> localElementDictionary;

    ContentModelEntity IXMetaData.GetContentModel()
    {
        return contentModel;
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static ContentModelEntity contentModel;

    #endregion

    /// <summary>
    /// Typed view of the TextualParameterValues child. It holds a Values block, a list of
    /// TextualParameterCategory entries and a MaterialRestrictionList block, each with its own
    /// nested metadata.
    /// </summary>
    public class TextualParameterValuesLocalType : XTypedElement, IXMetaData
    {
        public static explicit operator TextualParameterValuesLocalType(System.Xml.Linq.XElement xe) { return XTypedServices.ToXTypedElement<TextualParameterValuesLocalType>(xe, LinqToXsdTypeManager.Instance); }
        /// <summary>
        /// Same order as the outer class: create the dictionary, fill it, then build the sequence
        /// of Values, TextualParameterCategory and MaterialRestrictionList.
        /// </summary>
        static TextualParameterValuesLocalType()
        {
            localElementDictionary = new Dictionary<XName, Type>();
            BuildElementDictionary();
            contentModel = new Xml.Schema.Linq.SequenceContentModelEntity(
                new Xml.Schema.Linq.ContentModelEntity[] {
                    new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("Values", ""))
                    , new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("TextualParameterCategory", ""))
                    , new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("MaterialRestrictionList", ""))
                });
        }

        public TextualParameterValuesLocalType() : base() { }

        /// <summary>
        /// The cast matches because the dictionary maps Values to ValuesLocalType.
        /// </summary>
        public TextualParameterXML.TextualParameterValuesLocalType.ValuesLocalType Values
        {
            get { return (ValuesLocalType)GetElement(XName.Get("Values", "")); }
            set { SetElement(XName.Get("Values", ""), value); }
        }

        /// <summary>
        /// Repeated children are exposed as a list rather than a single element, so the getter and
        /// setter manage a cached wrapper instead of calling GetElement.
        /// </summary>
        public IList<TextualParameterCategoryXML> TextualParameterCategory
        {
            get
            {
                // First access creates an XTypedList bound to this element and the
                // TextualParameterCategory name and caches it, so the getter never returns null.
                if ((TextualParameterCategoryField == null))
                {
                    TextualParameterCategoryField = new XTypedList<TextualParameterCategoryXML>(this, LinqToXsdTypeManager.Instance, XName.Get("TextualParameterCategory", ""));
                }
                return TextualParameterCategoryField;
            }
            set
            {
                // Assigning null only discards the cached wrapper; the next get builds a fresh one
                // for the same name.
                if ((value == null))
                {
                    TextualParameterCategoryField = null;
                }
                else
                {
                    if ((TextualParameterCategoryField == null))
                    {
                        // On the first non-null set, the wrapper is created and filled from the
                        // given list in one step.
                        TextualParameterCategoryField = XTypedList<TextualParameterCategoryXML>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("TextualParameterCategory", ""));
                    }
                    else
                    {
                        // Once a wrapper exists, SetList replaces its contents with the new list
                        // instead of creating another wrapper.
                        XTypedServices.SetList<TextualParameterCategoryXML>(TextualParameterCategoryField, value);
                    }
                }
            }
        }

        public TextualParameterXML.TextualParameterValuesLocalType.MaterialRestrictionListLocalType MaterialRestrictionList
        {
            get { return (MaterialRestrictionListLocalType)GetElement(XName.Get("MaterialRestrictionList", "")); }
            set { SetElement(XName.Get("MaterialRestrictionList", ""), value); }
        }
        #region IXMetaData Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Dictionary<XName, Type> IXMetaData.LocalElementsDictionary
        {
            get { return localElementDictionary; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        XName IXMetaData.SchemaName
        {
            // Reports the element name TextualParameterValues rather than the CLR type name with
            // its LocalType suffix.
            get { return XName.Get("TextualParameterValues", ""); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        SchemaOrigin IXMetaData.TypeOrigin
        {
            get { return SchemaOrigin.Fragment; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ILinqToXsdTypeManager IXMetaData.TypeManager
        {
            get { return LinqToXsdTypeManager.Instance; }
        }

        #endregion

        public override Xml.Schema.Linq.XTypedElement Clone()
        {
            // Returns a copy typed as the nested type so callers need no cast from XTypedElement.
            return XTypedServices.CloneXTypedElement<TextualParameterValuesLocalType>(this);
        }

        #region Private members

        /// <summary>
        /// Keys here must match the three names in the sequence built by the static constructor.
        /// </summary>
        private static void BuildElementDictionary()
        {
            localElementDictionary.Add(XName.Get("Values", ""), typeof(ValuesLocalType));
            localElementDictionary.Add(XName.Get("TextualParameterCategory", ""), typeof(TextualParameterCategoryXML));
            localElementDictionary.Add(XName.Get("MaterialRestrictionList", ""), typeof(MaterialRestrictionListLocalType));
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Dictionary<XName, Type> localElementDictionary;

        ContentModelEntity IXMetaData.GetContentModel()
        {
            return contentModel;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ContentModelEntity contentModel;

        #endregion

        /// <summary>
        /// Typed view of the Values child. It holds two separate repeated lists, Value entries and
        /// ValueMetadata entries, and nothing in this class links a metadata entry to a particular
        /// value.
        /// </summary>
        public class ValuesLocalType : XTypedElement, IXMetaData
        {
            public static explicit operator ValuesLocalType(System.Xml.Linq.XElement xe) { return XTypedServices.ToXTypedElement<ValuesLocalType>(xe, LinqToXsdTypeManager.Instance); }
            /// <summary>
            /// Builds the dictionary before the sequence, as the other classes here do; the
            /// sequence places Value before ValueMetadata.
            /// </summary>
            static ValuesLocalType()
            {
                localElementDictionary = new Dictionary<XName, Type>();
                BuildElementDictionary();
                contentModel = new Xml.Schema.Linq.SequenceContentModelEntity(
                    new Xml.Schema.Linq.ContentModelEntity[] {
                        new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("Value", ""))
                        , new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("ValueMetadata", ""))
                    });
            }

            public ValuesLocalType() : base() { }

            /// <summary>
            /// Lazily created, cached list wrapper over the Value children, following the same
            /// null, first-set and replace rules as TextualParameterCategory.
            /// </summary>
            public IList<TextParamValueType> Value
            {
                get
                {
                    if ((ValueField == null))
                    {
                        ValueField = new XTypedList<TextParamValueType>(this, LinqToXsdTypeManager.Instance, XName.Get("Value", ""));
                    }
                    return ValueField;
                }
                set
                {
                    if ((value == null))
                    {
                        ValueField = null;
                    }
                    else
                    {
                        if ((ValueField == null))
                        {
                            // First non-null assignment builds the wrapper from the given list.
                            ValueField = XTypedList<TextParamValueType>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("Value", ""));
                        }
                        else
                        {
                            // Later assignments copy the new items into the existing wrapper
                            // through SetList.
                            XTypedServices.SetList<TextParamValueType>(ValueField, value);
                        }
                    }
                }
            }

            /// <summary>
            /// Cached list wrapper over the ValueMetadata children, with the same lazy creation and
            /// null handling as Value.
            /// </summary>
            public IList<ParameterValueMetadataXml> ValueMetadata
            {
                get
                {
                    if ((ValueMetadataField == null))
                    {
                        ValueMetadataField = new XTypedList<ParameterValueMetadataXml>(this, LinqToXsdTypeManager.Instance, XName.Get("ValueMetadata", ""));
                    }
                    return ValueMetadataField;
                }
                set
                {
                    if ((value == null))
                    {
                        // Null drops only the cached wrapper; a later get binds a new one to the
                        // ValueMetadata name.
                        ValueMetadataField = null;
                    }
                    else
                    {
                        if ((ValueMetadataField == null))
                        {
                            ValueMetadataField = XTypedList<ParameterValueMetadataXml>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("ValueMetadata", ""));
                        }
                        else
                        {
                            XTypedServices.SetList<ParameterValueMetadataXml>(ValueMetadataField, value);
                        }
                    }
                }
            }
            #region IXMetaData Members

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            Dictionary<XName, Type> IXMetaData.LocalElementsDictionary
            {
                get { return localElementDictionary; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName
            {
                // Reports the local element name Values, which is also the key the parent's
                // dictionary maps to this type.
                get { return XName.Get("Values", ""); }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin
            {
                get { return SchemaOrigin.Fragment; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager
            {
                get { return LinqToXsdTypeManager.Instance; }
            }

            #endregion

            public override Xml.Schema.Linq.XTypedElement Clone()
            {
                return XTypedServices.CloneXTypedElement<ValuesLocalType>(this);
            }

            #region Private members

            /// <summary>
            /// Both entries must stay in step with the two names in the sequence built above.
            /// </summary>
            private static void BuildElementDictionary()
            {
                localElementDictionary.Add(XName.Get("Value", ""), typeof(TextParamValueType));
                localElementDictionary.Add(XName.Get("ValueMetadata", ""), typeof(ParameterValueMetadataXml));
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static Dictionary<XName, Type> localElementDictionary;

            ContentModelEntity IXMetaData.GetContentModel()
            {
                return contentModel;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel;
            /// <summary>
            /// Null until Value is first read or assigned; the getter fills it and the setter may
            /// reset it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private XTypedList<TextParamValueType> ValueField;
            /// <summary>
            /// Null until ValueMetadata is first read or assigned, and reset to null when null is
            /// assigned.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private XTypedList<ParameterValueMetadataXml> ValueMetadataField;

            #endregion
        }

        /// <summary>
        /// Typed view of the MaterialRestrictionList child, which holds only repeated
        /// MaterialRestriction entries.
        /// </summary>
        public class MaterialRestrictionListLocalType : XTypedElement, IXMetaData
        {
            public static explicit operator MaterialRestrictionListLocalType(System.Xml.Linq.XElement xe) { return XTypedServices.ToXTypedElement<MaterialRestrictionListLocalType>(xe, LinqToXsdTypeManager.Instance); }
            /// <summary>
            /// The sequence has a single name, so its dictionary has exactly one entry to match.
            /// </summary>
            static MaterialRestrictionListLocalType()
            {
                localElementDictionary = new Dictionary<XName, Type>();
                BuildElementDictionary();
                contentModel = new Xml.Schema.Linq.SequenceContentModelEntity(
                    new Xml.Schema.Linq.ContentModelEntity[] {
                        new Xml.Schema.Linq.NamedContentModelEntity(XName.Get("MaterialRestriction", ""))
                    });
            }

            public MaterialRestrictionListLocalType() : base() { }

            /// <summary>
            /// Cached list wrapper over the MaterialRestriction children: created on first get,
            /// cleared by assigning null, and filled or replaced on non-null assignment.
            /// </summary>
            public IList<MaterialRestrictionType> MaterialRestriction
            {
                get
                {
                    if ((MaterialRestrictionField == null))
                    {
                        MaterialRestrictionField = new XTypedList<MaterialRestrictionType>(this, LinqToXsdTypeManager.Instance, XName.Get("MaterialRestriction", ""));
                    }
                    return MaterialRestrictionField;
                }
                set
                {
                    if ((value == null))
                    {
                        MaterialRestrictionField = null;
                    }
                    else
                    {
                        if ((MaterialRestrictionField == null))
                        {
                            // First non-null set creates the wrapper directly from the given list.
                            MaterialRestrictionField = XTypedList<MaterialRestrictionType>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("MaterialRestriction", ""));
                        }
                        else
                        {
                            // An existing wrapper keeps its identity, and only its contents are
                            // replaced by SetList.
                            XTypedServices.SetList<MaterialRestrictionType>(MaterialRestrictionField, value);
                        }
                    }
                }
            }
            #region IXMetaData Members

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            Dictionary<XName, Type> IXMetaData.LocalElementsDictionary
            {
                get { return localElementDictionary; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            XName IXMetaData.SchemaName
            {
                // Reports the local element name rather than the CLR type name.
                get { return XName.Get("MaterialRestrictionList", ""); }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            SchemaOrigin IXMetaData.TypeOrigin
            {
                get { return SchemaOrigin.Fragment; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            ILinqToXsdTypeManager IXMetaData.TypeManager
            {
                get { return LinqToXsdTypeManager.Instance; }
            }

            #endregion

            public override Xml.Schema.Linq.XTypedElement Clone()
            {
                return XTypedServices.CloneXTypedElement<MaterialRestrictionListLocalType>(this);
            }

            #region Private members

            private static void BuildElementDictionary()
            {
                localElementDictionary.Add(XName.Get("MaterialRestriction", ""), typeof(MaterialRestrictionType));
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static Dictionary<XName, Type> localElementDictionary;

            ContentModelEntity IXMetaData.GetContentModel()
            {
                return contentModel;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private static ContentModelEntity contentModel;
            /// <summary>
            /// Null until MaterialRestriction is first accessed; it is reset when null is assigned.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private XTypedList<MaterialRestrictionType> MaterialRestrictionField;

            #endregion
        }
        /// <summary>
        /// Cache for the TextualParameterCategory property. It is declared after the nested classes
        /// but belongs to TextualParameterValuesLocalType, and stays null until first accessed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private XTypedList<TextualParameterCategoryXML> TextualParameterCategoryField;
    }

    #region Global suppression(s)
    #pragma warning restore 1591
    #pragma warning restore 1570
    #pragma warning restore 1572
    #endregion

}
