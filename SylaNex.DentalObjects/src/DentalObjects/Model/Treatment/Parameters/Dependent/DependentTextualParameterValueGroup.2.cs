/*
 * Holds one option group of a DependentTextualParameter: the parent option it hangs under
 * (BaseValue for an independent option, BaseValueDep for a dependent one, or ValueReference
 * matched against an enum value's text), its dependent options in ValueList, and its child
 * dependent parameters. AddValue and AddDependentParameter also set back-links on the added items.
 * DependentParameter should be set before children are added;
 * DependentTextualParameter.AddValueGroup sets it.
 */
using System;
using System.Collections.Generic;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

[Serializable]
public class DependentTextualParameterValueGroup
{
    public SylaNex.Base.WorkParameters.Model.Treatment.Parameters.ParamTextValue BaseValue { get; set; }

    public string ValueReference { get; set; }

    public DependentParamTextValue BaseValueDep { get; set; }

    public DependentTextualParameter DependentParameter { get; set; }
    public IList<DependentParamTextValue> ValueList { get; set; }

    private IList<DependentTextualParameter> _dependentTextualParameterList = new List<DependentTextualParameter>();

    public IList<DependentTextualParameter> DependentTextualParameterList {
        get => _dependentTextualParameterList;
        set => _dependentTextualParameterList = value;
    }

    public void AddValue(DependentParamTextValue value)
    {
        ValueList ??= new List<DependentParamTextValue>();

        ValueList.Add(value);
            
        value.ValueGroup = this;
    }

    public void RemoveValue(DependentParamTextValue value)
    {
        if (ValueList == null)
            return;
            
        if (ValueList.Contains(value))
        {
            ValueList.Remove(value);
        }
    }

    public void AddDependentParameter(DependentTextualParameter depParam)
    {
        DependentTextualParameterList ??= new List<DependentTextualParameter>();
            
        DependentTextualParameterList.Add(depParam);

        // The child is linked to the group's owning parameter, not to the group itself, and gets
        // null if DependentParameter is not yet set.
        depParam.ParentDependent = DependentParameter;
    }

    public void RemoveDependentParameter(DependentTextualParameter depParam)
    {
        if (DependentTextualParameterList == null)
            return;

        DependentTextualParameterList.Remove(depParam);

        depParam.ParentDependent = null;
    }
}
