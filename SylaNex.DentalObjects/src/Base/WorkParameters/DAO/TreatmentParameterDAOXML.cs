/*
 * Stores textual treatment parameters as XML entries in
 * DataBase.WorkParameterDB.TreatmentParameterList and reads them back as business objects,
 * matching entries by ShortName. Saving converts a business object to XML, replaces a same-named
 * entry in place or appends a new one, then calls the inherited parameterless Save. Reading goes
 * through ConvertXML2BO, which rebuilds values and categories with back-references, and then
 * Translate fills descriptions from WorkParamsData. When settings give a jaw motion flag name and
 * enable its selection, reads supply a built-in true/false parameter if the store has none under
 * that name.
 */
using SylaNex.Base.WorkParameters.Model.Treatment;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.Base.WorkParameters.DAO
{
    /// <summary>
    /// The string key is the parameter's ShortName, compared with string Equals, so matching is
    /// ordinal and case-sensitive.
    /// </summary>
    public class TreatmentParameterDAOXML : GenericXMLDAO<TextualTreatmentParameter, string>, ITreatmentParameterDAO
    {
        public TreatmentParameterDAOXML() : base() { }

        public override void Save(TextualTreatmentParameter paramBO)
        {
            TreatmentParameterXML newParamXML = ConvertBO2XML(paramBO);
            // A missing list is created so the first save into an empty database works; the read
            // and delete methods treat a null list as holding no parameters.
            if (DataBase.WorkParameterDB.TreatmentParameterList == null)
                DataBase.WorkParameterDB.TreatmentParameterList = new TreatmentParameterList();
            // Only the first entry with this ShortName is replaced; any later duplicates stay
            // untouched.
            TreatmentParameterXML oldParamXML = DataBase.WorkParameterDB.TreatmentParameterList.TreatmentParameter.Where(param => param.ShortName.Equals(paramBO.ShortName)).FirstOrDefault();
            if (oldParamXML != null)
            {
                // Removing and then inserting at the saved index keeps the parameter's position.
                // For example, an entry at index 2 of 5 stays at index 2 instead of moving to the
                // end as Add would put it.
                int index = DataBase.WorkParameterDB.TreatmentParameterList.TreatmentParameter.IndexOf(oldParamXML);
                DataBase.WorkParameterDB.TreatmentParameterList.TreatmentParameter.Remove(oldParamXML);
                DataBase.WorkParameterDB.TreatmentParameterList.TreatmentParameter.Insert(index, newParamXML);
            }
            else
                DataBase.WorkParameterDB.TreatmentParameterList.TreatmentParameter.Add(newParamXML);
            // Each single-item save triggers the inherited Save, so saving a list runs it once per
            // item.
            Save();
        }

        /// <summary>
        /// Each item goes through the single-item Save in order. If two items share a ShortName,
        /// the one saved later overwrites the earlier one.
        /// </summary>
        public override void Save(IList<TextualTreatmentParameter> paramList)
        {
            foreach (TextualTreatmentParameter param in paramList)
                Save(param);
        }

        /// <summary>
        /// Returns null when no stored entry matches, except that the jaw motion flag name yields a
        /// freshly built parameter while AutoAddJawMotionParam is true. A stored entry with that
        /// name takes precedence over the built one.
        /// </summary>
        public override TextualTreatmentParameter GetItem(string id)
        {
            TreatmentParameterXML treatmentParameterXML = null;
            TreatmentParameterList paramXMLList = DataBase.WorkParameterDB.TreatmentParameterList;
            if (paramXMLList != null)
                treatmentParameterXML = paramXMLList.TreatmentParameter.Where(param => param.ShortName.Equals(id)).FirstOrDefault();
            if (treatmentParameterXML == null)
            {
                string jawMotionName = Config.ApplicationSettings.JawMotionFlagName;
                if (AutoAddJawMotionParam() && id == jawMotionName)
                {
                    var motionParam = CreateJawMotionParam(jawMotionName);
                    // The built parameter is translated like stored ones before it is returned.
                    Translate(motionParam);
                    return motionParam;
                }
                else
                    return null;
            }
            else
            {
                var bo = ConvertXML2BO(treatmentParameterXML);
                Translate(bo);
                return bo;
            }
        }

        /// <summary>
        /// Groups the values by category ShortName. Uncategorised values go into the flat Values
        /// list, and each named category becomes one TreatmentParameterCategoryXML. For example, a
        /// with no category, b and c in X, and d in Y give Values [a] and categories X [b, c] and Y
        /// [d]. Default values are stored only by their ShortName.
        /// </summary>
        private TreatmentParameterXML ConvertBO2XML(TextualTreatmentParameter paramBO)
        {
            TreatmentParameterXML paramXML = new TreatmentParameterXML();
            paramXML.ShortName = paramBO.ShortName;
            paramXML.TreatmentParameterValues = new TreatmentParameterXML.TreatmentParameterValuesLocalType();
            paramXML.DefaultValue = paramBO.DefaultValue == null ? null : paramBO.DefaultValue.ShortName;
            paramXML.DefaultValueOnBothJaws = paramBO.DefaultValueOnBothJaws?.ShortName;
            // Distinct keeps first-occurrence order and keeps null only once, so the uncategorised
            // branch runs at most once.
            List<string> catList = (from paramValue in paramBO.ParameterValueList select paramValue.Category == null ? null : paramValue.Category.ShortName).Distinct().ToList();
            foreach (string catNameBO in catList)
            {
                if (catNameBO == null)
                {
                    List<TextualTreatmentParameterValue> noCatParamValueBOList = paramBO.ParameterValueList.Where(value => value.Category == null).ToList();
                    // Values is assigned only when some value has no category; ConvertXML2BO
                    // checks it for null before reading it.
                    paramXML.TreatmentParameterValues.Values = new TreatmentParameterXML.TreatmentParameterValuesLocalType.ValuesLocalType();
                    foreach (TextualTreatmentParameterValue paramValue in noCatParamValueBOList)
                    {
                        // A false flag is stored as null, and ConvertXML2BO reads null back as
                        // false through GetValueOrDefault.
                        TreatmentParameterValueXML paramValueXML = new TreatmentParameterValueXML() { TypedValue = paramValue.ShortName, disabledOnSingleJaw = paramValue.DisabledOnSingleJaw ? true : null };
                        paramXML.TreatmentParameterValues.Values.Value.Add(paramValueXML);
                    }
                    continue;
                }
                TreatmentParameterCategoryXML treatmentParameterCategoryXML = new TreatmentParameterCategoryXML();
                treatmentParameterCategoryXML.ShortName = catNameBO;
                treatmentParameterCategoryXML.Values = new TreatmentParameterCategoryXML.ValuesLocalType();
                // Matching is by category ShortName, so different category objects with the same
                // name merge into one XML category.
                List<TextualTreatmentParameterValue> catParamValueBOList = paramBO.ParameterValueList.Where(paramValue => paramValue.Category != null && paramValue.Category.ShortName.Equals(catNameBO)).ToList();
                foreach (TextualTreatmentParameterValue paramValue in catParamValueBOList)
                {
                    TreatmentParameterValueXML paramValueXML = new TreatmentParameterValueXML() { TypedValue = paramValue.ShortName, disabledOnSingleJaw = paramValue.DisabledOnSingleJaw ? true : null };
                    treatmentParameterCategoryXML.Values.Value.Add(paramValueXML);
                }
                paramXML.TreatmentParameterValues.TreatmentParameterCategory.Add(treatmentParameterCategoryXML);
            }

            return paramXML;
        }

        /// <summary>
        /// Rebuilds the object graph. Each value points back to the parameter and, when it has one,
        /// to its category. Every value also lands in the flat ParameterValueList, with
        /// uncategorised values first and then category values in category order. Each XML category
        /// gets a new category object.
        /// </summary>
        private TextualTreatmentParameter ConvertXML2BO(TreatmentParameterXML paramXML)
        {
            TextualTreatmentParameter paramBO = new TextualTreatmentParameter();
            paramBO.ShortName = paramXML.ShortName;
            paramBO.ParameterValueList = new List<TextualTreatmentParameterValue>();
            if (paramXML.TreatmentParameterValues != null)
            {
                if (paramXML.TreatmentParameterValues.Values != null)
                {
                    foreach (TreatmentParameterValueXML valueXML in paramXML.TreatmentParameterValues.Values.Value)
                    {
                        TextualTreatmentParameterValue paramValue = new TextualTreatmentParameterValue();
                        paramValue.ShortName = valueXML.TypedValue;
                        paramValue.DisabledOnSingleJaw = valueXML.disabledOnSingleJaw.GetValueOrDefault();
                        paramValue.Category = null;
                        paramValue.Parameter = paramBO;
                        paramBO.ParameterValueList.Add(paramValue);
                    }
                }
                foreach (TreatmentParameterCategoryXML categoryXML in paramXML.TreatmentParameterValues.TreatmentParameterCategory)
                {
                    TreatmentParameterCategory parameterCategory = new TreatmentParameterCategory();
                    parameterCategory.Parameter = paramBO;
                    parameterCategory.ShortName = categoryXML.ShortName;
                    parameterCategory.Values = new List<TextualTreatmentParameterValue>();
                    foreach (TreatmentParameterValueXML valueXML in categoryXML.Values.Value)
                    {
                        TextualTreatmentParameterValue paramValue = new TextualTreatmentParameterValue();
                        paramValue.ShortName = valueXML.TypedValue;
                        paramValue.DisabledOnSingleJaw = valueXML.disabledOnSingleJaw.GetValueOrDefault();
                        paramValue.Category = parameterCategory;
                        paramValue.Parameter = paramBO;
                        parameterCategory.Values.Add(paramValue);
                        paramBO.ParameterValueList.Add(paramValue);
                    }
                }
            }
            // Defaults are resolved by ShortName against the rebuilt values. A name with no match
            // leaves the default null, and when names repeat, the first value in
            // ParameterValueList wins.
            if (paramXML.DefaultValue != null)
                paramBO.DefaultValue = paramBO.ParameterValueList.FirstOrDefault(value => value.ShortName == paramXML.DefaultValue);
            if (paramXML.DefaultValueOnBothJaws != null)
                paramBO.DefaultValueOnBothJaws = paramBO.ParameterValueList.FirstOrDefault(value => value.ShortName == paramXML.DefaultValueOnBothJaws);
            return paramBO;
        }

        /// <summary>
        /// Removes every stored entry with the item's ShortName, not only the first. ToList takes a
        /// snapshot of the matches so removing inside the loop does not change the sequence being
        /// enumerated. The inherited Save still runs when nothing was removed.
        /// </summary>
        public override void DeleteItem(TextualTreatmentParameter item)
        {
            if (DataBase.WorkParameterDB.TreatmentParameterList != null)
                foreach (TreatmentParameterXML param in DataBase.WorkParameterDB.TreatmentParameterList.TreatmentParameter.Where(param => param.ShortName.Equals(item.ShortName)).ToList())
                    DataBase.WorkParameterDB.TreatmentParameterList.TreatmentParameter.Remove(param);
            Save();
        }

        public override IList<TextualTreatmentParameter> GetItems()
        {
            List<TextualTreatmentParameter> returnList = new List<TextualTreatmentParameter>();
            if (DataBase.WorkParameterDB.TreatmentParameterList != null)
            {
                foreach (TreatmentParameterXML paramXML in DataBase.WorkParameterDB.TreatmentParameterList.TreatmentParameter.Select(paramXML => paramXML))
                    returnList.Add(ConvertXML2BO(paramXML));
            }
            //check to see if parameter for jaw motion exists
            string jawMotionName = Config.ApplicationSettings.JawMotionFlagName;
            // When enabled, the jaw motion parameter always ends up last. A stored one is moved
            // from its position to the end, and otherwise a built one is appended.
            if (AutoAddJawMotionParam())
            {
                var motionParam = returnList.FirstOrDefault(p => p.ShortName == jawMotionName);
                if (motionParam == null)
                {
                    returnList.Add(CreateJawMotionParam(jawMotionName));
                }
                else if (returnList.Remove(motionParam))
                {
                    returnList.Add(motionParam);
                }
            }
            // Translation runs after the list is final, so the appended built parameter is
            // translated too.
            returnList.ForEach(Translate);
            return returnList;
        }

        /// <summary>
        /// Default values are normally the same objects as entries in ParameterValueList, so one
        /// object can be translated more than once. A category shared by several values is
        /// translated once per value.
        /// </summary>
        private void Translate(TextualTreatmentParameter parameter)
        {
            parameter.TranslatableDescription.Translate(WorkParamsData);
            if (parameter.DefaultValue != null)
                parameter.DefaultValue.TranslatableDescription.Translate(WorkParamsData);
            if (parameter.DefaultValueOnBothJaws != null)
                parameter.DefaultValueOnBothJaws.TranslatableDescription.Translate(WorkParamsData);
            foreach (var value in parameter.ParameterValueList)
            {
                value.TranslatableDescription.Translate(WorkParamsData);
                if (value.Category != null)
                    value.Category.TranslatableDescription.Translate(WorkParamsData);
            }
        }

        /// <summary>
        /// Builds an unsaved parameter with two uncategorised values, "true" and "false", both
        /// enabled on a single jaw. "false" is the default for both the single-jaw and both-jaws
        /// cases. These methods never write it to the store.
        /// </summary>
        private TextualTreatmentParameter CreateJawMotionParam(string paramName)
        {
            var param = new TextualTreatmentParameter();
            param.ShortName = paramName;
            param.ParameterValueList = new List<TextualTreatmentParameterValue>();
            var trueValue = new TextualTreatmentParameterValue() { Parameter = param, ShortName = "true", DisabledOnSingleJaw = false };
            param.ParameterValueList.Add(trueValue);
            var falseValue = new TextualTreatmentParameterValue() { Parameter = param, ShortName = "false", DisabledOnSingleJaw = false };
            param.ParameterValueList.Add(falseValue);

            param.DefaultValue = falseValue;
            param.DefaultValueOnBothJaws = falseValue;
            return param;
        }

        /// <summary>
        /// Both settings are read on every call, so changing them takes effect on the next GetItem
        /// or GetItems. A blank or whitespace flag name disables the feature even when the
        /// selection setting is on.
        /// </summary>
        private bool AutoAddJawMotionParam()
        {
            bool hasJawMotionName = !string.IsNullOrWhiteSpace(Config.ApplicationSettings.JawMotionFlagName);
            bool shouldShowJawMotionSelection = Config.ApplicationSettings.JawMotionShowMovementMarkerScanSelectionEffective;
            return hasJawMotionName && shouldShowJawMotionSelection;
        }
    }
}
