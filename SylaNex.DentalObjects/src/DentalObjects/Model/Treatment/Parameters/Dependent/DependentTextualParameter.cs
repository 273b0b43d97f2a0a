/*
 * Models a textual parameter whose values hang below a value of a parent parameter, forming a
 * tree. Each instance keeps a list of value groups. A group is keyed by an independent
 * ParamTextValue (BaseValue), a DependentParamTextValue (BaseValueDep) or an enum value string
 * (ValueReference), and it holds both the values offered under that key and further dependent
 * parameters. The Add, Remove and Get overloads first find the group by its key and then act on
 * its lists, creating the group list and the group on first add. Display names come from
 * translation keys built along the parent chain, and identity depends on ShortName alone.
 */
using System;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using System.Collections.Generic;
using System.Linq;
using SylaNex.DentalObjects.Utils;

namespace SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent
{
    [Serializable]
    public class DependentTextualParameter
    {
        /// <summary>
        /// A distinct object per instance, which Equals and GetHashCode ignore.
        /// </summary>
        public readonly object Key = new object();

        public string ShortName { get; set; }

        public DependentParameterKind Kind { get; set; }


        /// <summary>
        /// The result starts as a fallback, which is ShortName, or the key itself when
        /// DebugDependentParamName is set. TryTranslate may overwrite it with the translation of
        /// TranslationString plus ".DependentParameter".
        /// </summary>
        public virtual string Description
        {
            get
            {
                string key = TranslateKey(this.TranslationString);
                string result =
                    CommandLineOptions.DebugDependentParamName ? key : this.ShortName;
                DentalConfig.ConfigBase.Translation.TryTranslate(key, ref result);
                return result;
            }
        }

        public virtual string ToolTip
        {
            get
            {
                string key = DependentTextualParameter.TranslateToolTipKey(TranslationString);
                // The result starts as null and stays null unless TryTranslate sets it, which
                // makes HasToolTip false.
                string result = null;
                DentalConfig.ConfigBase.Translation.TryTranslate(key, ref result);
                return result;
            }
        }

        public virtual bool HasToolTip => ToolTip != null;

        /// <summary>
        /// Example: "Color" becomes "Color.DependentParameter".
        /// </summary>
        public static string TranslateKey(string fullName)
        {
            return fullName + ".DependentParameter";
        }

        /// <summary>
        /// Example: "Color" becomes "Color.DependentParameter.ToolTip".
        /// </summary>
        public static string TranslateToolTipKey(string fullName)
        {
            return DependentTextualParameter.TranslateKey(fullName) + ".ToolTip";
        }

        /// <summary>
        /// Builds the translation path from the parent chain. A dependent parent contributes its
        /// own path plus this group's value reference, an independent parent contributes only its
        /// ShortName, and a parameter with no parent uses just its ShortName.
        /// </summary>
        public string TranslationString
        {
            get
            {
                string s = ShortName;
                if (ParentDependent != null)
                {
                    // ValueGroupParent must be non-null whenever ParentDependent is set, because
                    // its ValueReference is read here.
                    s = string.Concat(ParentDependent.TranslationString, ".", ValueGroupParent.ValueReference, ".", s);

                    string[] a = s.Split('.');

                    int ai = a.Length;
                    // Swaps the value reference with the parent's last segment. Example: the
                    // parent path "Crown.Material", the ValueReference "Zr" and ShortName "Shade"
                    // give "Crown.Material.Zr.Shade", which becomes "Crown.Zr.Material.Shade". A
                    // dot inside any piece shifts which segments are swapped.
                    string tmp = a[ai - 2];
                    a[ai - 2] = a[ai - 3];
                    a[ai - 3] = tmp;
                    s = "";
                    foreach (string str in a)
                    {
                        s += "." + str;
                    }
                    // Drops the leading dot that the loop adds before the first segment.
                    s = s.Substring(1);
                }
                else if (ParentIndependent != null)
                {
                    s = ParentIndependent.ShortName + "." + s;
                }
                return s;
            }
        }

