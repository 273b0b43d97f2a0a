/*
 * Models a named category under a material parameter, with a list of textual values that is
 * created on first read. Its description is the translation keyed by the parameter's and the
 * category's short names, or else the short name itself, except that any category named like the
 * shared default reads "Default".
 */
using DentalConfig;
using SylaNex.DentalObjects.Model;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SylaNex.Base.WorkParameters.Model.Materials
{
    [System.Serializable]
    public class Category
    {
        #region Fields

        [System.NonSerialized]
        internal readonly TranslatableProperty<Category> TranslatableDescription;

        private IList<TextualMaterialParameterValue> _values;

        #endregion

        #region Ctor

        public Category()
        {
            // The key lambda reads Parameter.ShortName, so Parameter must be set before the key is
            // evaluated; parameter "Shade" and category "A1" give "Shade.Category.A1".
            this.TranslatableDescription = new TranslatableProperty<Category>(this, x => x.Parameter.ShortName + ".Category." + x.ShortName, x => x.ShortName);
        }

        #endregion

        #region Properties

        [XmlElement("ShortName")]
        public string ShortName { get; set; }

        public virtual string Description
        {
            get
            {
                // Compares names, not instances, so the shared default, whose Parameter is null,
                // never reaches the translation lookup here.
                if (this.ShortName == DefaultCategory.ShortName)
                {
                    return "Default";
                }
                return this.TranslatableDescription.Value ?? this.ShortName;
            }
        }

        public IList<TextualMaterialParameterValue> Values
        {
            get
            {
                // A null assigned through the setter becomes a new empty list on the next read, so
                // this never returns null.
                if (_values == null)
                {
                    _values = new List<TextualMaterialParameterValue>();
                }
                return _values;
            }
            set
            {
                _values = value;
            }
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return this.ShortName + " : " + this.GetHashCode();
        }

        #endregion

        #region Fields

        private static Category _Default = new Category { ShortName = "Default", Values = new List<TextualMaterialParameterValue>() };

        #endregion

        #region Extra properties

        public static Category DefaultCategory
        {
            get
            {
                return _Default;
            }
        }

        public MaterialParameter Parameter { get; set; }

        #endregion
    }
}
