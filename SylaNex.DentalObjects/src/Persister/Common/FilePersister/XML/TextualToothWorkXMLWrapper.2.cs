/*
 * Builds, for each tooth work, a runtime subclass of ToothWorkXMLWrapper and keeps one filled
 * instance of it per tooth work in a static table. The subclass's extra properties carry that
 * tooth work's textual parameters, textual dependent parameters and textual material parameters as
 * XML elements. Create first declares the properties through the Proceed methods and
 * CreateTypeProperty. It then creates the type and fills the instance by looking up the same
 * property names again, so both passes must walk the same collections with the same filters.
 * DynamicTypes and GetWrapper read only what the latest Create stored, and
 * GetXmlIncludeWrapperType needs Create to have run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Serialization;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class TextualToothWorkXMLWrapper
    {
        /// <summary>
        /// Maps each tooth work to its filled wrapper instance; Create replaces the whole table, so
        /// wrappers from an earlier call are dropped.
        /// </summary>
        private static IDictionary<ToothWork, ToothWorkXMLWrapper> mappingTable =
            new Dictionary<ToothWork, ToothWorkXMLWrapper>();

        private TextualToothWorkXMLWrapper()
        {
        }

        private const String TextParamPrefix = "_0000000TWTEXTPARAM";
        private const String DependentTextParamPrefix = "_0000000TW_DEP_TEXTPARAM";
        private const String TextMatParamPrefix = "_0000001TWMATTEXTPARAM";

        /// <summary>
        /// Returns the runtime type of each stored wrapper, one entry per tooth work, so the list
        /// is empty until Create has run and holds each generated child type after it.
        /// </summary>
        public static IList<Type> DynamicTypes
        {
            get
            {
                List<Type> retVal = new List<Type>();
                foreach (ToothWorkXMLWrapper t in mappingTable.Values)
                {
                    retVal.Add(t.GetType());
                }

                return retVal;
            }
        }

        /// <summary>
        /// Returns null instead of throwing for a tooth work that was not in the list given to the
        /// latest Create; lookup uses the dictionary's key equality for ToothWork.
        /// </summary>
        public static ToothWorkXMLWrapper GetWrapper(ToothWork tw)
        {
            if (!mappingTable.ContainsKey(tw))
            {
                return null;
            }

            return mappingTable[tw];
        }
        
        private static ModuleBuilder _AModuleBuilder;

        public static void Create(IList<ToothWork> toothWorkList)
        {
            // Every call starts from an empty table and a fresh dynamic assembly, so types from a
            // previous call are no longer reported by DynamicTypes.
            mappingTable = new Dictionary<ToothWork, ToothWorkXMLWrapper>();

            AssemblyName assemblyName = new AssemblyName("TestAssembly");
            AssemblyBuilder assemblyBuilder = AssemblyBuilder.DefineDynamicAssembly(assemblyName,
                AssemblyBuilderAccess.Run);
            ModuleBuilder dynamicModule =
                assemblyBuilder.
                    DefineDynamicModule(assemblyName.Name);

            //save the flavor module builder
            _AModuleBuilder = dynamicModule;
            
            foreach (ToothWork tw in toothWorkList)
            {
                //Starting a new class here - this way we create in this formulation always only one class
                //containing only the wrapper properties that extends it. There is no need for the extending classes
                TypeBuilder tb = dynamicModule.DefineType("ToothWorkXMLWrapperChild" + tw.GetHashCode() + "_tooth" + tw.ToothId,
                                                          TypeAttributes.Public, typeof (ToothWorkXMLWrapper));

                // All properties must be defined before CreateType below, since a finished type
                // takes no new members; the type name joins the hash code and tooth id, e.g. hash
                // 42 and tooth 11 give ToothWorkXMLWrapperChild42_tooth11.
                ProceedTextualWorkTypeParameters(tw, tb);
                ProceedNumericWorkTypeParameters(tw, tb);
                ProceedTextualMaterialParameters(TextMatParamPrefix, tw, tb);
                
                Type dynamicType = tb.CreateType();
                // The emitted type has only the implied default constructor, which runs the base
                // parameterless constructor and its placeholder ToothWork; the next line swaps in
                // the real tooth work.
                Object obj = Activator.CreateInstance(dynamicType);
                (obj as ToothWorkXMLWrapper)._toothWork = tw;

                foreach (TextualToothWorkParameter ttp in tw.TextualParameters)
                {
                        // Property names are rebuilt exactly as ProceedTextualWorkTypeParameters
                        // built them; a name with no matching property makes GetProperty return
                        // null and SetValue throw.
                        dynamicType.GetProperty(TextParamPrefix + ttp.ShortName).SetValue(obj, ttp.ValueString, null);

                        foreach (TextualDependentToothWorkParameter dp in
                            ttp.DependentParameterList.Where(x => x.DependentParameterKind == DependentParameterKind.Textual))
                        {
                            // Each textual dependent parameter is stored as a small wrapper object
                            // that keeps both its value and the reference to its parent parameter.
                            PropertyInfo p = dynamicType.GetProperty(DependentTextParamPrefix + dp.ShortName);
                            
                            DependentTextualToothWorkXMLWrapper d =
                                new DependentTextualToothWorkXMLWrapper
                                {
                                    ParentParamString = dp.ParentParamReference,
                                    Value = dp.DependentParamValueString
                                };
                            p.SetValue(obj, d, null);
                        }
                }

                // Only numeric parameters that have dependents are visited, matching
                // ProceedNumericWorkTypeParameters; numeric-kind dependents are left to
                // ToothWorkXMLWrapper.ArrayOfParameter, which emits them itself.
                foreach (NumericToothWorkParameter ttp in tw.NumericParameters.Where(x => x.DependentParameterList.Any()))
                {
                    foreach (TextualDependentToothWorkParameter dp in
                            ttp.DependentParameterList.Where(x => x.DependentParameterKind == DependentParameterKind.Textual))
                    {
                        PropertyInfo p = dynamicType.GetProperty(DependentTextParamPrefix + dp.ShortName);
                        
                        DependentTextualToothWorkXMLWrapper d =
                            new DependentTextualToothWorkXMLWrapper
                                {
                                    ParentParamString = dp.ParentParamReference,
                                    Value = dp.DependentParamValueString
                                };
                        p.SetValue(obj, d, null);
                    }
                }
                
                foreach (ValuedTextualMaterialParameter mp in tw.MaterialParameterList)
                {
                   // Material values use their own prefix, so a material parameter and a tooth
                   // work parameter with the same ShortName still get distinct property names.
                   dynamicType.GetProperty(TextMatParamPrefix + mp.ShortName).SetValue(obj, mp.ValueString, null);
                }

                // Dictionary.Add throws ArgumentException if the same tooth work appears twice in
                // the input list.
                mappingTable.Add(tw, obj as ToothWorkXMLWrapper);
            }
        }

        /// <summary>
        /// Declares one string property per textual parameter, with its element named by the
        /// ShortName, followed by one wrapper-typed property for each of its textual dependents.
        /// </summary>
        private static void ProceedTextualWorkTypeParameters(ToothWork tw, TypeBuilder tb)
        {
            foreach (TextualToothWorkParameter ttp in tw.TextualParameters)
            {
                CreateTypeProperty(TextParamPrefix + ttp.ShortName, ttp.ShortName, tb);

                foreach (TextualDependentToothWorkParameter dp in
                    ttp.DependentParameterList.Where(x => x.DependentParameterKind == DependentParameterKind.Textual))
                {
                    CreateTypeProperty(
                        DependentTextParamPrefix + dp.ShortName,
                        typeof(DependentTextualToothWorkXMLWrapper),
                        dp.ShortName, tb);
                }
            }
        }

        /// <summary>
        /// Declares properties only for the textual dependents of numeric parameters; the numeric
        /// parameters themselves are serialized through the base class parameter list.
        /// </summary>
        private static void ProceedNumericWorkTypeParameters(ToothWork tw, TypeBuilder tb)
        {
            foreach (
                NumericToothWorkParameter ntp in tw.NumericParameters.Where(x => x.DependentParameterList.Any()))
            {
                foreach (TextualDependentToothWorkParameter dp in
                    ntp.DependentParameterList.Where(x => x.DependentParameterKind == DependentParameterKind.Textual))
                {
                    CreateTypeProperty(
                        DependentTextParamPrefix + dp.ShortName,
                        typeof (DependentTextualToothWorkXMLWrapper),
                        dp.ShortName, tb);
                }
            }
        }

        /// <summary>
        /// The caller passes the prefix in; Create passes TextMatParamPrefix here and uses the same
        /// constant again when it fills the values.
        /// </summary>
        private static void ProceedTextualMaterialParameters(String prefix, ToothWork tw, TypeBuilder tb)
        {
            foreach (ValuedTextualMaterialParameter tmp in tw.MaterialParameterList)
            {
                CreateTypeProperty(prefix + tmp.ShortName, tmp.ShortName, tb);
            }
        }

        /// <summary>
        /// Emits a private backing field, a property of the given type and trivial accessors. It
        /// then tags the property with XmlElementAttribute, so the serializer writes it under
        /// propertyXMLTagName instead of the prefixed CLR name.
        /// </summary>
        private static void CreateTypeProperty(String propertyName, Type propertyType, String propertyXMLTagName,
                                           TypeBuilder tb)
        {
            FieldBuilder fb = tb.DefineField(propertyName, typeof (String), FieldAttributes.Private);
            PropertyBuilder pb = tb.DefineProperty(propertyName, PropertyAttributes.None, propertyType, null);
            // FamANDAssem (2) combined with Family (4) gives access value 6, which is Public, so
            // the accessors are public, as XmlSerializer needs for a property it reads and writes.
            MethodAttributes getSetAttr =
                MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig |
                MethodAttributes.SpecialName;
            //Getter of the Property
            MethodBuilder mbGet = tb.DefineMethod("get_" + propertyName, getSetAttr, propertyType, Type.EmptyTypes);
            ILGenerator ilGen = mbGet.GetILGenerator();
            // The getter IL loads this, reads the backing field and returns it.
            ilGen.Emit(OpCodes.Ldarg_0);
            ilGen.Emit(OpCodes.Ldfld, fb);
            ilGen.Emit(OpCodes.Ret);
            //Setter of the Property
            MethodBuilder mbSet = tb.DefineMethod("set_" + propertyName, getSetAttr, null,
                                                  new Type[] {propertyType});
            ILGenerator ilGenSet = mbSet.GetILGenerator();
            // The setter IL loads this and the incoming value, then stores the value into the
            // backing field.
            ilGenSet.Emit(OpCodes.Ldarg_0);
            ilGenSet.Emit(OpCodes.Ldarg_1);
            ilGenSet.Emit(OpCodes.Stfld, fb);
            ilGenSet.Emit(OpCodes.Ret);

            pb.SetGetMethod(mbGet);
            pb.SetSetMethod(mbSet);

            CustomAttributeBuilder cb =
                new CustomAttributeBuilder(typeof (XmlElementAttribute).GetConstructor(new Type[] {typeof (String)}),
                                           new Object[] {propertyXMLTagName});
            pb.SetCustomAttribute(cb);
        }

        private static void CreateTypeProperty(String propertyName, String propertyXMLTagName,
                                           TypeBuilder tb)
        {
            CreateTypeProperty(propertyName, typeof(String), propertyXMLTagName, tb);
        }

        /// <summary>
        /// For each property of type whose name starts with ToothListArray, builds a descriptor
        /// carrying one XmlIncludeAttribute per generated child type, so DynamicTypes must already
        /// be filled by Create.
        /// </summary>
        public static void GetXmlIncludeWrapperType(Type type)
        {
            PropertyOverridingTypeDescriptor overridingTypeDescriptor =
                new PropertyOverridingTypeDescriptor(
                    TypeDescriptor.GetProvider(type).GetTypeDescriptor(type));
            foreach (PropertyDescriptor propertyDescriptor in TypeDescriptor.GetProperties(type))
            {
                if (propertyDescriptor.Name.StartsWith("ToothListArray"))
                {
                    List<XmlIncludeAttribute> xmlIncludeAttributes = new List<XmlIncludeAttribute>();
                    foreach (Type addType in DynamicTypes)
                    {
                        xmlIncludeAttributes.Add(new XmlIncludeAttribute(addType));
                    }

                    PropertyDescriptor recreatedDescriptor =
                        TypeDescriptor.CreateProperty(type, propertyDescriptor, xmlIncludeAttributes.ToArray());
                    overridingTypeDescriptor.OverrideProperty(recreatedDescriptor);
                }
            }

            // Registering the provider affects later TypeDescriptor queries for type; each call
            // adds another provider on top of the earlier ones.
            TypeDescriptor.AddProvider(new TypeDescriptorOverridingProvider(overridingTypeDescriptor), type);
        }

    }
}
