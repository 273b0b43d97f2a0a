/*
 * Adds a Guid property to the dynamically built XML wrapper, serialized under the element name in
 * PatientGuidTagName, and fills it from the treatment's patient. CreateInstance defines the
 * property first. It then gets the instance from the Parent decorator, or builds the type itself
 * when there is none, attaches the treatment and sets the value by reflection.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML
{
	public class XMLWrapperPatientGuidDecorator : AXMLWrapperCreatorDecorator
	{
		/// <summary>
		/// Readable from outside the class, and used as the element name in Create.
		/// </summary>
		public static readonly string PatientGuidTagName = "PatientGuid";
		public XMLWrapperPatientGuidDecorator(SylaNex.DataAccess.Model.Treatment.Treatment treatment, string typeName)
			: base(treatment, typeName)
		{

		}

		private string FieldName = "_00000PatientGuid";

		public XMLWrapperPatientGuidDecorator(AXMLWrapperCreatorDecorator dec)
			: base(dec)
		{
		}

		internal override void Create()
		{
			ClassPropertyInfo local = new ClassPropertyInfo();
			local.Name = FieldName;
			local.ReturnType = typeof(System.Guid);
			local.SetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			local.GetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			CustomAttributeInfo attributeInfo = new CustomAttributeInfo();
			attributeInfo.Name = XMLWrapperPatientGuidDecorator.PatientGuidTagName;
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

			// With no treatment or no patient, the property keeps the Guid default value rather
			// than being set.
			if (TreatmentInstance != null && TreatmentInstance.Patient != null) {
				prop.SetValue(instance, TreatmentInstance.Patient.PatientGuid, null);
			}

			return instance;
		}
	}
}
