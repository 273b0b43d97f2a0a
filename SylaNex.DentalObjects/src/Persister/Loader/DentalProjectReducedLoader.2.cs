using DentalConfig;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;
using SylaNex.DentalObjects;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.DentalObjects.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;


namespace SylaNex.Persister.Loader
{
    public class DentalProjectReducedLoader : DentalProjectLoaderBase
    {

        #region private members

        /// <summary>
        /// Gets or sets the work params info to use.
        /// </summary>
        /// <value>The work params info to use.</value>
        private WorkParamsInfo _wpInfo2Use;

        /// <summary>
        /// The URI of the dental project file that is loaded
        /// </summary>
        private string _dentalProjectUri;

        #endregion

        #region public members

        /// <summary>
        /// Gets or sets the work params info to use.
        /// </summary>
        /// <value>The work params info to use.</value>
        public WorkParamsInfo RecipientWorkParamsInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Boolean flag defining if imported client defaults should override the WorkParams defaults. Default is false
        /// </summary>
        public bool IgnoreClientDefaults
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether patient records are created in database or not. Not used anymore! option is now always TRUE
        /// </summary>
        /// <value>
        /// <c>true</c> if patient records are to be created; otherwise, <c>false</c>.
        /// </value>
        public bool SkipCreatePatientRecordInDatabase
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether an empty <project-guid> tag is allowed.
        /// Default is false which means loading fails if no project guid is found.
        /// </summary>
        /// <value>
        /// <c>true</c> if an empty project-guid tag is permitted, <c>false</c> otherwise.
        /// </value>
        public bool AllowEmptyProjectGuid
        {
            get;
            set;
        }

        public bool AllowCustomAntagonistType
        {
            get;
            set;
        }

        public string AntagonistType
        {
            get;
            set;
        }


        public bool ReadPatientID
        {
			get;
			set;
		}

        public bool ReadTechnician
        {
            get;
            set;
        }

        #endregion

        #region public methods

        public Treatment LoadTreatment(string dentalProjectUri, ref string errorMessage)
        {
            Treatment b = LoadTreatment(dentalProjectUri);
            errorMessage = this.progressLog.ToString();
            return b;
        }

