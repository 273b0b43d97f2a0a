/*
 * Adds one string property per treatment parameter to the job wrapper type being built, each
 * serialized under the parameter's ShortName, and fills those properties with the parameter
 * values. CreateInstance runs Create first, then either lets the parent decorator build the object
 * or finishes the type itself. Finally it writes the values under the same prefixed names that
 * Create declared.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Serialization;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;
using SylaNex.Persister.Persisters;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class TextualTreatmentParameterXMLWrapperDecorator : AXMLWrapperCreatorDecorator
    {
        private static IDictionary<Treatment, DentalProjectPersister> mappingTable = 
            new Dictionary<Treatment, DentalProjectPersister>();

        private String prefix = "_0000000";

        /// <summary>
        /// Uses DefaultJobXMLWrapper as the base type when the caller names none.
        /// </summary>
        public TextualTreatmentParameterXMLWrapperDecorator(Treatment t, String typeName)
            : this (t, typeof(DefaultJobXMLWrapper), typeName)
        {
        }

        public TextualTreatmentParameterXMLWrapperDecorator(Treatment t, Type baseSerializationObjectType, String typeName)
            : base(t, baseSerializationObjectType, typeName)
        {
        }

        /// <summary>
        /// Wraps another decorator, whose CreateInstance then builds the object in CreateInstance
        /// below.
        /// </summary>
        public TextualTreatmentParameterXMLWrapperDecorator(AXMLWrapperCreatorDecorator parent)
            :base(parent)
        {
        }

        /// <summary>
        /// Lists the runtime type of each persister value in mappingTable, one entry per value.
        /// </summary>
        public static IList<Type> DynamicTypes
        {
            get
            {
                List<Type> retVal = new List<Type>();
                foreach (DentalProjectPersister t in mappingTable.Values)
                {
                    retVal.Add(t.GetType());
                }

                return retVal;
            }
        }
        
        internal override void Create()
        {
            
            // A null parameter list adds no properties; CreateInstance checks the same condition,
            // so it never looks up properties that were not declared.
            if (TreatmentInstance.TreatmentParameterList != null)
            {
                foreach (ValuedTextualTreatmentParameter textParam in TreatmentInstance.TreatmentParameterList)
                {
                    ClassPropertyInfo textCPI = new ClassPropertyInfo();
                    textCPI.Name = prefix + textParam.ShortName; //some extra characters to avoid name collision with before defined field names
                    textCPI.ReturnType = typeof (String);
                    // FamANDAssem plus Family gives the Public access value, so the serializer can
                    // read and write the property.
                    textCPI.SetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family |
                                                  MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                    textCPI.GetMethodAttributes = MethodAttributes.FamANDAssem | MethodAttributes.Family |
                                                  MethodAttributes.HideBySig | MethodAttributes.SpecialName;
                    CustomAttributeInfo cai = new CustomAttributeInfo();
                    cai.Name = textParam.ShortName;
                    cai.AttributeType = typeof (XmlElementAttribute);
                    textCPI.AttributeInfo = cai;

                    CreateClassProperty(textCPI);
                }
            }
        }

        public override Object CreateInstance()
        {
            Create();
            Object o;
            if (Parent != null)
            {
                o = Parent.CreateInstance();
            }
            else
            {
                // Without a parent, this decorator finishes the type itself; CreateType comes
                // after Create so that the new properties are part of the type.
                o = Activator.CreateInstance(TypeBuilderInstance.CreateType());
            }

            (o as IJobXMLWrapper).TreatmentInstance = TreatmentInstance;
            if (TreatmentInstance.TreatmentParameterList != null)
            {
                foreach (ValuedTextualTreatmentParameter textParam in TreatmentInstance.TreatmentParameterList)
                {
                    // The lookup uses the prefixed name from Create, while the element name
                    // written to XML is the bare ShortName from the attribute info.
                    o.GetType().GetProperty(prefix + textParam.ShortName).SetValue(o, textParam.ValueString, null);
                }
            }

            return o;
        }
    }
}
