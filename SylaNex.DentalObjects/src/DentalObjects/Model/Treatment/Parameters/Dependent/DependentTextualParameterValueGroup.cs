/*
 * Holds one branch of a dependent parameter: the key it hangs under, the values offered there and
 * any child dependent parameters. AddValue and AddDependentParameter create their lists on demand
 * and set back-references. Each added value gets this group as its ValueGroup. Each child gets the
 * group's DependentParameter as its ParentDependent, so DependentTextualParameter.AddValueGroup
 * must have set that first.
 */
using System;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using System.Collections.Generic;

namespace SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent
{
    [Serializable]
    public class DependentTextualParameterValueGroup
    {
        public DependentTextualParameterValueGroup()
        {
        }
        public ParamTextValue BaseValue { get; set; }

        public string ValueReference { get; set; }

        public DependentParamTextValue BaseValueDep { get; set; }

        public DependentTextualParameter DependentParameter { get; set; }

        public IList<DependentParamTextValue> ValueList { get; set; }

        private IList<DependentTextualParameter> _dependentTextualParameterList = new List<DependentTextualParameter>();
        public IList<DependentTextualParameter> DependentTextualParameterList { get => _dependentTextualParameterList; set => _dependentTextualParameterList = value; }

        public void AddValue(DependentParamTextValue value)
        {
            if (this.ValueList == null)
            {
                this.ValueList = new List<DependentParamTextValue>();
            }

            this.ValueList.Add(value);
            value.ValueGroup = this;
        }

        public void RemoveValue(DependentParamTextValue value)
        {
            if (this.ValueList == null)
            {
                return;
            }

            // A value that is not in the list is ignored, and the list's own equality decides the
            // match.
            if (this.ValueList.Contains(value))
            {
                this.ValueList.Remove(value);
            }
        }

        public void AddDependentParameter(DependentTextualParameter depParam)
        {
            if (this.DependentTextualParameterList == null)
            {
                this.DependentTextualParameterList = new List<DependentTextualParameter>();
            }

            this.DependentTextualParameterList.Add(depParam);
            depParam.ParentDependent = DependentParameter;
        }

        public void RemoveDependentParameter(DependentTextualParameter depParam)
        {
            if (this.DependentTextualParameterList == null)
            {
                return;
            }

            // List.Remove matches through DependentTextualParameter.Equals, so it removes the
            // first child with the same ShortName. ParentDependent is cleared on the object passed
            // in.
            this.DependentTextualParameterList.Remove(depParam);
            depParam.ParentDependent = null;
        }
    }
}
