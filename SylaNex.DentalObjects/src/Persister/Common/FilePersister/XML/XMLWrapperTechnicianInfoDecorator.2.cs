/*
 * Adds a TechnicianXMLWrapper-typed property, serialized as the XML element Technician, to the
 * dynamically built job wrapper type, nesting the technician's data in the job XML. CreateInstance
 * calls Create and gets the instance from the Parent chain or, with no Parent, from the built
 * type. It then sets TreatmentInstance and the property.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class XMLWrapperTechnicianInfoDecorator : AXMLWrapperCreatorDecorator
    {
        private string FieldName = "_00000Technician";

        public XMLWrapperTechnicianInfoDecorator(Treatment treatment, string typeName) : base(treatment, typeName)
        {
        }

        public XMLWrapperTechnicianInfoDecorator(AXMLWrapperCreatorDecorator dec) : base(dec)
        {
        }

        #region IXMLWrapperCreatorDecorator Members

        internal override void Create()
        {
            ClassPropertyInfo cpi = new ClassPropertyInfo();
            cpi.Name = this.FieldName;
            // Because the property is typed as the wrapper class, the element's content is
            // whatever TechnicianXMLWrapper serializes.
            cpi.ReturnType = typeof(TechnicianXMLWrapper);
            // 2 | 4 = 6, the MethodAttributes.Public value, so the accessors are public.
            cpi.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            cpi.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

            CustomAttributeInfo xmlAttr = new CustomAttributeInfo();
            xmlAttr.Name = "Technician";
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

            // A null TreatmentInstance leaves the property unset. A null Technician is still
            // wrapped, so TechnicianXMLWrapper receives null.
            if (this.TreatmentInstance != null)
            {
                pi.SetValue(result, new TechnicianXMLWrapper(this.TreatmentInstance.Technician), null);
            }
            return result;
        }

        #endregion
    }
}
