/*
 * Stores a text choice for a tooth work parameter as the short name of the chosen value, and
 * resolves the value object from the attached TextualParameter when read. ShortName is simply
 * ParameterString, ParameterList falls back to an empty list when no parameter is attached, and
 * the value is serialized only through ValueString. CreateCopy and IsTheSame work on the strings
 * and the dependent list, so two parameters compare equal by their names and chosen value string
 * without consulting TreatmentParameter.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.DataAccess.Model.Treatment.Parameters
{
    public class TextualToothWorkParameter : ToothWorkParameter<TextualParameter>
    {
        ParamTextValue _value;
        string _valueString;

        /// <summary>
        /// Label for display
        /// </summary>
        public override string ShortName
        {
            get { return ParameterString; }
        }

        [XmlIgnore]
        public IList<ParamTextValue> ParameterList
        {
            get
            {
                var parameter = TreatmentParameter;
                // A new empty list is returned each time no parameter is attached, so anything
                // added to it is not kept.
                return parameter == null ? new List<ParamTextValue>() : parameter.ParameterList;
            }
        }

        [XmlIgnore]
        public override object Value
        {
            get
            {
                if (TreatmentParameter == null) return null;
                // Resolved from _valueString on every read; the result is null when no parameter
                // is attached or no value has that short name.
                return TreatmentParameter.ParameterList.FirstOrDefault(v => v.ShortName.Equals(_valueString));
            }
            set
            {
                // The cast throws InvalidCastException for objects that are not ParamTextValue; a
                // null value is stored but leaves the previous value string in place.
                _value = (ParamTextValue)value;
                if (value != null)
                    _valueString = _value.ShortName;
            }
        }

        /// <summary>
        /// String representing this parameter
        /// </summary>
        [XmlElement("ValueString")]
        public string ValueString
        {
            get { return _valueString; }
            set { _valueString = value; }
        }

        public override AToothWorkParameter CreateCopy()
        {
            var copy = new TextualToothWorkParameter
            {
                TreatmentParameter = this.TreatmentParameter,
                ParameterString = this.ParameterString,
                ValueString = this.ValueString,
                DependentParameterList = new List<TextualDependentToothWorkParameter>()
            };

            // Each dependent is copied with the new copy as its parent.
            foreach (TextualDependentToothWorkParameter dependentParameter in this.DependentParameterList)
            {
                TextualDependentToothWorkParameter copyOfDepParam = dependentParameter.CreateCopy(copy);
                copy.AddDependentParameter(copyOfDepParam);
            }

            return copy;
        }

        public override bool IsTheSame(AToothWorkParameter param)
        {
            if (!(param is TextualToothWorkParameter))
            {
                return false;
            }

            TextualToothWorkParameter p = param as TextualToothWorkParameter;

            if (p == null)
            {
                return false;
            }

            // Identity here is the parameter string plus the chosen value string, so P with value
            // A equals another P with value A even if their attached parameters differ.
            if (ParameterString != p.ParameterString)
            {
                return false;
            }

            //Actual value string IS THE SAME
            if (ValueString != p.ValueString)
            {
                return false;
            }

            //Dependent Parameters are present
            if (DependentParameterList == null && p.DependentParameterList != null)
            {
                if (p.DependentParameterList.Count == 0)
                {
                    //no dependent params in param
                    return true;
                }
                else
                {
                    //paramlist has items, but not in us
                    return false;
                }
            }
            else if (DependentParameterList != null && p.DependentParameterList == null)
            {
                if (DependentParameterList.Count == 0)
                {
                    //no dependent params in param
                    return true;
                }
                else
                {
                    //paramlist has items, but not in us
                    return false;
                }
            }
            else if (DependentParameterList == null && p.DependentParameterList == null)
            {
                return true;
            }

            //They have the same number of dependent parameters
            if (DependentParameterList.Count != p.DependentParameterList.Count)
            {
                return false;
            }

            //All of them are the same
            foreach (TextualDependentToothWorkParameter depParam in DependentParameterList)
            {
                if (p.DependentParameterList.FirstOrDefault(odp => odp.ShortName == depParam.ShortName
                                                                           && odp.DependentParamValueString == depParam.DependentParamValueString) == null)
                {
                    return false;
                }
            }

            return true;
        }

        public override string ToString()
        {
            // The format is ParameterString/ValueString@ followed by the base description, so P
            // and A give P/A@ and then that text.
            return ParameterString + "/" + ValueString + "@" + base.ToString();
        }
    }
}