        /// <summary>
        /// Loads the <i>dental project document</i> denoted by the given URI into a {@link SylaNex.DataAccess.Model.Treatment.Treatment} object.
        /// </summary>
        /// <param name="dentalProjectUri">The URI of the dental project document that is to be loaded</param>
        /// <returns>A {@link SylaNex.DataAccess.Model.Treatment.Treatment} object created from the given dental project document</returns>
        public Treatment LoadTreatment(string dentalProjectUri)
        {
            _dentalProjectUri = dentalProjectUri;

            // Create the new {@link SylaNex.DataAccess.Model.Treatment.Treatment} object.
            Treatment treatment = new Treatment();
            treatment.ProhibitUsageOfMaterialIconsFromDisk = true;
            
            // Load the dental project file into a DOM object
            XmlDocument treatmentDoc = new XmlDocument();
            try
            {
                //Open the project xml for read only but with shared read/write rights
                using (System.IO.FileStream stream = new System.IO.FileStream(dentalProjectUri, System.IO.FileMode.Open,
                        System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    treatmentDoc.Load(stream);
                }
            }
            catch (Exception e)
            {
                progressLog.Error(e.ExpandExceptionMessage(), DentalProjectLoaderError.DocumentFileAccessOrSyntax);
                return null;
            }

            bool success = true;
            XmlNodeList treatmentNodes = treatmentDoc.GetElementsByTagName("Treatment");
            if (treatmentNodes.Count > 0 && (treatmentNodes[0].NodeType == XmlNodeType.Element))
            {
                XmlElement treatmentElement = treatmentNodes[0] as XmlElement;

                /////////////////////////////////////////////////////////
                // Read the project guid and fail if it is empty and an empty one is not allowed.
                /////////////////////////////////////////////////////////
                Guid? projectGuid = GetGuid(treatmentDoc);
                if (!projectGuid.HasValue && !AllowEmptyProjectGuid)
                {
                    _logger.ErrorFormat("trying to import dentalproject being marked to use recipient material configuration, but no project guid is specified. Project file name: {0}", dentalProjectUri);
                    progressLog.Error(ConfigBase.Translation["SylaNex.Import.ProjectGuidRequired"], DentalProjectLoaderError.ProjectGuidRequired);
                    return null;
                }

                treatment.ProjectGUID = projectGuid;

                treatment.ImportedOrderId = GetImportedOrderId(treatmentDoc);
                Func<string, string> emptyStringConv = (s) => s;
                string vendorProductName = GetNodeValueByNodeName<string>(treatmentDoc, "VendorProductName", emptyStringConv);
                string vendorProductVersion = GetNodeValueByNodeName<string>(treatmentDoc, "VendorProductVersion", emptyStringConv);
                StringBuilder importDebugSb = new StringBuilder();
                if (!string.IsNullOrEmpty(vendorProductName))
                {
                    importDebugSb.AppendFormat("VendorProductName:{0}\r\n", vendorProductName);
                }
                if (!string.IsNullOrEmpty(vendorProductVersion))
                {
                    importDebugSb.AppendFormat("VendorProductVersion:{0}\r\n", vendorProductVersion);
                }
                treatment.ImportDebugInformation = importDebugSb.ToString();
               
                
                /////////////////////////////////////////////////////////
                // Use the recipient work params or, if none are set, the default ones
                /////////////////////////////////////////////////////////
                _wpInfo2Use = null;
                string __sig = null;
                string __hash = null;
                // The work params are cloned so that the loaded treatment does not share the
                // recipient's or the default instance; the signature and SHA stored on the
                // treatment are taken from this clone.
                _wpInfo2Use = (RecipientWorkParamsInfo ?? WorkParamsInfo.Default).Clone() as WorkParamsInfo;
                __sig = _wpInfo2Use.Signature;
                __hash = _wpInfo2Use.HashSHA1;
                treatment.WorkParamsInfo = _wpInfo2Use;
                treatment.WorkParamsSignature = __sig;
                treatment.WorkParamsSHA = __hash;
                // The DAO factory must be built from the chosen work params before any of the
                // steps below, because work types, materials and treatment parameters are all
                // looked up through it.
                DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory.CreateFromWorkParams(_wpInfo2Use);

                /////////////////////////////////////////////////////////
                // Retrieve practice data from the dental project document if available and create/replace it for the given
                // {@link Treatment} object.
                /////////////////////////////////////////////////////////
                bool newPracticeEntry = false;
                success &= ProceedPractice(treatmentDoc, treatment, out newPracticeEntry);

                /////////////////////////////////////////////////////////
                // Retrieve technician data from the dental project document if available and create/replace it for the given
                // {@link Treatment} object.
                /////////////////////////////////////////////////////////
                if (ReadTechnician)
                {
                    success &= ProceedTechnician(treatmentDoc.DocumentElement, treatment);
                }

                /////////////////////////////////////////////////////////
                // Retrieve patient data from the dental project document if available and create/replace it for the given
                // {@link Treatment} object.
                /////////////////////////////////////////////////////////
                OpResult pres = ProceedPatient(treatmentDoc, treatment);
                success &= pres.Success;

                // Practice, technician and patient are all processed before this check, so every
                // one of their errors reaches the progress log, not just the first.
                if (!success)
                {
                    return null;
                }

                /////////////////////////////////////////////////////////
                // Retrieve tooth data from the dental project document if available and create/replace it for the given
                // {@link Treatment} object.
                /////////////////////////////////////////////////////////
                success &= ProceedTeeth(treatmentElement, treatment);
                if (!success)
                {
                    return null;
                }

                // Incomplete shade pairs only produce warnings; the boolean result is ignored and
                // loading goes on.
                CheckToothShadesForTeeth(treatment);

                /////////////////////////////////////////////////////////
                // Retrieve the importedOrderId from the dental project document if
                // available and create/replace it for the given
                // {@link Treatment} object.
                /////////////////////////////////////////////////////////
                if (!ProceedImportOrderId(treatment, treatmentDoc))
                {
                    return null;
                }

                /////////////////////////////////////////////////////////
                // Retrieve the notes field from the dental project document if
                // available and create/replace it for the given
                // {@link Treatment} object.
                /////////////////////////////////////////////////////////
                treatment.Notes = ProceedNotes(treatmentDoc);
                ExtendNotesByToothShades(treatment);

                /////////////////////////////////////////////////////////
                // Retrieve &lt;DueDate&gt; nodes from the dental project document if they exist and create/replace the given
                // {@link Treatment} object's due date info accordingly.
                /////////////////////////////////////////////////////////
                ProceedDueDateAndResolution(treatment, treatmentDoc);

                /////////////////////////////////////////////////////////
                // Determine if there are any bridges within the treatment.
                /////////////////////////////////////////////////////////
                IList<ToothBridge> bridges = BridgeHelper.GetBridgesInTreatment(treatment, true);

                /////////////////////////////////////////////////////////////////////////////////////////////////
                // CLEANUP PROCESSING OF REMAINING TOOTH WORKS, recover missing material information or such
                /////////////////////////////////////////////////////////////////////////////////////////////////
                OpResult _rmcRes = ApplyRecipientMaterialConfigurationToTeeth(treatment, _wpInfo2Use);
                if (!_rmcRes.Success)
                {
                    this.progressLog.Error(_rmcRes.GetErrorMessage());
                    return null;
                }

                /////////////////////////////////////////////////////////
                // Check the bridges for consistency after Tooth Work cleanup
                /////////////////////////////////////////////////////////
                var invalidBridges = BridgeHelper.UpdateAndValidateBridges(treatment, bridges);
                if (invalidBridges.Any())
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var ib in invalidBridges)
                    {
                        // Tooth ids are expected to parse as integers here; a non-numeric id
                        // throws instead of being logged.
                        sb.AppendLine(string.Join("-", ib.Select(tw => int.Parse(tw.ToothId))
                                            .OrderBy(x => x, new ToothIdComparer())
                                            .Select(t => I18nProvider.GetToothNumberForDisplay(t))));
                    }

                    this.progressLog.Warn(ConfigBase.Translation.StringFormat("SylaNex.Import.BridgeDisconnected",
                                                        sb.ToString()),
                                                        DentalProjectLoaderError.BridgeDisconnected);
                }


                /////////////////////////////////////////////////////////
                // Retrieve additional "Treatment parameters" within the
                // dental project document if available and create/replace
                // the treatment params for the given
                // {@link Treatment} object.
                /////////////////////////////////////////////////////////
                ProceedTreatmentParameters(treatmentDoc, treatment);

                /////////////////////////////////////////////////////////
                // Complete the treatment parameters not defined in the file
                // with default values or resolve contradictory values (treatmen params
                // valid only for singler jaw declared in file but work type suggest
                // two jaw export)
                /////////////////////////////////////////////////////////
                IList<TextualTreatmentParameter> treatmentParams = DAOFactory.TreatmentParameterDAO.GetItems();
                bool antagonistTypeAdded = false;
                foreach (TextualTreatmentParameter treatmentParam in treatmentParams)
                {
                    //check if old project file contains the existing treatment param
                    if (treatment.ContainsTreatmentParam(treatmentParam.ShortName))
                    {
                        ValuedTextualTreatmentParameter valuedParam = treatment.GetTreatmentParam(treatmentParam.ShortName);
                        TextualTreatmentParameterValue paramValue = treatmentParam.GetValueByKeyword(valuedParam.ValueString);

                        // A value from the file is replaced when it is not a known keyword of the
                        // parameter, or when it is flagged as disabled on a single jaw while the
                        // work spans both jaws.
                        if (paramValue == null || (paramValue.DisabledOnSingleJaw && treatment.WorkInBothJaw()))
                        {
                            string errMsg1 = valuedParam.ValueString;
                            if ("AntagonistType".Equals(treatmentParam.ShortName))
                            {
                                if(!AllowCustomAntagonistType)
                                {
                                    // For the antagonist type a wrong value is replaced by the
                                    // configured AntagonistType only when custom types are not
                                    // allowed; otherwise the unknown value stays but a warning is
                                    // still logged.
                                    valuedParam.ValueString = AntagonistType;
                                }
                            }
                            else
                            {
                                TextualTreatmentParameterValue defaultValue = (treatment.WorkInBothJaw() && treatmentParam.DefaultValueOnBothJaws != null) ?
                                treatmentParam.DefaultValueOnBothJaws : treatmentParam.DefaultValue;
                                // The both-jaw default is preferred when the work spans both jaws
                                // and such a default exists; with no default at all the value
                                // becomes null.
                                valuedParam.ValueString = defaultValue == null ? null : defaultValue.ShortName;
                            }
                            string errMsg = ConfigBase.Translation.StringFormat("SylaNex.Import.TreatmentParameterValueAdjusted", errMsg1, treatmentParam.Description, valuedParam.ValueString);
                            this.progressLog.Warn(errMsg, DentalProjectLoaderError.TreatmentParameterValueAdjusted);
                        }
                    }
                    else
                    {
                        if ("AntagonistType".Equals(treatmentParam.ShortName))
                        {
                            // Marks that the antagonist parameter was added here rather than read
                            // from the file, so that the override below does not warn about a
                            // value the file never held.
                            antagonistTypeAdded = true;
                            treatment.TreatmentParameterList.Add(new ValuedTextualTreatmentParameter()
                            {
                                ParameterString = treatmentParam.ShortName,
                                ValueString = AntagonistType,
                            });
                        }
                        else
                        {
                            TextualTreatmentParameterValue defaultValue = (treatment.WorkInBothJaw() && treatmentParam.DefaultValueOnBothJaws != null) ?
                                treatmentParam.DefaultValueOnBothJaws : treatmentParam.DefaultValue;
                            treatment.TreatmentParameterList.Add(new ValuedTextualTreatmentParameter()
                            {
                                ParameterString = treatmentParam.ShortName,
                                ValueString = defaultValue == null ? null : defaultValue.ShortName,
                            });
                        }
                    }
                }
                ValuedTextualTreatmentParameter antagonistParam = treatment.GetTreatmentParam("AntagonistType");
                // The antagonist type is forced to the configured value whenever custom types are
                // disallowed, including values that were valid keywords and so passed the loop
                // above.
                if (antagonistParam != null && !AllowCustomAntagonistType && !string.Equals(AntagonistType, antagonistParam.ValueString))
                {
                    string errMsg1 = antagonistParam.ValueString;
                    antagonistParam.ValueString = AntagonistType;
                    if (!antagonistTypeAdded)
                    {
                        TextualTreatmentParameter antagonistParamDef = treatmentParams.FirstOrDefault(x => "AntagonistType".Equals(x.ShortName));
                        string errMsg = ConfigBase.Translation.StringFormat("SylaNex.Import.TreatmentParameterValueAdjusted", errMsg1, antagonistParamDef != null ? antagonistParamDef.Description : antagonistParam.ParameterString, antagonistParam.ValueString);
                        this.progressLog.Warn(errMsg, DentalProjectLoaderError.TreatmentParameterValueAdjusted);
                    }
                }

                /////////////////////////////////////////////////////////
                // Retrieve the custom info fields for the dental project document if available and create/replace them for the given
                // {@link Treatment} object.
                /////////////////////////////////////////////////////////
                ProceedCustomInfoFields(treatmentDoc, treatment);


                //fill public WorkParams field each treatment
                treatment.UpdateWorkParams();
                treatment.ImportedFromPath = System.IO.Path.GetFileName(dentalProjectUri);
                return treatment;
            }
            return null;
        }

