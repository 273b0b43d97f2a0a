using System;
using SylaNex.DentalObjects.Model;

namespace SylaNex.Base.WorkParameters.Model.Treatment
{
    /// <summary>
    /// One of the possible values for the textual treatment parameter
    /// </summary>
    public class TextualTreatmentParameterValue
    {
        [NonSerialized]
        public readonly TranslatableProperty<TextualTreatmentParameterValue> TranslatableDescription;

        public TextualTreatmentParameterValue()
        {
            TranslatableDescription = new TranslatableProperty<TextualTreatmentParameterValue>(this, x => x.Parameter != null && !string.IsNullOrEmpty(x.Parameter.ShortName) ? 
                                                                                                                x.Parameter.ShortName + ".Value." + x.ShortName: x.ShortName ,
                                                                                                                x => x.ShortName);
        }

        /// <summary>
        /// The value name
        /// </summary>
        public virtual string ShortName
        {
            get;set;
        }

        /// <summary>
        /// The value name
        /// </summary>
        public virtual string Description
        {
            get { return TranslatableDescription.Value; }
        }

        /// <summary>
        /// The category of the treatment
        /// It creates submenus when the menu is generated
        /// </summary>
        public virtual TreatmentParameterCategory Category
        {
            get;
            set;
        }

        /// <summary>
        /// True if the value is disabled for single jaws
        /// </summary>
        public bool DisabledOnSingleJaw
        {
            get;
            set;
        }

        /// <summary>
        /// A reference back to the parameter
        /// </summary>
        public TextualTreatmentParameter Parameter
        {
            get;set;
        }

        /// <summary>
        /// Returns the category description or "Default" if no category is defined
        /// </summary>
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
        /// Values are equal only if both the owning parameter (compared by its ShortName) and their
        /// own ShortName match; the same name under different parameters stays distinct.
        /// </summary>
        public override bool Equals(object obj)
        {
            var m = obj as TextualTreatmentParameterValue;
            if (m == null)
            {
                return false;
            }
            if (!Equals(m.Parameter, Parameter))
            {
                return false;
            }
            return string.Equals(ShortName, m.ShortName);
        }

        public override int GetHashCode()
        {
            // Combines the same two fields used by Equals, seeded with 7 * 17 = 119, so equal
            // values hash alike.
            return ((7 * 17 + (Parameter == null ? 0 : Parameter.GetHashCode())) * 17 + (ShortName == null ? 0 : ShortName.GetHashCode()));
        }

        public override string ToString()
        {
            return ShortName;
        }
    }
}
