/*
 * Adds an int property, serialized as the XML element PracticeId, to the dynamically built job
 * wrapper type and fills it with the practice id. CreateInstance runs Create to register the
 * property, then builds the instance through the Parent chain or directly from
 * TypeBuilderInstance. It assigns TreatmentInstance before setting the value.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class XMLWrapperPracticeIdDecorator : AXMLWrapperCreatorDecorator
    {
        private string FieldName = "_00000PracticeId";
        
        public XMLWrapperPracticeIdDecorator(Treatment treatment, string typeName) : base(treatment, typeName)
        {
        }

        public XMLWrapperPracticeIdDecorator(AXMLWrapperCreatorDecorator dec) : base(dec)
        {
        }

        #region IXMLWrapperCreatorDecorator Members

        internal override void Create()
        {
            ClassPropertyInfo cpi = new ClassPropertyInfo();
            cpi.Name = this.FieldName;
            cpi.ReturnType = typeof(int);
            // FamANDAssem | Family is 2 | 4 = 6, the MethodAttributes.Public value, so
            // XmlSerializer sees a public read/write property.
            cpi.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            cpi.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;

            CustomAttributeInfo xmlAttr = new CustomAttributeInfo();
            xmlAttr.Name = "PracticeId";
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
            // Unlike the patient decorators, a missing practice gets an explicit value. Example: a
            // treatment without a Practice gives -1, and one whose practice id is 12 gives 12.
            if (this.TreatmentInstance.Practice != null)
            {
                pi.SetValue(result, this.TreatmentInstance.Practice.PracticeId, null);
            }
            else
            {
                pi.SetValue(result, -1, null);
            }
            return result;
        }

        #endregion
    }
}
