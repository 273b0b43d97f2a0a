/*
 * Adds an int PracticeId element to the dynamically built XML wrapper and fills it from the
 * treatment's practice. CreateInstance defines the property and takes the instance from the Parent
 * decorator, or builds the type itself when there is no Parent. It then attaches the treatment and
 * sets the value by reflection.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML
{
	public class XMLWrapperPracticeIdDecorator : AXMLWrapperCreatorDecorator
	{
		public XMLWrapperPracticeIdDecorator(SylaNex.DataAccess.Model.Treatment.Treatment treatment, string typeName)
			: base(treatment, typeName)
		{

		}

		private string FieldName = "_00000PracticeId";

		public XMLWrapperPracticeIdDecorator(AXMLWrapperCreatorDecorator dec)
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
			attributeInfo.Name = "PracticeId";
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

			// TreatmentInstance must be non-null here, because it is read without a check. A
			// treatment with no practice gets -1 rather than the int default 0.
			if (TreatmentInstance.Practice != null) {
				prop.SetValue(instance, TreatmentInstance.Practice.PracticeId, null);
			}
			else {
				prop.SetValue(instance, -1, null);
			}

			return instance;
		}
	}
}
