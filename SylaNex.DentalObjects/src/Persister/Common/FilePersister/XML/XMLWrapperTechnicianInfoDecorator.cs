/*
 * Adds a Technician element of type TechnicianXMLWrapper to the dynamically built XML wrapper,
 * built around the treatment's technician. CreateInstance defines the property first. It then
 * takes the instance from the Parent decorator or, with no Parent, calls CreateType on the type
 * builder and instantiates it. Finally it attaches the treatment and sets the property by
 * reflection.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML
{
	public class XMLWrapperTechnicianInfoDecorator : AXMLWrapperCreatorDecorator
	{
		public XMLWrapperTechnicianInfoDecorator(SylaNex.DataAccess.Model.Treatment.Treatment treatment, string typeName)
			: base(treatment, typeName)
		{

		}

		private string FieldName = "_00000Technician";

		public XMLWrapperTechnicianInfoDecorator(AXMLWrapperCreatorDecorator dec)
			: base(dec)
		{
		}
		internal override void Create()
		{
			ClassPropertyInfo local = new ClassPropertyInfo();
			local.Name = FieldName;
			local.ReturnType = typeof(TechnicianXMLWrapper);
			local.SetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			local.GetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			CustomAttributeInfo attributeInfo = new CustomAttributeInfo();
			attributeInfo.Name = "Technician";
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

			// Only the treatment is checked. A treatment with no technician still gets a
			// TechnicianXMLWrapper around a null technician, and a missing treatment leaves the
			// property null.
			if (TreatmentInstance != null) {
				prop.SetValue(instance, new TechnicianXMLWrapper(TreatmentInstance.Technician), null);
			}

			return instance;
		}
	}
}