        private bool CheckToothShadesForTeeth(Treatment treatment)
        {
            IList<ToothWork> toothWorks = treatment.ToothList;
            if (toothWorks == null)
                return true;

            bool success = true;

            foreach (ToothWork work in toothWorks)
            {
                if ((string.IsNullOrWhiteSpace(work.ToothShadeIncisal) && !string.IsNullOrWhiteSpace(work.ToothShadeGingival)) ||
                    (!string.IsNullOrWhiteSpace(work.ToothShadeIncisal) && string.IsNullOrWhiteSpace(work.ToothShadeGingival)))
                {
                    string msg = ConfigBase.Translation.StringFormat("SylaNex.Import.ToothShadeDefinitionIncomplete", I18nProvider.GetToothNumberForDisplay(int.Parse(work.ToothId)));
                    this.progressLog.Warn(msg, DentalProjectLoaderError.ToothShadeDefinitionIncomplete);
                    success = false;
                }
            }

            return success;
        }

        private void ExtendNotesByToothShades(Treatment treatment)
        {
            ShadeManager manager = new ShadeManager(treatment.ToothList);

            foreach (ShadeScheme scheme in manager.GetSchemesAvail())
            {
                StringBuilder message = new StringBuilder();
                string toothShades = manager.GetToothShadesAsString(scheme);
                if(!string.IsNullOrWhiteSpace(toothShades))
                {
                    message.AppendLine(ConfigBase.Translation.StringFormat("ScanImportDP.Notes.ShadeScheme", scheme.Description));
                    message.AppendLine(toothShades);
                    treatment.Notes += message.ToString();
                }
            }
        }

