/*
 * Stores a numeric value for a tooth work parameter and compares and copies such parameters. The
 * value is a plain double kept in one field and exposed as a boxed object. Unit and display name
 * come from the attached NumericParameter when there is one, and from ParameterString otherwise.
 * CreateCopy and IsTheSame both walk the list of textual dependent parameters, so a copy gets its
 * own dependents, re-parented to the copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.DataAccess.Model.Treatment.Parameters
{
    public class NumericToothWorkParameter : ToothWorkParameter<NumericParameter>
    {
        double _value;
        [XmlIgnore]
        public string Unit
        {
            get
            {
                // Only ranged numeric parameters carry a unit; every other case, including having
                // no parameter, gives an empty string.
                return TreatmentParameter is NumericParameterRanged ? ((NumericParameterRanged)TreatmentParameter).Unit : "";
            }
        }

        [XmlElement("Value")]
        private double ParamValue
        {
            get { return _value; }
            set { _value = value; }
        }

        [XmlIgnore]
        public override object Value
        {
            get { return _value; }
            // Unboxing needs a boxed double exactly: a boxed int such as 5 throws
            // InvalidCastException, so callers must pass 5.0 or a double variable.
            set { _value = (double)value; }
        }

        public override string ShortName
        {
            get
            {
                // Falls back to the stored ParameterString when no parameter is attached.
                return TreatmentParameter == null ? ParameterString : TreatmentParameter.ShortName;
            }
        }

        public override AToothWorkParameter CreateCopy()
        {
            NumericToothWorkParameter copy = new NumericToothWorkParameter
            {
                TreatmentParameter = this.TreatmentParameter,
                ParameterString = this.ParameterString,
                Value = this.Value,
                DependentParameterList = new List<TextualDependentToothWorkParameter>()
            };

            // Each dependent is copied with the new object as its parent, so changing a dependent
            // of the copy does not touch the original.
            foreach (TextualDependentToothWorkParameter dependentParameter in this.DependentParameterList)
            {
                TextualDependentToothWorkParameter copyOfDepParam = dependentParameter.CreateCopy(copy);
                copy.AddDependentParameter(copyOfDepParam);
            }

            return copy;
        }

        /// <summary>
        /// Checks step by step: type, ShortName, TreatmentParameter, exact value, unit, then
        /// dependents; the first difference returns false.
        /// </summary>
        public override bool IsTheSame(AToothWorkParameter param)
        {
            //Does the type even matches?
            if (!(param is NumericToothWorkParameter))
            {
                return false;
            }

            NumericToothWorkParameter p = param as NumericToothWorkParameter;

            //Short name the same
            if (ShortName != p.ShortName)
            {
                return false;
            }

            //All arguments are of the same type
            //NULL == NULL
            if (TreatmentParameter == null && p.TreatmentParameter == null)
            {
                // With no TreatmentParameter on either side, the result is decided here, so value,
                // unit and dependents are not compared.
                return (ParameterString == p.ShortName);
            }
            else if ((TreatmentParameter != null && p.TreatmentParameter == null) || (TreatmentParameter == null && p.TreatmentParameter != null))
            {
                //Only one with null pointer argument
                return false;
            }
            else if (!TreatmentParameter.Equals(p.TreatmentParameter))
            {
                return false;
            }

            //Actual value IS THE SAME
            if (ParamValue != p.ParamValue)
            {
                return false;
            }

            //Unit is the same
            if (Unit != p.Unit)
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
            return ParameterString + "/" + ParamValue.ToString() + "@" + base.ToString();
        }

        /// <summary>
        /// Classifies the attached parameter; a missing parameter, or a subclass other than ranged
        /// or enumerative, is Undefined.
        /// </summary>
        private NumericToothWorkParameterType ParameterType
        {
            get
            {
                if (TreatmentParameter == null)
                {
                    return NumericToothWorkParameterType.Undefined;
                }
                if (TreatmentParameter is NumericParameterRanged)
                {
                    return NumericToothWorkParameterType.Ranged;
                }
                if (TreatmentParameter is NumericParameterEnumerative)
                {
                    return NumericToothWorkParameterType.Enumerative;
                }
                return NumericToothWorkParameterType.Undefined;
            }
        }
    }
}
