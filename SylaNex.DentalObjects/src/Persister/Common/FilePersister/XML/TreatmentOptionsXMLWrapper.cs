/*
 * Decorator that, when EnforceUseRecipientMaterialConfigurationFlag is set, adds a bool property
 * to the dynamically built job wrapper, serialized as the XML attribute
 * UseRecipientMaterialConfiguration, and sets it on the created instance. The flag must be set
 * before CreateInstance, since both Create and the value copy read it. When it is false no
 * property is added and the attribute is absent from the output.
 */
using System;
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

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class TreatmentOptionsXMLWrapper : AXMLWrapperCreatorDecorator
    {

        public bool EnforceUseRecipientMaterialConfigurationFlag { get; set; }

        /// <summary>
        /// Property name on the generated type; the XML attribute name is set separately in Create.
        /// </summary>
        private string FieldNameUseMaterialConfigurationFlag = "_00000UseMaterialConfiguration";

        public TreatmentOptionsXMLWrapper(AXMLWrapperCreatorDecorator dec):base (dec)
        {

        }


        internal override void Create()
        {
            if (EnforceUseRecipientMaterialConfigurationFlag)
            {
                ClassPropertyInfo propertyInfo = new ClassPropertyInfo();
                propertyInfo.Name = FieldNameUseMaterialConfigurationFlag;
                propertyInfo.ReturnType = typeof(bool);
                // Same accessor attributes as the other decorators: 2 OR 4 gives 6, the Public
                // access value.
                propertyInfo.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family
                            | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                propertyInfo.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family
                            | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                CustomAttributeInfo attributeInfo = new CustomAttributeInfo();
                attributeInfo.Name = "UseRecipientMaterialConfiguration";
                // XmlAttributeAttribute puts the value on the enclosing element as an attribute
                // instead of a child element.
                attributeInfo.AttributeType = typeof(XmlAttributeAttribute);
                propertyInfo.AttributeInfo = attributeInfo;
                CreateClassProperty(propertyInfo);

            }


        }

        /// <summary>
        /// Create runs first so the property exists before a type is built; the parent, if any,
        /// supplies the instance.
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
            if (EnforceUseRecipientMaterialConfigurationFlag)
            {
                // Only reached when the flag is true, so the value written is always true, giving
                // UseRecipientMaterialConfiguration="true".
                result.GetType().GetProperty(FieldNameUseMaterialConfigurationFlag).SetValue(result, EnforceUseRecipientMaterialConfigurationFlag, null);
            }


            return result;
        }



    }
}