        #endregion

        #region protected methods

        protected override WorkParamsInfo GetWorkParamsInfoIfNoDefined()
        {
            return this.RecipientWorkParamsInfo;
        }

        /// <summary>
        /// Applies the recipient material configuration to all tooth works within the given treatment instance.
        /// </summary>
        /// <param name="treatment">The treatment that owns the tooth textures for which the material configuration should be set.</param>
        /// <param name="wpInfo">The material configuration that should be set.</param>
        /// <returns>An object denoting the success of the call with an error message, if there was an issue.</returns>
        private OpResult ApplyRecipientMaterialConfigurationToTeeth(Treatment treatment, WorkParamsInfo wpInfo)
        {
            IWorkTypeDAO worktypeDAO = this.DAOFactory.WorkTypeDAO;
            ICustomWorkDefinitionDAO cwdDAO = SylaNex.DataAccess.DAOFactory.CustomWorkDefinitionDAO;
            
            OpResult res = null;
            SylaNex.Base.WorkParameters.Model.Materials.MaterialFilter _matFilter = SylaNex.DentalObjects.Utils.Utils.GetMaterialFilter(wpInfo);

            /////////////////////////////////////////////////////////
            // Process remaining tooth works
            /////////////////////////////////////////////////////////
            List<ToothWork> originalToothWorks = new List<ToothWork>(treatment.ToothList);
            treatment.ToothList.Clear();

            foreach (ToothWork hWork in originalToothWorks)
            {
                string worktypeString = hWork.WorkTypeString;
                string materialString = hWork.MaterialString;

                //check if worktype string is valid
                WorkType worktype = worktypeDAO.GetItem(worktypeString);
                if(worktype == null)
                {
                    string errMsg = ConfigBase.Translation.StringFormat("SylaNex.Import.UnknownReconstruction",
                            I18nProvider.GetToothNumberForDisplay(int.Parse(hWork.ToothId)), worktypeString);
                    this.progressLog.Error(errMsg, DentalProjectLoaderError.UnknownReconstruction);
                    return OpResult.FromError(errMsg);
                }

                WorkDefinition def = worktype.GetWorkDefinition(materialString);
               //if the free text in XML file does not match to material avail in target DB, proceed to find a viable alternative.
                
				if(def == null)
				{
					// Fallback when the material text from the file does not name a work
					// definition of this work type: a definition is looked for by material class,
					// and otherwise the first available one is taken. Only when both lookups yield
					// nothing does the tooth fail.
					def = ToothWorkHelper.FindWorkDefinitionFromMaterialClassMatchingDefaultFilterOrIfNoMatchThenFirstAvail(wpInfo, worktype, materialString);
				}
					
				if(def == null)
                {
                    string errMsg = ConfigBase.Translation.StringFormat("SylaNex.Import.NotSupportedMaterialForReconstruction",
							I18nProvider.GetToothNumberForDisplay(int.Parse(hWork.ToothId)),
							worktype.WorkName, materialString);
                    this.progressLog.Error(errMsg, DentalProjectLoaderError.NotSupportedMaterialForReconstruction);
                    return OpResult.FromError(errMsg);
                }

                // The rebuilt work keeps only tooth id, work type and the resolved material;
                // numeric, enum and textual parameters are copied from the file only where the
                // work definition declares them, so parameters the definition lacks are dropped
                // without a message.
                ToothWork newToothWork = new ToothWork()
                {
                    ToothId = hWork.ToothId,
                    WorkType = worktype,
                    Material = def.Material,
                    IsOldWork = true,
                };
                treatment.ToothList.Add(newToothWork);

                res = UpdateMaterialParametersForToothWork(newToothWork, hWork.MaterialParameterList, def);
                if (!res.Success)
                {
                    return res;
                }

                // set levels for numeric params
                foreach (NumericWorkTypeParameter _param in def.GetNumericParams(false))
                {
                    NumericToothWorkParameter newParam = new NumericToothWorkParameter();
                    newParam.TreatmentParameter = _param.Parameter;
                    double value = _param.Value;
                    NumericToothWorkParameter _pori = hWork.GetNumericParameter(_param.ShortName);
                    if(_pori != null)
                     {
                        value = (double)_pori.Value;

                        // Values from the file are clamped into the definition's range rather than
                        // rejected; for example a value of 12 with MinValue 0 and MaxValue 10 is
                        // stored as 10, and -3 becomes 0. A parameter absent from the file takes
                        // the definition's default Value unclamped.
                        if( value < _param.MinValue )
                        {
                            value = _param.MinValue;
                        }
                        else if( value > _param.MaxValue )
                        {
                            value = _param.MaxValue;
                        }                    
                    }
                    newParam.Value = value;
                    newToothWork.AddItem(newParam);
                }
                foreach (NumericEnumWorkTypeParameter _param in def.GetNumericEnumParams(false))
                {
                    NumericToothWorkParameter newParam = new NumericToothWorkParameter();
                    newParam.TreatmentParameter = _param.Parameter;
                    NumericToothWorkParameter _pori = hWork.GetNumericParameter(_param.ShortName);
                    DoubleEnumValue _vori = null;
                    // A value from the file wins over the definition default, and it is not
                    // checked against the enum's allowed values here. With neither a file value
                    // nor a default, the parameter is skipped with a log entry and no dependent
                    // chain is built for it.
                    if (_pori != null)
                    {
                        newParam.Value = _pori.Value;
                        _vori = new DoubleEnumValue() { Value = (double)_pori.Value };
                    }
                    else if (_param.Value != null)
                    {
                        newParam.Value = _param.Value.Value;
                        _vori = _param.Value;
                    }
                    else
                    {
                        _logger.Error(String.Format("Numeric enum param {0} does not have the default value specified. Skipping it for project with id {1} loaded from '{2}'",
                            _param.ShortName, treatment.ProjectGUID, this._dentalProjectUri));
                        continue;
                    }
                    newToothWork.AddItem(newParam);
                    if( _vori !=  null)
                    {
                        //handle dependent numeric enums
                        res = BuildDependentParameterChain(newParam, _param.Parameter.DependentParameters, _vori, _pori != null ? _pori.DependentParameterList : null);
                        if (!res.Success)
                        {
                            return res;
                        }
                    }
                }

                foreach (TextualWorkTypeParameter textParam in def.GetTextualParams(false))
                {
                    TextualToothWorkParameter newParam = new TextualToothWorkParameter();
                    newParam.TreatmentParameter = textParam.Parameter;
                    TextualToothWorkParameter _pori = hWork.TextualParameters.FirstOrDefault(x => x.ParameterString == textParam.Parameter.ShortName);
                    ParamTextValue _vori = null;
                    if (_pori != null)
                    {
                        // A file entry whose value did not resolve to a known text value fails the
                        // whole load instead of falling back to the default, unlike numeric
                        // values, which are clamped.
                        _vori = (ParamTextValue)_pori.Value;
                        if (_vori == null)
                        {
                            string _errMsg = ConfigBase.Translation.StringFormat("SylaNex.Import.UnknownParameterValue", I18nProvider.GetToothNumberForDisplay(int.Parse(hWork.ToothId)), _pori.Description, _pori.ValueString);
                            this.progressLog.Error(_errMsg, DentalProjectLoaderError.UnknownParameterValue);
                            return OpResult.FromError(_errMsg);
                        }
                    }
                    else
                    {
                        _vori = textParam.Value;
                    }
                    newParam.Value = _vori;
                    newToothWork.AddItem(newParam);
                    //build dependent text parameters chain
                    res = BuildDependentParameterChain(newParam, textParam.Parameter.DependentParameterList, _vori, _pori != null ? _pori.DependentParameterList : null);
                    if (!res.Success)
                    {
                        return res;
                    }
                }
            }

            return OpResult.FromSuccess();
        }

