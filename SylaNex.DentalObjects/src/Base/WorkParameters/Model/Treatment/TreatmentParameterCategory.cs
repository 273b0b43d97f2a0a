/*
 * Groups the values of a TextualTreatmentParameter into a tree of categories. The display text
 * comes from a TranslatableProperty that builds its key from the owning parameter's short name and
 * the category's short name. A shared static instance named "Default" stands for the default
 * category and bypasses translation.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DentalConfig;
using System.Xml;
using SylaNex.DentalObjects.Model;
using SylaNex.Base.WorkParameters.Model.Treatment;

namespace SylaNex.Base.WorkParameters.Model.Treatment
{
    public class TreatmentParameterCategory
    {
        /// <summary>
        /// Shared by all callers, so changes to this instance are seen everywhere.
        /// </summary>
        private static readonly TreatmentParameterCategory _Default = new TreatmentParameterCategory { ShortName = "Default" };
        [NonSerialized]
        internal readonly TranslatableProperty<TreatmentParameterCategory> TranslatableDescription;
        public TreatmentParameterCategory()
        {
            TranslatableDescription = new TranslatableProperty<TreatmentParameterCategory>(this, x => x.Parameter.ShortName + ".Category." + x.ShortName, x => x.ShortName);
        }

        [XmlElement("ShortName")]
        public string ShortName { get; set; }

        public virtual string Description
        {
            get
            {
                // Any category whose ShortName is "Default" shows the fixed text "Default", not
                // just the shared instance.
                if (ShortName == DefaultCategory.ShortName)
                    return "Default";
                return TranslatableDescription.Value;
            }
        }

        public TextualTreatmentParameter Parameter { get; set; }

        /// <summary>
        /// Starts as null, unlike Values, so callers must handle a category without a child list.
        /// </summary>
        private IList<TreatmentParameterCategory> _childCategories;

        public virtual IList<TreatmentParameterCategory> ChildCategories
        {
            get { return _childCategories; }
            set { _childCategories = value; }
        }

        private IList<TextualTreatmentParameterValue> _paramValues = new List<TextualTreatmentParameterValue>();


        public virtual TreatmentParameterCategory ParentCategory { get; set; }

        public virtual IList<TextualTreatmentParameterValue> Values
        {
            get { return _paramValues; }
            set { _paramValues = value; }
        }

        public static TreatmentParameterCategory DefaultCategory
        {
            get
            {
                return _Default;
            }
        }
    }
}
