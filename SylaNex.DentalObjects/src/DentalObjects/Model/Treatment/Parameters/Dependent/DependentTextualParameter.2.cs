using System;
using System.Collections.Generic;
using System.Linq;
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Main;
using SylaNex.DentalObjects.Utils;

namespace SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

/// <summary>
/// Special DependentTextual* parameter which is used to model dependent parameters.
/// 
/// Dependent parameters models a flat tree structure and is used differential parameter sets. f.e. MaterialFilters which consists of
/// Parameters(Parameters) and DependentParameters(DependentParameters) are those dependent parameter refering to a specific IndependentParameter like Quality.
/// </summary>
[Serializable]
public class DependentTextualParameter
{
    /// <summary>
    /// Identity token for this instance; it is a fresh object per instance and takes no part in
    /// Equals, which compares ShortName only.
    /// </summary>
    public readonly object Key = new();

    public string ShortName { get; set; }

    /// <summary>
    /// Refer to DependentParameterKind
    /// </summary>
    public DependentParameterKind Kind { get; set; }

    /// <summary>
    /// Generic reference or translation key
    /// </summary>
    public virtual string Description
    {
        get
        {
            var translationKey = TranslateKey(TranslationString);

            // The fallback text is the translation key itself in debug mode, otherwise ShortName,
            // so an untranslated entry still shows something readable.
            var result = CommandLineOptions.DebugDependentParamName ? translationKey : ShortName;

            ConfigBase.Translation.TryTranslate(translationKey, ref result); 

            return result;
        }
    }

    /// <summary>
    /// Generic reference or translation key
    /// </summary>
    public virtual string ToolTip
    {
        get
        {
            var translationKey = TranslateToolTipKey(TranslationString);

            string result = null;

            // Starting from null means ToolTip stays null when no translation exists, which is
            // what HasToolTip tests.
            ConfigBase.Translation.TryTranslate(translationKey, ref result);

            return result;
        }
    }

    /// <summary>
    /// Returns true if the property ToolTip has a non-empty value 
    /// </summary>
    public virtual bool HasToolTip{
        // Only null counts as missing here; a translation that resolves to an empty string still
        // reports true.
        get => ToolTip != null;
    }

    public static string TranslateKey(string fullName)
    {
        return fullName + ".DependentParameter";
    }

    public static string TranslateToolTipKey(string fullName)
    {
        return TranslateKey(fullName) + ".ToolTip";
    }

    /// <summary>
    /// Creates a key which can be used for resolving translations.
    /// </summary>
    public string TranslationString
    {
        get
        {
            //start with own reference...
            var fullName = ShortName;

            if (ParentDependent != null)
            {
                //add parent
                fullName = ParentDependent.TranslationString + "." + ValueGroupParent.ValueReference + "." + fullName;

                //swap depics
                var splitResult = fullName.Split('.');

                var length = splitResult.Length;

                // Swaps the second and third parts from the end so that the value reference ends
                // up last before own name: "P.Q.V.N" becomes "P.V.Q.N" for parent path "P.Q",
                // value "V" and name "N". With at least one part from the parent, value and own
                // name there are always three or more parts, so the indices stay in range.
                var lastDep = splitResult[length - 2];

                splitResult[length - 2] = splitResult[length - 3];

                splitResult[length - 3] = lastDep;

                fullName = "";

                //after move rebuild
                foreach (var part in splitResult)
                {
                    fullName = fullName + "." + part;
                }

                //remove trail .
                fullName = fullName.Substring(1);
            }
            else
            {
                if (ParentIndependent != null)
                {
                    // Top-level dependents are keyed as "Independent.Name"; without either parent
                    // the key is just ShortName.
                    fullName = ParentIndependent.ShortName + "." + fullName;
                }
            }

            return fullName;
        }
    }

    /// <summary>
    /// Should not be shown in GUI controlls. This is sepcified in the MatrialFilter... If true the parameter option should be used to Load, calculate, ...
    /// </summary>
    public bool HiddenFromUser { get; set; }