        private OpResult UpdateMaterialParametersForToothWork(ToothWork tw, IEnumerable<ValuedAbstractMaterialParameter> presets, WorkDefinition wd)
        {
            _logger.InfoFormat("Processing material parameters for tooth {0}", tw.ToothId);
            List<ValuedTextualMaterialParameter> _oldPreselectedParams = new List<ValuedTextualMaterialParameter>(presets.OfType<ValuedTextualMaterialParameter>());
            IEnumerable<string> presetShortNames = _oldPreselectedParams.Select(mp => mp.ShortName);
            IEnumerable<string> workDefShortNames = wd.Material.MaterialParameters.Select(mp => mp.ShortName);
            IEnumerable<string> unknownParameters = null;
            // Any textual material parameter in the file that the resolved material does not
            // declare fails the load; the definition's own parameters need not all appear in the
            // file, because those missing take the definition default below.
            if((unknownParameters = presetShortNames.Except(workDefShortNames)).Any())
            {
                _logger.ErrorFormat("Unknown material parameter(s) : {0}", string.Join(", ", unknownParameters));
                return OpResult.FromError(ConfigBase.Translation.StringFormat("SylaNex.Import.UnknownMaterialParameters", I18nProvider.GetToothNumberForDisplay(int.Parse(tw.ToothId)), string.Join(", ", unknownParameters)));
            }

            ValuedTextualMaterialParameter _preset = null;
            foreach (MaterialParameter matParam in wd.Material.MaterialParameters)
            {
                TextualMaterialParameterValue val = matParam.DefaultValue;
                if((_preset = _preset = _oldPreselectedParams.FirstOrDefault(mp => mp.ShortName == matParam.ShortName)) != null)
                {
                    List<TextualMaterialParameterValue> _values = new List<TextualMaterialParameterValue>();
                    if (matParam.Values != null)
                    {
                        _values.AddRange(matParam.Values);
                    }
                    // A preset value must match one of the parameter's listed values by ShortName
                    // exactly; when Values is null the list stays empty, so any preset for that
                    // parameter fails.
                    val = _values.FirstOrDefault(v => v.ShortName == _preset.ValueString);
                    if (val == null)
                    {
                        _logger.ErrorFormat("Unknown material parameter value {1} for parameter {0}", _preset.ShortName, _preset.ValueString);
                        return OpResult.FromError(ConfigBase.Translation.StringFormat("SylaNex.Import.UnknownMaterialParameterValue", _preset.Description, _preset.ValueString));
                    }
                }
                ValuedTextualMaterialParameter cpy = new ValuedTextualMaterialParameter(matParam);
                cpy.Value = val;
                tw.MaterialParameterList.Add(cpy);
            }
            return OpResult.FromSuccess();
        }

