/*
 * Decorator that adds one string property per valued textual treatment parameter to a dynamically
 * built job wrapper type and fills those properties on the instance it creates. Create registers
 * each property through CreateClassProperty, named with a fixed prefix plus the ShortName and
 * serialized as an XML element named by the ShortName. CreateInstance calls Create, gets the
 * object from the parent decorator or by building the type itself, attaches the treatment and
 * copies each parameter's ValueString in.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SylaNex.Persister.DentalProjectAccess.PageObjects;
using SylaNex.Persister.Persisters;
using SylaNex.DataAccess.Model.Treatment;
using NHibernate;
using SylaNex.DataAccess.DAO.Project.ImplHibernate;
using SylaNex.DataAccess.DAO.Project.Impl;
using SylaNex.DataAccess.DAO.Project;
using SylaNex.DataAccess.DAO.Project.ImplHibernate.Scripts;
using SylaNex.DataAccess.DAO.DefinitionProvider.Project;
using SylaNex.DataAccess.Model.ItemDefinition.Treatment;
using DentalCommon.Config;
using SylaNex.DataAccess.Model.ItemDefinition.Treatment.Options;
using SylaNex.DataAccess.Model.Treatment.Options;
using System.Xml.Serialization;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class TextualTreatmentParameterXMLWrapperDecorator : AXMLWrapperCreatorDecorator
    {
        /// <summary>
        /// Static table of persisters per treatment, read by DynamicTypes.
        /// </summary>
        private static IDictionary<Treatment, DentalProjectPersister> mappingTable = new Dictionary<Treatment, DentalProjectPersister>();

        /// <summary>
        /// Uses DefaultJobXMLWrapper as the base serialization type when none is given.
        /// </summary>
        public TextualTreatmentParameterXMLWrapperDecorator(Treatment t, string typeName)
            : this(t, typeof(DefaultJobXMLWrapper), typeName)
        {

        }
        /// <summary>
        /// Prefix for generated property names, e.g. ShortName Abc becomes property _0000000Abc,
        /// written as element Abc; Create and CreateInstance must use the same value.
        /// </summary>
        private string prefix = "_0000000";
        public TextualTreatmentParameterXMLWrapperDecorator(Treatment t, Type baseSerializationObjectType, string typeName)
            : base(t, baseSerializationObjectType, typeName)
        {
        }
        public TextualTreatmentParameterXMLWrapperDecorator(AXMLWrapperCreatorDecorator parent)
            : base(parent)
        {
        }


        public static IList<Type> DynamicTypes
        {
            get
            {
                List<Type> lResult = new List<Type>();
                foreach (DentalProjectPersister st in mappingTable.Values)
                {
                    lResult.Add(st.GetType());
                }
                return lResult;
            }

        }





        /// <summary>
        /// A null parameter list adds no properties; both accessor attribute sets combine to the
        /// Public access value, 2 OR 4 giving 6.
        /// </summary>
        internal override void Create()
        {
            if (TreatmentInstance.TreatmentParameterList != null)
            {
                foreach (ValuedTextualTreatmentParameter param in TreatmentInstance.TreatmentParameterList)
                {
                    ClassPropertyInfo propertyInfo = new ClassPropertyInfo();
                    propertyInfo.Name = prefix + param.ShortName;
                    propertyInfo.ReturnType = typeof(string);
                    propertyInfo.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family
                                | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                    propertyInfo.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family
                                | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                    CustomAttributeInfo attributeInfo = new CustomAttributeInfo();
                    attributeInfo.Name = param.ShortName;
                    attributeInfo.AttributeType = typeof(XmlElementAttribute);
                    propertyInfo.AttributeInfo = attributeInfo;
                    CreateClassProperty(propertyInfo);

                }
            }

        }

        /// <summary>
        /// Create runs before any type is built so its properties exist on it; without a parent,
        /// this decorator's own TypeBuilder is finalized here.
        /// </summary>
        public override object CreateInstance()
        {
            Create();
            Object result = null;
            if (Parent != null)
                result = Parent.CreateInstance();
            else
                result = Activator.CreateInstance(TypeBuilderInstance.CreateType());
            (result as IJobXMLWrapper).TreatmentInstance = TreatmentInstance;
            // The treatment is attached before the values are copied; a null parameter list leaves
            // the instance without parameter values.
            if (TreatmentInstance.TreatmentParameterList != null)
            {
                foreach (ValuedTextualTreatmentParameter param in TreatmentInstance.TreatmentParameterList)
                {
                    // Looked up on the result's runtime type, so the property defined in Create
                    // must be present there, or GetProperty returns null.
                    result.GetType().GetProperty(prefix + param.ShortName).SetValue(result, param.ValueString, null);
                }
            }

            return result;
        }





    }
}