    /// <summary>
    /// Top-Level-Parameter which is the root of this dependent parameter.
    /// </summary>
    public AParameter ParentIndependent { get; set; }
        
    /// <summary>
    /// Lower DependentTextualParameter as parent. Optional. Can be used if a DependentTextualParameter has a dependent parameter itself.
    /// </summary>
    public DependentTextualParameter ParentDependent { get; set; }

    /// <summary>
    /// Value group of the parent dependent textual parameter parent -> dependent parameter "is parent of".
    /// </summary>
    public DependentTextualParameterValueGroup ValueGroupParent { get; set; }

    /// <summary>
    /// List of options.
    /// </summary>
    public IList<DependentTextualParameterValueGroup> DependentValues { get; set; }

    /// <summary>
    /// Flag if the given dependent parameter has no actual dataset in the database to be stored in. If this flag is set the framework shouldn't totally rely on the actual datset since it can handle
    /// dependet paramater themself.
    /// </summary>
    public bool IsParamDynamicallyGenerated { get; internal set; }

    /// <summary>
    /// Display options are not serialized and are null after deserialization.
    /// </summary>
    [field: NonSerialized]
    public ValueDisplayOptions ValueDisplayOptions { get; set; }

    /// <summary>
    /// Removes the value group matching the given option
    /// </summary>
    /// <param name="parentParamValue"></param>
    public void RemoveDependentValueGroup(ParamTextValue parentParamValue)
    {
        // Matches by Equals on BaseValue, unlike the other overloads which match by ShortName. It
        // throws if DependentValues is null or a group has only BaseValueDep set.
        var group = DependentValues.FirstOrDefault(g => g.BaseValue.Equals(parentParamValue));

        if (group == null)
        {
            return;
        }
            
        DependentValues.Remove(group);
    }

    /// <summary>
    /// Add a new dependent value (option) referencing the parent parameter option parentParamValue
    /// </summary>
    /// <param name="newValue"></param>
    /// <param name="parentParamValue"></param>
    public void AddDependentValue(DependentParamTextValue newValue, ParamTextValue parentParamValue)
    {
        if (DependentValues == null)
        {
            DependentValues = new List<DependentTextualParameterValueGroup>();
        }
            
        // Groups are looked up by the parent option's ShortName, so a second option with the same
        // ShortName shares the existing group.
        if (!DependentValues.Any(g => g.BaseValue.ShortName.Equals(parentParamValue.ShortName)))
        {
            // AddValueGroup also sets the back reference from the group to this parameter.
            AddValueGroup(new DependentTextualParameterValueGroup { BaseValue = parentParamValue, ValueList = new List<DependentParamTextValue>() });
        }
            
        DependentValues.First(g => g.BaseValue.ShortName.Equals(parentParamValue.ShortName)).AddValue(newValue);
    }
        
    /// <summary>
    /// Add a new dependent value (option) referencing the parent parameter option parentParamValue
    /// </summary>
    /// <param name="newValue"></param>
    /// <param name="parentParamValue"></param>
    public void AddDependentValue(DependentParamTextValue newValue, DependentParamTextValue parentParamValue)
    {
        if (DependentValues == null)
        {
            DependentValues = new List<DependentTextualParameterValueGroup>();
        }
            
        // Requires every group to have BaseValueDep; a group created from a ParamTextValue has it
        // null and makes this throw.
        if (!DependentValues.Any(g => g.BaseValueDep.ShortName.Equals(parentParamValue.ShortName)))
        {
            AddValueGroup(new DependentTextualParameterValueGroup { BaseValueDep = parentParamValue, ValueList = new List<DependentParamTextValue>() });
        }
            
        DependentValues.First(g => g.BaseValueDep.ShortName.Equals(parentParamValue.ShortName)).AddValue(newValue);
    }