        /// <summary>
        /// Themed variation of {@link #buildDependentParameterChain( TextualToothWorkParameter, TextualDependentParameter)} that is quite equals except the creation of
        /// dental project parameter objects and the access to the parent parameter info. <br>
        /// for detail description see {@link #buildDependentParameterChain( TextualToothWorkParameter, TextualDependentParameter)}
        /// </summary>
        /// <param name="parentParam"></param>
        /// <param name="dependentParameters"></param>
        /// <param name="paramDefaultValue"></param>
        /// <returns></returns>
        private OpResult BuildDependentParameterChain(AToothWorkParameter parentParam, IEnumerable<SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentTextualParameter> dependentParameters, object paramDefaultValue, IList<TextualDependentToothWorkParameter> presets)
        {
            foreach (SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentTextualParameter depParam in dependentParameters)
            {
                // Without a matching preset the first dependent value offered for the parent's
                // value is chosen; with a preset, only the value it names is accepted, and a miss
                // is an error rather than a fallback.
                Func<SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentParamTextValue, bool> _spFilter = (e) => true;
                TextualDependentToothWorkParameter preset = null;
                if(presets != null)
                {
                    if ((preset = presets.FirstOrDefault(b => b.DependentParameterString == depParam.UniqueId)) != null)
                    {
                        _spFilter = (e) => e.ShortName == preset.DependentParamValueString;
                        // Removing the consumed preset keeps it from being matched again further
                        // down the chain, where the same list is searched.
                        presets.Remove(preset);
                    }
                }
                var p1 = depParam.GetDependentValuesFromObject(paramDefaultValue).FirstOrDefault(_spFilter);
                if (p1 != null)
                {
                    TextualDependentToothWorkParameter ta = new TextualDependentToothWorkParameter();
                    ta.DependentParameterString = depParam.ShortName;
                    ta.DependentParamValueString = p1.ShortName;
                    ta.ParentParameter = parentParam;
                    ta.DependentParameterKind = depParam.Kind;
                    parentParam.AddDependentParameter(ta);
                    // Recursion descends one dependency level per call; like the nested
                    // overload, this call propagates a failure result back to the caller.
                    var res = BuildDependentParameterChain(ta, paramDefaultValue, p1, depParam, parentParam.DependentParameterList, presets);
                    if (!res.Success)
                    {
                        return res;
                    }
                }
                else if(preset != null)
                {
                    _logger.ErrorFormat("Dependent parameter value {1} for parameter {0} could not be found in material configuration", preset.DependentParameterString, preset.DependentParamValueString);
                    string _err = ConfigBase.Translation.StringFormat("SylaNex.Import.DependentParameterValueMismatch", preset.DependentParameterString, preset.DependentParamValueString);
                    this.progressLog.Error(_err, DentalProjectLoaderError.DependentParameterValueMismatch);
                    return OpResult.FromError(new Exception(_err));
                }
            }
            return OpResult.FromSuccess();
        }

