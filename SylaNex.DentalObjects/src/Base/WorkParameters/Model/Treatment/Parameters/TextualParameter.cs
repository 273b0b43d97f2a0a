/*
 * Defines textual parameters and their values. A TextualParameter lists ParamTextValue options, a
 * default, material restrictions and dependent parameters. ParamTextValue gets its display text
 * from ConfigBase.Translation under its parameter's name and resolves its material restriction
 * through that parameter. TextualWorkTypeParameter keeps a per-work-type override of the chosen
 * value, with null meaning the definition's default. Equality throughout goes by short names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DentalConfig;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.Base.WorkParameters.Model.Treatment.Parameters
{
    #region " Textual Parameters "
    /// <summary>
    /// A definition whose values are named text options rather than numbers.
    /// </summary>
    [Serializable]
    public class TextualParameter : SylaNex.Base.WorkParameters.Model.Treatment.Parameters.AParameter
    {
        private IList<ParamTextValue> _paramList = new List<ParamTextValue>();
        private IList<DependentTextualParameter> _dependentParameterList = new List<DependentTextualParameter>();

        public TextualParameter()
        {
        }

        public IList<ParamTextValue> ParameterList
        {
            get { return _paramList; }
            set { _paramList = value; }
        }

        public ParamTextValue DefaultValue { get; set; }

        public IList<MaterialRestriction> MaterialRestrictionList { get; set; }

        /// <summary>
        /// Equality goes by ShortName only, consistent with GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            TextualParameter param = obj as TextualParameter;
            if (param == null)
                return false;
            if ((object)param == (object)this)
                return true;
            if (param.ShortName.Equals(ShortName))
                return true;
            return false;
        }

        public bool UseLastSelectedValueAsDefaultInProject { get; set; }

        public IList<DependentTextualParameter> DependentParameterList
        {
            get { return _dependentParameterList; }
            set { _dependentParameterList = value; }
        }

        /// <summary>
        /// True when a dependent parameter with exactly this short name is in the list.
        /// </summary>
        public bool HasDependentParam(string shortName)
        {
            return FindDependentParamById(shortName) != null;
        }

        [NonSerialized]
        private ValueDisplayOptions valueDisplayOptions;
        public ValueDisplayOptions ValueDisplayOptions
        {
            get { return valueDisplayOptions; }
            set { valueDisplayOptions = value; }
        }

        /// <summary>
        /// The match uses ordinal string equality, and a null list gives null instead of throwing.
        /// </summary>
        public DependentTextualParameter FindDependentParamById(string shortName)
        {
            if (DependentParameterList == null)
                return null;
            return DependentParameterList.FirstOrDefault(p => p.ShortName == shortName);
        }

        public override int GetHashCode()
        {
            return this.ShortName.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format("{0}({1})", ShortName, Description);
        }

        /// <summary>
        /// Uses SingleOrDefault, so two options sharing valueId throw. A null list gives null.
        /// </summary>
        public override ParamTextValue GetTextualValueOrNull(string valueId)
        {
            return _paramList?.SingleOrDefault(x => x.ShortName.Equals(valueId));
        }
    }
    #endregion

    #region " Parameter values "

    /// <summary>
    /// Forms a tree of value groups; the parent link and child list are set independently, so each
    /// side must be kept in step by hand.
    /// </summary>
    [Serializable]
    public class TextualParameterCategory
    {
        private IList<TextualParameterCategory> _childCategories = new List<TextualParameterCategory>();
        private IList<ParamTextValue> _paramValues = new List<ParamTextValue>();
        private TextualParameterCategory _parentCategory;

        public string ShortName { get; set; }

        public virtual IList<TextualParameterCategory> ChildCategories
        {
            get { return _childCategories; }
            set { _childCategories = value; }
        }

        public virtual TextualParameterCategory ParentCategory
        {
            get { return _parentCategory; }
            set { _parentCategory = value; }
        }

        public virtual IList<ParamTextValue> Values
        {
            get { return _paramValues; }
            set { _paramValues = value; }
        }
    }

    /// <summary>
    /// One named option of a TextualParameter, optionally placed in a category.
    /// </summary>
    [Serializable]
    public class ParamTextValue
    {
        [NonSerialized]
        private ParameterValueMetadata metadata;

        public string ShortName { get; set; }

        public TextualParameterCategory Category { get; set; }
        public TextualParameter Parameter { get; set; }

        /// <summary>
        /// For parameter "Shade" and value "A2", the key is "Shade.Value.A2"; without a Parameter
        /// it is just "A2". If the translation comes back equal to the key, the bare ShortName is
        /// shown instead.
        /// </summary>
        public virtual string Description
        {
            get
            {
                String key = ShortName;

                if (Parameter != null)
                    key = Parameter.ShortName + ".Value." + key;

                var translatedDescription = DentalConfig.ConfigBase.Translation[key];
                return translatedDescription == key ? ShortName : translatedDescription;
            }
        }

        public ParameterValueMetadata Metadata
        {
            get { return metadata; }
            set { metadata = value; }
        }

		protected internal string MaterialRestrictionName { get; set; }
		public MaterialRestriction MaterialRestriction
		{
			get
			{
				// Picks the first restriction of the owning parameter whose Name matches. Without
				// a Parameter or a restriction list, the result is null.
				if(Parameter != null)
					return Parameter.MaterialRestrictionList?.FirstOrDefault(matRestriction => matRestriction.Name == MaterialRestrictionName);
				return null;
			}
		}

        public virtual ParamTextValue Self
        {
            get { return this; }
        }

        public override string ToString()
        {
            // The hash part comes from ShortName, so equal values print the same.
            return ShortName + ":" + this.GetHashCode();
        }

        /// <summary>
        /// Two values are equal only if both lack a Parameter, or both have one with the same
        /// ShortName, and their own ShortNames match. "A2" under "Shade" therefore differs from
        /// "A2" under another parameter.
        /// </summary>
        public override bool Equals(object obj)
        {
            ParamTextValue o = obj as ParamTextValue;
            if (o == null)
                return false;
            if ((Parameter == null && o.Parameter != null) || (o.Parameter == null && Parameter != null))
                return false;
            if (Parameter != null)
                return (Parameter.ShortName == o.Parameter.ShortName && ShortName == o.ShortName);
            return ShortName == o.ShortName;
        }
        /// <summary>
        /// Hashing only ShortName is consistent with Equals, since equal values always share a
        /// ShortName.
        /// </summary>
        public override int GetHashCode()
        {
            return ShortName.GetHashCode();
        }
    }
    #endregion

    #region " Work type parameter values "
    /// <summary>
    /// Holds one work type's chosen option for a TextualParameter, with null meaning the
    /// definition's default applies.
    /// </summary>
    [Serializable]
    public class TextualWorkTypeParameter : AWorkTypeParameter<TextualParameter, ParamTextValue, ParamTextValue>
    {
        private ParamTextValue _currValue;
        [NonSerialized]
        private static System.Windows.Media.Color color = System.Windows.Media.Colors.Red;

        public override TextualParameter Parameter { get; set; }

        public override string ShortName
        {
            get { return Parameter.ShortName; }
        }

        public override string Description
        {
            get { return Parameter.Description; }
        }

        public IList<ParamTextValue> ParameterList
        {
            get { return Parameter.ParameterList; }
        }

        public override ParamTextValue Value
        {
            get
            {
                return _currValue ?? Parameter.DefaultValue;
            }
            set
            {
                // A null value, or one whose ShortName matches the default's, clears the override.
                // Any non-null value needs Parameter.DefaultValue set for the comparison.
                if (value == null || value.ShortName.Equals(Parameter.DefaultValue.ShortName))
                {
                    _currValue = null;
                    return;
                }
                _currValue = value;
            }
        }

        /// <summary>
        /// Raw access: it stores any value, including the default, without collapsing it to null.
        /// </summary>
        public override ParamTextValue SpecificValue
        {
            get
            {
                return _currValue;
            }
            set
            {
                _currValue = value;
            }
        }

        /// <summary>
        /// Searches the definition's option list by exact ShortName and gives null if there is no
        /// list or no match.
        /// </summary>
        public ParamTextValue FindValueById(string shortName)
        {
            var paramList = ParameterList;
            if (paramList == null)
                return null;
            return paramList.FirstOrDefault(v => v.ShortName == shortName);
        }

        public DependentTextualParameter FindDependentParamById(string shortName)
        {
            return Parameter?.FindDependentParamById(shortName);
        }

        public virtual bool IsSpecificValue()
        {
            return _currValue != null;
        }

        /// <summary>
        /// The static red color marks an overridden choice; otherwise the result is white.
        /// </summary>
        public virtual System.Windows.Media.Color Color()
        {
            if (IsSpecificValue())
            {
                return color;
            }
            return System.Windows.Media.Colors.White;
        }
		/// <summary>
		/// The out order is r, b, g. The result is white and false when no override is set.
		/// </summary>
		public virtual bool Color(out int r, out int b, out int g) {
			r = g = b = 255;
			if (IsSpecificValue()) {
				r = color.R;
				b = color.B;
				g = color.G;
				return true;
			}
			return false;
		}
	}

    #endregion
}
