/*
 * Adds a Practice element of type PracticeXMLWrapper to the dynamically built XML wrapper, built
 * around the treatment's practice. CreateInstance defines the property first. It then takes the
 * instance from the Parent decorator or, with no Parent, calls CreateType on the type builder and
 * instantiates it. Finally it attaches the treatment and sets the property by reflection.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML
{
	public class XMLWrapperPracticeNameDecorator : AXMLWrapperCreatorDecorator
	{
		public XMLWrapperPracticeNameDecorator(SylaNex.DataAccess.Model.Treatment.Treatment treatment, string typeName)
			: base(treatment, typeName)
		{

		}

		private string FieldName = "_00000Practice";

		public XMLWrapperPracticeNameDecorator(AXMLWrapperCreatorDecorator dec)
			: base(dec)
		{
		}

		internal override void Create()
		{
			ClassPropertyInfo local = new ClassPropertyInfo();
			local.Name = FieldName;
			local.ReturnType = typeof(PracticeXMLWrapper);
			local.SetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			local.GetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			CustomAttributeInfo attributeInfo = new CustomAttributeInfo();
			attributeInfo.Name = "Practice";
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
			// Unlike the patient and technician decorators, this one has no null check.
			// TreatmentInstance must be set, and a null practice is passed straight to the
			// PracticeXMLWrapper constructor.
			instance.GetType().GetProperty(FieldName).SetValue(instance, new PracticeXMLWrapper(TreatmentInstance.Practice), null);
			return instance;
		}
	}
}
