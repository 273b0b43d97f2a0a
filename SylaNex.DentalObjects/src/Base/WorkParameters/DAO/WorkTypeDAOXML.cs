/*
 * Loads and stores work types in the in-memory XML work-parameter tree at
 * DataBase.WorkParameterDB.WorkTypes, converting between the XML classes and the WorkType and
 * WorkDefinition business objects with their parameter wrappers. Reads go through ConvertXML2BO,
 * which resolves parameter and material ids through WorkParameterDAOXML and MaterialDAOXML
 * instances that share this object's WorkParamsData. Writes go through ConvertBO2XML and
 * AddOrUpdateWorkDefinitionToWorkTypeXML, which edit the XML tree in place, and are then followed
 * by the inherited Save(). Work types are matched by ShortName, materials inside a work type by
 * Id, and parameters by ParamId, so these strings act as keys throughout. Further queries report
 * whether parameters, materials or text values are referenced, and build a color table for each
 * work type.
 */
using SylaNex.Base.WorkParameters.DAO.Parameters;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;

namespace SylaNex.Base.WorkParameters.DAO
{
    /// <summary>
    /// Work types are looked up with Where(...).FirstOrDefault() on ShortName, so when two XML
    /// entries share a name only the first one is read or changed.
    /// </summary>
    public class WorkTypeDAOXML : GenericXMLDAO<WorkType, string>, IWorkTypeDAO
    {
     
        public WorkTypeDAOXML()
            : base()
        {
        }

