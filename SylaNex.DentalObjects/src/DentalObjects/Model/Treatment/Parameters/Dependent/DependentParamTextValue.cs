using System;
using DentalConfig;
using SylaNex.DentalObjects.Utils;


namespace SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent
{
    [Serializable]
    public class DependentParamTextValue
    {
        public string ShortName { get; set; }
        public string Category { get; set; }
        public string Keyword { get; set; }
        public DependentTextualParameter Parameter { get; set; }

        /// <summary>
        /// field: puts NonSerialized on the backing field, so Metadata is null after
        /// deserialization.
        /// </summary>
        [field: NonSerialized]
        public ParameterValueMetadata Metadata { get; set; }

        /// <summary>
        /// BaseValue takes precedence over BaseValueDep; null when neither is set. ValueGroup must
        /// not be null.
        /// </summary>
        public string BaseValueReference
        {
            get
            {
                return ValueGroup.BaseValue != null
                    ? ValueGroup.BaseValue.ShortName
                    : (ValueGroup.BaseValueDep != null ? ValueGroup.BaseValueDep.ShortName : null);
            }
        }

        // Reference to the other Dependents
        public DependentTextualParameterValueGroup ValueGroup { get; set; }

        public virtual string Description
        {
            get
            {
                // res starts as the fallback and is passed to TryTranslate by ref.
                string translationKey = DependentParamTextValue.TranslateKey(TranslationString);

                // Only a null Keyword falls back to ShortName here, whereas TranslationString also
                // skips an empty Keyword.
                string res = CommandLineOptions.DebugDependentParamName
                    ? translationKey
                    : this.Keyword ?? this.ShortName;

                ConfigBase.Translation.TryTranslate(translationKey, ref res);

                return res;
            }
        }

        /// <summary>
        /// Example: "X" gives "X.Value", and its tooltip key is "X.Value.ToolTip".
        /// </summary>
        public static string TranslateKey(string fullName)
        {
            return fullName + ".Value";
        }

        public static string TranslateToolTipKey(string fullName)
        {
            return TranslateKey(fullName) + ".ToolTip";
        }

        public string TranslationString
        {
            get
            {
                // if Keyword is defined we prefer it from ShortName
                string id = !String.IsNullOrEmpty(Keyword)
                    ? Keyword
                    : ShortName;

                // Once Parameter is set, ValueGroup must be set as well.
                if (Parameter != null)
                {
                    string refName;

                    // Top-level parameter: the value reference is inserted before the first dot,
                    // e.g. "Crown.Material" with "Gold" gives "Crown.Gold.Material", then
                    // "Crown.Gold.Material.Thick". Without a dot, IndexOf returns -1 and Insert
                    // throws.
                    if (Parameter.ParentDependent == null)
                    {
                        refName = Parameter.TranslationString.Insert(
                            Parameter.TranslationString.IndexOf('.'),
                            "." + ValueGroup.ValueReference);
                    }
                    else
                    {
                        // Nested parameter: the value reference is appended, e.g.
                        // "Crown.Material.Gold".
                        refName = String.Format("{0}.{1}",
                            Parameter.TranslationString,
                            ValueGroup.ValueReference);
                    }

                    id = String.Format("{0}.{1}", refName, id);
                }

                return id;
            }
        }

        #region Object Overrides

        /// <summary>
        /// Gets the <see cref="String"/> representation of the
        /// current instance or if not defined the shortName
        /// plus a hashcode.
        /// </summary>
        /// <returns>
        /// The <see cref="String"/> representation of the <see cref="DependentParamTextValue"/> instance.
        /// </returns>
        public override string ToString()
        {
            // The hash comes from ShortName only, so equal values without a keyword print the same
            // text.
            return Keyword ?? (this.ShortName + ":" + this.GetHashCode());
        }

        /// <summary>
        /// Determines whether the specified <see cref="DependentParamTextValue" /> is equal to the current <see cref="DependentParamTextValue" />.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The <see cref="Equals(object)" /> compares a few properties for testing for equality
        /// <see cref="DependentParamTextValue" />. The two properties are:
        /// <para><see cref="ShortName" /></para> and <para><see cref="Parameter" />.<see cref="DependentTextualParameter.ShortName" /></para>
        /// </para>
        /// </remarks>
        /// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="DependentParamTextValue" />.</param>
        /// <returns>
        /// <see langword="true"/> if the specified <see cref="Object"/>
        /// is equal to the current <see cref="DependentParamTextValue" />; otherwise,
        /// <see langword="false"/>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality compares only ShortName and the parent Parameter's ShortName; Keyword,
            // Category and ValueGroup are ignored.
            var otherParameter = obj as DependentParamTextValue;
            if (otherParameter == null)
            {
                return false;
            }

            if (this.Parameter == null && otherParameter.Parameter != null ||
                otherParameter.Parameter == null && this.Parameter != null)
            {
                return false;
            }

            if (this.Parameter != null)
            {
                return this.Parameter.ShortName == otherParameter.Parameter.ShortName
                    && this.ShortName == otherParameter.ShortName;
            }

            return this.ShortName == otherParameter.ShortName;
        }

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Uses only ShortName, which matches Equals, since equal instances share ShortName; a
            // null ShortName throws here and in ToString.
            return this.ShortName.GetHashCode();
        }

        #endregion // Object Overrides
    }
}
