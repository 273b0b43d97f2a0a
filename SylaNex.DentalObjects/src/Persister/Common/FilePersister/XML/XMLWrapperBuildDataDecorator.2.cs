/*
 * Adds three string properties to the job wrapper type being built and copies SylaNexBuildDate,
 * SylaNexProductName and DatabaseGUID into them when the object is created. Each property's CLR
 * name carries an _00000 prefix, while its XML element name has none. The three public values must
 * be set before CreateInstance; a value left null makes XmlSerializer omit that element.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    /// <summary>
    /// Adds SylaNexBuildDate, SylaNexProductName and DatabaseGUID elements to the type being
    /// built.
    /// </summary>
    public class XMLWrapperBuildDataDecorator: AXMLWrapperCreatorDecorator
    {
        /// <summary>
        /// These are the prefixed CLR names of the three properties; CreateInstance uses the same
        /// fields to find the properties again.
        /// </summary>
        private String FieldNameBuildDate = "_00000SylaNexBuildDate";
        private String FieldNameProductName = "_00000SylaNexProductName";
        private String FieldNameDatabaseGUID = "_00000DatabaseGUID";
        
        public XMLWrapperBuildDataDecorator(Treatment treatment, String typeName) : base(treatment, typeName)
        {     
        }

        /// <summary>
        /// These values are read when CreateInstance runs, not when the decorator is constructed.
        /// </summary>
        public String SylaNexBuildDate { get; set; }
        public String SylaNexProductName { get; set; }
        public String DatabaseGUID { get; set; }

        public XMLWrapperBuildDataDecorator(AXMLWrapperCreatorDecorator dec) : base(dec)
        {     
        }

        internal override void Create()
        {
            // Each of the three blocks follows the same steps: a string property with public
            // accessors (FamANDAssem plus Family gives Public) and an XmlElementAttribute named
            // with the unprefixed element name.
            ClassPropertyInfo textCPI = new ClassPropertyInfo();
            textCPI.Name = FieldNameBuildDate;
            textCPI.ReturnType = typeof (String);
            textCPI.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family |
                                          MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            textCPI.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family |
                                          MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            CustomAttributeInfo cai = new CustomAttributeInfo();
            cai.Name = "SylaNexBuildDate";
            cai.AttributeType = typeof (XmlElementAttribute);
            textCPI.AttributeInfo = cai;

            CreateClassProperty(textCPI);

            // A fresh ClassPropertyInfo and CustomAttributeInfo are made for each property, so the
            // objects already passed to CreateClassProperty are not changed.
            textCPI = new ClassPropertyInfo();
            textCPI.Name = FieldNameProductName;
            textCPI.ReturnType = typeof (String);
            textCPI.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family |
                                          MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            textCPI.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family |
                                          MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            cai = new CustomAttributeInfo();
            cai.Name = "SylaNexProductName";
            cai.AttributeType = typeof (XmlElementAttribute);
            textCPI.AttributeInfo = cai;

            CreateClassProperty(textCPI);


            textCPI = new ClassPropertyInfo();
            textCPI.Name = FieldNameDatabaseGUID;
            textCPI.ReturnType = typeof (String);
            textCPI.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family |
                                          MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            textCPI.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family |
                                          MethodAttributes.HideBySig | MethodAttributes.SpecialName;
            cai = new CustomAttributeInfo();
            cai.Name = "DatabaseGUID";
            cai.AttributeType = typeof (XmlElementAttribute);
            textCPI.AttributeInfo = cai;

            CreateClassProperty(textCPI);
        }

        public override Object CreateInstance()
        {
            // Create runs unconditionally, so all three properties are declared before the type is
            // finished or the parent chain builds the object.
            Create();
            Object o;
            if (Parent != null)
            {
                o = Parent.CreateInstance();
            }
            else
            {
                o = Activator.CreateInstance(TypeBuilderInstance.CreateType());
            }

            (o as IJobXMLWrapper).TreatmentInstance = TreatmentInstance;
            
            // GetProperty returns null if the created object lacks one of these properties, and
            // the SetValue call then throws NullReferenceException.
            o.GetType().GetProperty(FieldNameBuildDate).SetValue(o, SylaNexBuildDate, null);
            o.GetType().GetProperty(FieldNameProductName).SetValue(o, SylaNexProductName, null);
            o.GetType().GetProperty(FieldNameDatabaseGUID).SetValue(o, DatabaseGUID, null);

            return o;
        }
    }
}
