/*
 * Adds a PatientXMLWrapper-typed property, serialized as the XML element Patient, to the
 * dynamically built job wrapper type so the patient is written as a nested element. CreateInstance
 * registers the property through Create and gets the instance from the Parent chain or, with no
 * Parent, from the built type. It then sets TreatmentInstance and the property.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class XMLWrapperPatientNameDecorator : AXMLWrapperCreatorDecorator
    {
        private string FieldName = "_00000Patient";

        public XMLWrapperPatientNameDecorator(Treatment treatment, string typeName) : base(treatment, typeName)
        {
        }

        public XMLWrapperPatientNameDecorator(AXMLWrapperCreatorDecorator dec) : base(dec)
        {
        }

        #region IXMLWrapperCreatorDecorator Members

        internal override void Create()
        {
            ClassPropertyInfo cpi = new ClassPropertyInfo();
            cpi.Name = this.FieldName;
            // Because the property is typed as the wrapper class, the Patient element's content is
            // whatever PatientXMLWrapper serializes.
            cpi.ReturnType = typeof(PatientXMLWrapper);
            cpi.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            cpi.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

            CustomAttributeInfo xmlAttr = new CustomAttributeInfo();
            xmlAttr.Name = "Patient";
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
            PropertyInfo pi = result.GetType().GetProperty(this.FieldName);

            // Only TreatmentInstance is checked. Its Patient is handed to PatientXMLWrapper as it
            // stands, null included.
            if (this.TreatmentInstance != null)
            {
                pi.SetValue(result, new PatientXMLWrapper(this.TreatmentInstance.Patient), null);
            }
            return result;
        }
        #endregion
    }
}
