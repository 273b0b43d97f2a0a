/*
 * Adds an int property, serialized as the XML element TechnicianId, to the dynamically built job
 * wrapper type and fills it from the treatment's technician. Create registers the property first.
 * CreateInstance then gets the instance from the Parent chain, or from TypeBuilderInstance when
 * this decorator has no Parent, and assigns TreatmentInstance before the value.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class XMLWrapperTechnicianIdDecorator : AXMLWrapperCreatorDecorator
    {
        private string FieldName = "_00000TechnicianId";

        public XMLWrapperTechnicianIdDecorator(Treatment treatment, string typeName) : base(treatment, typeName)
        {
        }

        public XMLWrapperTechnicianIdDecorator(AXMLWrapperCreatorDecorator dec) : base(dec)
        {
        }

        #region IXMLWrapperCreatorDecorator Members

        internal override void Create()
        {
            ClassPropertyInfo cpi = new ClassPropertyInfo();
            cpi.Name = this.FieldName;
            cpi.ReturnType = typeof(int);
            // 2 | 4 = 6, which is MethodAttributes.Public, so the accessors are public for
            // XmlSerializer.
            cpi.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            cpi.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

            CustomAttributeInfo xmlAttr = new CustomAttributeInfo();
            xmlAttr.Name = "TechnicianId";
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
            // A missing technician leaves the id unset, unlike PracticeId, which writes -1.
            // TreatmentInstance itself must be non-null here.
            if (this.TreatmentInstance.Technician != null)
            {
                pi.SetValue(result, this.TreatmentInstance.Technician.TechnicianId, null);
            }
            return result;
        }

        #endregion
    }
}
