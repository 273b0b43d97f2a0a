/*
 * Tooth work parameter whose value is one of the text options of a textual treatment parameter.
 * The choice is stored as ValueString, the option's short name, and Value resolves the option
 * again from the treatment parameter's list on each read. CreateCopy and IsTheSame follow the
 * numeric parameter's pattern: copies carry new dependent copies, and comparison goes by parameter
 * string, value string and dependents.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.DataAccess.Model.Treatment.Parameters
{
    public class TextualToothWorkParameter : ToothWorkParameter<TextualParameter>
    {
        private ParamTextValue _value;

        private string _valueString;

        public override string ShortName
        {
            get
            {
                // Unlike the numeric parameter, the short name is always the stored parameter
                // string, with or without a treatment parameter.
                return ParameterString;
            }
        }

        public IList<ParamTextValue> ParameterList
        {
            get
            {
                TextualParameter param = TreatmentParameter;

                // A new empty list is returned while no treatment parameter is set.
                if (param == null)
                    return new List<ParamTextValue>();

                return param.ParameterList;
            }
        }

        public override object Value
        {
            get
            {
                if (TreatmentParameter == null)
                    return null;

                // Returns null when there is no treatment parameter or when no option's short name
                // matches ValueString.
                return TreatmentParameter.ParameterList.FirstOrDefault(v => v.ShortName.Equals(_valueString));
            }
            set
            {
                // The cast throws for anything but a ParamTextValue; setting null leaves the
                // stored value string untouched.
                _value = (ParamTextValue)value;

                if(value != null)
                {
                    _valueString = _value.ShortName;
                }
            }
        }

        public string ValueString
        {
            get
            {
                return _valueString;
            }
            set
            {
                _valueString = value;
            }
        }

        public override AToothWorkParameter CreateCopy()
        {
            // Only the value string is copied, and the copy's Value resolves it against the shared
            // treatment parameter.
            TextualToothWorkParameter tooth_param = new TextualToothWorkParameter() 
            { TreatmentParameter = TreatmentParameter, 
              ParameterString = ParameterString, 
              ValueString = ValueString,
              DependentParameterList = new List<TextualDependentToothWorkParameter>() { }
            };

            foreach (TextualDependentToothWorkParameter dependent_param in DependentParameterList)
            {
                var dep = dependent_param.CreateCopy(tooth_param);
                tooth_param.AddDependentParameter(dep);
            }

            return tooth_param;

        }

        /// <summary>
        /// Only strings and dependents are compared here; unlike the numeric parameter, the
        /// treatment parameter objects are not compared.
        /// </summary>
        public override bool IsTheSame(AToothWorkParameter param)
        {
            if (!(param is TextualToothWorkParameter))
                return false;

            TextualToothWorkParameter textParam = param as TextualToothWorkParameter;

            if (textParam == null)
                return false;

            if (this.ParameterString != textParam.ParameterString)
                return false;

            if (this.ValueString != textParam.ValueString)
                return false;

            // A null dependent list counts as equal to an empty one; against a non-empty list it
            // differs.
            if (this.DependentParameterList == null && textParam.DependentParameterList != null)
            {
                if (textParam.DependentParameterList.Count == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            if (this.DependentParameterList != null && textParam.DependentParameterList == null)
            {
                if (this.DependentParameterList.Count == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            if (this.DependentParameterList == null && textParam.DependentParameterList == null)
            {
                return true;
            }
            if (this.DependentParameterList.Count != textParam.DependentParameterList.Count)
            {
                return false;
            }

            // With equal counts, each dependent here must find one in the other list with the same
            // short name and value string.
            foreach (TextualDependentToothWorkParameter depParam in this.DependentParameterList)
            {
                if (textParam.DependentParameterList.FirstOrDefault(odp => odp.ShortName == depParam.ShortName && odp.DependentParamValueString == depParam.DependentParamValueString) == null)
                {
                    return false;
                }
            }

            return true;
        }

        public override string ToString()
        {
            // Example: parameter string "Shade" and value string "A2" give "Shade/A2@" followed by
            // the base class text.
            return ParameterString + "/" + ValueString + "@" + base.ToString();
        }

    }
}
