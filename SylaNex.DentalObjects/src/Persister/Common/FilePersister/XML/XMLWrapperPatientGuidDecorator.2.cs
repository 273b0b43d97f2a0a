/*
 * Adds a Guid property, serialized as the XML element PatientGuid, to the dynamically built job
 * wrapper type and fills it from the treatment's patient. CreateInstance registers the property
 * through Create before following the Parent chain. The decorator without a Parent creates the
 * instance from TypeBuilderInstance.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class XMLWrapperPatientGuidDecorator : AXMLWrapperCreatorDecorator
    {
        /// <summary>
        /// Public so that code elsewhere can refer to the element name; Create uses it as the
        /// XmlElement name.
        /// </summary>
        public static readonly string PatientGuidTagName = "PatientGuid";
        private string FieldName = "_00000PatientGuid";

        public XMLWrapperPatientGuidDecorator(Treatment treatment, string typeName) : base(treatment, typeName)
        {
        }

        public XMLWrapperPatientGuidDecorator(AXMLWrapperCreatorDecorator dec) : base(dec)
        {
        }

        #region IXMLWrapperCreatorDecorator Members

        internal override void Create()
        {
            ClassPropertyInfo cpi = new ClassPropertyInfo();
            cpi.Name = this.FieldName;
            cpi.ReturnType = typeof(System.Guid);
            // FamANDAssem (2) | Family (4) is 6, the value of MethodAttributes.Public. The
            // generated accessors are therefore public, which XmlSerializer needs in order to
            // include the property.
            cpi.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            cpi.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

            CustomAttributeInfo xmlAttr = new CustomAttributeInfo();
            xmlAttr.Name = XMLWrapperPatientGuidDecorator.PatientGuidTagName;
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
            // With no treatment or no patient, the property is not assigned and keeps the built
            // type's default.
            if (this.TreatmentInstance != null && this.TreatmentInstance.Patient != null)
            {
                pi.SetValue(result, this.TreatmentInstance.Patient.PatientGuid, null);
            }
            return result;
        }

        #endregion
    }
}
