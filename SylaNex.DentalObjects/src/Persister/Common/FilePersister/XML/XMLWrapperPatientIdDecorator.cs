/*
 * Adds an int PatientId element to the dynamically built XML wrapper and fills it from the
 * treatment's patient. The property is defined in Create. The instance comes from the Parent
 * decorator's CreateInstance or, with no Parent, from calling CreateType on the type builder here.
 * The treatment is attached before the value is set by reflection.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML
{
	public class XMLWrapperPatientIdDecorator : AXMLWrapperCreatorDecorator
	{
		public XMLWrapperPatientIdDecorator(SylaNex.DataAccess.Model.Treatment.Treatment treatment, string typeName)
			: base(treatment, typeName)
		{

		}

		private string FieldName = "_00000PatientId";

		public XMLWrapperPatientIdDecorator(AXMLWrapperCreatorDecorator dec)
			: base(dec)
		{
		}

		internal override void Create()
		{
			ClassPropertyInfo local = new ClassPropertyInfo();
			local.Name = FieldName;
			local.ReturnType = typeof(int);
			local.SetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			local.GetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			CustomAttributeInfo attributeInfo = new CustomAttributeInfo();
			attributeInfo.Name = "PatientId";
			attributeInfo.AttributeType = typeof(XmlElementAttribute);
			local.AttributeInfo = attributeInfo;
			CreateClassProperty(local);
		}

		public override object CreateInstance()
		{
			Create();
			object instance = null;

			if (Parent != null) {
				instance = Parent.CreateInstance();
			}
			else {
				instance = Activator.CreateInstance(TypeBuilderInstance.CreateType());
			}

			((IJobXMLWrapper) instance).TreatmentInstance = TreatmentInstance;
			PropertyInfo prop = instance.GetType().GetProperty(FieldName);

			// Both null checks guard the copy: with no treatment or no patient the property is
			// left at the int default 0, so the serialized element then reads 0.
			if (TreatmentInstance != null && TreatmentInstance.Patient != null) {
				prop.SetValue(instance, TreatmentInstance.Patient.PatientId, null);
			}

			return instance;
		}
	}
}
