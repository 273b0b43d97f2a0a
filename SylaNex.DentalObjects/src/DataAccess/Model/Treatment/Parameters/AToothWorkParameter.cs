/*
 * Builds trees out of a tooth work parameter's flat list of dependent parameters, and defines the
 * numeric tooth work parameter. Tree building starts from depth-0 entries and recursively attaches
 * entries whose parent reference equals the current node's short name and whose depth is one
 * greater. NumericToothWorkParameter holds a double value and takes its unit from a ranged numeric
 * treatment parameter. It copies itself with fresh copies of its dependents and compares itself to
 * another parameter field by field, dependents included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.Treatment.Model.Parameters.Enums;

using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using PropertyChanged;

namespace SylaNex.DataAccess.Model.Treatment.Parameters
{
    public static class AToothWorkParameterTreeExtensions
    {
        /// <summary>
        /// Example: dependents with paths "a", "a.b" and "a.b.c" give one root a with child b and
        /// grandchild c. An entry whose parent path is not in the list is attached nowhere and is
        /// left out of the result.
        /// </summary>
        public static IEnumerable<DependentToothParameterTree> GetDependentParametersAsTree(this AToothWorkParameter parameter)
        {
            List<DependentToothParameterTree> returnList = new List<DependentToothParameterTree>();

            foreach (TextualDependentToothWorkParameter param in parameter.DependentParameterList.Where(p => p.Depth == 0))
            {
                DependentToothParameterTree tree = new DependentToothParameterTree(param);
                returnList.Add(tree);
                ProceedChildren(parameter, param, tree);
            }

            return returnList;
        }

        private static void ProceedChildren(this AToothWorkParameter parameter, TextualDependentToothWorkParameter param, DependentToothParameterTree parent)
        {
            // Children are matched by parent short name and depth, so roots sharing a short name
            // receive the same children.
            foreach (TextualDependentToothWorkParameter p in parameter.DependentParameterList.Where(p => p.ParentParamReference == param.ShortName && p.Depth == param.Depth + 1))
            {
                DependentToothParameterTree tree = new DependentToothParameterTree(p);
                parent.Children.Add(tree);
                ProceedChildren(parameter, p, tree);
            }
        }
    }

    public class NumericToothWorkParameter : ToothWorkParameter<NumericParameter>
    {
        private double _value;
        public string Unit
        {
            get
            {
                // Unit is an empty string when there is no treatment parameter or it is not a
                // ranged one.
                NumericParameterRanged numeric_param = TreatmentParameter as NumericParameterRanged;

                if (numeric_param == null)
                    return "";

                return numeric_param.Unit;
            }
        }
        private double ParamValue
        {
            get { return _value; }
            set { _value = value; }
        }
        public override object Value
        {
            get { return _value; }
            // The boxed value must be exactly a double: a boxed int throws InvalidCastException
            // and null throws NullReferenceException.
            set { _value = (double)value; }
        }

        public override string ShortName
        {
            get
            {
                // Without a treatment parameter the stored ParameterString stands in as the short
                // name.
                if (TreatmentParameter == null)
                    return ParameterString;
                else
                    return TreatmentParameter.ShortName;
            }
        }

        /// <summary>
        /// The copy shares the treatment parameter but gets new dependent objects whose parent is
        /// the copy, built into a list that starts empty.
        /// </summary>
        public override AToothWorkParameter CreateCopy()
        {
            NumericToothWorkParameter tooth_param = new NumericToothWorkParameter()
            {
                TreatmentParameter = TreatmentParameter,
                ParameterString = ParameterString,
                Value = Value,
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
        /// Compares type, short name, treatment parameter, value, unit and then dependents,
        /// returning false at the first difference.
        /// </summary>
        public override bool IsTheSame(AToothWorkParameter param)
        {
            if (!(param is NumericToothWorkParameter))
                return false;

            NumericToothWorkParameter numeric_param = param as NumericToothWorkParameter;

            if (this.ShortName != numeric_param.ShortName)
                return false;

            // When neither side has a treatment parameter, both short names are their parameter
            // strings, which already matched above, so the result is decided here without
            // comparing values or dependents.
            if(this.TreatmentParameter == null && numeric_param.TreatmentParameter == null)
            {
                return this.ParameterString == numeric_param.ShortName;
            }

            if(this.TreatmentParameter != null && numeric_param.TreatmentParameter == null ||
                this.TreatmentParameter == null && numeric_param.TreatmentParameter != null)
                return false;


            if (!this.TreatmentParameter.Equals(numeric_param.TreatmentParameter))
                return false;

            if (this.ParamValue != numeric_param.ParamValue)
                return false;

            if (this.Unit != numeric_param.Unit)
                return false;

            // A null dependent list counts as equal to an empty one; against a non-empty list it
            // differs.
            if(this.DependentParameterList == null && numeric_param.DependentParameterList != null)
            {
                if(numeric_param.DependentParameterList.Count == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            if(this.DependentParameterList != null && numeric_param.DependentParameterList == null)
            {
                if(this.DependentParameterList.Count == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            if(this.DependentParameterList == null && numeric_param.DependentParameterList == null)
            {
                return true;
            }
            // With equal counts, each dependent of this parameter must find one in the other list
            // with the same short name and value string.
            if(this.DependentParameterList.Count != numeric_param.DependentParameterList.Count)
            {
                return false;
            }

            foreach(TextualDependentToothWorkParameter depParam in this.DependentParameterList)
            {
                if (numeric_param.DependentParameterList.FirstOrDefault(odp => odp.ShortName == depParam.ShortName && odp.DependentParamValueString == depParam.DependentParamValueString) == null)
                {
                    return false;
                }
            }

            return true;
        }

        public override string ToString()
        {
            // Example: parameter string "Height" and value 2.5 give "Height/2.5@" followed by the
            // base class text.
            return ParameterString + "/" + ParamValue.ToString() + "@" + base.ToString();
        }

        /// <summary>
        /// Undefined covers both a missing treatment parameter and one that is neither ranged nor
        /// enumerative.
        /// </summary>
        private NumericToothWorkParameterType ParameterType
        {
            get
            {
                if (TreatmentParameter == null)
                {
                    return NumericToothWorkParameterType.Undefined;
                }
                else if (TreatmentParameter is NumericParameterRanged)
                {
                    return NumericToothWorkParameterType.Ranged;
                }
                else if (TreatmentParameter is NumericParameterEnumerative)
                {
                    return NumericToothWorkParameterType.Enumerative;
                }
                else
                {
                    return NumericToothWorkParameterType.Undefined;
                }
            }
        }
    }
}