        public bool HiddenFromUser { get; set; }

        public AParameter ParentIndependent { get; set; }

        public DependentTextualParameter ParentDependent { get; set; }

        public DependentTextualParameterValueGroup ValueGroupParent { get; set; }

        public IList<DependentTextualParameterValueGroup> DependentValues { get; set; }

        public bool IsParamDynamicallyGenerated { get; internal set; }

        /// <summary>
        /// The field is skipped by binary serialization, so after deserialization it is left at its
        /// default value.
        /// </summary>
        [field: NonSerialized]
        public ValueDisplayOptions ValueDisplayOptions { get; set; }


        /// <summary>
        /// Matches by BaseValue.Equals rather than by ShortName as the value methods do. Only the
        /// first matching group is removed, and a null list or no match does nothing.
        /// </summary>
        public void RemoveDependentValueGroup(ParamTextValue parentParamValue)
        {
            DependentTextualParameterValueGroup valueGroup = DependentValues?.FirstOrDefault(g => g.BaseValue != null && g.BaseValue.Equals(parentParamValue));

            if (valueGroup == null)
                return;

            DependentValues.Remove(valueGroup);
        }
        /// <summary>
        /// Finds the group whose BaseValue has the same ShortName, or creates one and attaches it
        /// through AddValueGroup. The value is then appended to that group. The search reads
        /// g.BaseValue.ShortName, so every group it visits needs a non-null BaseValue.
        /// </summary>
        public void AddDependentValue(DependentParamTextValue newValue, ParamTextValue parentParamValue)
        {
            if (this.DependentValues == null)
            {
                DependentValues = new List<DependentTextualParameterValueGroup>();
            }

            if (!DependentValues.Any(g => g.BaseValue.ShortName.Equals(parentParamValue.ShortName)))
            {

                DependentTextualParameterValueGroup g = new DependentTextualParameterValueGroup()
                {
                    BaseValue = parentParamValue
                };

                g.ValueList = new List<DependentParamTextValue>();

                AddValueGroup(g);
            }

            // The group is looked up again after a possible insert, so a new or an existing group
            // receives the value. Duplicates within a group are not checked.
            DependentValues.First(g => g.BaseValue.ShortName.Equals(parentParamValue.ShortName)).AddValue(newValue);

        }

        /// <summary>
        /// Same flow keyed by BaseValueDep, for values that hang under a value of another dependent
        /// parameter.
        /// </summary>
        public void AddDependentValue(DependentParamTextValue newValue, DependentParamTextValue parentParamValue)
        {
            if (this.DependentValues == null)
            {
                DependentValues = new List<DependentTextualParameterValueGroup>();
            }

            if (!DependentValues.Any(g => g.BaseValueDep.ShortName.Equals(parentParamValue.ShortName)))
            {

                DependentTextualParameterValueGroup g = new DependentTextualParameterValueGroup()
                {
                    BaseValueDep = parentParamValue
                };

                g.ValueList = new List<DependentParamTextValue>();

                AddValueGroup(g);
            }

            DependentValues.First(g => g.BaseValueDep.ShortName.Equals(parentParamValue.ShortName)).AddValue(newValue);

        }

        /// <summary>
        /// Removes the value with depValue's ShortName from the group keyed by the parent's
        /// ShortName. A missing list, group or value ends the call silently, and the group remains
        /// even when it becomes empty.
        /// </summary>
        public void RemoveDependentValue(DependentParamTextValue depValue, ParamTextValue parentParamValue)
        {
            if (DependentValues == null)
                return;

            DependentTextualParameterValueGroup valueGroup = DependentValues.FirstOrDefault(g => g.BaseValue.ShortName.Equals(parentParamValue.ShortName));

            if (valueGroup == null)
                return;

            DependentParamTextValue oldValue = valueGroup.ValueList.FirstOrDefault(v => v.ShortName.Equals(depValue.ShortName));

            if (oldValue == null)
                return;

            valueGroup.RemoveValue(oldValue);
        }

