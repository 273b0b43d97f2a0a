/*
 * Adds a PracticeXMLWrapper-typed property, serialized as the XML element Practice, to the
 * dynamically built job wrapper type. CreateInstance registers the property through Create and
 * takes the instance from the Parent chain or, when there is no Parent, from the built type. It
 * then stores TreatmentInstance on the instance.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class XMLWrapperPracticeNameDecorator : AXMLWrapperCreatorDecorator
    {
        private string FieldName = "_00000Practice";

        public XMLWrapperPracticeNameDecorator(Treatment treatment, string typeName) : base(treatment, typeName)
        {
        }

        public XMLWrapperPracticeNameDecorator(AXMLWrapperCreatorDecorator dec) : base(dec)
        {
        }

        #region IXMLWrapperCreatorDecorator Members

        internal override void Create()
        {
            ClassPropertyInfo cpi = new ClassPropertyInfo();
            cpi.Name = this.FieldName;
            // Because the property is typed as the wrapper class, the Practice element's content
            // is whatever PracticeXMLWrapper serializes.
            cpi.ReturnType = typeof(PracticeXMLWrapper);
            cpi.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            cpi.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

            CustomAttributeInfo xmlAttr = new CustomAttributeInfo();
            xmlAttr.Name = "Practice";
            xmlAttr.AttributeType = typeof(XmlElementAttribute);
            cpi.AttributeInfo = xmlAttr;

            CreateClassProperty(cpi);
        }

        public override object CreateInstance()
        {
            this.Create();

            object result;
            if (this.Parent != null)
            {
                result = this.Parent.CreateInstance();
            }
            else
            {
                result = Activator.CreateInstance(TypeBuilderInstance.CreateType());
            }
            (result as IJobXMLWrapper).TreatmentInstance = this.TreatmentInstance;
            // The lookup uses the generated name _00000Practice, not the element name Practice.
            PropertyInfo pi = result.GetType().GetProperty(this.FieldName);

            // The property is set on every call, wrapping TreatmentInstance.Practice as it stands,
            // null included.
            pi.SetValue(result, new PracticeXMLWrapper(this.TreatmentInstance.Practice), null);
            return result;
        }

        #endregion
    }
}
