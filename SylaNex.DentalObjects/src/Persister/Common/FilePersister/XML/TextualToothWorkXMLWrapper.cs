/*
 * Builds, at run time, one subclass of ToothWorkXMLWrapper per ToothWork. Each subclass gets a
 * string property for each textual work or material parameter and a
 * DependentTextualToothWorkXMLWrapper property for each textual dependent parameter, all tagged
 * XmlElement with the parameter's ShortName. Create defines these types in a new in-memory
 * assembly, instantiates each, copies parameter values in by reflection and stores the instance in
 * a static table keyed by ToothWork. GetWrapper and DynamicTypes read that table, so they reflect
 * only the latest Create. GetXmlIncludeWrapperType uses DynamicTypes to add XmlInclude attributes
 * to a type's ToothListArray properties, so Create must run first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using System.Reflection.Emit;
using System.Xml;
using System.ComponentModel;
using System.Xml.Serialization;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class TextualToothWorkXMLWrapper
    {
        /// <summary>
        /// Static table shared by Create, GetWrapper and DynamicTypes; Create replaces it
        /// wholesale, so wrappers from an earlier call are no longer reachable through it.
        /// </summary>
        private static IDictionary<ToothWork, ToothWorkXMLWrapper> mappingTable = new Dictionary<ToothWork, ToothWorkXMLWrapper>();
        /// <summary>
        /// The three prefixes keep property names apart, so a textual work parameter, a dependent
        /// parameter and a material parameter sharing a ShortName still get distinct properties.
        /// The same prefix must be used when a property is defined and when it is looked up.
        /// </summary>
        private const string TextParamPrefix = "_0000000TWTEXTPARAM";
        private const string DependentTextParamPrefix = "_0000000TW_DEP_TEXTPARAM";
        private const string TextMatParamPrefix = "_0000001TWMATTEXTPARAM";

        /// <summary>
        /// Private constructor: every member is static, so the class is never instantiated.
        /// </summary>
        private TextualToothWorkXMLWrapper()
        {

        }

        /// <summary>
        /// Returns a new list with the runtime type of each wrapper in the table, one per ToothWork
        /// from the last Create; empty before any Create call.
        /// </summary>
        public static IList<Type> DynamicTypes
        {
            get
            {
                List<Type> lResult = new List<Type>();
                foreach (ToothWorkXMLWrapper st in mappingTable.Values)
                {
                    lResult.Add(st.GetType());
                }
                return lResult;
            }
        }

        /// <summary>
        /// Returns null for a ToothWork that was not in the list given to the last Create, instead
        /// of throwing.
        /// </summary>
        public static ToothWorkXMLWrapper GetWrapper(ToothWork tw)
        {
            if (!mappingTable.ContainsKey(tw))
                return null;
            return mappingTable[tw];
        }

        /// <summary>
        /// Keeps the module builder of the most recent Create call.
        /// </summary>
        static ModuleBuilder _AModuleBuilder = null;
        public static void Create(IList<ToothWork> toothWorkList)
        {
            mappingTable = new Dictionary<ToothWork, ToothWorkXMLWrapper>();

            AssemblyName aName = new AssemblyName("TestAssembly");
            // Run access makes the assembly executable in memory only; it cannot be saved to disk.
            var ab = AssemblyBuilder.DefineDynamicAssembly(aName, AssemblyBuilderAccess.Run);
            ModuleBuilder mb = ab.DefineDynamicModule(aName.Name);
            _AModuleBuilder = mb;
            foreach (ToothWork tw in toothWorkList)
            {
                // The type name joins the hash code and the tooth id, e.g. hash 12345 and tooth
                // "11" give ToothWorkXMLWrapperChild12345_tooth11. Deriving from
                // ToothWorkXMLWrapper lets the fixed properties such as Number and Parameters
                // serialize alongside the generated ones.
                TypeBuilder tb = mb.DefineType("ToothWorkXMLWrapperChild" + tw.GetHashCode().ToString() + "_tooth" + tw.ToothId, TypeAttributes.Public, typeof(ToothWorkXMLWrapper));

                // All properties must be defined before CreateType, because a created type cannot
                // gain members afterwards.
                ProceedTextualWorkTypeParameters(tw, tb);
                ProceedNumericWorkTypeParameters(tw, tb);
                ProceedTextualMaterialParameters(TextMatParamPrefix, tw, tb);
                Type dynamicType = tb.CreateType();
                // The generated type declares no constructor, so the runtime supplies a default
                // one that runs the base parameterless constructor; that builds a placeholder
                // ToothWork, which the next line replaces with the real one.
                object lInstance = Activator.CreateInstance(dynamicType);
                (lInstance as ToothWorkXMLWrapper)._toothWork = tw;
                // The value-copy loops below repeat the filters of the three Proceed methods; if
                // they diverge, GetProperty returns null and SetValue throws.
                foreach (TextualToothWorkParameter param in tw.TextualParameters)
                {
                    dynamicType.GetProperty(TextParamPrefix + param.ShortName).SetValue(lInstance, param.ValueString, null);

                    foreach (TextualDependentToothWorkParameter depParam in param.DependentParameterList.Where(x => x.DependentParameterKind == SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentParameterKind.Textual))
                    {
                        PropertyInfo dynamicDependentPropertyTextPara = dynamicType.GetProperty(DependentTextParamPrefix + depParam.ShortName);
                        // Each dependent value is wrapped together with its parent parameter
                        // reference, so the XML records which parameter it depends on.
                        DependentTextualToothWorkXMLWrapper dependentParam = new DependentTextualToothWorkXMLWrapper()
                        { ParentParamString = depParam.ParentParamReference, Value = depParam.DependentParamValueString };
                        dynamicDependentPropertyTextPara.SetValue(lInstance, dependentParam);
                    }
                }
                // Numeric parameters get no property of their own here, only their textual
                // dependents do.
                foreach (NumericToothWorkParameter param in tw.NumericParameters.Where(x => x.DependentParameterList.Any()))
                {
                    foreach (TextualDependentToothWorkParameter depParam in param.DependentParameterList.Where(x => x.DependentParameterKind == SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentParameterKind.Textual))
                    {
                        PropertyInfo dynamicDependentPropertyTextPara = dynamicType.GetProperty(DependentTextParamPrefix + depParam.ShortName);
                        DependentTextualToothWorkXMLWrapper dependentParam = new DependentTextualToothWorkXMLWrapper()
                        { ParentParamString = depParam.ParentParamReference, Value = depParam.DependentParamValueString };
                        dynamicDependentPropertyTextPara.SetValue(lInstance, dependentParam);
                    }
                }

                foreach (ValuedTextualMaterialParameter param in tw.MaterialParameterList)
                {
                    dynamicType.GetProperty(TextMatParamPrefix + param.ShortName).SetValue(lInstance, param.ValueString, null);
                }
                // Dictionary.Add throws on a key already present, so each ToothWork in the list
                // must be distinct under its equality.
                mappingTable.Add(tw, lInstance as ToothWorkXMLWrapper);

            }

        }

        /// <summary>
        /// Defines a string property per textual parameter and, under it, a property per dependent
        /// parameter of Textual kind only.
        /// </summary>
        private static void ProceedTextualWorkTypeParameters(ToothWork tw, TypeBuilder tb)
        {

            foreach (TextualToothWorkParameter param in tw.TextualParameters)
            {
                CreateTypeProperty(TextParamPrefix + param.ShortName, param.ShortName, tb);
                foreach (TextualDependentToothWorkParameter dependentParam in param.DependentParameterList.Where(x => x.DependentParameterKind == SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentParameterKind.Textual))
                {

                    CreateTypeProperty(DependentTextParamPrefix + dependentParam.ShortName, typeof(DependentTextualToothWorkXMLWrapper), dependentParam.ShortName, tb);
                }
            }
        }
        /// <summary>
        /// Numeric parameters with no dependents are skipped; for the rest, only their Textual-kind
        /// dependents get a property.
        /// </summary>
        private static void ProceedNumericWorkTypeParameters(ToothWork tw, TypeBuilder tb)
        {
            foreach (NumericToothWorkParameter param in tw.NumericParameters.Where(x => x.DependentParameterList.Any()))
            {
                foreach (TextualDependentToothWorkParameter dependentParam in param.DependentParameterList.Where(x => x.DependentParameterKind == SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentParameterKind.Textual))
                {

                    CreateTypeProperty(DependentTextParamPrefix + dependentParam.ShortName, typeof(DependentTextualToothWorkXMLWrapper), dependentParam.ShortName, tb);
                }
            }
        }
        /// <summary>
        /// Create passes TextMatParamPrefix here, the same prefix its value lookup uses.
        /// </summary>
        private static void ProceedTextualMaterialParameters(string prefix, ToothWork tw, TypeBuilder tb)
        {
            foreach (ValuedTextualMaterialParameter param in tw.MaterialParameterList)
            {
                CreateTypeProperty(prefix + param.ShortName, param.ShortName, tb);
            }
        }
        /// <summary>
        /// Defines a private backing field and a property of the same name, emits getter and setter
        /// IL for them and tags the property with XmlElement(propertyXMLTagName). E.g. ShortName
        /// Abc with TextParamPrefix yields property _0000000TWTEXTPARAMAbc, serialized as element
        /// Abc.
        /// </summary>
        private static void CreateTypeProperty(string propertyName, Type propertyType, string propertyXMLTagName, TypeBuilder tb)
        {
            // First, we must create a field for the property. It is a 
            // good idea to keep fields private so that they are 
            // accessed only in the property methods.
            FieldBuilder fieldBuilder = tb.DefineField(propertyName, propertyType, FieldAttributes.Private);

            PropertyBuilder propertyBuilder = tb.DefineProperty(propertyName, PropertyAttributes.None, propertyType, null);

            // FamANDAssem (2) OR Family (4) gives 6, the Public access value, so both accessors
            // are public, as XmlSerializer requires.
            MethodAttributes getSetAttr =
                MethodAttributes.FamANDAssem | MethodAttributes.Family
                | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

            // Define the "get" accessor method for the property.
            MethodBuilder getMethodBuilder =
                tb.DefineMethod("get_" + propertyName,
                                           getSetAttr,
                                           propertyType,
                                           Type.EmptyTypes);

            ILGenerator getIL = getMethodBuilder.GetILGenerator();
            // Getter: load this, read the backing field, return it.
            getIL.Emit(OpCodes.Ldarg_0);
            getIL.Emit(OpCodes.Ldfld, fieldBuilder);
            getIL.Emit(OpCodes.Ret);

            // Define the "set" accessor method for the property.
            MethodBuilder setMethodBuilder =
                tb.DefineMethod("set_" + propertyName,
                                           getSetAttr,
                                           null,
                                           new Type[] {propertyType});

            ILGenerator setIL = setMethodBuilder.GetILGenerator();

            // Setter: load this and the incoming value, store the value in the backing field.
            setIL.Emit(OpCodes.Ldarg_0);
            setIL.Emit(OpCodes.Ldarg_1);
            setIL.Emit(OpCodes.Stfld, fieldBuilder);
            setIL.Emit(OpCodes.Ret);

            // Last, we must map the two methods created above to our PropertyBuilder to 
            // their corresponding behaviors, "get" and "set" respectively. 
            propertyBuilder.SetGetMethod(getMethodBuilder);
            propertyBuilder.SetSetMethod(setMethodBuilder);

            // XmlElementAttribute's string constructor sets the element name, so the XML uses the
            // bare ShortName instead of the prefixed property name.
            CustomAttributeBuilder attributeBuilder = new CustomAttributeBuilder(
                        typeof(System.Xml.Serialization.XmlElementAttribute).GetConstructor(new Type[] { typeof(string) }),
                        new object[] { propertyXMLTagName});
            propertyBuilder.SetCustomAttribute(attributeBuilder);
        }



        /// <summary>
        /// Shorthand for string-typed properties, used for textual work and material parameters.
        /// </summary>
        private static void CreateTypeProperty(string propertyName, string propertyXMLTagName, TypeBuilder tb)
        {
            CreateTypeProperty(propertyName, typeof(string), propertyXMLTagName, tb);
        }


        /// <summary>
        /// Wraps the type's current descriptor and swaps each property whose name starts with
        /// ToothListArray for a copy carrying one XmlInclude per dynamic type. It then registers a
        /// provider serving that descriptor for the type. Before any Create, DynamicTypes is empty
        /// and the copies gain no XmlInclude.
        /// </summary>
        public static void GetXmlIncludeWrapperType(Type type)
        {
            PropertyOverridingTypeDescriptor overridingTypeDescriptor = new PropertyOverridingTypeDescriptor
                     (
                         TypeDescriptor.GetProvider(type).GetTypeDescriptor(type)
                     );
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(type))
            {
                if (pd.Name.StartsWith("ToothListArray"))
                {
                    List<XmlIncludeAttribute> attributeCollection = new List<XmlIncludeAttribute>();
                    foreach (Type t in DynamicTypes)
                    {
                        attributeCollection.Add(new XmlIncludeAttribute(t));
                    }

                    var instancePropertyDescriptor = TypeDescriptor.CreateProperty(
                            type,
                            pd,
                            attributeCollection.ToArray()
                        );
                    overridingTypeDescriptor.OverrideProperty(instancePropertyDescriptor);
                }
            }

            // Registering after the loop means the provider serves the descriptor with every
            // override already in place.
            TypeDescriptor.AddProvider(
                new TypeDescriptorOverridingProvider(overridingTypeDescriptor),
                type
            );
        }
    }

    public class TypeDescriptorOverridingProvider : TypeDescriptionProvider
    {
        private readonly ICustomTypeDescriptor ctd;
        public TypeDescriptorOverridingProvider(ICustomTypeDescriptor ctd)
        {
            this.ctd = ctd;
        }
        /// <summary>
        /// Ignores objectType and instance: every query through this provider gets the same
        /// descriptor.
        /// </summary>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return ctd;
        }
    }
}