        /// <summary>
        /// for detail description see {@link #buildDependentParameterChain( TextualToothWorkParameter, TextualDependentParameter)}
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="parentParamValue"></param>
        /// <param name="parentDepValue"></param>
        /// <param name="depParam"></param>
        private OpResult BuildDependentParameterChain(TextualDependentToothWorkParameter parent, object parentParamValue, SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentParamTextValue parentDepValue,
            SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentTextualParameter depParam, IList<TextualDependentToothWorkParameter> list, IList< TextualDependentToothWorkParameter> presets)
        {
            IEnumerable<SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentTextualParameter> _depParams = Enumerable.Empty<SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentTextualParameter>();

            if (depParam.ParentDependent == null)
            {
                _depParams = depParam.GetDependentParametersFromObject(parentParamValue);
            }
            else
            {
                // Top-level dependents derive their children from the parent parameter's value,
                // deeper ones from the base value of the dependent value group chosen one level
                // up.
                _depParams = depParam.GetDependentParameters(parentDepValue.ValueGroup.BaseValueDep);
            }

            foreach (SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentTextualParameter depParamDep in _depParams)
            {
                Func<SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentParamTextValue, bool> _spFilter = (e) => true;
                TextualDependentToothWorkParameter preset = null;
                if (presets != null)
                {
                    if ((preset = presets.FirstOrDefault(x => x.DependentParameterString == depParamDep.UniqueId)) != null)
                    {
                        _spFilter = (e) => e.ShortName == preset.DependentParamValueString;
                        presets.Remove(preset);
                    }
                }
                SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent.DependentParamTextValue p1 = depParamDep.GetDependentValues(parentDepValue).FirstOrDefault(_spFilter);
                if (p1 != null)
                {
                    TextualDependentToothWorkParameter ta = new TextualDependentToothWorkParameter();
                    // Nested dependent names are dotted paths built from the parent, for example a
                    // parent "A" with a child "B" yields "A.B"; every nested entry is attached to
                    // the top-level tooth work parameter's list rather than to its direct parent.
                    ta.DependentParameterString = parent.DependentParameterString + '.' + depParamDep.ShortName;
                    ta.DependentParamValueString = p1.ShortName;
                    ta.DependentParameterKind = depParamDep.Kind;
                    ta.ParentParameter = parent.ParentParameter;
                    list.Add(ta);
                    // A mismatch found deeper is passed back up so that this level reports
                    // failure as well.
                    var res = BuildDependentParameterChain(ta, parentParamValue, p1, depParamDep, list, presets);
                    if (!res.Success)
                    {
                        return res;
                    }
                }
                else if (preset != null)
                {
                    _logger.ErrorFormat("Dependent parameter value {1} for parameter {0} could not be found in material configuration", preset.DependentParameterString, preset.DependentParamValueString);
                     string _err = ConfigBase.Translation.StringFormat("SylaNex.Import.DependentParameterValueMismatch", preset.DependentParameterString, preset.DependentParamValueString);
                    this.progressLog.Error(_err, DentalProjectLoaderError.DependentParameterValueMismatch);
                    return OpResult.FromError(new Exception(_err));
                }
            }
            return OpResult.FromSuccess();
        }

        /// <summary>
        /// Processes the ImportOrderId if defined
        /// </summary>
        /// <param name="treatment"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        protected internal bool ProceedImportOrderId(Treatment treatment, XmlDocument doc)
        {
            XmlNodeList importOrderIdNodeList = doc.GetElementsByTagName("ImportedOrderId");
            // An explicit ImportedOrderId wins; otherwise exactly one ImportedFromDevice tag
            // builds the id as "device@guid", for example "Scanner1@" followed by the GUID in "D"
            // format. Zero or several device tags leave the id already set from the document
            // unchanged.
            if (importOrderIdNodeList.Count == 0)
            {
                XmlNodeList importFromDeviceNodeList = doc.GetElementsByTagName("ImportedFromDevice");
                //.importedFromDevice is the create fallback value and should implictely create the data
                if (importFromDeviceNodeList.Count == 1)
                {
                    string device = importFromDeviceNodeList[0].InnerText;
                    //THERE ARE CASE IN EARLY XML FORMAT where no GUID will be set
                    if (!treatment.ProjectGUID.HasValue)
                    {
                        string msg = "Cannot autogenerate ImportOrderId from ImportFromDevice tag without ProjectGUID";
                        ConfigBase.Translation.TryTranslate("SylaNex.Import.MissingProjectGUIDForImportOrderId", ref msg);
                        this.ProgressLog.Error(msg, DentalProjectLoaderError.MissingProjectGUIDForImportOrderId);
                        return false;
                    }
                    treatment.ImportedOrderId = String.Format("{0}@{1}", device, treatment.ProjectGUID.GetValueOrDefault().ToString("D"));
                }
            }
            else
            {
                treatment.ImportedOrderId = importOrderIdNodeList[0].InnerText;
            }

            return true;
        }

        private OpResult ProceedPatient(XmlDocument treatmentDoc, Treatment treatment)
        {
            PatientBase patientBase = null;

            try
            { 
                patientBase = GetPatient(treatmentDoc, !this.ReadPatientID); 
            }
            catch(Exception err)
            {
                _logger.ErrorFormat("Error reading patient data: {0}", err);
                this.AddExceptionToProgressLog(err, MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPatient);
                return OpResult.FromError<DataAccess.Model.Patient>(err.Message);
            }

            if (patientBase == null)
            {
                // A missing patient is acceptable only when a fallback patient id is configured on
                // the base loader.
                if (this.UseThisPatientIDIfMissing.HasValue)
                {
                    return OpResult.FromSuccess();
                }

                _logger.Error("<Patient> tag is present, patient data processing skipped.");
                string _err = ConfigBase.Translation["SylaNex.Import.NoPatientSpecified"];
                this.progressLog.Error(_err, DentalProjectLoaderError.NoPatientSpecified);
                return OpResult.FromError(_err);
            }

            string firstName = patientBase.FirstName;
            string lastName = patientBase.LastName;
            SylaNex.DataAccess.Model.Patient patient = null;

            // A new patient object is always created from the file; the database id is copied only
            // when ReadPatientID is set, and GetPatient is then asked to read it.
            patient = new SylaNex.DataAccess.Model.Patient()
            {
                Practice = treatment.Practice,
                FirstName = firstName,
                LastName = lastName,
                DateOfBirth = patientBase.DateOfBirth,
                PatientGuid = patientBase.PatientGuid
            };

            if (this.ReadPatientID)
            {
                patient.PatientId = patientBase.PatientId;
            }

            treatment.Patient = patient;   
          
            return OpResult.FromSuccess<DataAccess.Model.Patient>(patient);
        }