        /// <summary>
        /// Same removal, but finds the group through BaseValueDep.
        /// </summary>
        public void RemoveDependentValue(DependentParamTextValue depValue, DependentParamTextValue parentParamValue)
        {
            if (DependentValues == null)
                return;

            DependentTextualParameterValueGroup valueGroup = DependentValues.FirstOrDefault(g => g.BaseValueDep.ShortName.Equals(parentParamValue.ShortName));

            if (valueGroup == null)
                return;

            DependentParamTextValue oldValue = valueGroup.ValueList.FirstOrDefault(v => v.ShortName.Equals(depValue.ShortName));

            if (oldValue == null)
                return;

            valueGroup.RemoveValue(oldValue);
        }

        /// <summary>
        /// The back-reference lets the group's AddDependentParameter point child parameters at this
        /// parameter.
        /// </summary>
        public void AddValueGroup(DependentTextualParameterValueGroup valueGroup)
        {
            if (this.DependentValues == null)
            {
                DependentValues = new List<DependentTextualParameterValueGroup>();
            }

            DependentValues.Add(valueGroup);
            valueGroup.DependentParameter = this;
        }

        /// <summary>
        /// Matches the group by Equals and returns the group's own list, so changes to the result
        /// change the group. A new empty list is returned when there is no list or no match.
        /// </summary>
        public IList<DependentTextualParameter> GetDependentParameters(ParamTextValue baseIndependentValue)
        {
            if (DependentValues != null)
            {
                DependentTextualParameterValueGroup valueGroup = DependentValues.FirstOrDefault(g => g.BaseValue != null && g.BaseValue.Equals(baseIndependentValue));
            
                if (valueGroup != null)
                {
                    return (valueGroup.DependentTextualParameterList ?? new List<DependentTextualParameter>());
                }
            }
            return new List<DependentTextualParameter>();
        }

        public IList<DependentTextualParameter> GetDependentParameters(DependentParamTextValue baseDependentValue)
        {
            if (DependentValues != null)
            {
                DependentTextualParameterValueGroup valueGroup = DependentValues.FirstOrDefault(g => g.BaseValueDep != null && g.BaseValueDep.Equals(baseDependentValue));

                if (valueGroup != null)
                {
                    return (valueGroup.DependentTextualParameterList ?? new List<DependentTextualParameter>());
                }
            }
            return new List<DependentTextualParameter>();

        }

        /// <summary>
        /// Matches a group whose ValueReference equals the string form of enumValue.Value. Unlike
        /// the other overloads, it returns a copy.
        /// </summary>
        public IList<DependentTextualParameter> GetDependentParameters(DoubleEnumValue enumValue)
        {
            List<DependentTextualParameter> returnList = new List<DependentTextualParameter>();

            if (this.DependentValues != null)
            {
                DependentTextualParameterValueGroup g = DependentValues.FirstOrDefault(x => x.ValueReference == enumValue.Value.ToString());

                if (g != null)
                {
                    returnList.AddRange(g.DependentTextualParameterList ?? new List<DependentTextualParameter>());
                }
            }

            return returnList;
        }

        /// <summary>
        /// Dispatches on the runtime type. The null test comes after the type tests because a type
        /// test is false for null, and any other type throws ArgumentException.
        /// </summary>
        public IEnumerable<DependentTextualParameter> GetDependentParametersFromObject(object o)
        {
            if (o is ParamTextValue v)
            {
                return GetDependentParameters(v);
            }
            else if (o is DependentParamTextValue dv)
            {
                return GetDependentParameters(dv);
            }
            else if (o is DoubleEnumValue ev)
            {
                return GetDependentParameters(ev);
            }
            else if (o == null)
            {
                throw new ArgumentNullException();
            }
            throw new ArgumentException("Unknown type" + o.GetType().ToString());
        }


