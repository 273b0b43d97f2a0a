/*
 * Describes one material property identified by ShortName. Its Description comes from a
 * translation whose key is built from ShortName. Equality and hashing use ShortName alone, and
 * ToString joins the name with the translated text.
 */
using System;
using SylaNex.DentalObjects.Model;
using System.Xml.Serialization;
using SylaNex.DentalObjects.Model.Treatment.Parameters;

namespace SylaNex.Base.WorkParameters.Model.Materials
{
    [Serializable]
    public class MaterialProperty
    {
        public MaterialProperty()
        {
            // Both key delegates append '.MaterialProperty' to ShortName, so a property 'Shade' is
            // looked up as 'Shade.MaterialProperty'. They read ShortName when invoked rather than
            // capturing it at construction.
            TranslatableDescription = new TranslatableProperty<MaterialProperty>(this,
                x => x.ShortName + ".MaterialProperty", x => x.ShortName + ".MaterialProperty");
        }

      
        [field: NonSerialized]
        public TranslatableProperty<MaterialProperty> TranslatableDescription { get; }

        /// <summary>
        /// Gets or sets the short name.
        /// </summary>
        /// <value>The short name.</value>
        [XmlElement("ShortName")]
        public string ShortName { get; set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public virtual string Description => TranslatableDescription.Value;

        public ParameterDisplayMode ParameterDisplayMode { get; set; }

        /// <summary>
        /// Equal when ShortName matches. ShortName must be non-null on the instance being asked, or
        /// Equals and GetHashCode throw.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MaterialProperty)
            {
                if (this == obj)
                {
                    return true;
                }

                if (ShortName.Equals((obj as MaterialProperty).ShortName))
                {
                    return true;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            return ShortName.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // For ShortName 'Shade', the result is 'Shade (' followed by the translated
            // description and ')'.
            return string.Format("{0} ({1})", this.ShortName, this.Description);
        }
    }
}
