/*
 * Represents one selectable textual value of a material parameter. Its description and tooltip
 * come from translations keyed by the material, parameter, category and value short names.
 * Equality and hashing combine the owning parameter's ShortName with this value's ShortName, so
 * identical value names under different parameters stay distinct. Component-model property lookup
 * for this type goes through the provider named in its attribute.
 */
using System;
using System.ComponentModel;
using SylaNex.Base.WorkParameters.Utils;
using SylaNex.DentalObjects.Model;
using SylaNex.DentalObjects.Model.Treatment.Parameters;

namespace SylaNex.Base.WorkParameters.Model.Materials
{
    [Serializable]
    [TypeDescriptionProvider(typeof(TextualMaterialParameterValueDescriptionProvider))]
    public class TextualMaterialParameterValue
    {
        public TextualMaterialParameterValue()
        {
            // When the parameter has no material yet, the description key is 'NEW' and the tooltip
            // key is null. Both delegates dereference Parameter, so it must be set before the
            // texts are read.
            TranslatableDescription = new TranslatableProperty<TextualMaterialParameterValue>(this, 
                x => x.Parameter.Material==null?"NEW":x.BaseTranslationKey, 
                x=>x.ShortName);

            TranslatableToolTip = new TranslatableProperty<TextualMaterialParameterValue>(this,
                x => x.Parameter.Material != null ? x.BaseTranslationKey + ".ToolTip" : null,
                x => null);
        }

        private string BaseTranslationKey
        {
            get
            {
                // Material 'ZR', parameter 'Shade', category 'Std' and value 'A1' give
                // 'ZR.Shade.Value.Std.A1', and the tooltip key adds '.ToolTip'. Category must be
                // non-null here, even though CategoryString tolerates null.
                return $"{Parameter.Material.ShortName}.{Parameter.ShortName}.Value.{this.Category.ShortName}.{this.ShortName}";
            }
        }
      
        [field: NonSerialized]
        public TranslatableProperty<TextualMaterialParameterValue> TranslatableDescription { get; }
        [field: NonSerialized]
        public TranslatableProperty<TextualMaterialParameterValue> TranslatableToolTip { get; }

        public string ShortName { get; set; }
        
        public virtual string Description => TranslatableDescription.Value;

        public virtual string ToolTip => TranslatableToolTip.Value;

        public Category Category { get; set; }

        public virtual string CategoryString
        {
            get
            {
                if (Category != null)
                {
                    return Category.Description;
                }

                return "Default";
            }
        }
        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public MaterialParameter Parameter { get; set; }
        [field: NonSerialized]
        public ParameterValueMetadata Metadata { get; set; }

        public override string ToString()
        {
            return ShortName + " (" + Description + ")";
        }
        public override bool Equals(object obj)
        {
            TextualMaterialParameterValue oValue = obj as TextualMaterialParameterValue;
            if (oValue == null)
            {
                return false;
            }

            // A value without a Parameter equals nothing, not even itself, and then hashes by
            // reference.
            if (this.Parameter == null || oValue.Parameter == null)
            {
                return false;
            }
            return (this.Parameter.ShortName == oValue.Parameter.ShortName) && (this.ShortName == oValue.ShortName);
        }
        public override int GetHashCode()
        {
            if (this.Parameter == null)
            {
                return base.GetHashCode();
            }

            // Equal values always have a Parameter and matching names at both levels, so they get
            // the same hash from this formula.
            return this.Parameter.ShortName.GetHashCode() * 11 + this.ShortName.GetHashCode();
        }
    }
}