    /// <summary>
    /// Remove the given dependent value from option parentParamValue
    /// </summary>
    /// <param name="depValue"></param>
    /// <param name="parentParamValue"></param>
    public void RemoveDependentValue(DependentParamTextValue depValue, ParamTextValue parentParamValue)
    {
        if (DependentValues == null)
        {
            return;
        }
            
        var group = DependentValues.FirstOrDefault(g => g.BaseValue.ShortName.Equals(parentParamValue.ShortName));
            
        if (group == null)
        {
            return;
        }
            
        DependentParamTextValue dependentValue = group.ValueList.FirstOrDefault(v => v.ShortName.Equals(depValue.ShortName));
            
        if (dependentValue == null)
        {
            return;
        }
            
        group.RemoveValue(dependentValue);
    }

    /// <summary>
    /// Remove the given dependent value from option parentParamValue
    /// </summary>
    /// <param name="depValue"></param>
    /// <param name="parentParamValue"></param>
    public void RemoveDependentValue(DependentParamTextValue depValue, DependentParamTextValue parentParamValue)
    {
        if (DependentValues == null)
        {
            return;
        }

        var group = DependentValues.FirstOrDefault(g => g.BaseValueDep.ShortName.Equals(parentParamValue.ShortName));

        if (group == null)
        {
            return;
        }

        DependentParamTextValue dependentValue = group.ValueList.FirstOrDefault(v => v.ShortName.Equals(depValue.ShortName));

        if (dependentValue == null)
        {
            return;
        }

        group.RemoveValue(dependentValue);
    }

    /// <summary>
    /// The group defines one categorie (honey comb set)
    /// </summary>
    /// <param name="valueGroup"></param>
    public void AddValueGroup(DependentTextualParameterValueGroup valueGroup)
    {
        // Groups must be added through here so that DependentParameter on the group is set; adding
        // to DependentValues directly leaves it null.
        DependentValues ??= new List<DependentTextualParameterValueGroup>();
            
        DependentValues.Add(valueGroup);
            
        valueGroup.DependentParameter = this;
    }


    /// <summary>
    /// Returns the dependent parameters which are related to the given option. (ParamTextValue which is not dependent)
    /// </summary>
    /// <param name="baseIndependentValue"></param>
    /// <returns></returns>
    public IList<DependentTextualParameter> GetDependentParameters(ParamTextValue baseIndependentValue)
    {
        if (DependentValues != null)
        {
            //find the matching value group and return its parameter list
            var result = DependentValues.FirstOrDefault(g => g.BaseValue != null && g.BaseValue.Equals(baseIndependentValue));

            if (result != null)
            {
                // Always returns a list, never null, so callers can iterate without checks.
                return result.DependentTextualParameterList ?? new List<DependentTextualParameter>();
            }
        }
            
        return new List<DependentTextualParameter>();
    }

    /// <summary>
    /// Returns the dependent parameters which are related to the given option. (DependentParamTextValue which is dependet)
    /// </summary>
    /// <param name="baseDependentValue"></param>
    /// <returns></returns>
    public IList<DependentTextualParameter> GetDependentParameters(DependentParamTextValue baseDependentValue)
    {
        if (DependentValues != null)
        {
            //find the matching value group and return its parameter list
            var result = DependentValues.FirstOrDefault(g => g.BaseValueDep != null && g.BaseValueDep.Equals(baseDependentValue));
                
            if (result != null)
            {
                return result.DependentTextualParameterList ?? new List<DependentTextualParameter>();
            }
        }
            
        return new List<DependentTextualParameter>();
    }
        
    public IList<DependentTextualParameter> GetDependentParameters(DoubleEnumValue enumValue)
    {
        var result = new List<DependentTextualParameter>();

        if (this.DependentValues != null)
        {
            var targetValueGroup =
                this.DependentValues.FirstOrDefault(x =>
                    x.ValueReference == enumValue.Value.ToString());

            if (targetValueGroup != null)
            {
                // Throws if the matched group's DependentTextualParameterList was set to null,
                // unlike the other overloads which fall back to an empty list.
                result.AddRange(targetValueGroup.DependentTextualParameterList);
            }
        }

        return result;
    }

