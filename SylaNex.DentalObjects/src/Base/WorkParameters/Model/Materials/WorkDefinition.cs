/*
 * Pairs a work type with a material and keeps per-material overrides of the work type's numeric,
 * numeric-enum and textual parameters in three lists. The Get*Params methods merge these lists.
 * They walk the work type's parameters in order and put in an override wherever one has the same
 * ShortName, so callers see material values where present and work type defaults elsewhere.
 * Update*, Get*Parameter and RemoveParameter add, change or drop overrides, and the Find* methods
 * search the merged lists. The merge, Find*, Get*Parameter and UpdateTextualParameter read
 * WorkType without a null check, so it must be set first.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SylaNex.Base.WorkParameters.Model.Treatment;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.Base.WorkParameters.Model.Materials
{
    [System.Serializable]
    [System.Diagnostics.DebuggerDisplay("{WorkType.ShortName} - {Material.ShortName}")]
    public class WorkDefinition
    {
        #region Variables
        private Material _mat;
        /// <summary>
        /// The override lists start empty. The internal setters can swap in other lists, which
        /// every method then reads and changes directly.
        /// </summary>
        private IList<NumericWorkTypeParameter> _numParams = new List<NumericWorkTypeParameter>();
        private IList<NumericEnumWorkTypeParameter> _numEnumParams = new List<NumericEnumWorkTypeParameter>();
        private IList<TextualWorkTypeParameter> _textParams = new List<TextualWorkTypeParameter>();
        /// <summary>
        /// Placeholder returned by Material while no material is set. This one static instance is
        /// shared by every WorkDefinition, so a change to it shows in all of them.
        /// </summary>
        private static Material unknownMaterial = new Material() { ShortName = "Unknown material" };
        #endregion

        /// <summary>
        /// True for an empty material short name and for the placeholder of an unset material.
        /// </summary>
        public static bool IsUnknownMaterialShortNameOrEmpty(string materialShortName)
        {
            // Matches by the placeholder's ShortName, so a real material using the same text also
            // counts as unknown; null counts as unknown too.
            return string.IsNullOrEmpty(materialShortName) || materialShortName == unknownMaterial.ShortName;
        }

        #region Properties
        /// <summary>
        /// Never returns null: an unset or null-assigned material yields the placeholder, so
        /// assigning null resets it.
        /// </summary>
        public Material Material
        {
            get
            {
                if (_mat == null)
                {
                    return unknownMaterial;
                }
                return _mat;
            }

            set
            {
                _mat = value;
            }
        }

        public WorkType WorkType
        {
            get;
            set;
        }
        #endregion
        #region hidden properties
        internal IList<NumericWorkTypeParameter> NumericMaterialDependendParams
        {
            get
            {
                return _numParams;
            }
            set
            {
                _numParams = value;
            }
        }

        internal IList<NumericEnumWorkTypeParameter> NumericEnumMaterialDependendParams
        {
            get
            {
                return _numEnumParams;
            }
            set
            {
                _numEnumParams = value;
            }
        }

        internal IList<TextualWorkTypeParameter> TextualMaterialDependendParams
        {
            get
            {
                return _textParams;
            }
            set
            {
                _textParams = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// True as soon as any override list is non-empty. That includes overrides created just by
        /// calling GetNumericParameter or its siblings.
        /// </summary>
        public bool HasMaterialDependentParams
        {
            get
            {
                return (NumericMaterialDependendParams.Count > 0 || TextualMaterialDependendParams.Count > 0 ||
                        NumericEnumMaterialDependendParams.Count > 0);
            }
        }

        /// <summary>
        /// Example: work type parameters A, B, C and an override B2 with B's ShortName give A, B2,
        /// C. Overrides whose ShortName matches no work type parameter are left out. The result is
        /// a new list, so adding to it changes neither source.
        /// </summary>
        public IList<NumericWorkTypeParameter> GetNumericParams(bool excludeMultidie = false)
        {
            List<NumericWorkTypeParameter> numList = new List<NumericWorkTypeParameter>();

            IEnumerable<NumericWorkTypeParameter> list = WorkType.NumericWorkTypeParameters;

            // The filter keeps parameters with no Parameter and those not flagged
            // ExcludeInMultiDieMode. It runs before substitution, so the override of an excluded
            // parameter is dropped too.
            if (excludeMultidie)
            {
                list = list.Where(p => p.Parameter==null ||!p.Parameter.ExcludeInMultiDieMode);
            }

            foreach (NumericWorkTypeParameter param in list)
            {
                // If several overrides share the ShortName, the first one in the list is used.
                NumericWorkTypeParameter p =
                    NumericMaterialDependendParams.FirstOrDefault(p => p.ShortName.Equals(param.ShortName));
                if (p != null)
                {
                    numList.Add(p);
                }
                else
                {
                    numList.Add(param);
                }
            }
            return numList;
        }

        /// <summary>
        /// Same merge as GetNumericParams, applied to numeric-enum parameters.
        /// </summary>
        public IList<NumericEnumWorkTypeParameter> GetNumericEnumParams(bool excludeMultidie = false)
        {
            List<NumericEnumWorkTypeParameter> numList = new List<NumericEnumWorkTypeParameter>();

            IEnumerable<NumericEnumWorkTypeParameter> list = WorkType.NumericEnumWorkTypeParameters;

            if (excludeMultidie)
            {
                list = list.Where(p => p.Parameter == null || !p.Parameter.ExcludeInMultiDieMode);
            }

            foreach (NumericEnumWorkTypeParameter param in list)
            {
                NumericEnumWorkTypeParameter p = NumericEnumMaterialDependendParams.FirstOrDefault(p => p.ShortName.Equals(param.ShortName));
                if (p != null)
                {
                    numList.Add(p);
                }
                else
                {
                    numList.Add(param);
                }
            }
            return numList;
        }


        /// <summary>
        /// Same merge again, for textual parameters.
        /// </summary>
        public IList<TextualWorkTypeParameter> GetTextualParams(bool excludeMultidie = false)
        {
            List<TextualWorkTypeParameter> textList = new List<TextualWorkTypeParameter>();
            IEnumerable<TextualWorkTypeParameter> list = WorkType.TextualWorkTypeParameters;

            if (excludeMultidie)
            {
                list = list.Where(p => p.Parameter == null || !p.Parameter.ExcludeInMultiDieMode);
            }

            foreach (TextualWorkTypeParameter param in list)
            {
                TextualWorkTypeParameter p =
                    TextualMaterialDependendParams.FirstOrDefault(p => p.ShortName.Equals(param.ShortName));
                if (p != null)
                {
                    textList.Add(p);
                }
                else
                {
                    textList.Add(param);
                }
            }
            return textList;
        }

        /// <summary>
        /// If p is already an override and the chosen value has the work type default's ShortName,
        /// the override is deleted and the work type's parameter is returned, so the merged list
        /// falls back to the default. Any other value is written into p. Callers should keep the
        /// returned object, since it can differ from p.
        /// </summary>
        public TextualWorkTypeParameter UpdateTextualParameter(TextualWorkTypeParameter p, ParamTextValue value)
        {
            if (TextualMaterialDependendParams.Contains(p))
            {
                TextualWorkTypeParameter param = WorkType.FindTextualParameter(p.Parameter);
                if (param.Value.ShortName.Equals(value.ShortName))
                {
                    // remove the modified param if the user chooses the default value
                    TextualMaterialDependendParams.Remove(p);
                    return param;
                }
                p.Value = value;
                return p;
            }
            // p is not an override yet, so it is wrapped in a new TextualWorkDefinitionParameter
            // that takes the value. This path stores an override even when the value equals the
            // default; only the branch above removes one.
            TextualWorkTypeParameter wparam = new TextualWorkDefinitionParameter(p);
            wparam.Value = value;
            TextualMaterialDependendParams.Add(wparam);
            return wparam;
        }

        /// <summary>
        /// position picks the field: 1 Value, 2 MinValue, 3 MaxValue, 4 StepSize. For example,
        /// (param, 0.5, 4) sets StepSize to 0.5. Any other position changes nothing, but a new
        /// override is still stored when param was not one yet.
        /// </summary>
        public NumericWorkTypeParameter UpdateNumericParameter(NumericWorkTypeParameter param, double paramValue,
            int position)
        {
            // A parameter not yet in the override list is wrapped in a new
            // NumericWorkDefinitionParameter, and the write goes to that object, which is also
            // what is returned.
            if (!NumericMaterialDependendParams.Contains(param))
            {
                NumericWorkTypeParameter newParam = new NumericWorkDefinitionParameter(param);
                NumericMaterialDependendParams.Add(newParam);
                param = newParam;
            }
            switch (position)
            {
                case 1:
                    param.Value = paramValue;
                    break;
                case 2:
                    param.MinValue = paramValue;
                    break;
                case 3:
                    param.MaxValue = paramValue;
                    break;
                case 4:
                    param.StepSize = paramValue;
                    break;
            }
            return param;
        }

        /// <summary>
        /// Assigns both the default value and the whole value list on the override, creating the
        /// override first the same way as the ranged overload.
        /// </summary>
        public NumericEnumWorkTypeParameter UpdateNumericParameter(NumericEnumWorkTypeParameter param, DoubleEnumValue defaultValue, IList<DoubleEnumValue> paramValues)
        {
            if (!NumericEnumMaterialDependendParams.Contains(param))
            {
                NumericEnumWorkDefinitionParameter newParam = new NumericEnumWorkDefinitionParameter(param);
                NumericEnumMaterialDependendParams.Add(newParam);
                param = newParam;
            }
            param.Value = defaultValue;
            param.Values = paramValues;
            return param;
        }




        /// <summary>
        /// Searches the merged, unfiltered list, so the result is the override when one exists.
        /// SingleOrDefault gives null when nothing matches and throws if two entries share the
        /// parameter.
        /// </summary>
        public TextualWorkTypeParameter FindTextualParameter(TextualParameter p)
        {
            return
                GetTextualParams().SingleOrDefault(pL => pL.Parameter.Equals(p));
        }

        public NumericWorkTypeParameter FindNumericParameter(NumericParameter p)
        {
            return
                GetNumericParams().SingleOrDefault(pL => pL.Parameter.Equals(p));
        }

        public NumericEnumWorkTypeParameter FindNumericEnumParameter(NumericParameter p)
        {
            return
                GetNumericEnumParams().SingleOrDefault(pL => pL.Parameter.Equals(p));
        }

        /// <summary>
        /// Unlike FindTextualParameter, this returns the override itself. When none exists, it
        /// creates one from the work type's parameter and stores it, so a plain read makes
        /// HasMaterialDependentParams true. Single throws unless exactly one work type parameter
        /// matches p.
        /// </summary>
        public TextualWorkTypeParameter GetTextualParameter(TextualParameter p)
        {
            var param = TextualMaterialDependendParams.SingleOrDefault(dp => dp.Parameter.Equals(p));
            if (param == null)
            {
                param = new TextualWorkDefinitionParameter(WorkType.TextualWorkTypeParameters.Single(wtp => wtp.Parameter.Equals(p)));
                TextualMaterialDependendParams.Add(param);
            }
            return param;
        }

        /// <summary>
        /// Same get-or-create as GetTextualParameter, for ranged numeric parameters.
        /// </summary>
        public NumericWorkTypeParameter GetNumericParameter(NumericParameter p)
        {
            var param = NumericMaterialDependendParams.SingleOrDefault(dp => dp.Parameter.Equals(p));
            if (param == null)
            {
                param = new NumericWorkDefinitionParameter(WorkType.NumericWorkTypeParameters.Single(wtp => wtp.Parameter.Equals(p)));

                NumericMaterialDependendParams.Add(param);
            }
            return param;
        }

        public NumericEnumWorkTypeParameter GetNumericEnumParameter(NumericParameterEnumerative p)
        {
            var param = NumericEnumMaterialDependendParams.SingleOrDefault(dp => dp.Parameter.Equals(p));
            if (param == null)
            {
                param = new NumericEnumWorkDefinitionParameter(WorkType.NumericEnumWorkTypeParameters.Single(wtp => wtp.Parameter.Equals(p)));

                NumericEnumMaterialDependendParams.Add(param);
            }
            return param;
        }

        /// <summary>
        /// Chooses the override list from p's runtime type, testing the ranged, enumerative and
        /// textual cases in that order, and throws NotSupportedException for any other type. It
        /// then removes the override whose Parameter has p's ShortName; two such overrides make
        /// SingleOrDefault throw.
        /// </summary>
        public void RemoveParameter<TParam>(TParam p) where TParam : AParameter
        {
            // I know it's not nice, but not possible to achieve polymorph list
            if (p.GetType().IsAssignableFrom(typeof(NumericParameterRanged)))
            {
                NumericMaterialDependendParams.Remove(NumericMaterialDependendParams.SingleOrDefault(param => param.Parameter.ShortName == p.ShortName));
            }
            else if (p.GetType().IsAssignableFrom(typeof(NumericParameterEnumerative)))
            {
                NumericEnumMaterialDependendParams.Remove(NumericEnumMaterialDependendParams.SingleOrDefault(param => param.Parameter.ShortName == p.ShortName));
            }
            else if (p.GetType().IsAssignableFrom(typeof(TextualParameter)))
            {
                TextualMaterialDependendParams.Remove(TextualMaterialDependendParams.SingleOrDefault(param => param.Parameter.ShortName == p.ShortName));
            }
            else
            {
                throw new System.NotSupportedException("Unsupported derived type of AParameter");
            }
        }
        #endregion
    }
}
