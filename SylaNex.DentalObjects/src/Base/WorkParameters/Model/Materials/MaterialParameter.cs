using System.Collections.Generic;
using DentalConfig;
using System.Linq;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using System;

namespace SylaNex.Base.WorkParameters.Model.Materials
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// ShortName and Description return the literal "Error" when no MaterialProperty is set,
    /// instead of throwing.
    /// </summary>
    [Serializable]
    public class MaterialParameter
    {
        /// <summary>
        /// Gets or sets the material property.
        /// </summary>
        /// <value>The material property.</value>
        public MaterialProperty MaterialProperty { get; set; }

        /// <summary>
        /// Gets the short name.
        /// </summary>
        /// <value>The short name.</value>
        public string ShortName
        {
            get
            {
                return (this.MaterialProperty != null) ? this.MaterialProperty.ShortName : "Error";
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return (this.MaterialProperty != null) ? this.MaterialProperty.Description : "Error";
            }
        }

        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        /// <value>The values.</value>
        public IList<TextualMaterialParameterValue> Values { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public TextualMaterialParameterValue DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the material.
        /// </summary>
        /// <value>The material.</value>
        public Material Material { get; set; }

        private IList<Category> _categories = new List<Category>();
        public virtual IList<Category> CategoryList
        {
            get { return this._categories; }
            set { this._categories = value; }
        }

        /// <summary>
        /// Finds the value by id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>TextualMaterialParameterValue.</returns>
        public TextualMaterialParameterValue FindValueById(string id)
        {
            if (Values == null)
            {
                return null;
            }
            // Values are matched by ShortName, compared case-sensitively. The first match wins if
            // a name appears twice, and the result is null if there is none.
            return this.Values.FirstOrDefault(v => v.ShortName == id);
        }

        public override string ToString()
        {
            // Unlike ShortName, this throws when MaterialProperty is null.
            return this.MaterialProperty.ToString();
        }
    }
}