    public IEnumerable<DependentTextualParameter> GetDependentParametersFromObject(object o)
    {
        switch (o)
        {
            case ParamTextValue value:
                return GetDependentParameters(value);
            case DependentParamTextValue textValue:
                return GetDependentParameters(textValue);
            case DoubleEnumValue enumValue:
                return GetDependentParameters(enumValue);
            default:
                // Null reaches the default branch because type patterns never match null.
                if (o == null)
                {
                    throw new ArgumentNullException();
                }
                throw new ArgumentException("Unknown type" + o.GetType());
        }
    }

    /// <summary>
    /// Get the Dependent values which belongs to the given DependentParamTextValue
    /// </summary>
    /// <param name="depValue"></param>
    /// <returns></returns>
    public IList<DependentParamTextValue> GetDependentValues(DependentParamTextValue depValue)
    {
        if (DependentValues == null)
        {
            return new List<DependentParamTextValue>();
        }

        var result = DependentValues.FirstOrDefault(g => g.BaseValueDep != null && g.BaseValueDep.Equals(depValue));
            
        if (result != null)
        {
            // Returns the group's own list, not a copy; changes made by the caller alter the
            // model. It can be null if ValueList was never set.
            return result.ValueList;
        }
            
        return new List<DependentParamTextValue>();
    }

    /// <summary>
    /// Return the related dependent param text values for value ParamTextValue baseValue
    /// </summary>
    /// <param name="baseValue"></param>
    /// <returns></returns>
    public IList<DependentParamTextValue> GetDependentValues(ParamTextValue baseValue)
    {
        if (this.DependentValues != null)
        {
            var result = this.DependentValues.FirstOrDefault(g => g.BaseValue.Equals(baseValue));
                
            if (result != null)
            {
                return result.ValueList;
            }
        }

        return new List<DependentParamTextValue>();
    }

    public IList<DependentParamTextValue> GetDependentValues(DoubleEnumValue baseValue)
    {
        if (this.DependentValues != null)
        {
            var result = this.DependentValues.FirstOrDefault(x => x.ValueReference == baseValue.Value.ToString());
                
            if (result != null)
            {
                return result.ValueList;
            }
        }

        return new List<DependentParamTextValue>();
    }

    public IEnumerable<DependentParamTextValue> GetDependentValuesFromObject(object o)
    {
        switch (o)
        {
            case ParamTextValue value:
                return GetDependentValues(value);
            case DependentParamTextValue textValue:
                return GetDependentValues(textValue);
            case DoubleEnumValue enumValue:
                return GetDependentValues(enumValue);
            default:
                if (o == null)
                {
                    throw new ArgumentNullException();
                }
                throw new ArgumentException("Unknown type" + o.GetType());
        }
    }

    /// <summary>
    /// Returns the parent AParameter (like OpaqueParameter)
    /// </summary>
    /// <returns></returns>
    public AParameter GetIndependentParent()
    {
        var current = this;

        // A set ParentIndependent wins even if ParentDependent is also set.
        if (current.ParentIndependent != null)
        {
            return current.ParentIndependent;
        }

        // Walks up to the root dependent and returns its independent parent, which may still be
        // null.
        while (current.ParentDependent != null)
        {
            current = current.ParentDependent;
        }

        return current.ParentIndependent;
    }

    /// <summary>
    /// Generated unique id. Like Base.Y.Z
    /// </summary>
    public string UniqueId
    {
        get
        {
            var id = ShortName;

            if (ParentDependent != null)
            {
                // Unlike TranslationString, this contains only dependent ShortNames and no value
                // references or independent name.
                id = ParentDependent.UniqueId + "." + id;
            }

            return id;
        }
    }

    public override string ToString()
    {
        return ShortName;
    }

    public override bool Equals(object obj)
    {
        var other = obj as DependentTextualParameter;
            
        if (other == null)
            return false;

        if (other == this)
            return true;

        // Equality is by ShortName only, so two dependents with the same name under different
        // parents compare equal. Throws if either ShortName is null.
        if (other.ShortName.Equals(ShortName))
            return true;

        return false;
    }

    public override int GetHashCode()
    {
        // Consistent with Equals; throws on a null ShortName.
        return ShortName.GetHashCode();
    }
}
