/*
 * Adds build date, product name and database GUID string properties to a dynamically built XML
 * wrapper type and fills them on each new instance. Create registers the three property
 * definitions. CreateInstance runs Create, then either asks the Parent decorator for the instance
 * or, with no Parent, calls CreateType on the type builder and instantiates the result. It then
 * attaches the treatment and copies the three public settable properties onto the instance by
 * reflection, so they must be set before CreateInstance is called.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace SylaNex.Persister.Common.FilePersister.XML
{
	/// <summary>
	/// Adds three string elements (SylaNexBuildDate, SylaNexProductName, DatabaseGUID) to the
	/// generated wrapper type. Their values come from the settable properties below and are copied
	/// into each new instance.
	/// </summary>
	public class XMLWrapperBuildDataDecorator : AXMLWrapperCreatorDecorator
	{
		public XMLWrapperBuildDataDecorator(SylaNex.DataAccess.Model.Treatment.Treatment treatment, string typeName)
			: base(treatment, typeName)
		{

		}
		
		/// <summary>
		/// This is the CLR property name of the generated member. The serialized element name is
		/// set separately in Create, and CreateInstance looks the property up by this name.
		/// </summary>
		private string FieldNameBuildDate = "_00000SylaNexBuildDate";
		public string SylaNexBuildDate { get; set; }
		
		private string FieldNameProductName = "_00000SylaNexProductName";
		public string SylaNexProductName { get; set; }

		private string FieldNameDatabaseGUID = "_00000DatabaseGUID";
		public string DatabaseGUID { get; set; }

		public XMLWrapperBuildDataDecorator(AXMLWrapperCreatorDecorator dec)
			: base(dec)
		{
		}

		internal override void Create()
		{
			ClassPropertyInfo local = new ClassPropertyInfo();
			local.Name = FieldNameBuildDate;
			local.ReturnType = typeof(string);
			// The access flags combine to the Public access value, since FamANDAssem (2) | Family
			// (4) | Public (6) is 6. SpecialName marks the generated get and set as accessor
			// methods.
			local.SetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			local.GetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			CustomAttributeInfo attributeInfo = new CustomAttributeInfo();
			attributeInfo.Name = "SylaNexBuildDate";
			attributeInfo.AttributeType = typeof(XmlElementAttribute);
			local.AttributeInfo = attributeInfo;
			CreateClassProperty(local);

			local = new ClassPropertyInfo();
			local.Name = FieldNameProductName;
			local.ReturnType = typeof(string);
			local.SetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			local.GetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			attributeInfo = new CustomAttributeInfo();
			attributeInfo.Name = "SylaNexProductName";
			attributeInfo.AttributeType = typeof(XmlElementAttribute);
			local.AttributeInfo = attributeInfo;
			CreateClassProperty(local);

			local = new ClassPropertyInfo();
			local.Name = FieldNameDatabaseGUID;
			local.ReturnType = typeof(string);
			local.SetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			local.GetMethodAttributes = MethodAttributes.Public | MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName;
			attributeInfo = new CustomAttributeInfo();
			attributeInfo.Name = "DatabaseGUID";
			attributeInfo.AttributeType = typeof(XmlElementAttribute);
			local.AttributeInfo = attributeInfo;
			CreateClassProperty(local);
		}

		public override object CreateInstance()
		{
			Create();
			object instance = null;

			// Create has already run, so this decorator's definitions are registered before the
			// innermost decorator, the one without a Parent, calls CreateType.
			if (Parent != null) {
				instance = Parent.CreateInstance();
			}
			else {
				instance = Activator.CreateInstance(TypeBuilderInstance.CreateType());
			}

			((IJobXMLWrapper)instance).TreatmentInstance = TreatmentInstance;
			// GetProperty returns null if the built type lacks this name, and the SetValue call
			// then throws; values that were never set are copied as null.
			instance.GetType().GetProperty(FieldNameBuildDate).SetValue(instance, SylaNexBuildDate, null);
			instance.GetType().GetProperty(FieldNameProductName).SetValue(instance, SylaNexProductName, null);    
			instance.GetType().GetProperty(FieldNameDatabaseGUID).SetValue(instance, DatabaseGUID, null);             
			return instance;
		}
	}
}