        /// <summary>
        /// Proceeds the practice information from the {@link Document} object passed in and creates the practice object
        /// for the given treatment from it.
        /// </summary>
        /// <param name="doc">The {@link Document} object that represents a dental project file</param>
        /// <param name="treatment">The {@link Treatment} model object for which the practice data should be created</param>
        /// <returns>True if the practice element could be processed successfully, otherwise false</returns>
        private bool ProceedPractice(XmlDocument doc, Treatment treatment, out bool newEntry)
        {
            newEntry = false;
            PracticeBase practiceBase = null;

            try { practiceBase = GetPractice(doc, true); }
            catch (Exception err)
            {
                _logger.Error("An error occurred retrieving practice data", err);
                this.AddExceptionToProgressLog(err, MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPractice);
                return false;
            }

            // A document without practice data is not an error; the treatment simply keeps no
            // practice, and the patient created later takes that null practice.
            if (practiceBase == null)
            {
                return true;
            }

            SylaNex.DataAccess.Model.Practice practice = null;

            int practiceId = practiceBase.PracticeId;
            string practiceName = practiceBase.PracticeName;
            string practiceEmail = practiceBase.PracticeEmail;
            practiceId = practiceBase.PracticeId;
            practice = new SylaNex.DataAccess.Model.Practice()
            {
                PracticeId = practiceId,
                PracticeName = practiceName,
                EMail = practiceEmail,
                
            } ;

            treatment.Practice = practice;

            return true;
        }

        /// <summary>
        /// Encapsulates the information retrieval from the dental project xml DOM document to create/replace the given treatment's technician data.
        /// </summary>
        /// <param name="treatmentNode">the treatment XmlElement containing the technician data</param>
        /// <param name="treatment">the Treatment instance for that the technician info should be replaced/created</param>
        /// <returns>True if the technician data could be processed successfully, otherwise false</returns>
        private bool ProceedTechnician(XmlNode treatmentNode, Treatment treatment)
        {
            var technicianNode = treatmentNode.SelectSingleNode("Technician");
            var foundTechnician = false;
            int? tid = null;
            var firstName = (string)null;
            var lastName = (string)null;
            if (technicianNode != null)
            {
                if (!ProceedTechnicianId(technicianNode, out tid))
                    return false;

                var tmp = technicianNode.SelectSingleNode("TechnicianName");
                if (tmp != null)
                    lastName = tmp.InnerText.Trim();

                tmp = technicianNode.SelectSingleNode("TechnicianFirstName");
                if (tmp != null)
                    firstName = tmp.InnerText.Trim();

                // A Technician tag with no id and empty names sets no technician.
                foundTechnician = tid.HasValue || !string.IsNullOrEmpty(lastName) || !string.IsNullOrEmpty(firstName);
            }

            if (foundTechnician)
            {
                var technician = new DataAccess.Model.Technician(firstName, lastName);
                if (tid.HasValue) technician.TechnicianId = tid.Value;

                treatment.Technician = technician;
            }
            return true;
        }

        private bool ProceedTechnicianId(XmlNode node, out int? technicianId)
        {
            var idNode = node.SelectSingleNode("TechnicianId");
            technicianId = null;
            if (idNode != null)
            {
                int tmpTechId = 0;
                // A present but non-integer TechnicianId fails the load, while an absent tag is
                // allowed.
                if (int.TryParse(idNode.InnerText, out tmpTechId))
                {
                    technicianId = tmpTechId;
                }
                else
                {
                    var errMsg = "<TechnicianId> tag contains no valid (integer) technician id";
                    ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.InvalidTechnicianId", ref errMsg);
                    this.progressLog.Error(errMsg, DentalProjectLoaderError.InvalidTechnicianId);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// functional equals check on two strings, empty string will be same as a null value 
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        private static bool StringEqualsIgnoreEmpty(string s1, string s2)
        {
            // Null and empty string compare equal; otherwise this is an ordinal comparison.
            if (s1 == s2)
            {
                return true;
            }
            if (String.IsNullOrEmpty(s1) && String.IsNullOrEmpty(s2))
            {
                return true;
            }
            return String.Equals(s1, s2);
        }

        #endregion
        private class ToothIdComparer : IComparer<int>
        {
            public int Compare(int x, int y)
            {
                // Tooth numbers are compared after mapping to the extended numbering, so the
                // display order follows that mapping, not the raw numbers.
                int x1 = solverenScanManager.ToothServices.TOOTH_NUMBER_TO_EXTENDED(x);
                int y1 = solverenScanManager.ToothServices.TOOTH_NUMBER_TO_EXTENDED(y);
                return x1.CompareTo(y1);
            }
        }
    }
}
