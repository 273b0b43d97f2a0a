/*
 * Stores work parameter definitions of three kinds (textual, ranged numeric and enumerative
 * numeric) in the XML data held under DataBase.WorkParameterDB.WorkTypes, and converts them
 * between XML schema objects and business objects in both directions. Saving converts the business
 * object to XML and rejects a short name already used by another kind. It then replaces a
 * same-named entry of the same kind in place, or appends one, and calls the parameterless Save to
 * persist. Loading walks the XML lists and rebuilds business objects, including recursive trees of
 * dependent parameters whose value groups link back to values of their parent. A "ColorAbutment"
 * dependent parameter is generated from material colour data during loading and flagged as
 * dynamically generated, so both save converters leave it out of the XML.
 */
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SylaNex.Base.WorkParameters.DAO.Parameters
{
    /// <summary>
    /// Data access object keyed by the parameter short name: GetItem, DeleteItem and the uniqueness
    /// checks in Save all match on ShortName, and the three kinds share one name space.
    /// </summary>
    public class WorkParameterDAOXML : GenericXMLDAO<AParameter, string>, IWorkParameterDAO
    {
        public WorkParameterDAOXML() { }

        /// <summary>
        /// Saves parameter configuration
        /// </summary>
        /// <param name="item"></param>
        public override void Save(AParameter item)
        {
            // WorkTypes is absent in a database that holds no parameters yet; it is created here
            // so that the container checks below can dereference it.
            if (DataBase.WorkParameterDB.WorkTypes == null)
            {
                DataBase.WorkParameterDB.WorkTypes = new WorkTypes();
            }

            // The conversion runs once, before the kind is known, and each branch casts the result
            // with "as" to the element type of its own list.
            ParameterXML paramXML = ConvertBOParam2XML(item);

            // is a textual parameter
            if (item is TextualParameter)
            {
                // The textual container is created lazily, so that the FindOrDefault and Insert
                // below have a list to work on.
                if (DataBase.WorkParameterDB.WorkTypes.TextualParameters == null)
                {
                    DataBase.WorkParameterDB.WorkTypes.TextualParameters = new WorkTypes.TextualParametersLocalType();
                }

                // check if short name already is used in other parameter type
                if (DataBase.WorkParameterDB.WorkTypes.NumericParameters != null && DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameterEnumerative.Any(param => param.ShortName.Equals(item.ShortName)))
                {
                    // A name may not be reused across kinds, because lookups by short name search
                    // every list. A match within the same kind is not an error; it means the entry
                    // is being replaced. Matching uses string.Equals, so it is case-sensitive.
                    throw new InvalidDataException(string.Format("Short name '{0}' is already used for numeric enumerative parameter. Please select different one.", item.ShortName));
                }
                if (DataBase.WorkParameterDB.WorkTypes.NumericParameters != null && DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameter.Any(param => param.ShortName.Equals(item.ShortName)))
                {
                    throw new InvalidDataException(string.Format("Short name '{0}' is already used for numeric parameter. Please select different one.", item.ShortName));
                }

                // remove if available
                TextualParameterXML txtParam = DataBase.WorkParameterDB.WorkTypes.TextualParameters.TextualParameter.FirstOrDefault(param => param.ShortName.Equals(item.ShortName));
                // Index defaults to Count, which appends. An existing entry is removed and the new
                // one is inserted at the old position, so order in the XML is kept. Example: [A,
                // B, C] with B saved gives index 1 and then [A, B', C]; saving D gives index 3 and
                // then [A, B, C, D].
                int index = DataBase.WorkParameterDB.WorkTypes.TextualParameters.TextualParameter.Count;
                if (txtParam != null)
                {
                    index = DataBase.WorkParameterDB.WorkTypes.TextualParameters.TextualParameter.IndexOf(txtParam);
                    DataBase.WorkParameterDB.WorkTypes.TextualParameters.TextualParameter.Remove(txtParam);
                }

                // insert new textual parameter
                DataBase.WorkParameterDB.WorkTypes.TextualParameters.TextualParameter.Insert(index, paramXML as TextualParameterXML);
                // The store is persisted after every single parameter save, not batched.
                Save();
            }

            // is a ranged numeric parameter
            else if (item is NumericParameterRanged)
            {
                // check if short name already is used in other parameter type
                if (DataBase.WorkParameterDB.WorkTypes.NumericParameters == null)
                {
                    // NumericParameters holds both the ranged and the enumerative list, so either
                    // numeric branch may have to create it.
                    DataBase.WorkParameterDB.WorkTypes.NumericParameters = new WorkTypes.NumericParametersLocalType();
                }
                // NumericParameters was ensured just above, so only the textual container needs a
                // null check before its list is read.
                if (DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameterEnumerative.Any(param => param.ShortName.Equals(item.ShortName)))
                {
                    throw new InvalidDataException(string.Format("Short name '{0}' is already used for numeric enumerative parameter. Please select different one.", item.ShortName));
                }
                if (DataBase.WorkParameterDB.WorkTypes.TextualParameters != null && DataBase.WorkParameterDB.WorkTypes.TextualParameters.TextualParameter.Any(param => param.ShortName.Equals(item.ShortName)))
                {
                    throw new InvalidDataException(string.Format("Short name '{0}' is already used for textual parameter. Please select different one.", item.ShortName));
                }

                // remove if available
                NumericParameterRangedXML numParam = DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameter.FirstOrDefault(param => param.ShortName.Equals(item.ShortName));
                // Same replace-in-place rule as for textual parameters: an existing entry keeps
                // its position and a new name is appended at the end.
                int index = DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameter.Count;
                if (numParam != null)
                {
                    index = DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameter.IndexOf(numParam);
                    DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameter.Remove(numParam);
                }

                // insert new numeric ranged parameter
                DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameter.Insert(index, paramXML as NumericParameterRangedXML);
                // Persists immediately, as in the other branches.
                Save();
            }

            // is a enumerative numeric parameter
            else if (item is NumericParameterEnumerative)
            {
                // The ranged and enumerative branches share this container, so either one may
                // create it first.
                if (DataBase.WorkParameterDB.WorkTypes.NumericParameters == null)
                {
                    DataBase.WorkParameterDB.WorkTypes.NumericParameters = new WorkTypes.NumericParametersLocalType();
                }

                // check if short name already is used in other parameter type
                if (DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameter.Any(param => param.ShortName.Equals(item.ShortName)))
                {
                    // Rejects a name already taken by a ranged numeric parameter, since both
                    // numeric lists are searched by short name on lookup and delete.
                    throw new InvalidDataException(string.Format("Short name '{0}' is already used for numeric parameter. Please select different one.", item.ShortName));
                }
                if (DataBase.WorkParameterDB.WorkTypes.TextualParameters != null && DataBase.WorkParameterDB.WorkTypes.TextualParameters.TextualParameter.Any(param => param.ShortName.Equals(item.ShortName)))
                {
                    throw new InvalidDataException(string.Format("Short name '{0}' is already used for textual parameter. Please select different one.", item.ShortName));
                }

                // remove if available
                var numEnumParams = DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameterEnumerative;
                // numEnumParams refers to the same list that is read through the full property
                // path below, so Remove and Insert act on the stored data.
                NumericParameterEnumerativeXML numEnumParam = numEnumParams.FirstOrDefault(param => param.ShortName.Equals(item.ShortName));
                // Defaults to appending; it is overwritten with the old position when a same-named
                // enumerative entry exists.
                int index = DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameterEnumerative.Count;
                if (numEnumParam != null)
                {
                    index = DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameterEnumerative.IndexOf(numEnumParam);
                    numEnumParams.Remove(numEnumParam);
                }

                // insert new numeric enumerative parameter
                numEnumParams.Insert(index, paramXML as NumericParameterEnumerativeXML);
                // Persists after the enumerative list has been updated.
                Save();
            }
        }

        /// <summary>
        /// Saves a list of parameters
        /// </summary>
        /// <param name="items"></param>
        public override void Save(IList<AParameter> items)
        {
            // Items are saved one at a time, each with its own persist. If one throws
            // InvalidDataException, the items before it are already written and the items after it
            // are not processed.
            foreach (AParameter param in items)
            {
                Save(param);
            }
        }

        /// <summary>
        /// Returns a search item - use only returned instance
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override AParameter GetItem(string id)
        {
            // parameter is a textual parameter
            TextualParameterXML param = null;
            // Search order: the textual list, then the ranged list, then the enumerative list only
            // when the ranged one had no match. SingleOrDefault throws if one list holds the same
            // short name twice.
            if (DataBase.WorkParameterDB.WorkTypes.TextualParameters != null)
            {
                param = DataBase.WorkParameterDB.WorkTypes.TextualParameters.TextualParameter.SingleOrDefault(paramXML => paramXML.ShortName.Equals(id));
            }

            // parameter is a numeric parameter
            NumericParameterXML numParam = null;
            if (DataBase.WorkParameterDB.WorkTypes.NumericParameters != null)
            {
                numParam = DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameter.SingleOrDefault(paramXML => paramXML.ShortName.Equals(id));
                if (numParam == null)
                {
                    numParam = DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameterEnumerative.SingleOrDefault(paramXML => paramXML.ShortName.Equals(id));
                }
            }

            // return textual parameter
            if (param != null)
            {
                // A textual match wins over a numeric one. Each call builds a new business object
                // from the XML, so changes to it reach the store only through Save.
                return ConvertXMLParam2BO(param);
            }

            // return numeric parameter
            if (numParam != null)
            {
                // Either numeric XML type is accepted here; ConvertXMLParam2BO dispatches on the
                // runtime type.
                return ConvertXMLParam2BO(numParam);
            }

            // No list contains the id.
            return null;
        }

        /// <summary>
        /// Deletes a parameter configuration from xml
        /// </summary>
        /// <param name="item"></param>
        public override void DeleteItem(AParameter item)
        {
            // NumericParameter covers both numeric kinds, so the ranged list is searched first and
            // the enumerative list only when the ranged list has no match.
            if (item is NumericParameter)
            {
                NumericParameterRangedXML param = DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameter.SingleOrDefault(paramXML => paramXML.ShortName.Equals(item.ShortName));
                if (param != null)
                {
                    DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameter.Remove(param);
                }
                else
                {
                    NumericParameterEnumerativeXML enumParam = DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameterEnumerative.SingleOrDefault(paramXML => paramXML.ShortName.Equals(item.ShortName));
                    if (enumParam != null)
                    {
                        DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameterEnumerative.Remove(enumParam);
                    }
                }
            }
            else if (item is TextualParameter)
            {
                // Removes the textual entry whose short name matches; an unknown name removes
                // nothing.
                TextualParameterXML param = DataBase.WorkParameterDB.WorkTypes.TextualParameters.TextualParameter.SingleOrDefault(paramXML => paramXML.ShortName.Equals(item.ShortName));
                if (param != null)
                {
                    DataBase.WorkParameterDB.WorkTypes.TextualParameters.TextualParameter.Remove(param);
                }
            }

            // The store is persisted even when nothing was removed.
            Save();
        }

        /// <summary>
        /// Returns list of available work parameters
        /// </summary>
        /// <returns></returns>
        public override IList<AParameter> GetItems()
        {
            // Results come in a fixed order: textual, then ranged, then enumerative, each in XML
            // order. AddParam drops any later parameter whose short name is already in the list,
            // so the first occurrence wins.
            IList<AParameter> parameterList = new List<AParameter>();

            // parameter is a textual parameter
            if (DataBase.WorkParameterDB.WorkTypes != null)
            {
                if (DataBase.WorkParameterDB.WorkTypes.TextualParameters != null)
                {
                    foreach (TextualParameterXML paramXML in DataBase.WorkParameterDB.WorkTypes.TextualParameters.TextualParameter)
                    {
                        AParameter param = ConvertXMLParam2BO(paramXML);
                        // Goes through AddParam rather than adding directly, so duplicate short
                        // names are dropped.
                        AddParam(parameterList, param);
                    }
                }

                // parameter is a numeric parameter
                if (DataBase.WorkParameterDB.WorkTypes.NumericParameters != null)
                {
                    // Ranged numeric parameters are listed after all textual ones.
                    foreach (NumericParameterRangedXML paramXML in DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameter)
                    {
                        AParameter param = ConvertXMLParam2BO(paramXML);
                        AddParam(parameterList, param);
                    }
                    // Enumerative parameters come last, after both other kinds.
                    foreach (NumericParameterEnumerativeXML paramXML in DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameterEnumerative)
                    {
                        AParameter param = ConvertXMLParam2BO(paramXML);
                        AddParam(parameterList, param);
                    }
                }
            }

            // An empty list, not null, when WorkTypes or both containers are absent.
            return parameterList;
        }

        /// <summary>
        /// Returns all parameter names
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetAllParameterNames()
        {
            // A lazy iterator that yields names breadth-first. First it yields every top-level
            // name, queuing the direct dependents of textual and enumerative parameters. Then it
            // drains the queue, yielding each dependent's name and queuing the dependents found in
            // its value groups. Example: textual T with dependent D1, whose value group holds D2,
            // gives T, then any numeric names, then D1, then D2. Names are not deduplicated here,
            // unlike in GetItems.
            var lastDependentParams = new Queue<DependentParameterXML>();

            if (DataBase.WorkParameterDB.WorkTypes != null)
            {
                // take all independent parameter names
                if (DataBase.WorkParameterDB.WorkTypes.TextualParameters != null)
                {
                    foreach (var paramXML in DataBase.WorkParameterDB.WorkTypes.TextualParameters.TextualParameter)
                    {
                        yield return paramXML.ShortName;
                        if (paramXML.DependentParameterList != null)
                        {
                            // For each parent, its textual dependents are queued before its
                            // numeric enumerative dependents.
                            foreach (var depParam in paramXML.DependentParameterList.DependentTextualParameter.Concat(paramXML.DependentParameterList.DependentNumericEnumParameter))
                            {
                                lastDependentParams.Enqueue(depParam);
                            }
                        }
                    }
                }

                if (DataBase.WorkParameterDB.WorkTypes.NumericParameters != null)
                {
                    // Ranged numeric parameters are not searched for dependents; only their own
                    // names are yielded.
                    foreach (var numParamXML in DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameter)
                    {
                        yield return numParamXML.ShortName;
                    }
                    foreach (var numParamXML in DataBase.WorkParameterDB.WorkTypes.NumericParameters.NumericParameterEnumerative)
                    {
                        yield return numParamXML.ShortName;
                        if (numParamXML.DependentParameterList != null)
                        {
                            foreach (var depParam in numParamXML.DependentParameterList.DependentTextualParameter.Concat(numParamXML.DependentParameterList.DependentNumericEnumParameter))
                            {
                                lastDependentParams.Enqueue(depParam);
                            }
                        }
                    }
                }
            }

            // Draining continues until no queued dependent is left, which reaches every nesting
            // depth.
            while (lastDependentParams.Any())
            {
                var depParam = lastDependentParams.Dequeue();
                yield return depParam.ShortName;
                // Flattens the dependents of all value groups of this dependent; a group without a
                // dependent list contributes nothing.
                var deps = depParam.ValueGroup.SelectMany<DependentParameterValueGroupXML, DependentParameterXML>(x => x.DependentParameterList != null
                        ? x.DependentParameterList.DependentTextualParameter.Concat(x.DependentParameterList.DependentNumericEnumParameter)
                        : Enumerable.Empty<DependentParameterXML>());
                foreach (var depParam1 in deps)
                {
                    lastDependentParams.Enqueue(depParam1);
                }
            }
        }

        /// <summary>
        /// Adds a parameter to the list unless its short name is already present
        /// </summary>
        /// <param name="list"></param>
        /// <param name="param"></param>
        private void AddParam(IList<AParameter> list, AParameter param)
        {
            // param is allready in list
            if (list.Any(p => p.ShortName == param.ShortName))
            {
                // Comparison uses ==, an ordinal case-sensitive match on ShortName, and each add
                // scans the whole list.
                return;
            }

            list.Add(param);
        }

        /// <summary>
        /// Converts a parameter xml to it's corresponding business object
        /// </summary>
        /// <param name="paramXML"></param>
        /// <returns></returns>
        private AParameter ConvertXMLParam2BO(ParameterXML paramXML)
        {
            // Dispatches on the runtime XML type and returns null for any other type. The flags
            // shared by every kind are copied only when a business object was produced.
            AParameter paramBO = null;

            if (paramXML is TextualParameterXML)
            {
                paramBO = ConvertXMLTextParam2BO(paramXML as TextualParameterXML);
            }
            else if (paramXML is NumericParameterRangedXML)
            {
                paramBO = ConvertXMLNumParam2BO(paramXML as NumericParameterRangedXML);
            }
            else if (paramXML is NumericParameterEnumerativeXML)
            {
                paramBO = ConvertXMLNumParam2BO(paramXML as NumericParameterEnumerativeXML);
            }

            if (paramBO != null)
            {
                paramBO.AdvancedParameter = paramXML.AdvancedParameter;
                paramBO.HiddenFromUser = paramXML.HiddenFromUser;
                // An absent ExcludeInMultiDieMode in the XML loads as false; ConvertBOParam2XML
                // writes false back as absent.
                paramBO.ExcludeInMultiDieMode = paramXML.ExcludeInMultiDieMode.GetValueOrDefault();
            }

            return paramBO;
        }

        /// <summary>
        /// Converts a xml textual param into business object
        /// </summary>
        /// <param name="paramXML"></param>
        /// <returns></returns>
        private TextualParameter ConvertXMLTextParam2BO(TextualParameterXML paramXML)
        {
            // The lists start empty so that the steps below, and later callers, can add to them.
            // An absent UseLastSelectedValueAsDefaultInProject loads as false.
            TextualParameter paramBO = new TextualParameter
            {
                ShortName = paramXML.ShortName,
                UseLastSelectedValueAsDefaultInProject = paramXML.UseLastSelectedValueAsDefaultInProject.GetValueOrDefault(),
                DependentParameterList = new List<DependentTextualParameter>(),
                MaterialRestrictionList = new List<MaterialRestriction>(),
                ValueDisplayOptions = paramXML.ValueDisplayOptions.ToValueDisplayOptionsBO()
            };

            // Without TextualParameterValues the parameter is returned with no values, default,
            // dependents or metadata. The default value further down is resolved by matching its
            // stored short name against the values built here.
            if (paramXML.TextualParameterValues != null)
            {
                // create material restrictions
                if (paramXML.TextualParameterValues.MaterialRestrictionList != null)
                {
                    foreach (MaterialRestrictionType restriction in paramXML.TextualParameterValues.MaterialRestrictionList.MaterialRestriction)
                    {
                        // A restriction with no allowed materials is dropped.
                        if (restriction.AllowedMaterial != null)
                        {
                            MaterialRestriction bo = new MaterialRestriction();
                            bo.Name = restriction.RestrictionName;
                            // The allowed materials are copied into a new list, not shared with
                            // the XML object.
                            bo.MaterialList = new List<string>(restriction.AllowedMaterial);

                            paramBO.MaterialRestrictionList.Add(bo);
                        }
                    }
                }

                // create textual parameter values which don't belong to a category
                if (paramXML.TextualParameterValues.Values != null)
                {
                    // Uncategorized values are created before categorized ones. A name that
                    // appears in both places keeps the first object, so its Category stays null,
                    // but it is still added to the category's Values.
                    foreach (TextParamValueType paramValue in paramXML.TextualParameterValues.Values.Value)
                    {
                        CreateTextualParameterValue(paramBO, paramValue);
                    }
                }

                // create textual parameter categories
                foreach (TextualParameterCategoryXML catXml in paramXML.TextualParameterValues.TextualParameterCategory)
                {
                    // The category object is not stored on the parameter itself; it is reached
                    // through the Category of the values first created under it.
                    TextualParameterCategory catBO = new TextualParameterCategory();
                    catBO.ShortName = catXml.ShortName;

                    foreach (TextParamValueType paramValue in catXml.Values.Value)
                    {
                        // Creates or reuses each value by short name and records it in this
                        // category.
                        CreateTextualParameterValue(paramBO, catBO, paramValue);
                    }
                }

                // set default value
                paramBO.DefaultValue = paramBO.ParameterList.FirstOrDefault(value => value.ShortName.Equals(paramXML.DefaultValue));

                // create dependent parameters
                if (paramXML.DependentParameterList != null)
                {
                    // Top-level dependents get this textual parameter as independent parent, with
                    // no dependent parent and no value group.
                    paramXML.DependentParameterList.ForEach((parameter, kind) =>
                    {
                        DependentTextualParameter dependentParam = ConvertDependentParamXML2BO(parameter, kind, paramBO, null, null);
                        paramBO.DependentParameterList.Add(dependentParam);
                    });
                }

                // setting metadata
                if (paramXML.TextualParameterValues.Values != null &&
                    paramXML.TextualParameterValues.Values.ValueMetadata != null)
                {
                    // Metadata runs after all values exist and is matched by short name. Entries
                    // naming an unknown value are ignored. Values created through
                    // CreateTextualParameterValue have unique short names, so SingleOrDefault
                    // finds at most one.
                    foreach (ParameterValueMetadataXml metadata in paramXML.TextualParameterValues.Values.ValueMetadata)
                    {
                        var actMetadataParam = paramBO.ParameterList.SingleOrDefault(x => x.ShortName == metadata.AffectedValue);
                        if (actMetadataParam != null)
                        {
                            actMetadataParam.Metadata = metadata.ToParameterValueMetadataBO();
                        }
                    }
                }
            }

            return paramBO;
        }

        /// <summary>
        /// Creates a Parameter Text Value for textual parameter
        /// </summary>
        /// <param name="paramBO"></param>
        /// <param name="paramValue"></param>
        private static void CreateTextualParameterValue(TextualParameter paramBO, TextParamValueType paramValue)
        {
            // An uncategorized value is created through the categorized overload with a null
            // category.
            CreateTextualParameterValue(paramBO, null, paramValue);
        }

        /// <summary>
        /// Create Textual Parameter Value
        /// </summary>
        /// <param name="paramBO"></param>
        /// <param name="catBO"></param>
        /// <param name="paramValue"></param>
        private static void CreateTextualParameterValue(TextualParameter paramBO, TextualParameterCategory catBO, TextParamValueType paramValue)
        {
            // check if value already exists
            ParamTextValue value;
            // Reuses a value with the same short name, so ParameterList holds each name once. A
            // reused value keeps its original category and restriction name.
            ParamTextValue existValue = paramBO.ParameterList.FirstOrDefault(v => v.ShortName == paramValue.TypedValue);
            if (existValue != null)
            {
                value = existValue;
            }
            else
            {
                value = new ParamTextValue();
                value.ShortName = paramValue.TypedValue;
                value.MaterialRestrictionName = paramValue.MaterialRestrictionName;
                value.Category = catBO;

                paramBO.ParameterList.Add(value);
                // The back reference lets a value reach its owning parameter.
                value.Parameter = paramBO;
            }

            if (catBO != null)
            {
                // Even a reused value is listed in this category.
                catBO.Values.Add(value);
            }
        }

        /// <summary>
        /// Converts a dependent parameter from XML into a business object
        /// </summary>
        /// <param name="depParamXML"></param>
        /// <param name="depParamKind"></param>
        /// <param name="independentParent"></param>
        /// <param name="dependentParent"></param>
        /// <param name="vg"></param>
        /// <returns></returns>
        private SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentTextualParameter ConvertDependentParamXML2BO(DependentParameterXML depParamXML, DependentParameterKind depParamKind, AParameter independentParent, DependentTextualParameter dependentParent, DependentTextualParameterValueGroup vg)
        {
            // Recursive. Top-level calls pass null for dependentParent and vg; nested calls pass
            // the enclosing dependent parameter and its value group. An absent HiddenFromUser
            // loads as false.
            var depParamBO = new DependentTextualParameter
            {
                Kind = depParamKind,
                ParentIndependent = independentParent,
                ParentDependent = dependentParent,
                ValueGroupParent = vg,
                ShortName = depParamXML.ShortName,
                DependentValues = new List<DependentTextualParameterValueGroup>(),
                HiddenFromUser = depParamXML.HiddenFromUser.GetValueOrDefault(),
                ValueDisplayOptions = depParamXML.ValueDisplayOptions.ToValueDisplayOptionsBO()
            };

            // Each value group applies when the parent has the value named by valueId; it holds
            // the dependent's values for that case.
            foreach (var valueGroupXML in depParamXML.ValueGroup)
            {
                var valueGroup = new DependentTextualParameterValueGroup
                {
                    DependentParameter = depParamBO,
                    ValueReference = valueGroupXML.valueId
                };

                // link dependent values to base values of the independent/dependent parent value
                if (dependentParent == null)
                {
                    // At the top level, the base value is resolved against the independent parent,
                    // which may be textual or enumerative.
                    valueGroup.BaseValue = independentParent.GetTextualValueOrNull(valueGroupXML.valueId);
                }
                else
                {
                    // When nested, the base value is the first entry in the parent value group vg
                    // whose short name equals valueId, or null when there is none.
                    valueGroup.BaseValueDep = vg.ValueList.Where(v => v.ShortName.Equals(valueGroupXML.valueId)).FirstOrDefault();
                }

                valueGroup.ValueList = new List<DependentParamTextValue>();
                valueGroup.DependentTextualParameterList = new List<DependentTextualParameter>();

                // A material repository is built for each value group, sharing this object's
                // WorkParamsData. It is used only for the colour lookup below.
                var matRepo = new MaterialDAOXML { WorkParamsData = this.WorkParamsData };

                DependentTextualParameter colorAbutmentParameter = null;
                // The special case applies only when all hold: independent parent "ImplantType",
                // this dependent "MaterialAbutment", and a value group for "CustomAbutment" or
                // "CustomAbutmentManual". A "ColorAbutment" child is then generated under this
                // group.
                var addColorAbutmentParam = independentParent.ShortName == "ImplantType" && depParamXML.ShortName == "MaterialAbutment" && (valueGroupXML.valueId == "CustomAbutment" || valueGroupXML.valueId == "CustomAbutmentManual");
                if (addColorAbutmentParam)
                {
                    colorAbutmentParameter = new DependentTextualParameter
                    {
                        ParentIndependent = independentParent,
                        ParentDependent = depParamBO,
                        ValueGroupParent = valueGroup,
                        ShortName = "ColorAbutment",
                        DependentValues = new List<DependentTextualParameterValueGroup>()
                    };
                    // The flag makes the BO-to-XML converters skip this parameter, so it is never
                    // written and is rebuilt on every load.
                    colorAbutmentParameter.IsParamDynamicallyGenerated = true;
                    valueGroup.DependentTextualParameterList.Add(colorAbutmentParameter);
                }

                // Each XML value becomes a business value owned by this dependent parameter and is
                // added to the group.
                foreach (var value in valueGroupXML.Value)
                {
                    var valueBO = new DependentParamTextValue { ShortName = value.TypedValue, Keyword = value.Keyword, Category = value.Category };
                    valueBO.Parameter = depParamBO;
                    valueGroup.AddValue(valueBO);

                    if (addColorAbutmentParam)
                    {
                        // Each abutment material value is looked up as a material by name. If its
                        // "Color" material parameter has at least one value, ColorAbutment gets a
                        // group keyed by that material, based on this value and holding one value
                        // per colour. Example: of materials A and B, only B has colours, so
                        // ColorAbutment ends with the single group "B".
                        var material = matRepo.GetItem(value.TypedValue);
                        if (material != null)
                        {
                            var col = material.GetMaterialParameterForProperty("Color");
                            if (col != null && col.Values != null && col.Values.Any())
                            {
                                var valueGroupColorAbutment = new DependentTextualParameterValueGroup();
                                valueGroupColorAbutment.DependentParameter = colorAbutmentParameter;
                                valueGroupColorAbutment.ValueReference = value.TypedValue;
                                valueGroupColorAbutment.BaseValueDep = valueBO;
                                colorAbutmentParameter.DependentValues.Add(valueGroupColorAbutment);

                                foreach (var colValue in col.Values)
                                {
                                    var valueBO2 = new DependentParamTextValue { ShortName = colValue.ShortName };
                                    valueBO2.Parameter = colorAbutmentParameter;
                                    valueGroupColorAbutment.AddValue(valueBO2);
                                }
                            }
                        }
                    }
                }

                // The group is attached before its nested dependents are converted. Those read
                // this group's ValueList through vg to resolve their base values.
                depParamBO.AddValueGroup(valueGroup);

                if (valueGroupXML.DependentParameterList != null)
                {
                    valueGroupXML.DependentParameterList.ForEach((parameter, kind) =>
                    {
                        // Nested dependents receive this parameter and group as parents, while the
                        // independent parent passes through unchanged to every depth.
                        var dependentParam = ConvertDependentParamXML2BO(parameter, kind, independentParent, depParamBO, valueGroup);
                        valueGroup.DependentTextualParameterList.Add(dependentParam);
                    });
                }

                // set metadata (if any)
                if (valueGroupXML.ValueMetadata != null && valueGroupXML.ValueMetadata.Any())
                {
                    // match the xml metadata to the created values
                    foreach (var value in valueGroup.ValueList)
                    {
                        // Metadata is matched to each created value by short name. SingleOrDefault
                        // throws if two metadata entries name the same value.
                        var valueMetadata = valueGroupXML.ValueMetadata.SingleOrDefault(x => x.AffectedValue == value.ShortName);
                        if (valueMetadata != null)
                        {
                            value.Metadata = valueMetadata.ToParameterValueMetadataBO();
                        }
                    }
                }
            }

            return depParamBO;
        }

        /// <summary>
        /// Converts accordingly the XML to BO parameter
        /// </summary>
        /// <param name="paramXML"></param>
        /// <returns></returns>
        private NumericParameter ConvertXMLNumParam2BO(NumericParameterRangedXML paramXML)
        {
            // Ranged parameters are copied field by field and have no dependents or value
            // metadata.
            var paramBO = new NumericParameterRanged
            {
                ShortName = paramXML.ShortName,
                MinValue = paramXML.MinValue,
                MaxValue = paramXML.MaxValue,
                DefaultValue = paramXML.DefaultValue,
                StepSize = paramXML.StepSize,
                Unit = paramXML.Unit,
            };

            return paramBO;
        }

        /// <summary>
        /// Converts accordingly the XML to BO parameter
        /// </summary>
        /// <param name="paramXML"></param>
        /// <returns></returns>
        private NumericParameter ConvertXMLNumParam2BO(NumericParameterEnumerativeXML paramXML)
        {
            // Builds the enumerative value list, its metadata, default and dependents.
            NumericParameterEnumerative paramBO = new NumericParameterEnumerative();
            paramBO.ShortName = paramXML.ShortName;

            if (paramXML.PossibleValues != null)
            {
                // Metadata is keyed by AffectedValue parsed as a double with the current culture.
                // ConvertBONumParam2XML writes that key with double.ToString, also
                // culture-dependent. With no ValueMetadata the dictionary is null and no value
                // gets metadata. Two entries parsing to the same number make ToDictionary throw.
                var metadata = paramXML.PossibleValues.ValueMetadata?.ToDictionary(x => Convert.ToDouble(x.AffectedValue), x => x.ToParameterValueMetadataBO());
                // create enum values
                paramBO.Values = paramXML.PossibleValues.Value.Select(vxml => new DoubleEnumValue()
                {
                    Value = vxml.TypedValue,
                    Keyword = vxml.Keyword,
                    Param = paramBO,
                    Metadata = metadata?.TryGetValue(vxml.TypedValue, out var pvm) == true ? pvm : null
                }).ToList();
            }
            else
            {
                // Missing PossibleValues yields an empty list, never null.
                paramBO.Values = new List<DoubleEnumValue>();
            }

            // set default value
            DoubleEnumValue defaultValue = paramBO.Values.FirstOrDefault(v => v.Value == paramXML.DefaultValue);
            // An unmatched stored default falls back to the first value; a parameter without
            // values has none.
            paramBO.DefaultValueObject = defaultValue ?? paramBO.Values.FirstOrDefault();
            // The setter looks the stored default up among the values, so it runs only when that matched.
            if (defaultValue != null)
                paramBO.DefaultValue = paramXML.DefaultValue;

            // create dependent parameters
            if (paramXML.DependentParameterList != null)
            {
                // Top-level dependents of an enumerative parameter have it as independent parent,
                // so their groups resolve base values through this numeric parameter.
                paramXML.DependentParameterList.ForEach((parameter, kind) =>
                {
                    DependentTextualParameter dependentParam = ConvertDependentParamXML2BO(parameter, kind, paramBO, null, null);
                    paramBO.DependentParameters.Add(dependentParam);
                });
            }

            return paramBO;
        }

        /// <summary>
        /// Converts BO into accordingly parameter XML
        /// </summary>
        /// <param name="paramBO"></param>
        /// <returns></returns>
        private ParameterXML ConvertBOParam2XML(AParameter paramBO)
        {
            // Ranged is tested before enumerative because both are NumericParameter subtypes; the
            // common flags are copied onto whichever XML object results.
            ParameterXML paramXML = null;

            if (paramBO is NumericParameterRanged)
            {
                paramXML = ConvertBONumParam2XML(paramBO as NumericParameterRanged);
            }
            else if (paramBO is NumericParameterEnumerative)
            {
                paramXML = ConvertBONumParam2XML(paramBO as NumericParameterEnumerative);
            }
            else if (paramBO is TextualParameter)
            {
                paramXML = ConvertBOTextParam2XML(paramBO as TextualParameter);
            }

            paramXML.AdvancedParameter = paramBO.AdvancedParameter;
            paramXML.HiddenFromUser = paramBO.HiddenFromUser;
            // False is stored as null so the attribute is omitted; loading maps absent back to
            // false.
            paramXML.ExcludeInMultiDieMode = paramBO.ExcludeInMultiDieMode ? true : (bool?)null;

            return paramXML;
        }

        /// <summary>
        /// Converts the BO parameter into XSD object for storage
        /// </summary>
        /// <param name="paramBO"></param>
        /// <returns></returns>
        private ParameterXML ConvertBONumParam2XML(NumericParameterRanged paramBO)
        {
            // Field-by-field copy, the mirror of the ranged load conversion.
            var paramXML = new NumericParameterRangedXML
            {
                ShortName = paramBO.ShortName,
                DefaultValue = paramBO.DefaultValue,
                MinValue = paramBO.MinValue,
                MaxValue = paramBO.MaxValue,
                StepSize = paramBO.StepSize,
                Unit = paramBO.Unit
            };

            return paramXML;
        }

        /// <summary>
        /// Converts the BO parameter into XSD object for storage
        /// </summary>
        /// <param name="paramBO"></param>
        /// <returns></returns>
        private ParameterXML ConvertBONumParam2XML(NumericParameterEnumerative paramBO)
        {
            // DefaultValue is written even when there are no values.
            var paramXML = new NumericParameterEnumerativeXML();
            paramXML.ShortName = paramBO.ShortName;

            // default value
            paramXML.DefaultValue = paramBO.DefaultValue;

            // enum values
            if (paramBO.Values != null && paramBO.Values.Count > 0)
            {
                // PossibleValues is created only when at least one value exists; an empty list is
                // saved as absent and loads back as an empty list.
                paramXML.PossibleValues = new NumericParameterEnumerativeXML.PossibleValuesLocalType();
                paramXML.DefaultValue = paramBO.DefaultValue;
                // A blank or whitespace keyword is stored as null so it is omitted.
                paramXML.PossibleValues.Value = paramBO.Values.Select(vbo => new DoubleEnumValueXML
                {
                    TypedValue = vbo.Value,
                    Keyword = string.IsNullOrWhiteSpace(vbo.Keyword) ? null : vbo.Keyword
                }).ToList();

            foreach (var vbo in paramBO.Values.Where(x => x.Metadata != null))
            {
                paramXML.PossibleValues.ValueMetadata.Add(vbo.Metadata.ToParameterValueMetadataXml(vbo.Value.ToString()));
            }
            }

            // dependent parameters
            paramXML.DependentParameterList = new DependentParameterCollection();
            if (paramBO.DependentParameters != null && paramBO.DependentParameters.Count > 0)
            {
                foreach (DependentTextualParameter depParamBO in paramBO.DependentParameters)
                {
                    // Generated dependents such as ColorAbutment are skipped, since loading
                    // recreates them.
                    if (!depParamBO.IsParamDynamicallyGenerated)
                    {
                        DependentParameterXML depParamXML = ConvertDependentParamBO2XML(depParamBO);
                        paramXML.DependentParameterList.Add(depParamXML, depParamBO.Kind);
                    }
                }
            }

            return paramXML;
        }

        /// <summary>
        /// Converts the BO parameter into XSD object for storage
        /// </summary>
        /// <param name="paramBO"></param>
        /// <returns></returns>
        private ParameterXML ConvertBOTextParam2XML(TextualParameter paramBO)
        {
            TextualParameterXML paramXML = new TextualParameterXML();

            paramXML.ShortName = paramBO.ShortName;
            // The default is stored as the chosen value's short name and resolved back by name on
            // load.
            paramXML.DefaultValue = paramBO.DefaultValue.ShortName;
            // False is written as null so the element is omitted.
            paramXML.UseLastSelectedValueAsDefaultInProject = paramBO.UseLastSelectedValueAsDefaultInProject ? paramBO.UseLastSelectedValueAsDefaultInProject : (bool?)null;
            paramXML.ValueDisplayOptions = paramBO.ValueDisplayOptions.ToValueDisplayOptionsXml();

            // get category names
            List<string> catNames = paramBO.ParameterList.Select(val => val.Category == null ? null : val.Category.ShortName).Distinct().ToList();

            // insert parameter values
            paramXML.TextualParameterValues = new TextualParameterXML.TextualParameterValuesLocalType();

            // A null restriction list on the business object is replaced with an empty one, so
            // this conversion also changes the passed object.
            if (paramBO.MaterialRestrictionList == null)
            {
                paramBO.MaterialRestrictionList = new List<MaterialRestriction>();
            }
            // The restriction element is written only when at least one restriction exists.
            if (paramBO.MaterialRestrictionList.Count > 0)
            {
                paramXML.TextualParameterValues.MaterialRestrictionList = new TextualParameterXML.TextualParameterValuesLocalType.MaterialRestrictionListLocalType();
                foreach (MaterialRestriction restrictionBO in paramBO.MaterialRestrictionList)
                {
                    MaterialRestrictionType restrictionXML = new MaterialRestrictionType();
                    restrictionXML.RestrictionName = restrictionBO.Name;
                    restrictionXML.AllowedMaterial = restrictionBO.MaterialList;

                    paramXML.TextualParameterValues.MaterialRestrictionList.MaterialRestriction.Add(restrictionXML);
                }
            }

            // catNames holds each category name once, in order of first appearance, with null
            // standing for uncategorized values. Each distinct category is therefore written once
            // with all of its values.
            foreach (string catName in catNames)
            {
                // no category
                if (catName == null)
                {
                    // get values with no categories
                    var values = paramBO.ParameterList.Where(value => value.Category == null).ToList();

                    // The Values element is created only when some value has no category.
                    paramXML.TextualParameterValues.Values = new TextualParameterXML.TextualParameterValuesLocalType.ValuesLocalType();
                    foreach (ParamTextValue textVal in values)
                    {
                        // add value
                        TextParamValueType valueXML = new TextParamValueType
                        {
                            TypedValue = textVal.ShortName,
                            MaterialRestrictionName = textVal.MaterialRestrictionName
                        };
                        if (textVal.MaterialRestrictionName != null)
                        {
                            valueXML.MaterialRestrictionName = textVal.MaterialRestrictionName;
                        }
                        paramXML.TextualParameterValues.Values.Value.Add(valueXML);
                    }
                }
                // with category
                else
                {
                    // get all values with category catName
                    var values = paramBO.ParameterList.Where(value => value.Category != null && value.Category.ShortName.Equals(catName)).ToList();

                    // create category
                    TextualParameterCategoryXML paramCatXML = new TextualParameterCategoryXML
                    {
                        ShortName = catName,
                        Values = new TextualParameterCategoryXML.ValuesLocalType()
                    };
                    // The category is attached before it is filled; values added afterwards still
                    // appear in it.
                    paramXML.TextualParameterValues.TextualParameterCategory.Add(paramCatXML);

                    foreach (ParamTextValue textVal in values)
                    {
                        // add value
                        TextParamValueType valueXML = new TextParamValueType
                        {
                            TypedValue = textVal.ShortName,
                            MaterialRestrictionName = textVal.MaterialRestrictionName
                        };
                        if (textVal.MaterialRestrictionName != null)
                        {
                            valueXML.MaterialRestrictionName = textVal.MaterialRestrictionName;
                        }
                        paramCatXML.Values.Value.Add(valueXML);
                    }
                }
            }

            // On load, ConvertXMLTextParam2BO reads metadata only from the uncategorized Values
            // element and matches it against every value by short name, so categorized values get
            // theirs back.
            foreach (var valBO in paramBO.ParameterList.Where(x => x.Metadata != null))
            {
                // All value metadata, categorized values included, is written under the
                // uncategorized Values element, which is created here when every value has a category.
                (paramXML.TextualParameterValues.Values ??= new TextualParameterXML.TextualParameterValuesLocalType.ValuesLocalType()).ValueMetadata.Add(valBO.Metadata.ToParameterValueMetadataXml(valBO.ShortName));
            }

            // insert dependent parameters
            paramXML.DependentParameterList = new DependentParameterCollection();
            // Only dependents not flagged as generated are written, each with its kind.
            if (paramBO.DependentParameterList != null && paramBO.DependentParameterList.Count > 0)
            {
                foreach (DependentTextualParameter depParamBO in paramBO.DependentParameterList)
                {
                    if (!depParamBO.IsParamDynamicallyGenerated)
                    {
                        DependentParameterXML depParamXML = ConvertDependentParamBO2XML(depParamBO);
                        paramXML.DependentParameterList.Add(depParamXML, depParamBO.Kind);
                    }
                }
            }

            return paramXML;
        }

        /// <summary>
        /// Converts a BO dependent parameter into XML object
        /// </summary>
        /// <param name="depParamBO"></param>
        /// <returns></returns>
        private DependentParameterXML ConvertDependentParamBO2XML(DependentTextualParameter depParamBO)
        {
            // Recursive mirror of ConvertDependentParamXML2BO. HiddenFromUser is written only when
            // true.
            var depParamXML = new DependentParameterXML
            {
                ShortName = depParamBO.ShortName,
                ValueGroup = new List<DependentParameterValueGroupXML>(),
                HiddenFromUser = depParamBO.HiddenFromUser ? depParamBO.HiddenFromUser : (bool?)null,
                ValueDisplayOptions = depParamBO.ValueDisplayOptions.ToValueDisplayOptionsXml()
            };

            foreach (var valGroup in depParamBO.DependentValues)
            {
                // valueId carries the group's ValueReference, which loading uses to find the
                // parent value again.
                var valueGroupXML = new DependentParameterValueGroupXML { valueId = valGroup.ValueReference, Value = new List<DependentParameterValueXml>() };

                foreach (var value in valGroup.ValueList)
                {
                    valueGroupXML.Value.Add(new DependentParameterValueXml { TypedValue = value.ShortName, Keyword = value.Keyword, Category = value.Category });

                    // if we have metadata we add it to the dependent parameter
                    if (value.Metadata != null)
                    {
                        // Metadata is written per group, keyed by the value's short name, where
                        // the load path matches it again.
                        valueGroupXML.ValueMetadata.Add(value.Metadata.ToParameterValueMetadataXml(value.ShortName));
                    }
                }

                // dependent parameters
                if (valGroup.DependentTextualParameterList != null)
                {
                    // The child list is created only when at least one child is not generated. A
                    // group whose only child is the generated ColorAbutment writes no list, and
                    // that child is rebuilt from material data on load.
                    if (valGroup.DependentTextualParameterList.Any(p => !p.IsParamDynamicallyGenerated))
                    {
                        valueGroupXML.DependentParameterList = new DependentParameterCollection();
                        foreach (var childParamBO in valGroup.DependentTextualParameterList)
                        {
                            if (!childParamBO.IsParamDynamicallyGenerated)
                            {
                                // Recurses with the child's own kind so that nested trees keep
                                // their structure.
                                valueGroupXML.DependentParameterList.Add(ConvertDependentParamBO2XML(childParamBO), childParamBO.Kind);
                            }
                        }
                    }
                }

                // Groups are written in the order of DependentValues.
                depParamXML.ValueGroup.Add(valueGroupXML);
            }

            return depParamXML;
        }
    }
}
