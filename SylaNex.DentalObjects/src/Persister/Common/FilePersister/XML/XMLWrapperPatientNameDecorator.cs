/*
 * Adds a Patient element of type PatientXMLWrapper to the dynamically built XML wrapper, holding
 * the treatment's patient. CreateInstance defines the property and takes the instance from the
 * Parent decorator, or builds the type itself when there is no Parent. It then attaches the
 * treatment and sets the property by reflection.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML
{
	public class XMLWrapperPatientNameDecorator : AXMLWrapperCreatorDecorator
	{
		public XMLWrapperPatientNameDecorator(SylaNex.DataAccess.Model.Treatment.Treatment treatment, string typeName)
			: base(treatment, typeName)
		{

		}

		private string FieldName = "_00000Patient";

		public XMLWrapperPatientNameDecorator(AXMLWrapperCreatorDecorator dec)
			: base(dec)
		{
		}

		internal override void Create()
		{
			ClassPropertyInfo local = new ClassPropertyInfo();
			local.Name = FieldName;
			local.ReturnType = typeof(PatientXMLWrapper);
			local.SetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			local.GetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			CustomAttributeInfo attributeInfo = new CustomAttributeInfo();
			attributeInfo.Name = "Patient";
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

			// Only the treatment is checked. A treatment with no patient still gets a
			// PatientXMLWrapper built around a null patient, while a missing treatment leaves the
			// property null.
			if (TreatmentInstance != null) {
				prop.SetValue(instance, new PatientXMLWrapper(TreatmentInstance.Patient), null);
			}

			return instance;
		}
	}
}