        /// <summary>
        /// Returns the group's live ValueList. This can be null for a group that was added through
        /// AddValueGroup without a list.
        /// </summary>
        public IList<DependentParamTextValue> GetDependentValues(DependentParamTextValue depValue)
        {
            if (DependentValues == null)
            {
                return new List<DependentParamTextValue>();
            }

            DependentTextualParameterValueGroup valueGroup =
                this.DependentValues.FirstOrDefault(g => g.BaseValueDep != null && g.BaseValueDep.Equals(depValue));

            if (valueGroup != null)
            {
                return valueGroup.ValueList;
            }
            return new List<DependentParamTextValue>();

        }

        /// <summary>
        /// The search calls g.BaseValue.Equals with no null test, so every group it visits needs a
        /// non-null BaseValue.
        /// </summary>
        public IList<DependentParamTextValue> GetDependentValues(ParamTextValue baseValue)
        {
            if (DependentValues != null)
            {
                DependentTextualParameterValueGroup valueGroup = DependentValues.FirstOrDefault(g => g.BaseValue.Equals(baseValue));

                if (valueGroup != null)
                {
                    return valueGroup.ValueList;
                }
            }
            return new List<DependentParamTextValue>();

        }

        /// <summary>
        /// Matches by ValueReference in the same way as the DoubleEnumValue overload of
        /// GetDependentParameters, but returns the live list.
        /// </summary>
        public IList<DependentParamTextValue> GetDependentValues(DoubleEnumValue baseValue)
        {
            if (DependentValues != null)
            {
                DependentTextualParameterValueGroup valueGroup = this.DependentValues.FirstOrDefault(x => x.ValueReference == baseValue.Value.ToString());

                if (valueGroup != null)
                {
                    return valueGroup.ValueList;
                }
            }
            return new List<DependentParamTextValue>();

        }

        /// <summary>
        /// Same dispatch as GetDependentParametersFromObject, applied to value lists.
        /// </summary>
        public IEnumerable<DependentParamTextValue> GetDependentValuesFromObject(object o)
        {
            if (o is ParamTextValue v)
            {
                return GetDependentValues(v);
            }
            else if (o is DependentParamTextValue dv)
            {
                return GetDependentValues(dv);
            }
            else if (o is DoubleEnumValue ev)
            {
                return GetDependentValues(ev);
            }
            else if (o == null)
            {
                throw new ArgumentNullException();
            }
            throw new ArgumentException("Unknown type" + o.GetType().ToString());
        }



        /// <returns>can return a null too if the param was created over an other dependent param</returns>
        public AParameter GetIndependentParent()
        {
            DependentTextualParameter depParent = this;

            if (depParent.ParentIndependent != null)
            {
                return depParent.ParentIndependent;
            }

            // Walks up to the root dependent parameter and returns its ParentIndependent. Example:
            // for C under B under A, where only A has ParentIndependent P, the loop stops at A and
            // returns P.
            while (depParent.ParentDependent != null)
            {
                depParent = depParent.ParentDependent;
            }
            return (depParent.ParentIndependent);
        }

        /// <summary>
        /// Joins ShortNames from the root dependent parameter down, for example "Material.Shade".
        /// Unlike TranslationString, it includes neither the independent parent nor value
        /// references.
        /// </summary>
        public string UniqueId
        {
            get
            {
                string uniqueString = ShortName;
                if (ParentDependent != null)
                {
                    uniqueString = ParentDependent.UniqueId + "." + uniqueString;
                }
                return uniqueString;
            }
        }

        public override string ToString()
        {
            return ShortName;
        }

        /// <summary>
        /// Two parameters with the same ShortName are equal even under different parents, and
        /// GetHashCode follows the same rule. The comparison needs the other parameter's ShortName
        /// to be set.
        /// </summary>
        public override bool Equals(object obj)
        {
            DependentTextualParameter p = obj as DependentTextualParameter;

            if (p == null)
            {
                return false;
            }

            if (p == this)
            {
                return true;
            }

            if (p.ShortName.Equals(this.ShortName))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return this.ShortName.GetHashCode();
        }

    }
}
