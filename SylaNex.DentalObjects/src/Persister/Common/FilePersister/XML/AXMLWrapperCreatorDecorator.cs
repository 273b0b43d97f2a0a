using SylaNex.DataAccess.Model.Treatment;

using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML;

/// <summary>
/// Base class for decorators which build an XML wrapper type for a treatment at runtime
/// </summary>
public abstract class AXMLWrapperCreatorDecorator
{
    internal abstract void Create();

    public abstract object CreateInstance();

    /// <summary>
    /// the wrapped treatment instance
    /// </summary>
    public Treatment TreatmentInstance { get; internal set; }

    /// <summary>
    /// the decorator this one is based on, or null for the root decorator
    /// </summary>
    public AXMLWrapperCreatorDecorator Parent { get; protected set; }

    /// <summary>
    /// Shared along a decorator chain, so members added by every decorator end up on one generated
    /// type.
    /// </summary>
    protected TypeBuilder TypeBuilderInstance { get; set; }

    /// <summary>
    /// Constructor which derives the generated type from <see cref="DefaultJobXMLWrapper"/>
    /// </summary>
    public AXMLWrapperCreatorDecorator(Treatment treatment, string typeName)
        : this(treatment, typeof(DefaultJobXMLWrapper), typeName)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="treatment">the treatment to wrap</param>
    /// <param name="parentType">the base type of the generated type, must implement <see cref="IJobXMLWrapper"/></param>
    /// <param name="typeName">the name of the generated type</param>
    public AXMLWrapperCreatorDecorator(Treatment treatment, Type parentType, string typeName)
    {
        // Both checks run before a dynamic assembly is created, so a bad parent type fails without
        // defining anything.
        if (parentType == null)
        {
            throw new ArgumentNullException("parentType");
        }
        if (!typeof(IJobXMLWrapper).IsAssignableFrom(parentType))
        {
            throw new ArgumentException("parentType must derive from " + typeof(IJobXMLWrapper).FullName);
        }

        TreatmentInstance = treatment;
        TypeAttributes typeAttributes = TypeAttributes.Public;
        // The root element is "Treatment", matching DefaultJobXMLWrapper. The null module is never
        // used, because CreateTypeBuilder always creates its own module.
        TypeBuilderInstance = CreateTypeBuilder(typeName, typeAttributes, parentType, null, "Treatment");
        Parent = null;
    }

    /// <summary>
    /// Constructor which continues building the type of the given decorator
    /// </summary>
    /// <param name="parent">the decorator to extend</param>
    public AXMLWrapperCreatorDecorator(AXMLWrapperCreatorDecorator parent)
    {
        // A chained decorator takes the parent's treatment and type builder and starts no type of
        // its own. A null parent throws NullReferenceException here.
        Parent = parent;
        TreatmentInstance = Parent.TreatmentInstance;
        TypeBuilderInstance = Parent.TypeBuilderInstance;
    }

    private AXMLWrapperCreatorDecorator()
    {
    }

    protected static ModuleBuilder CreateModuleBuilder(string assemlyName)
    {
        var assemblyName = new AssemblyName(assemlyName);
        // Run-only: the assembly lives in memory and cannot be saved to disk.
        return AssemblyBuilder.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run).DefineDynamicModule(assemblyName.Name);
    }

    protected static TypeBuilder CreateTypeBuilder(string typeName, TypeAttributes typeAttributes, Type parentType, ModuleBuilder moduleBuilder, string xmlRootName)
    {
        // Every call defines a new dynamic assembly, so each root decorator builds its type in a
        // separate assembly.
        TypeBuilder typeBuilder = CreateModuleBuilder("GeneratedXMLPersisterAssemby").DefineType(typeName, typeAttributes, parentType);
        // Without this the serializer would name the root element after the generated type.
        var rootAttributeBuilder = new CustomAttributeBuilder(
            typeof(XmlRootAttribute).GetConstructor(new[] { typeof(string) }),
            new object[] { xmlRootName });
        typeBuilder.SetCustomAttribute(rootAttributeBuilder);
        return typeBuilder;
    }

    /// <summary>
    /// Emits a private backing field with the same name as the property, plus a plain getter and
    /// setter, then applies one single-string attribute to the property.
    /// </summary>
    protected PropertyBuilder CreateClassProperty(ClassPropertyInfo propertyInfo)
    {
        FieldBuilder fieldBuilder = TypeBuilderInstance.DefineField(propertyInfo.Name, propertyInfo.ReturnType, FieldAttributes.Private);
        PropertyBuilder propertyBuilder = TypeBuilderInstance.DefineProperty(propertyInfo.Name, propertyInfo.PropertyAttributes, propertyInfo.ReturnType, null);

        // The get_/set_ names follow the CLR accessor convention. The property only uses them once
        // they are bound by SetGetMethod and SetSetMethod below.
        MethodBuilder getMethodBuilder = TypeBuilderInstance.DefineMethod("get_" + propertyInfo.Name, propertyInfo.GetMethodAttributes, propertyInfo.ReturnType, Type.EmptyTypes);
        ILGenerator getGenerator = getMethodBuilder.GetILGenerator();
        // this, load field, return.
        getGenerator.Emit(OpCodes.Ldarg_0);
        getGenerator.Emit(OpCodes.Ldfld, fieldBuilder);
        getGenerator.Emit(OpCodes.Ret);

        MethodBuilder setMethodBuilder = TypeBuilderInstance.DefineMethod("set_" + propertyInfo.Name, propertyInfo.SetMethodAttributes, null, new[] { propertyInfo.ReturnType });
        ILGenerator setGenerator = setMethodBuilder.GetILGenerator();
        // this, value argument, store into the field.
        setGenerator.Emit(OpCodes.Ldarg_0);
        setGenerator.Emit(OpCodes.Ldarg_1);
        setGenerator.Emit(OpCodes.Stfld, fieldBuilder);
        setGenerator.Emit(OpCodes.Ret);

        propertyBuilder.SetGetMethod(getMethodBuilder);
        propertyBuilder.SetSetMethod(setMethodBuilder);

        // Example: AttributeType XmlElementAttribute with Name "Notes" yields
        // [XmlElement("Notes")] on the property. If the type has no public constructor taking one
        // string, GetConstructor returns null and building the attribute fails.
        var attributeBuilder = new CustomAttributeBuilder(
            propertyInfo.AttributeInfo.AttributeType.GetConstructor(new[] { typeof(string) }),
            new object[] { propertyInfo.AttributeInfo.Name });
        propertyBuilder.SetCustomAttribute(attributeBuilder);

        return propertyBuilder;
    }

    /// <summary>
    /// Describes an attribute with a single string argument
    /// </summary>
    protected class CustomAttributeInfo
    {
        /// <summary>
        /// Passed as the attribute's only constructor argument.
        /// </summary>
        public string Name { get; set; }

        public Type AttributeType { get; set; }

        public CustomAttributeInfo()
        {
        }
    }

    /// <summary>
    /// Describes a property to be generated
    /// </summary>
    protected class ClassPropertyInfo
    {
        /// <summary>
        /// Used for both the backing field and the property.
        /// </summary>
        public string Name { get; set; }

        public PropertyAttributes PropertyAttributes { get; set; }

        public Type ReturnType { get; set; }

        public MethodAttributes GetMethodAttributes { get; set; }

        public MethodAttributes SetMethodAttributes { get; set; }

        public CustomAttributeInfo AttributeInfo { get; set; }

        public ClassPropertyInfo()
        {
        }
    }
}