        /// <summary>
        /// Reports whether any work type refers to the parameter, matching XML ParamId against
        /// wp.ShortName. Ranged numeric and textual parameters are searched both at work-type level
        /// and inside each material entry. Enumerative parameters are searched at work-type level
        /// only. Any other parameter type returns false.
        /// </summary>
        public bool IsParameterInUse(AParameter wp)
        {
            bool result = false;
            // When there is no work-type list, nothing can refer to the parameter.
            if (DataBase.WorkParameterDB.WorkTypes.WorkTypeList == null)
            {
                return false;
            }
            
            int result4WT = 0;
            if (wp is NumericParameterRanged)
            {
                // Counts the work types that have at least one work-type-level ranged entry with
                // this ParamId; a count above zero means the parameter is in use.
                result4WT = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wtXML => wtXML.WorkTypeNumericParameters != null
                    && wtXML.WorkTypeNumericParameters.WorkTypeNumericParameter.Where(wpXML=> wpXML.ParamId.Equals(wp.ShortName)).Count()>0).Count();
                result = result4WT > 0;
               
                // Counts the work types that have at least one material whose numeric overrides
                // contain this ParamId. It is ORed into result, so a hit at either level makes the
                // answer true.
                result4WT = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wtXML => wtXML.MaterialList != null && wtXML.MaterialList.Material.Where(mat => 
                                        mat.MaterialNumericParameters != null && 
                                        mat.MaterialNumericParameters.MaterialNumericParameter.Where(paramXML=> paramXML.ParamId.Equals(wp.ShortName)).Count()>0).Count()>0).Count();
                result |= result4WT> 0;

            }
            else if (wp is NumericParameterEnumerative)
            {
                // Enumerative parameters are stored in the separate
                // WorkTypeNumericParameterEnumerative list of the numeric container, so that list
                // is searched instead of WorkTypeNumericParameter.
                result4WT = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wtXML => wtXML.WorkTypeNumericParameters != null
                    && wtXML.WorkTypeNumericParameters.WorkTypeNumericParameterEnumerative.Where(wpXML => wpXML.ParamId.Equals(wp.ShortName)).Count() > 0).Count();
                result = result4WT > 0;
               

            }
            else if (wp is TextualParameter)
            {
                // Same two-level search as the ranged case, but over the textual containers at
                // work-type level.
                result4WT = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wtXML => wtXML.WorkTypeTextualParameters != null
                    && wtXML.WorkTypeTextualParameters.WorkTypeTextualParameter.Where(wpXML => wpXML.ParamId.Equals(wp.ShortName)).Count() > 0).Count();
                result = result4WT > 0;

                // The material-level textual overrides are checked next, and a hit is ORed into
                // the result.
                result4WT = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wtXML => wtXML.MaterialList != null && wtXML.MaterialList.Material.Where(mat =>
                                       mat.MaterialTextualParameters != null &&
                                       mat.MaterialTextualParameters.MaterialTextualParameter.Where(paramXML => paramXML.ParamId.Equals(wp.ShortName)).Count() > 0).Count() > 0).Count();
                result |= result4WT > 0;
            }
            return result;
        }

        /// <summary>
        /// Builds a map from each work type's ShortName to a WPF color. For a work type named
        /// "WT1", the key "WT1.Color" is tried first, then "WT1" itself. If neither exists, opaque
        /// white is used and the name is added to a single warning. Two work types with the same
        /// ShortName would make Dictionary.Add throw ArgumentException.
        /// </summary>
        public Dictionary<string, Color> AvaliableColors()
        {
            var colorList = new Dictionary<string, Color>();
            // Returns an empty map rather than throwing when the XML has no work types yet.
            if ((DataBase.WorkParameterDB.WorkTypes == null) || (DataBase.WorkParameterDB.WorkTypes.WorkTypeList == null))
            {
                return colorList;
            }

            var wtList = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Select(wt =>wt.ShortName).ToList();
            // Collects the names of work types that have no configured color, one per line, so
            // that all of them are reported in one notification instead of one notification per
            // name.
            var sb = new StringBuilder();
            foreach (var wt in wtList)
            {
               
                var colorWTParam = wt+ ".Color";
                // The default is opaque white (alpha, red, green and blue all 0xFF). It is kept
                // whenever no configured color is found.
                var color = System.Windows.Media.Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF);
               
                // The ".Color"-suffixed key takes precedence over the bare work-type name.
                if (DentalConfig.ConfigBase.ColorParams.ColorAvailable(colorWTParam))
                {
                    color = ToWPFColor(DentalConfig.ConfigBase.ColorParams.GetColor(colorWTParam));
                }
                else if (DentalConfig.ConfigBase.ColorParams.ColorAvailable(wt))
                {
                    color = ToWPFColor(DentalConfig.ConfigBase.ColorParams.GetColor(wt));
                }
                else
                {
                    sb.AppendLine(wt);
                }
               
                // Each work type gets an entry, including those whose color fell back to white.
                colorList.Add(wt, color);
            }

            // The warning appears only if at least one name was missing a color.
            if (sb.Length > 0)
            {
                DentalGUIHelper.SolverenNotification.Show(sb.ToString(), "MissingColorsError", System.Windows.MessageBoxImage.Warning);
            }

            return colorList;
        }

        /// <summary>
        /// Copies the alpha, red, green and blue bytes one to one from a System.Drawing.Color into
        /// a System.Windows.Media.Color, so the channel values stay the same.
        /// </summary>
        public static Color ToWPFColor(System.Drawing.Color color)
        {
            return new Color()
            {
                A = color.A,
                R = color.R,
                B = color.B,
                G = color.G
            };
        }

        /// <summary>
        /// Returns true when some work type other than the excluded one lists the material,
        /// matching XML Id against m.ShortName. For example, if only "WT1" uses the material and
        /// "WT1" is the excluded work type, the answer is false. Work types without a MaterialList
        /// are skipped.
        /// </summary>
        public bool IsMaterialInUse(Material m, WorkType exlcude)
        {

            return DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wt => 
            wt.MaterialList != null && wt.MaterialList.Material.Where(mXML => 
            mXML.Id.Equals(m.ShortName)).Count() >0
            && !wt.ShortName.Equals(exlcude.ShortName)
            ).Count() >0;
        }

        /// <summary>
        /// Removes the material entry for wd.Material from the XML work type whose name matches
        /// workTypeBO, and removes wd from workTypeBO.UsedMaterials. The XML and the business
        /// object are changed together so that they stay in step.
        /// </summary>
        public void DeleteWorkDefintion(WorkDefinition wd, WorkType workTypeBO)
        {
            var workTypeXml = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wt => wt.ShortName.Equals(workTypeBO.ShortName)).FirstOrDefault();
            if (workTypeXml != null)
            {
                // The material entry is found by Id against the material's ShortName. The first
                // match is the one removed.
                var materialXml = workTypeXml.MaterialList.Material.Where(matwd => matwd.Id.Equals(wd.Material.ShortName)).FirstOrDefault();
                if (materialXml != null)
                {
                    workTypeXml.MaterialList.Material.Remove(materialXml);
                    // The business-object list is changed only when the XML entry existed, so a
                    // work definition with no XML counterpart stays in UsedMaterials.
                    workTypeBO.UsedMaterials.Remove(wd);
                }

                // Save runs whenever the work type was found, even if no material entry was
                // removed.
                Save();
            }
        }

        /// <summary>
        /// Adds a material entry that carries only its Id, with no parameter overrides, to the XML
        /// work type that matches workTypeBO. It saves, then appends a new WorkDefinition to
        /// workTypeBO.UsedMaterials and returns it. It returns null and changes nothing when the
        /// work type is not in the XML. It does not check for an existing entry with the same Id,
        /// so two calls add two entries.
        /// </summary>
        public WorkDefinition AddWorkDefintion(Material m, WorkType workTypeBO)
        {
            WorkDefinition result = null;
            var workTypeXml = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wt => wt.ShortName.Equals(workTypeBO.ShortName)).FirstOrDefault();
            if (workTypeXml != null)
            {
                var materialXml = new MaterialWDXML();
                materialXml.Id = m.ShortName;
                // Work types that have never had materials have no MaterialList container, so one
                // is created before the add.
                if (workTypeXml.MaterialList == null)
                {
                    workTypeXml.MaterialList = new WorkTypeXML.MaterialListLocalType();

                }

                workTypeXml.MaterialList.Material.Add(materialXml);


                Save();
                // The returned WorkDefinition has no material-dependent parameter lists set; only
                // Material and WorkType are filled.
                result = new WorkDefinition()
                {
                    Material = m,
                    WorkType = workTypeBO
                };


               workTypeBO.UsedMaterials.Add(result);
            }

            return result;
        }

        /// <summary>
        /// Stores it in the xml file
        /// </summary>
        /// <param name="wd">Business Object that holds the changes</param>
        public void UpdateWorkDefinition(WorkDefinition wd)
        {
            // Finds the XML work type through wd.WorkType.ShortName. If it is missing, nothing is
            // written and nothing is saved.
            var workTypeXml = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wt => wt.ShortName.Equals(wd.WorkType.ShortName)).FirstOrDefault();
            var matXml = new MaterialWDXML();
            
            if (workTypeXml != null)
            {
                // Merges wd's material-dependent parameters into the matching material entry, or
                // creates the entry if it does not exist.
                AddOrUpdateWorkDefinitionToWorkTypeXML(workTypeXml, wd);
                Save();
            }

        }

        /// <summary>
        /// Batch form of UpdateWorkDefinition: work definitions whose work type is not in the XML
        /// are skipped.
        /// </summary>
        public void UpdateWorkDefinitions(IList<WorkDefinition> wdList)
        {
            var save = false;
            foreach (var wd in wdList)
            {
                var workTypeXml = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wt => wt.ShortName.Equals(wd.WorkType.ShortName)).FirstOrDefault();

                if (workTypeXml != null)
                {
                    AddOrUpdateWorkDefinitionToWorkTypeXML(workTypeXml, wd);
                    save = true;
                }
            }
            // Save is called at most once for the whole batch, and only when at least one work
            // definition was written.
            if (save)
            {
                Save();
            }

        }



        /// <summary>
        /// Appends to wtList a converted business object for every work type that has a
        /// work-type-level textual parameter whose ParamId equals the value's parameter name and
        /// whose stored Value equals the value's ShortName. It returns true when there was at least
        /// one such work type. Existing items in wtList are kept.
        /// </summary>
        public bool IsTextualParameterValueInUseByWorkType(ParamTextValue textValue, ref IList<WorkType> wtList)
        {

            // Both ParamId and Value must match. The same text value under a different parameter
            // does not count.
            var wtXmlList= DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wt => wt.WorkTypeTextualParameters != null
              && wt.WorkTypeTextualParameters.WorkTypeTextualParameter.Where(textParam => textParam.Value == textValue.ShortName && textParam.ParamId == textValue.Parameter.ShortName).Count() > 0);

            foreach (var wtxml in wtXmlList)
            {
                // Each match goes through the full ConvertXML2BO, so parameter lookups and any
                // "not found" message boxes happen here too.
                wtList.Add(ConvertXML2BO(wtxml));
            }



            return wtXmlList.Count() > 0;

        }

        /// <summary>
        /// Returns true when any material entry of any work type overrides the given parameter with
        /// this text value. It appends to wdList only the work definitions that carry that
        /// override, not every material of the affected work types.
        /// </summary>
        public bool IsTextualParameterValueInUseByWorkDefinition(ParamTextValue value, ref IList<WorkDefinition> wdList)
        {
            // This first query only decides the return value.
            var wtXmlList = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wt => wt.MaterialList != null 
            && wt.MaterialList.Material.Where(wd=>wd.MaterialTextualParameters != null 
            && wd.MaterialTextualParameters.MaterialTextualParameter.Where(textParam => textParam.Value == value.ShortName && textParam.ParamId == value.Parameter.ShortName)
            .Count() > 0).Count()>0).ToList();

            // Builds detached WorkTypeXML copies whose MaterialList holds only the matching
            // materials, and drops work types left with none. Converting these copies then yields
            // just the relevant work definitions. The copies take the numeric and textual
            // containers and the material objects by reference, but their material lists are new,
            // so the stored work types are not changed.
            var wtxmlCopy = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wt => wt.MaterialList != null).
                Select(wt => new WorkTypeXML()
                {
                    ShortName = wt.ShortName,
                    WorkTypeNumericParameters= wt.WorkTypeNumericParameters,
                    WorkTypeTextualParameters= wt.WorkTypeTextualParameters,
                    MaterialList = new WorkTypeXML.MaterialListLocalType()
                    {

                        Material = wt.MaterialList.Material.Where(wd => wd.MaterialTextualParameters != null
                                && wd.MaterialTextualParameters.MaterialTextualParameter.Where(textParam => textParam.Value == value.ShortName && textParam.ParamId == value.Parameter.ShortName)
                                .Count() > 0).ToList()
                    }

                }).Where(wt=> wt.MaterialList != null && wt.MaterialList.Material.Count()>0).ToList();

            foreach (var wtxml in wtxmlCopy)
            {
                var wt2 = ConvertXML2BO(wtxml);

                // UsedMaterials of a converted copy holds one WorkDefinition per filtered
                // material, which is why all of them are forwarded.
                foreach (var wd in wt2.UsedMaterials)
                {
                    wdList.Add(wd);
                }
            }



            return wtXmlList.Count() > 0;
        }

        /// <summary>
        /// Returns the position of the parameter in the global numeric-parameter list of the XML,
        /// matched by ShortName. A parameter that is not found also gives 0, the same result as the
        /// first entry.
        /// </summary>
        public int IndexOfNumericParameter(NumericParameter param)
        {
            WorkTypes xmlitem = DataBase.WorkParameterDB.WorkTypes;
            var paramXml = xmlitem.NumericParameters.NumericParameter.FirstOrDefault<NumericParameterRangedXML>(p => p.ShortName == param.ShortName);
            if (paramXml == null)
            { return 0; }
            return xmlitem.NumericParameters.NumericParameter.IndexOf(paramXml);
        }

        /// <summary>
        /// Same lookup as IndexOfNumericParameter for the global textual-parameter list. A
        /// parameter that is not found gives 0.
        /// </summary>
        public int IndexOfTextualParameter(TextualParameter param)
        {
            WorkTypes xmlitem = DataBase.WorkParameterDB.WorkTypes;
            var paramXml = xmlitem.TextualParameters.TextualParameter.FirstOrDefault<TextualParameterXML>(p => p.ShortName == param.ShortName);
            if (paramXml == null)
            { return 0; }
            return xmlitem.TextualParameters.TextualParameter.IndexOf(paramXml);
        }


        /// <summary>
        /// Mainly this method wrtids changes into xml. It does it by either editing an existing xml entry or by adding a new <see cref="WorkTypeXML"/> to <see cref="WorkTypes.WorkTypeList.WorkType"/>
        /// on each call.
        /// </summary>
        /// <param name="item"></param>
        public override void Save(WorkType item)
        {
            // Updates the XML tree in memory first and then calls the inherited Save() to persist
            // the whole tree.
            WriteToXml(item);
            Save();
        }

        /// <summary>
        /// All items are written into the tree before a single Save(), so the batch is persisted
        /// once rather than once per item.
        /// </summary>
        public override void Save(IList<WorkType> items)
        {
            foreach (var item in items)
            {
                WriteToXml(item);
            }

         
           
            Save();
        }

        /// <summary>
        /// Upserts by ShortName: an existing XML work type is overwritten in place through
        /// ConvertBO2XML(item, wtXML), and otherwise a new one is converted and appended. Updating
        /// in place keeps the existing material entries, so per-material overrides can be merged
        /// instead of rebuilt.
        /// </summary>
        private void WriteToXml(WorkType item)
        {
            WorkTypeXML xmlItem = null;

            // Creates the list container on first use so that the lookup and Add below have a list
            // to work on.
            if (DataBase.WorkParameterDB.WorkTypes.WorkTypeList == null) { DataBase.WorkParameterDB.WorkTypes.WorkTypeList = new WorkTypes.WorkTypeListLocalType(); }

            var wtXML=DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wtXML => wtXML.ShortName.Equals(item.ShortName)).FirstOrDefault();
            if (wtXML != null)
            {
                xmlItem = ConvertBO2XML(item, wtXML);
            }
            else
            {
                xmlItem = this.ConvertBO2XML(item);
                DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Add(xmlItem);

            }

        }

        /// <summary>
        /// Returns the first work type whose ShortName equals id, converted to a business object,
        /// or null when there is no match or the work-type section is missing. The foreach returns
        /// on its first iteration.
        /// </summary>
        public override WorkType GetItem(string id)
        {
           
            if (DataBase.WorkParameterDB.WorkTypes != null)
            {
               
                foreach (WorkTypeXML work in DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wtXML=>wtXML.ShortName.Equals(id)))
                {
                    
                    return ConvertXML2BO(work);
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the first XML work type with the item's ShortName. Save is called only when
        /// something was removed.
        /// </summary>
        public override void DeleteItem(WorkType item)
        {
            var wt2remove = DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Where(wtXML => wtXML.ShortName.Equals(item.ShortName)).FirstOrDefault();
            if (wt2remove != null)
            {
                DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Remove(wt2remove);
                Save();
            }
        }

        /// <summary>
        /// Converts every XML work type into a business object. If a conversion throws, the message
        /// is written to the console and the work types converted up to that point are still
        /// returned.
        /// </summary>
        public override IList<WorkType> GetItems()
        {
            IList<WorkType> result = new List<WorkType>();
            try
            {
                if (DataBase.WorkParameterDB.WorkTypes != null && DataBase.WorkParameterDB.WorkTypes.WorkTypeList != null)
                    foreach (var xmlWT in DataBase.WorkParameterDB.WorkTypes.WorkTypeList.WorkType.Select(wtXML => wtXML))
                    {
                        result.Add(ConvertXML2BO(xmlWT));
                    }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
            return result;
        }
        #region private

        /// <summary>
        /// Maps a <see cref="WorkType"/> object onto a <see cref="WorkTypeXML"/> object via the given <paramref name="item"/> and the <paramref name="xmlItem2Fill"/> .
        /// </summary>
        /// <param name="item">Source-object that represents a <see cref="WorkType"/>.</param>
        /// <param name="xmlItem2Fill">Values are written onto this object.</param>
        /// <returns>The given <paramref name="xmlItem2Fill"/> filled with new values</returns>
        private WorkTypeXML ConvertBO2XML(WorkType item, WorkTypeXML xmlItem2Fill)
        {
            // Scalar fields are always overwritten, so an existing XML entry takes on the business
            // object's values.
            xmlItem2Fill.ShortName = item.ShortName;
            xmlItem2Fill.AutoConnector = item.AutoConnector;
            xmlItem2Fill.ConnectorPossible = item.ConnectorPossible;
            // A false value is written as null, so that attribute is left out of the XML rather
            // than stored as false. ConvertXML2BO reads null back as false, so the round trip
            // keeps the value.
            xmlItem2Fill.ConnectorCanConnectThrough = item.ConnectorCanConnectThrough ? true : (bool?)null;
            xmlItem2Fill.ImplantPossible = item.ImplantPossible;
            xmlItem2Fill.SeparateGingivaScanPossible = item.SeparateGingivaScanPossible;
            xmlItem2Fill.ExcludeInMultiDieMode = item.ExcludeInMultiDieMode;
            xmlItem2Fill.RequiresAdvancedModule = item.RequiresAdvancedModule;
            // A list counts as present only when it is non-null and non-empty, so an empty list
            // produces the same XML as a null one.
            bool hasNumeric = item.NumericWorkTypeParameters != null && item.NumericWorkTypeParameters.Count > 0;
            bool hasNumericEnum = item.NumericEnumWorkTypeParameters != null && item.NumericEnumWorkTypeParameters.Count > 0;
            if (hasNumericEnum || hasNumeric)
            {
                // The numeric container is replaced with a new one rather than edited, so earlier
                // work-type-level numeric entries are dropped and rebuilt from the business
                // object. It is set to null when there are neither ranged nor enumerative
                // parameters.
                xmlItem2Fill.WorkTypeNumericParameters = new WorkTypeXML.WorkTypeNumericParametersLocalType();
            }
            else
                xmlItem2Fill.WorkTypeNumericParameters = null;
            if (hasNumeric)
            {
                foreach (NumericWorkTypeParameter param in item.NumericWorkTypeParameters)
                {
                    var paramXml = new WorkTypeNumericParameterXML();
                    paramXml.ParamId = param.Parameter.ShortName;
                    // Only limits that have a value are copied. Because paramXml is new, the
                    // fields that are skipped keep their default values.
                    if (param._maxValue.HasValue)
                        paramXml.MaxValue = param._maxValue.Value;
                    if (param._minValue.HasValue)
                        paramXml.MinValue = param._minValue.Value;
                    if (param._stepSizeValue.HasValue)
                        paramXml.StepSize = param._stepSizeValue.Value;
                    if(param._value.HasValue)
                        paramXml.Value = param._value.Value;
                    xmlItem2Fill.WorkTypeNumericParameters.WorkTypeNumericParameter.Add(paramXml);
                }
            }
            if (hasNumericEnum)
            {
                foreach (NumericEnumWorkTypeParameter param in item.NumericEnumWorkTypeParameters)
                {
                    var paramXml = new WorkTypeNumericParameterEnumerativeXML();
                    paramXml.ParamId = param.Parameter.ShortName;
                    if (param._value != null)
                        paramXml.DefaultValue = param._value.Value;
                    // PossibleValues is written only when the work type overrides the value list
                    // of the parameter. Otherwise it is null, and ConvertXML2BO then leaves Values
                    // unset.
                    if (param.AreValuesOverridden)
                    {
                        paramXml.PossibleValues = new WorkTypeNumericParameterEnumerativeXML.PossibleValuesLocalType();
                        paramXml.PossibleValues.Value = ConvertDoubleEnumToXml(param.Values);
                    }
                    else
                    {
                        paramXml.PossibleValues = null;
                    }
                    xmlItem2Fill.WorkTypeNumericParameters.WorkTypeNumericParameterEnumerative.Add(paramXml);

                }
            }
            // The textual container is also cleared and rebuilt from scratch, and stays null when
            // there are no textual parameters.
            xmlItem2Fill.WorkTypeTextualParameters = null;
            if (item.TextualWorkTypeParameters != null && item.TextualWorkTypeParameters.Count > 0)
            {
                xmlItem2Fill.WorkTypeTextualParameters = new WorkTypeXML.WorkTypeTextualParametersLocalType();
                foreach (TextualWorkTypeParameter param in item.TextualWorkTypeParameters)
                {
                    var paramXml = new WorkTypeTextualParameterXML();
                    paramXml.ParamId = param.Parameter.ShortName;
                    // The XML stores the ShortName of the chosen text value; ConvertXML2BO later
                    // resolves it back through ParameterList.
                    paramXml.Value = param.Value.ShortName;
                    xmlItem2Fill.WorkTypeTextualParameters.WorkTypeTextualParameter.Add(paramXml);
                }
            }


            

            // Material entries are not rebuilt. Each work definition is merged into its existing
            // entry, or added as a new one, by AddOrUpdateWorkDefinitionToWorkTypeXML.
            if (item.UsedMaterials != null && item.UsedMaterials.Count > 0)
            {
                foreach (var matWDBO in item.UsedMaterials)
                {
                   
                    AddOrUpdateWorkDefinitionToWorkTypeXML(xmlItem2Fill, matWDBO);
                }
            }

            // Pruning step: only material entries whose Id matches a material in
            // item.UsedMaterials are kept. For example, with XML materials {M1, M2} and
            // UsedMaterials {M1}, M2 is dropped. If UsedMaterials is null, every entry is removed
            // and an empty list remains.
            if (xmlItem2Fill.MaterialList != null)
                xmlItem2Fill.MaterialList.Material =xmlItem2Fill.MaterialList.Material.Where(xmlMaterial => item.UsedMaterials != null && item.UsedMaterials.Any(matWDBO => matWDBO.Material.ShortName == xmlMaterial.Id)).ToList();
           

            return xmlItem2Fill;
        }

        /// <summary>
        /// Merges one work definition into the material entry of the XML work type, matched by
        /// material ShortName against Id. The entry is created if missing. The method is static and
        /// changes only the XML objects it is given.
        /// </summary>
        private static void AddOrUpdateWorkDefinitionToWorkTypeXML( WorkTypeXML xmlItem2Fill, WorkDefinition matWDBO)
        {
            if (xmlItem2Fill.MaterialList == null)
            {
                xmlItem2Fill.MaterialList = new WorkTypeXML.MaterialListLocalType();
            }

            MaterialWDXML matXML = null;

            // The numericParams and textParams lists below keep the ParamIds that the entry had
            // before this call. The tmp lists collect the ids that were edited again, and the two
            // are compared at the end to find stale overrides.
            var existingMatXml = xmlItem2Fill.MaterialList.Material.Where(o => matWDBO.Material.ShortName.Equals(o.Id)).FirstOrDefault();
            List<string> numericParams = new List<string>();
            List<string> numericEnumParams = new List<string>();
            List<string> textParams = new List<string>();

            List<string> tmpNumericParams = new List<string>();
            List<string> tmpNumericEnumParams = new List<string>();
            List<string> tmpTextParams = new List<string>();

            // hasOverride means a material entry already existed. Only then is the stale-entry
            // cleanup at the end run.
            var hasOverride = existingMatXml != null;
            if (hasOverride)
            {
                matXML = existingMatXml;
                if (existingMatXml.MaterialNumericParameters != null)
                {
                    numericParams = existingMatXml.MaterialNumericParameters.MaterialNumericParameter.Select(p => p.ParamId).ToList();
                    numericEnumParams = existingMatXml.MaterialNumericParameters.MaterialNumericParameterEnumerative.Select(p => p.ParamId).ToList();
                }
                if (existingMatXml.MaterialTextualParameters != null)
                {
                    textParams = existingMatXml.MaterialTextualParameters.MaterialTextualParameter.Select(p => p.ParamId).ToList();
                }
            }
            else
            {
                matXML = new MaterialWDXML();
                matXML.Id = matWDBO.Material.ShortName;
            }

            // Containers are created up front so that the loops below can add entries without null
            // checks. For an existing entry, they are set back to null at the end if they end up
            // empty.
            if (matXML.MaterialNumericParameters == null)
            {
                matXML.MaterialNumericParameters = new MaterialWDXML.MaterialNumericParametersLocalType();
            }
            if (matXML.MaterialTextualParameters == null)
            {
                matXML.MaterialTextualParameters = new MaterialWDXML.MaterialTextualParametersLocalType();
            }
            if (matWDBO.NumericMaterialDependendParams != null && matWDBO.NumericMaterialDependendParams.Count > 0)
            {
              
                //if an entry is in xmlM.MaterialNumericParameters.MaterialNumericParameter which is not in matWDBO.NumericMaterialDependendParams it is deleted
                //if an entry is in matWDBO.NumericMaterialDependendParams which is not in xmlM.MaterialNumericParameters.MaterialNumericParameter than an entry is inserted in MaterialNumericParameter
                
                
            
                foreach (var paramBO in matWDBO.NumericMaterialDependendParams)
                {
                    WorkTypeNumericParameterXML paramXML = null;
                    // An existing override with this id is edited in place and marked as kept;
                    // otherwise a new entry is built.
                    var editParam = numericParams.Contains(paramBO.ShortName);
                    if ( editParam)
                    {
                       
                        paramXML = matXML.MaterialNumericParameters.MaterialNumericParameter.Where(p => p.ParamId.Equals(paramBO.ShortName)).First();
                        tmpNumericParams.Add(paramBO.ShortName);
                    }
                    else
                    {
                        paramXML = new WorkTypeNumericParameterXML();
                        paramXML.ParamId = paramBO.Parameter.ShortName;
                    }



                    /*There are for cases:
                     * add a parameter to each method
                     * set the value to nul on each parameter
                     * no changes
                     * 
                     * if one value is diffrent in the material definition add the param. In the other cases delete it.
                     * value == null on each value means remove
                    */


                    var remove = true;
                    // Each of the four values is written or cleared. If any one of them has a
                    // value, remove is set to false and the override is kept. When all four are
                    // null, the entry holds nothing that differs from the work-type level.
                    var numericWDParam = paramBO as NumericWorkDefinitionParameter;
                    if (numericWDParam._wdMaxValue.HasValue)
                    {
                        paramXML.MaxValue = numericWDParam._wdMaxValue.Value;
                        remove = false;
                    }
                    else
                        paramXML.MaxValue = null;
                    if (numericWDParam._wdMinValue.HasValue)
                    {
                        paramXML.MinValue = numericWDParam._wdMinValue.Value;
                        remove = false;
                    }
                    else
                        paramXML.MinValue = null;
                    if (numericWDParam._wdStepSize.HasValue)
                    {
                        paramXML.StepSize = numericWDParam._wdStepSize.Value;
                        remove = false;
                    }
                    else
                        paramXML.StepSize = null;

                    if (numericWDParam._wdValue.HasValue)
                    {
                        paramXML.Value = numericWDParam._wdValue.Value;
                        remove = false;
                    }
                    else
                        paramXML.Value = null;
                    // A new entry is added before the remove check, so a new entry with all values
                    // null is added and then removed at once. An edited entry with all values null
                    // is taken out of the existing list.
                    if (!editParam)
                    {
                        matXML.MaterialNumericParameters.MaterialNumericParameter.Add(paramXML);

                    }
                    if(remove)
                        matXML.MaterialNumericParameters.MaterialNumericParameter.Remove(paramXML);
                }
            }
            if (matWDBO.NumericEnumMaterialDependendParams != null && matWDBO.NumericEnumMaterialDependendParams.Count > 0)
            {
                foreach (var paramBO in matWDBO.NumericEnumMaterialDependendParams)
                {
                    WorkTypeNumericParameterEnumerativeXML paramXML = null;
                    var editParam = numericParams.Contains(paramBO.ShortName);
                    if ( editParam)
                    {
                        paramXML = matXML.MaterialNumericParameters.MaterialNumericParameterEnumerative.Where(p => p.ParamId.Equals(paramBO.ShortName)).First();
                        tmpNumericParams.Add(paramBO.ShortName);
                    }
                    else
                    {
                        paramXML = new WorkTypeNumericParameterEnumerativeXML();
                        paramXML.ParamId = paramBO.Parameter.ShortName;
                    }


                    /*There are for cases:
                     * add a parameter to each method
                     * set the value to nul on each parameter
                     * no changes
                     * 
                     * if one value is diffrent in the material definition add the param. In the other cases delete it.
                     * value == null on each value means remove
                    */
                    var remove = true;

                    // An enumerative override is kept when it has a default value or its own list
                    // of possible values. If it has neither, the entry is removed in the same way
                    // as a numeric override.
                    var param = paramBO as NumericEnumWorkDefinitionParameter;
                    if (param._value != null)
                    {
                        paramXML.DefaultValue = param._value.Value;
                        remove = false;
                    }
                    else
                    {
                        paramXML.DefaultValue = null;
                    }
                    
                    // The value list is written in full from param.Values, replacing any list that
                    // was there before.
                    if (param.AreValuesOverridden)
                    {
                        paramXML.PossibleValues = new WorkTypeNumericParameterEnumerativeXML.PossibleValuesLocalType();
                        paramXML.PossibleValues.Value = ConvertDoubleEnumToXml(param.Values);
                        remove = false;
                    }
                    else
                    {
                        paramXML.PossibleValues = null;
                    }

                    if (!editParam)
                    {
                        matXML.MaterialNumericParameters.MaterialNumericParameterEnumerative.Add(paramXML);

                    }

                    if (remove)
                        matXML.MaterialNumericParameters.MaterialNumericParameterEnumerative.Remove(paramXML);





                }
            }
            if (matWDBO.TextualMaterialDependendParams != null && matWDBO.TextualMaterialDependendParams.Count > 0)
            {
                foreach (var paramBO in matWDBO.TextualMaterialDependendParams)
                {
                    WorkTypeTextualParameterXML paramXML = null;
                    // Textual overrides are never removed inside this loop. A null Value is stored
                    // as a null string.
                    var editParam = textParams.Contains(paramBO.ShortName);
                    if ( editParam)
                    {
                        paramXML = matXML.MaterialTextualParameters.MaterialTextualParameter.Where(p => p.ParamId.Equals(paramBO.ShortName)).First();
                        tmpTextParams.Add(paramBO.ShortName);
                    }
                    else
                    {
                        paramXML = new WorkTypeTextualParameterXML();
                        paramXML.ParamId = paramBO.Parameter.ShortName;
                    }

                    
                        paramXML.Value = paramBO.Value == null ? null : paramBO.Value.ShortName;
                    if (!editParam)
                    {
                        matXML.MaterialTextualParameters.MaterialTextualParameter.Add(paramXML);

                    }
                }
            }

            // A new material entry is appended only once all of its overrides are filled in. An
            // entry that already existed is already in the list.
            if (!hasOverride)
            {
                xmlItem2Fill.MaterialList.Material.Add(matXML);
            }
            else
            {
                //Remove the parameters which are no longer contained in matWDBO
                var keptNumericParams = numericParams.Intersect(tmpNumericParams).ToList();
                foreach (var param2Remove in numericParams.Except(keptNumericParams))
                {
                    var paramXml2Remove = matXML.MaterialNumericParameters.MaterialNumericParameter.Where(p => p.ParamId.Equals(param2Remove)).FirstOrDefault();
                    matXML.MaterialNumericParameters.MaterialNumericParameter.Remove(paramXml2Remove);
                }
                var keptNumericEnumParams = numericEnumParams.Intersect(tmpNumericEnumParams).ToList();
                foreach (var param2Remove in numericEnumParams.Except(keptNumericEnumParams))
                {
                    var paramXml2Remove = matXML.MaterialNumericParameters.MaterialNumericParameterEnumerative.Where(p => p.ParamId.Equals(param2Remove)).FirstOrDefault();
                    matXML.MaterialNumericParameters.MaterialNumericParameterEnumerative.Remove(paramXml2Remove);
                }

                // The numeric container is set to null once both of its lists are empty, so the
                // XML does not keep empty elements.
                if(matXML.MaterialNumericParameters.MaterialNumericParameterEnumerative.Count == 0 && matXML.MaterialNumericParameters.MaterialNumericParameter.Count == 0)
                {
                    matXML.MaterialNumericParameters = null;
                }
                var keptTextParams = textParams.Intersect(tmpTextParams).ToList();
                foreach (var param2Remove in textParams.Except(keptTextParams))
                {
                    var paramXml2Remove = matXML.MaterialTextualParameters.MaterialTextualParameter.Where(p => p.ParamId.Equals(param2Remove)).FirstOrDefault();
                    matXML.MaterialTextualParameters.MaterialTextualParameter.Remove(paramXml2Remove);
                }
                // The textual container is likewise set to null when no textual overrides remain.
                if (matXML.MaterialTextualParameters.MaterialTextualParameter.Count == 0)
                {
                    matXML.MaterialTextualParameters = null;
                }
            }
        }

        /// <summary>
        /// <see cref="ConvertBO2XML(WorkType, WorkTypeXML)"/>
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private WorkTypeXML ConvertBO2XML(WorkType item)
        {
            // Convenience overload that fills a new WorkTypeXML. This is the path WriteToXml uses
            // for a work type that is not yet in the XML.
            return ConvertBO2XML(item, new WorkTypeXML());
        }

        /// <summary>
        /// Maps XML enum entries to DoubleEnumValue objects and sets Param on each one back to the
        /// owning parameter. A null input gives an empty list.
        /// </summary>
        private static List<DoubleEnumValue> ConvertDoubleEnumFromXml(IEnumerable<DoubleEnumValueXML> input, NumericParameterEnumerative baseParam)
        {
            if (input == null)
                return new List<DoubleEnumValue>();
            return input.Select(x => new DoubleEnumValue()
            {
                Param = baseParam,
                Value = x.TypedValue,
                Keyword = x.Keyword
            }).ToList();
        }

        /// <summary>
        /// Reverse of ConvertDoubleEnumFromXml: only Keyword and the value are written, and the
        /// back-reference to the parameter is not stored. A null input gives an empty list.
        /// </summary>
        private static List<DoubleEnumValueXML> ConvertDoubleEnumToXml(IEnumerable<DoubleEnumValue> input)
        {
            if (input == null)
                return new List<DoubleEnumValueXML>();
            return input.Select(x => new DoubleEnumValueXML()
            {
                Keyword = x.Keyword,
                TypedValue = x.Value
            }).ToList();
        }

        /// <summary>
        /// Maps a <see cref="WorkTypeXML"/> object onto a <see cref="WorkType"/> object via the given <paramref name="itemXML"/>.
        /// </summary>
        /// <param name="itemXML">Source-object that represents a standard <see cref="WorkType"/>.</param>
        /// <returns>The converted <see cref="WorkType"/> instance of the given <paramref name="itemXML"/></returns>
        private WorkType ConvertXML2BO(WorkTypeXML itemXML)
        {
            // Builds a new WorkType from one XML entry. Parameter ids are resolved into shared
            // parameter objects, and each material entry becomes a WorkDefinition whose overrides
            // wrap the matching work-type-level parameter.
            WorkType item = new WorkType();
            item.ShortName = itemXML.ShortName;
            item.AutoConnector = itemXML.AutoConnector;
            item.ConnectorPossible = itemXML.ConnectorPossible;
            // Nullable XML booleans that are missing are read as false. This matches
            // ConvertBO2XML, which writes a false ConnectorCanConnectThrough as null.
            item.ConnectorCanConnectThrough = itemXML.ConnectorCanConnectThrough == null ? false : itemXML.ConnectorCanConnectThrough.Value;
            item.ImplantPossible = itemXML.ImplantPossible == null ? false : itemXML.ImplantPossible.Value;
            item.SeparateGingivaScanPossible = itemXML.SeparateGingivaScanPossible;
            item.ExcludeInMultiDieMode = itemXML.ExcludeInMultiDieMode;
            item.RequiresAdvancedModule = itemXML.RequiresAdvancedModule == null ? false : itemXML.RequiresAdvancedModule.Value;
            item.NumericWorkTypeParameters = new List<NumericWorkTypeParameter>();
            item.TextualWorkTypeParameters = new List<TextualWorkTypeParameter>();
            item.UsedMaterials = new List<WorkDefinition>();
            // The parameter DAO shares this instance's WorkParamsData, so ids are resolved against
            // the same data set that is being converted.
            var workParamsDAO = new WorkParameterDAOXML();
            workParamsDAO.WorkParamsData = this.WorkParamsData;
            // These dictionaries map each resolved parameter to its work-type-level wrapper. The
            // material-level loops below use them to build each override on top of its work-type
            // parameter.
            var numericDict = new Dictionary<NumericParameter, NumericWorkTypeParameter>();
            var numericEnumDict = new Dictionary<NumericParameter, NumericEnumWorkTypeParameter>();
            if (itemXML.WorkTypeNumericParameters != null)
            {
                foreach (WorkTypeNumericParameterXML paramXML in itemXML.WorkTypeNumericParameters.WorkTypeNumericParameter)
                {
                    // The cast filters by type. An id that is not found, or that resolves to a
                    // parameter of another type, yields null and the entry is skipped after a
                    // message box.
                    var param = workParamsDAO.GetItem(paramXML.ParamId) as NumericParameterRanged;
                    if (param != null)
                    {
                        NumericWorkTypeParameter newParam = new NumericWorkTypeParameter();
                        newParam.Parameter = param;
                        newParam._maxValue = paramXML.MaxValue;
                        newParam._minValue = paramXML.MinValue;
                        newParam._stepSizeValue = paramXML.StepSize;
                        newParam._value = paramXML.Value;
                        item.NumericWorkTypeParameters.Add(newParam);
                        numericDict.Add(param, newParam);
                    }
                    else { System.Windows.MessageBox.Show("Param " + paramXML.ParamId + " not found in DB. I will skip it"); }
                }
                foreach (WorkTypeNumericParameterEnumerativeXML paramXML in itemXML.WorkTypeNumericParameters.WorkTypeNumericParameterEnumerative)
                {
                    // An enumerative id that cannot be resolved is skipped without a message.
                    var param = workParamsDAO.GetItem(paramXML.ParamId) as NumericParameterEnumerative;
                    if (param != null)
                    {
                        NumericEnumWorkTypeParameter newParam = new NumericEnumWorkTypeParameter();
                        newParam.Parameter = param;
                        if (paramXML.PossibleValues != null)
                        {
                            // The work type's own value list is read only when the XML carries
                            // one.
                            newParam.Values = ConvertDoubleEnumFromXml(paramXML.PossibleValues.Value, param);
                        }
                        if (paramXML.DefaultValue.HasValue)
                        {
                            if (paramXML.DefaultValue.HasValue)
                                newParam.Value = newParam.FromDouble(paramXML.DefaultValue.Value);
                        }
                        item.NumericEnumWorkTypeParameters.Add(newParam);
                        numericEnumDict.Add(param, newParam);
                    }
                }
            }
            var textDict = new Dictionary<TextualParameter, TextualWorkTypeParameter>();
            if (itemXML.WorkTypeTextualParameters != null)
            {
                foreach (WorkTypeTextualParameterXML paramXML in itemXML.WorkTypeTextualParameters.WorkTypeTextualParameter)
                {
                    var param = workParamsDAO.GetItem(paramXML.ParamId) as TextualParameter;
                    if (param != null)
                    {
                        TextualWorkTypeParameter newParam = new TextualWorkTypeParameter();
                        newParam.Parameter = param;

                        if (paramXML.Value != null)
                            newParam.Value = newParam.ParameterList.Where(value => value.ShortName.Equals(paramXML.Value)).FirstOrDefault();

                        item.TextualWorkTypeParameters.Add(newParam);
                        textDict.Add(param, newParam);
                    }
                    else { System.Windows.MessageBox.Show("Param " + paramXML.ParamId + " not found in DB. I will skip it"); }
                }
            }
            // The material DAO shares the same WorkParamsData, so each material Id is resolved in
            // the same data set.
            var materialDAO = new MaterialDAOXML();
            materialDAO.WorkParamsData = this.WorkParamsData;
            if (itemXML.MaterialList != null)
            {
                foreach (MaterialWDXML matXML in itemXML.MaterialList.Material)
                {
                    WorkDefinition wdEntry = new WorkDefinition();
                    wdEntry.WorkType = item;
                    wdEntry.Material = materialDAO.GetItem(matXML.Id);
                    wdEntry.NumericMaterialDependendParams = new List<NumericWorkTypeParameter>();
                    wdEntry.NumericEnumMaterialDependendParams = new List<NumericEnumWorkTypeParameter>();
                    wdEntry.TextualMaterialDependendParams = new List<TextualWorkTypeParameter>();
                    // The work definition is added before its overrides are read, so it is listed
                    // even if one of them fails to resolve.
                    item.UsedMaterials.Add(wdEntry);
                    if (matXML.MaterialNumericParameters != null)
                    {
                        foreach (WorkTypeNumericParameterXML paramXML in matXML.MaterialNumericParameters.MaterialNumericParameter)
                        {
                            var param = workParamsDAO.GetItem(paramXML.ParamId) as NumericParameter;
                            if (param != null)
                            {
                                // The indexer throws KeyNotFoundException when a material
                                // overrides a numeric parameter that has no work-type-level entry.
                                // Unlike the textual case below, this is not caught here, so the
                                // whole conversion fails.
                                NumericWorkDefinitionParameter newParam = new NumericWorkDefinitionParameter(numericDict[param]);
                                newParam._wdMaxValue = paramXML.MaxValue;
                                newParam._wdMinValue = paramXML.MinValue;
                                newParam._wdStepSize = paramXML.StepSize;
                                newParam._wdValue = paramXML.Value;
                                wdEntry.NumericMaterialDependendParams.Add(newParam);
                            }
                            else { System.Windows.MessageBox.Show("Param " + paramXML.ParamId + " not found in DB. I will skip it"); }
                        }
                        foreach (WorkTypeNumericParameterEnumerativeXML paramXML in matXML.MaterialNumericParameters.MaterialNumericParameterEnumerative)
                        {
                            var param = workParamsDAO.GetItem(paramXML.ParamId) as NumericParameterEnumerative;
                            if (param != null)
                            {
                                // Enumerative overrides are built from the work-type-level
                                // enumerative wrapper and copy only the values stored in the XML.
                                NumericEnumWorkDefinitionParameter newParam = new NumericEnumWorkDefinitionParameter(numericEnumDict[param]);
                                if (paramXML.PossibleValues != null)
                                {
                                    newParam.Values = ConvertDoubleEnumFromXml(paramXML.PossibleValues.Value, param);
                                }
                                if (paramXML.DefaultValue.HasValue)
                                {
                                    newParam.Value = newParam.FromDouble(paramXML.DefaultValue.Value);
                                }

                                wdEntry.NumericEnumMaterialDependendParams.Add(newParam);
                            }
                            else { System.Windows.MessageBox.Show("Param " + paramXML.ParamId + " not found in DB. I will skip it"); }
                        }
                    }
                    if (matXML.MaterialTextualParameters != null)
                    {
                        foreach (WorkTypeTextualParameterXML paramXML in matXML.MaterialTextualParameters.MaterialTextualParameter)
                        {
                            var param = workParamsDAO.GetItem(paramXML.ParamId) as TextualParameter;
                            if (param != null)
                            {
                                // Here a missing work-type-level textual parameter, or any other
                                // error, is written to the console and only this override is
                                // skipped.
                                try
                                {
                                    TextualWorkDefinitionParameter newParam = new TextualWorkDefinitionParameter(textDict[param]);
                                    if (paramXML.Value != null)
                                    {
                                        newParam.Value = newParam.ParameterList.Where(value => value.ShortName.Equals(paramXML.Value)).FirstOrDefault();
                                    }
                                    wdEntry.TextualMaterialDependendParams.Add(newParam);
                                }
                                catch (Exception ex) { Console.WriteLine(ex.Message); }
                            }
                            else { System.Windows.MessageBox.Show("Param " + paramXML.ParamId + " not found in DB. I will skip it"); }
                        }
                    }
                }

            }
            //WT name
            item.TranslatableWorkName.Translate(this.WorkParamsData);
            // The work-type name and the tooltip are both translated against the same
            // WorkParamsData before the object is returned.
            item.TranslatableToolTip.Translate(this.WorkParamsData);
            return item;
        }

        #endregion private
    }
}
