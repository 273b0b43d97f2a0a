/*
 * Adds an int property, serialized as the XML element PatientId, to the dynamically built job
 * wrapper type and fills it with the patient's id. CreateInstance calls Create before following
 * the Parent chain, so the property is added before the decorator without a Parent calls
 * TypeBuilderInstance.CreateType().
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class XMLWrapperPatientIdDecorator : AXMLWrapperCreatorDecorator
    {
        private string FieldName = "_00000PatientId";
        
        public XMLWrapperPatientIdDecorator(Treatment treatment, string typeName) : base(treatment, typeName)
        {
        }

        public XMLWrapperPatientIdDecorator(AXMLWrapperCreatorDecorator dec) : base(dec)
        {
        }

        #region IXMLWrapperCreatorDecorator Members

        internal override void Create()
        {
            ClassPropertyInfo cpi = new ClassPropertyInfo();
            cpi.Name = this.FieldName;
            cpi.ReturnType = typeof(int);
            // 2 | 4 = 6, the MethodAttributes.Public value, so both accessors are public.
            cpi.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            cpi.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

            CustomAttributeInfo xmlAttr = new CustomAttributeInfo();
            xmlAttr.Name = "PatientId";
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
            // The property is looked up by its generated name, not by the PatientId element name.
            PropertyInfo pi = result.GetType().GetProperty(this.FieldName);
            // Without a treatment or patient, the id stays unset instead of getting a placeholder
            // such as the -1 used for PracticeId.
            if (this.TreatmentInstance != null && this.TreatmentInstance.Patient != null)
            {
                pi.SetValue(result, this.TreatmentInstance.Patient.PatientId, null);
            }
            return result;
        }

        #endregion
    }
}
