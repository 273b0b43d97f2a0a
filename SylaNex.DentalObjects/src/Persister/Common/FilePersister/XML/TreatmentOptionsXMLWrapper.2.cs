/*
 * Optionally adds a boolean property to the job wrapper type, written as the XML attribute
 * UseRecipientMaterialConfiguration, and sets it on the created object. The flag must be set
 * before CreateInstance, because Create reads it to decide whether the property is declared at
 * all.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class TreatmentOptionsXMLWrapper: AXMLWrapperCreatorDecorator
    {
        public bool EnforceUseRecipientMaterialConfigurationFlag { get; set; }
        private String FieldNameUseMaterialConfigurationFlag = "_00000UseMaterialConfiguration";
        
        public TreatmentOptionsXMLWrapper(AXMLWrapperCreatorDecorator dec) : base(dec)
        {     
        }

        internal override void Create()
        {
            // When the flag is false, no property is declared, so the attribute is absent from the
            // output instead of being written as false.
            if (EnforceUseRecipientMaterialConfigurationFlag)
            {
                ClassPropertyInfo textCPI = new ClassPropertyInfo();
                textCPI.Name = FieldNameUseMaterialConfigurationFlag;
                textCPI.ReturnType = typeof (bool);
                textCPI.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family |
                                              MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                textCPI.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family |
                                              MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                CustomAttributeInfo cai = new CustomAttributeInfo();
                cai.Name = "UseRecipientMaterialConfiguration";
                // XmlAttributeAttribute puts the value on the parent element as an attribute,
                // unlike the element-based properties that the other decorators add.
                cai.AttributeType = typeof (XmlAttributeAttribute);
                textCPI.AttributeInfo = cai;

                CreateClassProperty(textCPI);
            }
        }

        public override Object CreateInstance()
        {
            Create();
            Object o;
            if (Parent != null)
            {
                o = Parent.CreateInstance();
            }
            else
            {
                o = Activator.CreateInstance(TypeBuilderInstance.CreateType());
            }

            (o as IJobXMLWrapper).TreatmentInstance = TreatmentInstance;

            // This uses the same condition as Create, so the property is looked up only when it
            // was declared, and the value written is then always true.
            if (EnforceUseRecipientMaterialConfigurationFlag)
            {
                o.GetType().GetProperty(FieldNameUseMaterialConfigurationFlag).SetValue(o, EnforceUseRecipientMaterialConfigurationFlag, null);
            }

            return o;
        }
    }
}
