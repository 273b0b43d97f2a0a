/*
 * Holds the registry that maps unqualified XML names to this model's typed classes. It keeps a
 * table of schema type names, a table holding the single global element WorkParameterDB, and a
 * lazily created XmlSchemaSet. The static constructor creates the one shared instance and fills
 * both tables before any member is used, so every typed class that passes Instance to the library
 * sees populated tables. GetRootType returns the class registered for WorkParameterDB, and
 * AddSchemas merges the stored schema set into a caller's set.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using Xml.Schema.Linq;
using System.Diagnostics;
using System.Xml.Schema;
using System.Threading;
using System.Resources;

public class LinqToXsdTypeManager : ILinqToXsdTypeManager
{
    /// <summary>
    /// Maps each schema type name to its class; filled once in the static constructor and handed to
    /// the library as GlobalTypeDictionary.
    /// </summary>
    private static Dictionary<XName, Type> typeDictionary;
    /// <summary>
    /// Maps global element names to classes; it holds only WorkParameterDB.
    /// </summary>
    private static Dictionary<XName, Type> elementDictionary;
    /// <summary>
    /// Created on the first read of Schemas unless a set was assigned earlier.
    /// </summary>
    private static XmlSchemaSet schemaSet;
    XmlSchemaSet ILinqToXsdTypeManager.Schemas
    {
        get
        {
            if ((LinqToXsdTypeManager.schemaSet == null))
            {
                // CompareExchange stores the new set only if the field is still null. When two
                // threads race, both return the first stored set and the other new set is dropped.
                Interlocked.CompareExchange(ref LinqToXsdTypeManager.schemaSet, new XmlSchemaSet(), null);
            }
            return LinqToXsdTypeManager.schemaSet;
        }
        set
        {
            // The setter overwrites whatever set is stored, with no compare step.
            LinqToXsdTypeManager.schemaSet = value;
        }
    }
    Dictionary<XName, Type> ILinqToXsdTypeManager.GlobalTypeDictionary
    {
        get
        {
            return LinqToXsdTypeManager.typeDictionary;
        }
    }
    Dictionary<XName, Type> ILinqToXsdTypeManager.GlobalElementDictionary
    {
        get
        {
            return LinqToXsdTypeManager.elementDictionary;
        }
    }
    Dictionary<Type, Type> ILinqToXsdTypeManager.RootContentTypeMapping
    {
        get
        {
            // No root content type mappings: this always returns the library's shared empty
            // dictionary.
            return XTypedServices.EmptyTypeMappingDictionary;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static LinqToXsdTypeManager typeManagerSingleton;
    /// <summary>
    /// The shared instance that every typed class passes to the library. It is assigned in the
    /// static constructor, so it is non-null once any member of this class is touched.
    /// </summary>
    public static LinqToXsdTypeManager Instance
    {
        get
        {
            return LinqToXsdTypeManager.typeManagerSingleton;
        }
    }
    static LinqToXsdTypeManager()
    {
        // Both tables are created before the Build methods run, because those methods only call
        // Add on them.
        LinqToXsdTypeManager.typeDictionary = new Dictionary<XName, Type>();
        LinqToXsdTypeManager.elementDictionary = new Dictionary<XName, Type>();
        LinqToXsdTypeManager.typeManagerSingleton = new LinqToXsdTypeManager();
        LinqToXsdTypeManager.BuildTypeDictionary();
        LinqToXsdTypeManager.BuildElementDictionary();
    }
    private static void BuildTypeDictionary()
    {
        // Each name is unqualified and equals its class name. A repeated name would make Add
        // throw, so the static constructor would fail with a TypeInitializationException.
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("MaterialPropertyXML", ""), typeof(MaterialPropertyXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("MaterialParameterCategoryXML", ""), typeof(MaterialParameterCategoryXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("MaterialParameterXML", ""), typeof(MaterialParameterXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("MaterialXML", ""), typeof(MaterialXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("MaterialsXML", ""), typeof(MaterialsXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("MaterialImageXML", ""), typeof(MaterialImageXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("JobCustomInfoFieldXML", ""), typeof(JobCustomInfoFieldXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("JobCustomInfoFields", ""), typeof(JobCustomInfoFields));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("TreatmentParameterXML", ""), typeof(TreatmentParameterXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("TreatmentParameterValueXML", ""), typeof(TreatmentParameterValueXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("TreatmentParameterCategoryXML", ""), typeof(TreatmentParameterCategoryXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("TreatmentParameterList", ""), typeof(TreatmentParameterList));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("StringList", ""), typeof(StringList));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("TextualParameterCategoryXML", ""), typeof(TextualParameterCategoryXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("ParameterXML", ""), typeof(ParameterXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("DependentParameterCollection", ""), typeof(DependentParameterCollection));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("DependentParameterValueGroupXML", ""), typeof(DependentParameterValueGroupXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("DependentParameterValueXml", ""), typeof(DependentParameterValueXml));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("DependentParameterXML", ""), typeof(DependentParameterXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("TextParamValueType", ""), typeof(TextParamValueType));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("MaterialRestrictionType", ""), typeof(MaterialRestrictionType));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("TextualParameterXML", ""), typeof(TextualParameterXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("DoubleEnumValueXML", ""), typeof(DoubleEnumValueXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("NumericParameterXML", ""), typeof(NumericParameterXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("NumericParameterEnumerativeXML", ""), typeof(NumericParameterEnumerativeXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("NumericParameterRangedXML", ""), typeof(NumericParameterRangedXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("ParameterValueMetadataXml", ""), typeof(ParameterValueMetadataXml));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("ValueRestrictionGroupXml", ""), typeof(ValueRestrictionGroupXml));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("ModuleComposition", ""), typeof(ModuleComposition));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("PointXml", ""), typeof(PointXml));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("LinearGradientColor", ""), typeof(LinearGradientColor));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("ParameterValueDisplayOptionsXml", ""), typeof(ParameterValueDisplayOptionsXml));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("WorkTypeNumericParameterXML", ""), typeof(WorkTypeNumericParameterXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("WorkTypeNumericParameterEnumerativeXML", ""), typeof(WorkTypeNumericParameterEnumerativeXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("WorkTypeTextualParameterXML", ""), typeof(WorkTypeTextualParameterXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("MaterialWDXML", ""), typeof(MaterialWDXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("WorkTypeXML", ""), typeof(WorkTypeXML));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("WorkTypes", ""), typeof(WorkTypes));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("MaterialList", ""), typeof(MaterialList));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("MaterialRule", ""), typeof(MaterialRule));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("ParameterViewConfigurationXML", ""), typeof(ParameterViewConfigurationXML));
        // The base and derived view-configuration classes are all listed, so each of them resolves
        // by its own schema name.
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("WorkTypeItemViewConfiguration", ""), typeof(WorkTypeItemViewConfiguration));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("ParameterViewConfiguration", ""), typeof(ParameterViewConfiguration));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("ParameterValueViewConfiguration", ""), typeof(ParameterValueViewConfiguration));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("ParameterValueSetViewConfiguration", ""), typeof(ParameterValueSetViewConfiguration));
        LinqToXsdTypeManager.typeDictionary.Add(XName.Get("ParameterGroupViewConfiguration", ""), typeof(ParameterGroupViewConfiguration));
    }
    private static void BuildElementDictionary()
    {
        // WorkParameterDB is the only global element, and GetRootType treats it as the root.
        LinqToXsdTypeManager.elementDictionary.Add(XName.Get("WorkParameterDB", ""), typeof(WorkParameterDB));
    }
    /// <summary>
    /// Reads the field directly instead of the lazy Schemas getter, so it adds whatever set is
    /// stored at that moment.
    /// </summary>
    protected internal static void AddSchemas(XmlSchemaSet schemas)
    {
        schemas.Add(LinqToXsdTypeManager.schemaSet);
    }
    public static Type GetRootType()
    {
        // Looks up the root element's class; the static constructor always adds WorkParameterDB,
        // so the key is present.
        return LinqToXsdTypeManager.elementDictionary[XName.Get("WorkParameterDB", "")];
    }
}
