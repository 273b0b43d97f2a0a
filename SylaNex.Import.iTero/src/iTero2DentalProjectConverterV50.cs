/*
 * Converts an imported dental scan case into a treatment. When the project file has one of the
 * configured direct-mode extensions, it is first unpacked to a temporary folder, the RX file found
 * inside becomes the project file, and then the base conversion runs. For each tooth,
 * GetToothAction maps restoration type, specification and bridge role to a work type, an optional
 * material and parameter overrides. AddToothWorks then picks a work definition, and
 * CreateToothWorkFromWorkDefinition fills its numeric, enum, textual and material parameters.
 * AddToothWorks stores the treatment's work-parameter info in _wpInfo2Use, which the textual
 * parameter conversion reads, so it must be set before tooth works are built.
 */
using DentalConfig;
using DentalConfig.Utils;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model.Treatment;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.Import.iTero.Model;
using SylaNex.Import.iTero.Model.Mappings;
using SylaNex.Import.iTero.Model.Utils;
using SylaNex.ScanImport01;
using SylaNex.ScanImport01.Plugin;
using SylaNex.ToothWorkSelection;
using WPFToothSelectionControlv2.Utils.ToothNumbering;
using GalaSoft.MvvmLight.Ioc;
using SylaNex.Import.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace SylaNex.Import.iTero
{
    /// <summary>
    /// Overrides the base converter's hooks for tooth works, notes, treatment parameters and the
    /// matrix file, and unpacks archives before handing Convert to the base class.
    /// </summary>
    public class iTero2DentalProjectConverterV50 : iTero2DentalProjectConverterBase
    {
        /// <summary>
        /// Passes every argument unchanged to the base constructor.
        /// </summary>
        public iTero2DentalProjectConverterV50(string iTeroProjectFileName,
                            string mappingDBName,
                            Func<DataAccess.Model.Laboratory, DentalObjects.LabModel, string, DataAccess.Model.Practice> queueForPracticeDelegate,
                            Func<DataAccess.Model.Laboratory, DentalObjects.LabModel, string, string, DataAccess.Model.Practice> queueForPracticeCreationDelegate,
                            iTeroConverterSettings converterSettings)
            : base(iTeroProjectFileName, mappingDBName, queueForPracticeDelegate, queueForPracticeCreationDelegate, converterSettings) { }

        /// <summary>
        /// An archive (direct mode) is unpacked first; the case is then converted from its RX file.
        /// </summary>
        public override DataAccess.Model.Treatment.Treatment Convert(DentalObjects.LabModel labModel, DataAccess.Model.Laboratory lab2Assign, ref DentalObjects.ImportStatus importStatus, ref string warnings, bool silentImport = false)
        {
            // Only the extension decides whether unpacking happens; for example, "case.ZIP"
            // matches a configured ".zip" because the comparison ignores case.
            string extension = Path.GetExtension(_iTeroProjectFileName);
            // When no direct-mode extension list is configured, the null-conditional yields null
            // and ?? false skips unpacking, so the file is converted as given.
            if (Config.ApplicationSettings.ScanImport01DirectModeExtensions?.Any(ext => string.Equals(extension, ext, StringComparison.InvariantCultureIgnoreCase)) ?? false)
            {
                // Repoints _iTeroProjectFileName and _iTeroDir at the extracted RX file, so the
                // base conversion below reads from the temporary folder instead of the archive.
                UnzipIteroProject();
            }
            return base.Convert(labModel, lab2Assign, ref importStatus, ref warnings, silentImport);
        }

        /// <summary>
        /// Each tooth gets the work type of GetToothAction and a material: the action's own, else
        /// the remembered choice for the iTero material, else the only or (when allowed) the first
        /// mapped one; a material that is not mapped falls back to the default material of the
        /// mapping, then to the work type's first.
        /// </summary>
        protected override bool AddToothWorks(DataAccess.Model.Treatment.Treatment prj, Model.TreatmentData td, StringBuilder sb, string msgToothSkipped, ref bool someDataMissed, ref DentalObjects.ImportStatus importStatus, ref string warnings, bool silentImport)
        {
            // Stored in a field because CreateToothWorkFromWorkDefinition passes it to the textual
            // parameter conversion; it has to be set before any AddToothWork call in the loop
            // below.
            _wpInfo2Use = prj.WorkParamsInfo;
            // remembered material choices exist only for definitions with a history
            var preferences = _wpInfo2Use?.HistoryId == null ? null
                : Model.Preferences.MaterialPreferenceCacheManager.GetForWorkParamsInfo(Model.Preferences.MaterialPreferenceCacheManager.BaseDir, _wpInfo2Use);
            // A treatment without teeth runs no iterations and returns true with nothing added.
            foreach (Tooth tooth in td.Teeth ?? new List<Tooth>())
            {
                // Display form of the FDI number, used only in the messages appended to sb.
                string toothNumber = I18nProvider.GetToothNumberForDisplay(tooth.FDIId);
                string toothWarning = null;
                // A null action (full implant-based denture, or a missing ImplantType parameter)
                // and an action without a work type are handled alike: the tooth is skipped and
                // someDataMissed is set.
                ToothAction ta = GetToothAction(tooth, ref toothWarning);
                if (toothWarning != null)
                {
                    // Warnings from GetToothAction are kept even when the tooth is still converted
                    // afterwards.
                    sb.AppendLine(toothWarning);
                }
                if (ta?.WorkType == null)
                {
                    someDataMissed = true;
                    sb.AppendLine(string.Format(msgToothSkipped, toothNumber));
                    continue;
                }

                // A material fixed by GetToothAction (healthy, none, denture or implant-position
                // material) wins if the work type defines it; otherwise wd stays null and the
                // mapping is consulted.
                Base.WorkParameters.Model.Materials.WorkDefinition wd = ta.Material != null ? ta.WorkType.GetWorkDefinition(ta.Material.ShortName) : null;
                if (wd == null)
                {
                    // The tooth's source material id is looked up in the case's own parameter
                    // database, and the resolver then maps it to work definitions of this work
                    // type.
                    Material material = iTeroProject.WorkParamsDB.GetMaterialForMatId(tooth.ToothMaterial);
                    MaterialResolverResult resolved = MaterialResolverHelper.FromiTeroMaterial(mappingDB, material, ta.WorkType, _wpInfo2Use);
                    // The flag means the resolver found nothing specific and returned the work
                    // type's full list instead, which is why that list's first entry serves as the
                    // last fallback below.
                    if (resolved.NoSuitableMaterialFoundProvidedFullListInstead)
                    {
                        // the material is not mapped (or mapped to nothing this work type knows)
                        someDataMissed = true;
                        // In forced-failure mode the whole conversion stops: warnings receives
                        // every message collected so far, the status becomes Error, and false is
                        // returned before any later tooth is processed.
                        if (ForceFailConversionOnMaterialNotMapped)
                        {
                            sb.AppendLine(string.Format(ConfigBase.Translation["ScanImport01.WorkDefinitionMissing"], ta.WorkType.ShortName, material?.Name));
                            warnings = sb.ToString();
                            importStatus = DentalObjects.ImportStatus.Error;
                            return false;
                        }
                        // The mapping's default material is tried first; if this work type has no
                        // definition for it, wd stays null and no message is written for that
                        // step.
                        if (!string.IsNullOrEmpty(mappingDB.DefaultReconstructionMaterial))
                        {
                            wd = ta.WorkType.GetWorkDefinition(mappingDB.DefaultReconstructionMaterial);
                            if (wd != null)
                                sb.AppendLine(ConfigBase.Translation.StringFormat("ScanImport01.iteroMaterialNotDefinedOrMapped.UseDefaultInstead", toothNumber));
                        }
                        // Example: no default material is configured and the full list holds three
                        // definitions, so the first one is used and the "use first available"
                        // message is logged for this tooth.
                        if (wd == null && resolved.MaterialList.Any())
                        {
                            wd = resolved.MaterialList[0];
                            sb.AppendLine(ConfigBase.Translation.StringFormat("ScanImport01.iteroMaterialNotDefinedOrMapped.UseFirstAvail", toothNumber));
                        }
                    }
                    else
                    {
                        // A remembered choice exists only when preferences were loaded for a
                        // definition with a history and the source material resolved; otherwise
                        // preferred is null.
                        string preferred = material == null ? null : preferences?.GetTargetMaterial(material.Id);
                        // A remembered target is used only if it is among the resolved
                        // definitions; a choice that no longer matches falls through to the rules
                        // below.
                        wd = resolved.MaterialList.FirstOrDefault(m => m.Material.ShortName == preferred);
                        // Example: the material maps to two definitions and no remembered choice
                        // matches. Unless the first-match setting is on, the import aborts with an
                        // exception carrying the case id rather than choosing between them. With
                        // one candidate, or with the setting on, the first entry is taken.
                        if (wd == null && resolved.MaterialList.Count > 1 && !Config.ApplicationSettings.ScanImport01UseFirstMaterialIfThereIsMoreThenOneMatchingInDefaultFilter)
                        {
                            throw new IteroImportNonUniqueMaterialException(td.CaseId);
                        }
                        // An empty list leaves wd null, which the check below turns into a skipped
                        // tooth.
                        wd = wd ?? resolved.MaterialList.FirstOrDefault();
                    }
                }

                // Covers every path that ended without a definition, for example an unmapped
                // material whose default and fallback list both failed.
                if (wd == null)
                {
                    someDataMissed = true;
                    sb.AppendLine(string.Format(msgToothSkipped, toothNumber));
                    continue;
                }
                // The tooth work is added by the tooth's ADA id; AddToothWork converts it to FDI.
                AddToothWork(tooth.AdaId, ta, wd, prj);
            }
            // True is returned even if teeth were skipped; callers learn of gaps through
            // someDataMissed and the messages in sb.
            return true;
        }

        /// <summary>
        /// This hook has no import-level notes or denture details, so both extra inputs are null.
        /// The denture section then appears only if clasp or to-be-removed teeth fill it.
        /// </summary>
        protected override void CreateNotes(DataAccess.Model.Treatment.Treatment t, Model.iTeroProject iTeroProject)
        {
            CreateNotes(t, iTeroProject, null, null);
        }

        /// <summary>
        /// Transforms the iTero work types, materials and params to the database-equivalents.
        /// </summary>
        /// <returns>Returns null if no action is created. If an error occured, warnings will hold a translated text of the occured error.</returns>
        private ToothAction GetToothAction(Tooth tooth, ref string warnings)
        {
            // Starts empty; the branches below set at most a work type name, a material and
            // parameter overrides, and the work type object is looked up once at the end.
            ToothAction action = new ToothAction();

            /*
             * get all values of iTero work params
             */
            Procedure procedure = iTeroProject.WorkParamsDB.GetProcedureForId(iTeroProject.TreatmentData.ProcedureId);
            // Procedure and procedure type come from the case; restoration, specification and
            // bridge role come from the tooth. The bridge role may be null, which the inlay and
            // missing branches treat separately.
            ProcedureType procedureType = iTeroProject.WorkParamsDB.GetProcedureTypeForId(iTeroProject.TreatmentData.ProcedureTypeId);
            RestorationType restorationType = iTeroProject.WorkParamsDB.GetRestorationForId(tooth.RestorationType);
            Specification specification = iTeroProject.WorkParamsDB.GetSpecificationForId(tooth.Specification);
            ToothInBridgeType toothInBridgeType = iTeroProject.WorkParamsDB.GetToothInBridgeTypeForId(tooth.TypeInBridge);

            string workTypeString = null;
            // The local helpers write to workTypeString and action of the enclosing call; a
            // healthy neighbour gets the adjacent work type and the Healthy material.
            void setupHealthyTooth()
            {
                workTypeString = ADJACENT_WORK_TYPE;
                action.Material = _daoFactory.MaterialDAO.GetItem("Healthy");
            }
            // Used for immediate dentures and partial frameworks: material and gingiva shade are
            // chosen together from what the PartialFramework work type allows; if that work type
            // is absent, neither is set.
            void setupPartialDenture()
            {
                workTypeString = "PartialFramework";

                // The shade id is optional; without it, null is passed and the helper falls back
                // to preferring the neutral "---" shade.
                DentureGingivalShade dentureGingivalShade = iTeroProject.TreatmentData?.Denture?.DentureGingivalShadeId is int gingivalShadeId
                        ? iTeroProject.WorkParamsDB.GetDentureGingivalShadeForId(gingivalShadeId)
                        : null;

                //prefer material and setup gingival shade
                Base.WorkParameters.Model.WorkType wt = _daoFactory.WorkTypeDAO.GetItem(workTypeString);
                if (wt != null)
                {
                    (string preferredGingivalShadeName, string preferredMaterial) = GetPreferredGingivalShadeAndMaterial(wt, dentureGingivalShade);

                    action.Material = _daoFactory.MaterialDAO.GetItem(preferredMaterial);
                    // No shade override is added when no parameter value matched, which leaves the
                    // work definition's own default.
                    if (preferredGingivalShadeName != null)
                    {
                        TextualParamOverwriteEntry paramOverwrite = new TextualParamOverwriteEntry()
                        {
                            Id = "MaterialProstheticGingiva",
                            Value = preferredGingivalShadeName
                        };
                        action.AddParamToOverride(paramOverwrite);
                    }
                }
            }
            // A specification-specific entry in the mapping replaces the default work type name;
            // for example, a FullContour entry with a WorkTypeId yields that id instead of
            // "AnatomicCrown". Entries without a WorkTypeId are ignored.
            string GetWorkTypeString(Specification spec, string fallback)
            {
                var mapping = mappingDB.SpecificationMappingOverride?.FirstOrDefault(item => item.SpecificationId == spec.Id);
                if (mapping?.WorkTypeId != null)
                {
                    return mapping.WorkTypeId;
                }
                return fallback;
            }
            // Each restoration type takes one branch; a type not listed here leaves workTypeString
            // null.
            if (restorationType == RestorationType.Regular)
            {
                //for restoration "Regular" only maryland bridges need an "OffsetInlay". all other specifications don't produce something.
                if (toothInBridgeType == ToothInBridgeType.Maryland)
                {
                    workTypeString = "OffsetInlay";
                }
                else
                {
                    setupHealthyTooth();
                }
            }
            else if (new[] { RestorationType.Crown, RestorationType.ImplantBased }.Contains(restorationType))
            {
                // For crowns and implant restorations, a specification not listed here, or a null
                // one, leaves workTypeString null, but the implant overrides below are still
                // collected.
                if (specification == Specification.FullContour)
                    workTypeString = GetWorkTypeString(specification, "AnatomicCrown");
                else if (specification == Specification.PFM_PFZ || specification == Specification.Veneer)
                    workTypeString = GetWorkTypeString(specification, "Coping");
                else if (specification == Specification.PFM_PFZ_CopingOnly)
                    workTypeString = GetWorkTypeString(specification, "Coping");
                else if (specification == Specification.Telescopic)
                    workTypeString = GetWorkTypeString(specification, "PrimaryTelescope");
                else if (specification == Specification.Temporary)
                    workTypeString = GetWorkTypeString(specification, "AnatomicCrown");

                //for restoration "ImplantBased" tooth scan has to be checked for ImplantType.
                if (restorationType == RestorationType.ImplantBased)
                {
                    // -1 marks an absent or invalid abutment type; it is only logged, and the
                    // lookup below still runs with it.
                    int rawAbutmentType = tooth.AbutmentType;
                    if (rawAbutmentType == -1)
                    {
                        _clog.AppendLine("Implant based restoration with no or invalid abutment type. raw abutment type {0}. tooth {1}", tooth.AbutmentType, tooth.FDIId);
                    }
                    AbutmentType abutmentType = iTeroProject.WorkParamsDB.GetAbutmentTypeForId(rawAbutmentType);
                    ImplantBasedRestorationType implantBasedRestoration = iTeroProject.WorkParamsDB.GetImplantBasedRestorationTypeForId(tooth.ImplantBasedRestorationType);

                    // Screw-retained maps to a restoration without abutment; cement or
                    // screw-cement retained maps to a custom or stock abutment according to the
                    // abutment type. Any other combination leaves implantType null and adds no
                    // override.
                    string implantType = null;
                    if (implantBasedRestoration == ImplantBasedRestorationType.ScrewRetained)
                    {
                        implantType = "WithoutAbutment";
                    }
                    else if (implantBasedRestoration == ImplantBasedRestorationType.CementRetained ||
                            implantBasedRestoration == ImplantBasedRestorationType.ScrewCementRetained)
                    {
                        if (abutmentType == AbutmentType.CustomAbutment || abutmentType == AbutmentType.CustomAbutmentTitaniumBase)
                            implantType = "CustomAbutment";
                        else if (abutmentType == AbutmentType.StockAbutment || abutmentType == AbutmentType.StockAbutmentTitaniumBase)
                            implantType = "StockAbutment";
                    }

                    // A full implant-based denture produces no tooth action at all. The check sits
                    // after implantType is computed but before any override is added, so no partly
                    // filled action is returned.
                    if (procedureType == ProcedureType.FullDentureImplantBased)
                    {
                        return null;
                    }

                    if (implantType != null)
                    {
                        TextualParamOverwriteEntry implantTypeOverride = new TextualParamOverwriteEntry()
                        {
                            Id = "ImplantType",
                            Value = implantType
                        };
                        action.AddParamToOverride(implantTypeOverride);

                        // Abutment material from the source case; it is used only to preselect
                        // MaterialAbutment below.
                        Material material = iTeroProject.WorkParamsDB.GetMaterialForMatId(tooth.AbutmentMaterial);

                        //preselect a preferred material for the abutment material, so the design center can find a default for the abutment material
                        TextualParameter implantTypeParameter = _daoFactory.WorkParameterDAO.GetItem("ImplantType") as TextualParameter;
                        // Without the ImplantType parameter the implant settings cannot be
                        // expressed, so the tooth gets no action and a translated warning.
                        if (implantTypeParameter == null)
                        {
                            warnings = ConfigBase.Translation["ScanImport01.RestorationTypeImplantBasedNotSupport"];
                            return null;
                        }

                        // Of the MaterialAbutment values that depend on ImplantType, the list tied
                        // to the chosen implant type (for example CustomAbutment) is taken; it is
                        // null if no entry references that type.
                        IList<DependentParamTextValue> dependentMaterials = implantTypeParameter.FindDependentParamById("MaterialAbutment")
                                                                                        .DependentValues
                                                                                        .Where(dv => dv.ValueReference == implantType)
                                                                                        .Select(a => a.ValueList)
                                                                                        .FirstOrDefault();

                        // Preselection needs both a source material and a non-empty list of
                        // allowed materials; otherwise the abutment material is left to the work
                        // definition's default.
                        if (material != null && dependentMaterials != null && dependentMaterials.Count > 0)
                        {
                            //map abutment material to SylaNex classes
                            List<string> materialClassesThatShouldBePreselected = mappingDB.GetMaterialClassListForiTeroMaterial(material.Id)
                                                                            ?? new List<string>();

                            //find materials in SylaNex that belong to the classes that should be preselected
                            List<string> materialsThatFitClasses = _daoFactory.MaterialDAO.FindMaterialsByMaterialClass(materialClassesThatShouldBePreselected);

                            //take the first material that belongs to a mapped class
                            var matToOverride = dependentMaterials.Where(a => materialsThatFitClasses.Contains(a.ShortName)).ToList().FirstOrDefault();
                            // Example: the source material maps to class A, and the allowed
                            // abutment materials are M1 (class B) and M2 (class A), so M2 is
                            // chosen. If none fits, no override is added.
                            if (matToOverride != null)
                            {
                                implantTypeOverride = new TextualParamOverwriteEntry()
                                {
                                    Id = "MaterialAbutment",
                                    Value = matToOverride.ShortName
                                };
                                action.AddParamToOverride(implantTypeOverride);
                            }
                        }
                    }
                }
            }
            else if (new[] { RestorationType.Inlay, RestorationType.Onlay }.Contains(restorationType))
            {
                // An inlay or onlay without a bridge role is a plain anatomic inlay. With a role,
                // only Inlay or Onlay is considered, and other roles or specifications leave the
                // work type unset.
                if (toothInBridgeType == null)
                {
                    workTypeString = "AnatomicInlay";
                }
                else if (toothInBridgeType == ToothInBridgeType.Inlay || toothInBridgeType == ToothInBridgeType.Onlay)
                {
                    if (specification == Specification.FullContour)
                        workTypeString = "AnatomicInlay";
                    else if (specification == Specification.PFM_PFZ || specification == Specification.PFM_PFZ_CopingOnly || specification == Specification.Veneer)
                        workTypeString = "OffsetInlay";
                }
            }
            else if (restorationType == RestorationType.SupportingTooth)
            {
                setupHealthyTooth();
            }
            else if (restorationType == RestorationType.ToBeRemoved)
            {
                // A tooth to be removed gets work only in an immediate removable denture, where it
                // carries the partial denture setup; in all other cases it stays without a work
                // type and is skipped.
                if (procedure == Procedure.DentureRemovable && procedureType == ProcedureType.ImmediateDenture)
                {
                    setupPartialDenture();
                }
            }
            else if (restorationType == RestorationType.Clasp)
            {
                setupHealthyTooth();
            }
            else if (restorationType == RestorationType.ImplantPosition)
            {
                // An implant position gets an anatomic crown without abutment, using the work
                // type's first material; if the work type is not found, no material or override is
                // set.
                workTypeString = "AnatomicCrown";
                Base.WorkParameters.Model.WorkType wt = _daoFactory.WorkTypeDAO.GetItem(workTypeString);
                if (wt != null)
                {
                    action.Material = wt.UsedMaterials.FirstOrDefault()?.Material;
                    var implantTypeOverride = new TextualParamOverwriteEntry()
                    {
                        Id = "ImplantType",
                        Value = "WithoutAbutment"
                    };
                    action.AddParamToOverride(implantTypeOverride);
                }
            }
            else if (restorationType == RestorationType.VeneerLaminates)
            {
                workTypeString = "Veneer";
            }
            else if (restorationType == RestorationType.Missing)
            {
                // For a missing tooth, a removable partial framework procedure takes precedence
                // over any bridge role.
                if (procedure == Procedure.DentureRemovable && procedureType == ProcedureType.PartialDentureFramework)
                {
                    setupPartialDenture();
                }
                else if (toothInBridgeType != null)
                {
                    if (toothInBridgeType == ToothInBridgeType.Pontic)
                    {
                        if (specification == Specification.FullContour)
                        {
                            workTypeString = "AnatomicPontic";
                        }
                        else if (specification == Specification.PFM_PFZ || specification == Specification.PFM_PFZ_CopingOnly || specification == Specification.Veneer)
                        {
                            workTypeString = "ReducedPontic";
                        }
                        else if (specification == Specification.Temporary)
                        {
                            // Temporary pontics are provisional only inside an eggshell bridge;
                            // IsInBridge is tested first, so Bridge is read only for teeth that
                            // belong to one.
                            if (tooth.IsInBridge && tooth.Bridge.IsEggshellBridge)
                            {
                                workTypeString = "ProvisionalPontic";
                            }
                            else
                            {
                                workTypeString = "AnatomicPontic";
                            }
                        }
                    }
                    else if (toothInBridgeType == ToothInBridgeType.Missing)
                    {
                        workTypeString = "MissingTooth";
                        action.Material = _daoFactory.MaterialDAO.GetItem("None");
                    }
                }
                else
                {
                    // With no bridge role at all, the gap is recorded as a missing tooth with the
                    // None material.
                    workTypeString = "MissingTooth";
                    action.Material = _daoFactory.MaterialDAO.GetItem("None");
                }
            }
            else if (restorationType == RestorationType.MockupTooth)
            {
                workTypeString = "MockupTooth";
            }
            else if (restorationType == RestorationType.EggShell)
            {
                workTypeString = "ProvisionalCrown";
            }

            // One lookup serves all branches. When no branch set a name, WorkType is whatever
            // GetItem returns for null, and AddToothWorks skips the tooth whenever WorkType is
            // null.
            action.WorkType = _daoFactory.WorkTypeDAO.GetItem(workTypeString);

            return action;
        }

        /// <summary>
        /// Picks the gingiva shade value and the material for a denture. Each value of the
        /// MaterialProstheticGingiva parameter is paired with every material in its restriction
        /// that the work type also uses, and the pairs are ranked by restriction first and shade
        /// second.
        /// </summary>
        private (string preferredGingivalShadeName, string preferredMaterial) GetPreferredGingivalShadeAndMaterial(Base.WorkParameters.Model.WorkType wt, DentureGingivalShade dentureGingivalShade)
        {
            // Each known shade prefers both its printed and its milled variant; both count equally
            // in the shade rank.
            Dictionary<DentureGingivalShade, string[]> preferredGingivalShades = new Dictionary<DentureGingivalShade, string[]>()
            {
                { DentureGingivalShade.LightPink, new string[] { "3DPrint_Base_Color_LightPink", "Mill_Base_Color_LightPink" } },
                { DentureGingivalShade.LightReddishPink, new string[] { "3DPrint_Base_Color_LightReddishPink", "Mill_Base_Color_LightReddishPink" } },
                { DentureGingivalShade.OriginalPink, new string[] { "3DPrint_Base_Color_OriginalPink", "Mill_Base_Color_OriginalPink" } },
                { DentureGingivalShade.DarkPink, new string[] { "3DPrint_Base_Color_DarkPink", "Mill_Base_Color_DarkPink" } }
            };

            string[] preferedGingivalShadeName;
            // An unknown or missing shade prefers only the neutral "---" value, so the shade rank
            // becomes 0 for "---" and 2 for everything else.
            if (dentureGingivalShade == null || !preferredGingivalShades.ContainsKey(dentureGingivalShade))
            {
                preferedGingivalShadeName = new string[] { "---" };
            }
            else
            {
                preferedGingivalShadeName = preferredGingivalShades[dentureGingivalShade];
            }

            //get defined parameter
            TextualParameter iTeroGingivalParameter = _daoFactory.WorkParameterDAO.GetItem("MaterialProstheticGingiva") as TextualParameter;
            // Without the parameter no preference exists and (null, null) is returned, so the
            // caller adds no shade override.
            if (iTeroGingivalParameter == null)
            {
                return (null, null);
            }

            //get order by priority
            List<string> possibleMaterialsForWorkType = wt.UsedMaterials.Select(wd => wd.Material.ShortName).ToList();
            (string preferredParameter, string preferedRestriction, string preferredMaterial) =
                iTeroGingivalParameter.ParameterList
                .SelectMany(p => p.MaterialRestriction.MaterialList.Where(m => possibleMaterialsForWorkType.Contains(m)).Select(mat => (p.ShortName, p.MaterialRestriction.Name, mat)))
                .OrderBy(k => SortByMaterialRestriction(k.Name))
                .ThenBy(k => SortByPreferredGingivalShapeList(k.ShortName, preferedGingivalShadeName))
                .ToList()
                .FirstOrDefault();

            // Example with LightPink: candidates (3DPrint_Base_Color_DarkPink, 3DPrint_Base) and
            // (Mill_Base_Color_LightPink, Mill_Base) rank (0,2) and (1,0), so the printed dark
            // pink wins because restriction outranks shade. No candidates give the default tuple,
            // so both results are null.
            return (preferredParameter, preferredMaterial);
        }

        /// <summary>
        /// Lower ranks win: printed bases come before milled ones, then the unrestricted "---",
        /// then any other restriction name.
        /// </summary>
        internal static int SortByMaterialRestriction(string materialRestrictionName)
        {
            switch (materialRestrictionName)
            {
                case "3DPrint_Base": return 0;
                case "Mill_Base": return 1;
                case "---": return 2;
                default: return 3;
            }
        }

        /// <summary>
        /// Ranks a shade value 0 if it is preferred, 1 if it is the neutral "---" and 2 otherwise;
        /// OrderBy and ThenBy are stable, so ties keep the parameter's own order.
        /// </summary>
        internal static int SortByPreferredGingivalShapeList(string gingivalShade, string[] preferredGingivalShades)
        {
            if (preferredGingivalShades.Contains(gingivalShade)) return 0;
            else if (gingivalShade == "---") return 1;
            else return 2;
        }

        /// <summary>
        /// Extracts the archive into a fresh timestamped folder under the temp path and repoints
        /// the project file and directory at the RX file found inside. Every failure throws an
        /// iTeroException, and the project file name is changed only after a file was found.
        /// </summary>
        private void UnzipIteroProject()
        {
            //specify a temporary path to unzip the iTero project to
            string tmpDir = null;
            // A failure to determine the temp path is reported with the full chain of inner
            // exception messages.
            try
            {
                tmpDir = Path.GetTempPath();
            }
            catch (Exception e)
            {
                throw new iTeroException("Temp:" + ExceptionHelper.GetExceptionMessageIncludingInnerExceptions(e));
            }
            // A timestamp down to ten-thousandths of a second keeps repeated imports of the same
            // project in separate folders; invariant culture fixes the digit format.
            string tmpProjectFolder = DateTime.Now.ToString("yyyyMMddHHmmssffff", CultureInfo.InvariantCulture);
            string projectName = Path.GetFileNameWithoutExtension(_iTeroProjectFileName);
            // The subpath uses backslash separators and ends in one, so the folder itself is the
            // extraction target.
            string tmpProjectPath = Path.Combine(tmpDir, $"welnodor\\sylanex\\scanimport01\\{projectName}-{tmpProjectFolder}\\");

            /*
                * Try opening the zip archive and extracting its contents.
                */
            bool zipHasEncryption = false;
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(_iTeroProjectFileName))
                {
                    //If the iTero zip file is encrypted ZipFile.ExtractToDirectory() will not throw an exception
                    //but rather silently write all files with 0 bytes.
                    //Therefore we have to test if any entry is encrypted before calling ZipFile.ExtractToDirectory().
                    zipHasEncryption = archive.Entries.Any(entry => entry.IsEncrypted);
                    // Overwrite is enabled, so existing files with the same names in the target
                    // folder are replaced.
                    if (!zipHasEncryption)
                        archive.ExtractToDirectory(tmpProjectPath, true);
                }
                // Recorded even for an encrypted archive, since the encryption error is raised
                // only after this block.
                _extractDir = tmpProjectPath;
            }
            catch (Exception readException)
            {
                // Open and extract failures are traced with their details but rethrown with a
                // fixed key string, so the caller sees a stable message.
                Trace.WriteLine("ScanImport01.ErrorExtractingFiles");
                Trace.WriteLine(ExceptionHelper.GetExceptionMessageIncludingInnerExceptions(readException));
                throw new iTeroException("ScanImport01.ErrorExtractingFiles");
            }
            // Thrown outside the try, so the catch above does not replace it with the generic
            // extraction error.
            if (zipHasEncryption)
            {
                throw new iTeroException("ScanImport01.InvalidEncryption");
            }

            /*
                * Check if files are included in subfolder of scan
                */
            var file = (string)null;
            if (file == null)
            {
                // The RX-only template comes from the SimpleIoc container; the first extracted
                // file in any subfolder whose name matches it becomes the project file, and the
                // order of Directory.GetFiles decides between several matches.
                WildcardTemplateExpanderHelper wildcardTemplateExpander = SimpleIoc.Default.GetInstance<WildcardTemplateExpanderHelper>(
                WildcardTemplateExpanderHelper.KEY_PROCEDURE_RX_ONLY);
                if (wildcardTemplateExpander != null)
                {
                    file = Directory.GetFiles(tmpProjectPath, "*.*", System.IO.SearchOption.AllDirectories).FirstOrDefault(f => wildcardTemplateExpander.IsFileMatching(Path.GetFileName(f)));
                }
            }

            // Also reached when no template instance is available, since file then stays null.
            if (string.IsNullOrEmpty(file))
            {
                //otherwise scanimport service balk about a new project arrived without content (content is in the sub folder)
                throw new iTeroException("ScanImport01: No Project File found!");
            }
            _clog.AppendLine("updated project file {0} to {1}", _iTeroProjectFileName, file);
            _iTeroProjectFileName = file;
            // Logged before _iTeroDir is reassigned, so the message shows the old and the new
            // directory.
            _clog.AppendLineAndSave("updated project location {0} to {1}", _iTeroDir, Path.GetDirectoryName(_iTeroProjectFileName));

            // The directory of the found file, which may be a subfolder of the extraction folder.
            _iTeroDir = Path.GetDirectoryName(_iTeroProjectFileName);
        }

        /// <summary>
        /// Converts the tooth's ADA number to FDI and appends the resulting tooth work to the
        /// treatment's list, passing the treatment's practice for custom defaults.
        /// </summary>
        private void AddToothWork(int adaId,
            ToothAction ta,
            Base.WorkParameters.Model.Materials.WorkDefinition wd, DataAccess.Model.Treatment.Treatment treatment)
        {
            var toothId = ADAToothNumbering.ADA2FDI(adaId + "");
            DataAccess.Model.Treatment.ToothWork tw = CreateToothWorkFromWorkDefinition(
                                            ta,
                                            wd,
                                            toothId,
                                            treatment.Practice);
            treatment.ToothList.Add(tw);
        }

        /// <summary>
        /// Additional parameters that have to be set for a treatment will be handled here.
        /// </summary>
        protected override void ProceedTreatmentParameters(DataAccess.Model.Treatment.Treatment t, Model.iTeroProject iTeroProject)
        {
            /*
             * AntagonistAgainstMaxilla
             */
            Antagonist antagonist = mappingDB.AntagonistSettings
                                                .GetAntagonistForAntagonistJawType(t.WorkInBothJaw()
                                                    ? AntagonistJawTypes.BothJaws
                                                    : AntagonistJawTypes.SingleJaw);
            // The antagonist entry depends only on whether the treatment has work in both jaws;
            // its value comes from the mapping's antagonist settings under the configured
            // parameter id.
            var antagMat = new ValuedTextualTreatmentParameter
            {
                ParameterString = mappingDB.AntagonistSettings.ParamId,
                ValueString = antagonist.ValueString
            };

            // An existing parameter with the same short name is updated in place instead of being
            // added again, so this step never creates a second antagonist entry.
            if (!t.ContainsTreatmentParam(antagMat.ShortName))
            {
                t.TreatmentParameterList.Add(antagMat);
            }
            else
            {
                var oldAntag = t.TreatmentParameterList.First(a => a.ShortName.Equals(antagMat.ShortName));
                if (oldAntag != null)
                {
                    oldAntag.ValueString = antagonist.ValueString;
                }
            }
        }

        /// <summary>
        /// Builds t.Notes. Case id, due date, shipping address, import notes and additional
        /// information come first. Then come per-tooth sections, each a translated header plus its
        /// collected tooth infos, appended only when it has content. Only case data is read; the
        /// tooth works are not used.
        /// </summary>
        private void CreateNotes(DataAccess.Model.Treatment.Treatment t, Model.iTeroProject iTeroProject, string treatmentLevelNotesFromImport, string dentureDetails)
        {
            Model.Procedure procedure = iTeroProject.WorkParamsDB.GetProcedureForId(iTeroProject.TreatmentData.ProcedureId);
            Model.ProcedureType procedureType = iTeroProject.WorkParamsDB.GetProcedureTypeForId(iTeroProject.TreatmentData.ProcedureTypeId);

            StringBuilder trmtNotes = new StringBuilder();

            #region trmtNotes
            Model.TreatmentData td = iTeroProject.TreatmentData;
            // Each label starts as English text, and TryTranslate may replace it through ref.
            string trmtConstName = "";

            if (!string.IsNullOrEmpty(td.CaseId))
            {
                trmtConstName = "Case ID";
                ConfigBase.Translation.TryTranslate("ScanImport01.Notes.CaseId", ref trmtConstName);
                // Example: case id 123 with the untranslated label gives the line "Case ID:123",
                // followed by an empty line.
                trmtNotes.AppendLine(string.Format("{0}:{1}", trmtConstName, td.CaseId));
                trmtNotes.AppendLine();
            }

            //due date
            DateTime? ddt = td.GetDueDateAsDateTime();
            if (ddt.HasValue)
            {
                trmtConstName = "Due date";
                ConfigBase.Translation.TryTranslate("ScanImport01.Notes.DueDate", ref trmtConstName);
                trmtNotes.AppendLine(trmtConstName + ":");
                // A short date in the current culture's format.
                trmtNotes.AppendLine(ddt.Value.ToShortDateString());
                trmtNotes.AppendLine();
            }

            if (!string.IsNullOrEmpty(td.ShippingAddress))
            {
                //shipping address
                trmtNotes.AppendLine(ConfigBase.Translation.StringFormat("ScanImport01.Notes.ShippingAddress", td.ShippingAddress));
                trmtNotes.AppendLine();
            }

            // Import-level notes are trimmed and added only when they contain more than
            // whitespace; the override hook passes null, so this step is skipped there.
            if (!string.IsNullOrWhiteSpace(treatmentLevelNotesFromImport))
            {
                trmtNotes.AppendLine(treatmentLevelNotesFromImport.Trim());
                trmtNotes.AppendLine();
            }

            //notes
            if (td.Notes != string.Empty)
            {
                trmtConstName = "Additional information";
                ConfigBase.Translation.TryTranslate("ScanImport01.Notes.AdditionalInfo", ref trmtConstName);
                trmtNotes.AppendLine(trmtConstName + ":");
                trmtNotes.AppendLine(td.Notes);
                trmtNotes.AppendLine();
            }
            #endregion

            StringBuilder sbSpec = new StringBuilder();
            StringBuilder sbPonticDesign = new StringBuilder();
            StringBuilder sbColorSchema = new StringBuilder();
            StringBuilder sbMargin = new StringBuilder();
            StringBuilder sbImplant = new StringBuilder();
            StringBuilder sbDetails = new StringBuilder();
            StringBuilder sbJobDetails = new StringBuilder();
            StringBuilder sbImplantPlanningInfo = new StringBuilder();
            StringBuilder sbImplantSuprastructure = new StringBuilder();
            StringBuilder sbDentureDetails = new StringBuilder();

            // Set when any tooth carries an implant type; the implant section has no cache and is
            // appended on this flag alone.
            bool hadImplant = false;
            // Every section builder starts with its translated header and a colon; the color
            // section also gets the case's shade system directly below it.
            string translation = "Implant planning info";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ImplantPlanning", ref translation);
            sbImplantPlanningInfo.AppendLine(translation + ":");
            translation = "Specification";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.Specification", ref translation);
            sbSpec.AppendLine(translation + ":");
            translation = "Color schema";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ColorSchema", ref translation);
            sbColorSchema.AppendLine(translation + ":");
            sbColorSchema.AppendLine(td.ToothShadeSystem);
            translation = "Materials";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.UsedMaterials", ref translation);
            sbDetails.AppendLine(translation + ":");
            translation = "Margin design";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.MarginDesign", ref translation);
            sbMargin.AppendLine(translation + ":");
            translation = "Implant";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.Implant", ref translation);
            sbImplant.AppendLine(translation + ":");
            translation = "Implant Suprastructure";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ImplantBasedReconstructionInfo.Header", ref translation);
            sbImplantSuprastructure.AppendLine(translation + ":");
            translation = "Pontic design";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.PonticDesign", ref translation);
            sbPonticDesign.AppendLine(translation + ":");
            translation = "BridgeDetails";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.BridgeDetails", ref translation);
            sbJobDetails.AppendLine(translation + ":");
            translation = "Denture details";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.DentureDetails", ref translation);
            sbDentureDetails.AppendLine(translation + ":");

            /*
             * The denture blocks could contain a number of reports depending on the case
             */
            if (!string.IsNullOrEmpty(dentureDetails))
            {
                // Extra denture details come before the clasp and to-be-removed entries that are
                // added to this section later.
                sbDentureDetails.AppendLine(dentureDetails.Trim());
            }

            //used materials
            ToothInfo2ToTeethCache materialCache = new ToothInfo2ToTeethCache();
            //used colorschema
            ToothInfo2ToTeethCache colorSchemaCache = new ToothInfo2ToTeethCache();
            //used margin
            ToothInfo2ToTeethCache marginCache = new ToothInfo2ToTeethCache();
            //implant planning information
            ToothInfo2ToTeethCache implantPlanningInfoCache = new ToothInfo2ToTeethCache();
            //implant suprastructure information
            ToothInfo2ToTeethCache implantSuprastructureCache = new ToothInfo2ToTeethCache();
            //pontic design
            ToothInfo2ToTeethCache ponticDesignCache = new ToothInfo2ToTeethCache();
            //clasp vs remove
            ToothInfo2ToTeethCache clapsVsRemoveCache = new ToothInfo2ToTeethCache();

            // Each cache collects info and tooth pairs for one section; materials, colors and
            // margins use display tooth names, and the other caches use the raw FDI id.
            ToothInfo2ToTeethCache jobDetailsCache = new ToothInfo2ToTeethCache();
            //specifications
            ToothInfo2ToTeethCache specificationCache = new ToothInfo2ToTeethCache();

            //iterate over all teeth, which have a job to create notes when necessary
            foreach (Tooth tooth in td.Teeth)
            {
                // Every tooth of the case is visited, including ones that received no tooth work.
                RestorationType restoration = iTeroProject.WorkParamsDB.GetRestorationForId(tooth.RestorationType);

                var toothName = I18nProvider.GetToothNumberForDisplay(tooth.FDIId);

                // shades accumulates " label=value" pieces, and shade is reused as the assignment
                // target inside each test.
                string shades = "";
                string shade = "";

                //Note: Colorschema
                if (!string.IsNullOrEmpty(shade = tooth.IncisalShade))
                {
                    translation = "Incisal shade";
                    ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ColorSchema.IncisalShade", ref translation);
                    shades += $" {translation}={shade}";
                }
                if (!string.IsNullOrEmpty(shade = tooth.MiddleShade))
                {
                    translation = "Middle shade";
                    ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ColorSchema.MiddleShade", ref translation);
                    shades += $" {translation}={shade}";
                }
                if (!string.IsNullOrEmpty(shade = tooth.GingivalShade))
                {
                    translation = "Gingival shade";
                    ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ColorSchema.GingivalShade", ref translation);
                    shades += $" {translation}={shade}";
                }
                if (!string.IsNullOrEmpty(shade = tooth.DieShade))
                {
                    translation = "Die shade";
                    ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ColorSchema.DieShade", ref translation);
                    shades += $" {translation}={shade}";
                }
                if (!string.IsNullOrEmpty(shade = tooth.IngotShade))
                {
                    translation = "Blank color";
                    ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ColorSchema.IngotShade", ref translation);
                    shades += $" {translation}={shade}";
                }
                // Example: incisal A1 and die B2 give " Incisal shade=A1 Die shade=B2" with the
                // default labels; a tooth without shades adds nothing.
                if (!string.IsNullOrEmpty(shades))
                {
                    colorSchemaCache.AddToothInfoToothPair(shades, toothName);
                }

                //Note: Materials
                if (tooth.ToothMaterial != -1)
                {
                    Material m = iTeroProject.WorkParamsDB.GetMaterialForMatId(tooth.ToothMaterial);
                    materialCache.AddToothInfoToothPair(m.Name, toothName);
                }

                //Note: margin design
                if (!string.IsNullOrEmpty(tooth.MarginDesignInt) || !string.IsNullOrEmpty(tooth.MarginDesignExt))
                {
                    // Either side alone is enough; for example, only an external margin "chamfer"
                    // gives " vestibular=chamfer".
                    string value = "";
                    if (!string.IsNullOrEmpty(tooth.MarginDesignInt))
                    {
                        translation = "internal";
                        ConfigBase.Translation.TryTranslate("ScanImport01.Notes.MarginDesign.Int", ref translation);
                        value += $" {translation}={tooth.MarginDesignInt}";
                    }
                    if (!string.IsNullOrEmpty(tooth.MarginDesignExt))
                    {
                        translation = "vestibular";
                        ConfigBase.Translation.TryTranslate("ScanImport01.Notes.MarginDesign.Ext", ref translation);
                        value += $" {translation}={tooth.MarginDesignExt}";
                    }
                    marginCache.AddToothInfoToothPair(value, toothName);
                }

                //implant
                if (tooth.ImplantType.HasValue)
                {
                    // The flag is set even if the implant type id is unknown and no line is
                    // written for the tooth.
                    hadImplant = true;
                    ImplantType implantType = iTeroProject.WorkParamsDB.GetImplantTypeForImplantId(tooth.ImplantType.Value);
                    if (implantType != null)
                    {
                        sbImplant.AppendLine(string.Format("{0}: {1}", toothName, implantType.Name));
                    }
                }

                #region ImplantPlanningInfo
                if (restoration == RestorationType.ImplantBased)
                {
                    ImplantBasedRestorationType implantBasedRestoration = iTeroProject.WorkParamsDB.GetImplantBasedRestorationTypeForId(tooth.ImplantBasedRestorationType);
                    int rawAbutmentType = tooth.AbutmentType;
                    if (rawAbutmentType == -1)
                    {
                        _clog.AppendLine("Implant based restoration with no or invalid abutment type. raw abutment type {0}. tooth {1}", tooth.AbutmentType, tooth.FDIId);
                    }
                    AbutmentType abutmentType = iTeroProject.WorkParamsDB.GetAbutmentTypeForId(rawAbutmentType);

                    // When no suprastructure type is specified, a "not specified" note is added,
                    // except for full implant-based dentures, for which GetToothAction creates no
                    // tooth work either.
                    if (implantBasedRestoration == null)
                    {
                        if (procedureType != ProcedureType.FullDentureImplantBased)
                        {
                            string notes = ConfigBase.Translation["ScanImport01.Notes.ImplantBasedReconstructionInfo.SuprastructureNotSpecified"];
                            implantSuprastructureCache.AddToothInfoToothPair(notes, toothName);
                        }
                    }
                    else if (implantBasedRestoration == ImplantBasedRestorationType.ScrewRetained)
                    {
                        // A screw-retained restoration needs no abutment info, so its translated
                        // name is the whole note.
                        string notes = implantBasedRestoration.Name;
                        ConfigBase.Translation.TryTranslate(implantBasedRestoration.TranslationKey, ref notes);
                        implantSuprastructureCache.AddToothInfoToothPair(notes, toothName);
                    }
                    else
                    {
                        // Cement-type restorations describe restoration, abutment and abutment
                        // material in one templated line; an abutment material id of 0 or less is
                        // shown as "---".
                        if (abutmentType != null)
                        {
                            string abutmentName = abutmentType.Name;
                            ConfigBase.Translation.TryTranslate(abutmentType.TranslationKey, ref abutmentName);

                            Material abutmentMaterial = iTeroProject.WorkParamsDB.GetMaterialForMatId(tooth.AbutmentMaterial);
                            string materialName = "---";

                            if (abutmentMaterial != null && abutmentMaterial.Id > 0)
                            {
                                materialName = abutmentMaterial.Name;
                                ConfigBase.Translation.TryTranslate(abutmentMaterial.TranslationKey, ref materialName);
                            }

                            string implantBasedRestorationName = implantBasedRestoration.Name;
                            ConfigBase.Translation.TryTranslate(implantBasedRestoration.TranslationKey, ref implantBasedRestorationName);

                            var r = string.Format(ConfigBase.Translation["ScanImport01.Notes.ImplantBasedReconstructionInfo.ImplantBasedDescription"],
                                implantBasedRestorationName, abutmentName, materialName);
                            implantSuprastructureCache.AddToothInfoToothPair(r, toothName);
                        }
                        else
                        {
                            // Without an abutment type, only the restoration's translation is
                            // recorded.
                            implantSuprastructureCache.AddToothInfoToothPair(ConfigBase.Translation[implantBasedRestoration.TranslationKey], toothName);
                        }
                    }
                }

                #endregion

                #region specs
                // Only coping-only and temporary specifications produce notes; other
                // specifications add nothing.
                Specification spec = iTeroProject.WorkParamsDB.GetSpecificationForId(tooth.Specification);
                if (spec != null)
                {
                    if (spec == Specification.PFM_PFZ_CopingOnly)
                    {
                        translation = "Framework only. DO NOT ADD LAYERING MATERIAL";
                        ConfigBase.Translation.TryTranslate("ScanImport01.Notes.Specification.FrameworkOnly", ref translation);
                        specificationCache.AddToothInfoToothPair(translation, tooth.FDIId.ToString());
                    }
                    else if (spec == Specification.Temporary)
                    {
                        translation = "Temporary";
                        ConfigBase.Translation.TryTranslate("ScanImport01.Notes.Specification.Temporary", ref translation);
                        specificationCache.AddToothInfoToothPair(translation, tooth.FDIId.ToString());
                    }
                }

                // In implant planning cases, implant positions are marked implant-only and
                // supporting teeth are marked as supports for the surgical guide.
                if (procedure == Procedure.ImplantPlanning)
                {
                    if (restoration == RestorationType.ImplantPosition)
                    {
                        translation = "Implant only. Do not design restoration";
                        ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ImplantPlanning.ImplantOnly", ref translation);

                        implantPlanningInfoCache.AddToothInfoToothPair(translation, tooth.FDIId.ToString());
                    }
                    else if (restoration == RestorationType.SupportingTooth)
                    {
                        translation = "Supporting tooth for surgical guide";
                        ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ImplantPlanning.SupportingTooth", ref translation);
                        implantPlanningInfoCache.AddToothInfoToothPair(translation, tooth.FDIId.ToString());
                    }
                }
                #endregion

                #region restoration type
                /*
                 * restoration types are clasp, toberemoved, residualroot
                 */
                if (restoration == RestorationType.Clasp)
                {
                    // Clasp and to-be-removed teeth go into the cache of the denture section.
                    translation = "Clasp";
                    ConfigBase.Translation.TryTranslate("ScanImport01.Notes.Clasp", ref translation);
                    clapsVsRemoveCache.AddToothInfoToothPair(translation, tooth.FDIId.ToString());
                }
                else if (restoration == RestorationType.ToBeRemoved)
                {
                    translation = "To be removed";
                    ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ToBeRemoved", ref translation);
                    clapsVsRemoveCache.AddToothInfoToothPair(translation, tooth.FDIId.ToString());
                }
                #endregion

                #region pontic design
                // Any pontic design found for the tooth is noted, whatever its restoration type.
                var ponticDesign = iTeroProject.WorkParamsDB.GetPonticDesignForId(tooth.PonticDesign);
                if (ponticDesign != null)
                {
                    string theValue = ponticDesign.Name;
                    ConfigBase.Translation.TryTranslate(ponticDesign.TranslationKey, ref theValue);
                    ponticDesignCache.AddToothInfoToothPair(theValue, tooth.FDIId.ToString());
                }
                #endregion

                #region typeInBridge
                ToothInBridgeType typeInBridge = iTeroProject.WorkParamsDB.GetToothInBridgeTypeForId(tooth.TypeInBridge);
                // Only Maryland bridge roles are listed in the bridge details section.
                if (typeInBridge == ToothInBridgeType.Maryland)
                {
                    translation = typeInBridge.Name;
                    ConfigBase.Translation.TryTranslate(typeInBridge.TranslationKey, ref translation);
                    jobDetailsCache.AddToothInfoToothPair(translation, tooth.FDIId.ToString());
                }
                #endregion

            }

            // Caches are written into their builders first; the builders are then appended to the
            // notes in a fixed order, with denture details first and bridge details last.
            FillStringBuilderWithToothInfos(materialCache, sbDetails);
            FillStringBuilderWithToothInfos(colorSchemaCache, sbColorSchema);
            FillStringBuilderWithToothInfos(marginCache, sbMargin);
            FillStringBuilderWithToothInfos(specificationCache, sbSpec);
            FillStringBuilderWithToothInfos(ponticDesignCache, sbPonticDesign);
            FillStringBuilderWithToothInfos(jobDetailsCache, sbJobDetails);
            FillStringBuilderWithToothInfos(clapsVsRemoveCache, sbDentureDetails);
            FillStringBuilderWithToothInfos(implantPlanningInfoCache, sbImplantPlanningInfo);
            FillStringBuilderWithToothInfos(implantSuprastructureCache, sbImplantSuprastructure);

            // The denture section appears when extra details were passed or when a clasp or
            // to-be-removed tooth exists.
            if (!string.IsNullOrEmpty(dentureDetails) || !clapsVsRemoveCache.IsEmpty)
            {
                trmtNotes.AppendLine(sbDentureDetails.ToString());
            }
            if (!specificationCache.IsEmpty)
            {
                trmtNotes.AppendLine(sbSpec.ToString());
            }
            if (!materialCache.IsEmpty)
            {
                trmtNotes.AppendLine(sbDetails.ToString());
            }
            if (!colorSchemaCache.IsEmpty)
            {
                trmtNotes.AppendLine(sbColorSchema.ToString());
            }
            if (!marginCache.IsEmpty)
            {
                trmtNotes.AppendLine(sbMargin.ToString());
            }
            if (!implantPlanningInfoCache.IsEmpty)
            {
                trmtNotes.AppendLine(sbImplantPlanningInfo.ToString());
            }
            if (hadImplant)
            {
                trmtNotes.AppendLine(sbImplant.ToString());
            }
            if (!implantSuprastructureCache.IsEmpty)
            {
                trmtNotes.AppendLine(sbImplantSuprastructure.ToString());
            }
            if (!ponticDesignCache.IsEmpty)
            {
                trmtNotes.AppendLine(sbPonticDesign.ToString());
            }
            if (!jobDetailsCache.IsEmpty)
            {
                trmtNotes.AppendLine(sbJobDetails.ToString());
            }

            // Replaces any earlier notes on the treatment.
            t.Notes = trmtNotes.ToString();
        }

        /// <summary>
        /// Builds one tooth work from a work definition. Numeric values may be replaced by the
        /// practice's custom definition. Enum values may be replaced by the custom definition and
        /// then by action overrides. Textual values may be replaced by scan availability and action
        /// overrides. Material parameters get their default values.
        /// </summary>
        private DataAccess.Model.Treatment.ToothWork CreateToothWorkFromWorkDefinition(ToothAction ta, Base.WorkParameters.Model.Materials.WorkDefinition wd, string toothId, DataAccess.Model.Practice practice)
        {
            DataAccess.Model.Treatment.ToothWork tw = new DataAccess.Model.Treatment.ToothWork();

            var intId = int.Parse(ADAToothNumbering.FDI2ADA(toothId));
            tw.WorkTypeString = wd.WorkType.ShortName;
            tw.MaterialString = wd.Material.ShortName;
            tw.ToothId = toothId;

            CustomWorkDefinition cwd = null;
            // Custom defaults are read only when there is a practice and database access is
            // allowed. Results, null included, are kept in cwdCache per work definition, so teeth
            // sharing a definition trigger one query.
            if (practice != null && !DoNotUseDatabase)
            {
                if (!cwdCache.ContainsKey(wd))
                {
                    cwdCache[wd] = SylaNex.DataAccess.DAOFactory.CustomWorkDefinitionDAO.GetCustomWorkDefinition(wd.WorkType.ShortName,
                                                                wd.Material.ShortName,
                                                                practice);
                }

                cwd = cwdCache[wd];
            }

            // use numeric params
            foreach (Base.WorkParameters.Model.Treatment.Parameters.NumericWorkTypeParameter numericWP in wd.GetNumericParams(false))
            {
                NumericToothWorkParameter ntwp = new NumericToothWorkParameter();
                ntwp.ParameterString = numericWP.ShortName;

                double? paramValue = numericWP.Value;
                if (cwd != null)
                {
                    NumericToothWorkParameter cwdNumParam = CustomWorkDefinition.FindNumericParameter(numericWP.ShortName, cwd.ParamList);
                    if (cwdNumParam != null)
                    {
                        double newValue = (double)cwdNumParam.Value;
                        // Custom values outside the definition's range are ignored; for example,
                        // with a range of 0.02 to 0.2, a custom 0.5 keeps the default while a
                        // custom 0.1 replaces it.
                        if (numericWP.MinValue <= newValue && newValue <= numericWP.MaxValue)
                        {
                            paramValue = newValue;
                        }
                    }
                }

                ntwp.Value = paramValue;

                tw.AddItem(ntwp);
            }

            // use numeric enum params
            foreach (Base.WorkParameters.Model.Treatment.Parameters.NumericEnumWorkTypeParameter numericEnumWP in wd.GetNumericEnumParams(false))
            {
                NumericToothWorkParameter ntwp = new NumericToothWorkParameter();
                ntwp.ParameterString = numericEnumWP.ShortName;

                //first try getting the value from the selected PME
                var val = numericEnumWP.Value?.Value;
                if (cwd != null)
                {
                    //second try getting the value from the selected wt_mat
                    NumericToothWorkParameter cwdParam = CustomWorkDefinition.FindNumericParameter(numericEnumWP.ShortName, cwd.ParamList);
                    if (cwdParam != null)
                    {
                        // A custom entry replaces the definition's value even when its own value
                        // is null.
                        val = (double?)cwdParam.Value;
                    }
                }

                ntwp.Value = val;

                //third try getting the value from the iTero mapping file
                if (ta != null)
                {
                    // Mapping overrides from the tooth action win over both earlier sources.
                    EnumNumericParamOverwriteEntry overwriteEntry = ta.GetParamToOverrideEntry<EnumNumericParamOverwriteEntry>(numericEnumWP.ShortName);
                    if (overwriteEntry != null)
                    {
                        ntwp.Value = overwriteEntry.Value;
                    }
                }

                tw.AddItem(ntwp);
            }

            // use textual params
            foreach (Base.WorkParameters.Model.Treatment.Parameters.TextualWorkTypeParameter textParam in wd.GetTextualParams(false))
            {
                var paramValue = textParam.Value;
                var paramEnforcedValueList = new Dictionary<string, string>();

                // Scan availability below is checked for the jaw this tooth belongs to.
                solverenScanManager.Jaws jaw = solverenScanManager.ToothServices.GetJawForTooth(toothId);

                if (textParam.ShortName == "ImplantType")
                {
                    // For the ImplantType parameter, the dependent ScanAbutmentScan value is
                    // forced from whether an abutment scan exists in this jaw; ResolveParamValue
                    // returns it ahead of any mapping override.
                    if (iTeroProject.IsScanAbutmentScanAvail(jaw))
                    {
                        paramEnforcedValueList.Add("ScanAbutmentScan", "true");
                        _clog.AppendLine("Separate abutment scan detected for tooth {0}. Setting ScanAbutmentScan to true", toothId);
                    }
                    else
                    {
                        paramEnforcedValueList.Add("ScanAbutmentScan", "false");
                        _clog.AppendLine("No separate abutment scan detected for tooth {0}. Setting ScanAbutmentScan to false", toothId);
                    }
                }

                // An emergence profile scan switches SeparateGingivaScan to its "true" value when
                // the parameter defines one; otherwise the default stays and the gap is logged.
                if (iTeroProject.IsEmergenceProfileScanAvail(jaw) && textParam.ShortName == "SeparateGingivaScan")
                {
                    ParamTextValue trueParam = textParam.FindValueById("true");
                    if (trueParam != null)
                    {
                        paramValue = trueParam;
                    }
                    else
                    {
                        _clog.AppendLine("Could not found 'true' value for SeparateGingivaScan for tooth {0}", toothId);
                    }
                }

                // The same rule applies to SituScan when a pre-op scan exists for the jaw.
                if (textParam.ShortName == "SituScan" && iTeroProject.IsPreopScanAvail(jaw))
                {
                    ParamTextValue trueParam = textParam.FindValueById("true");
                    if (trueParam != null)
                    {
                        paramValue = trueParam;
                    }
                    else
                    {
                        _clog.AppendLine("Could not found 'true' value for SituScan for tooth {0}", toothId);
                    }
                }

                // Action overrides come last and win, but only when the override names a value the
                // parameter defines; an unknown value is ignored without a log entry.
                if (ta != null)
                {
                    TextualParamOverwriteEntry overwriteEntry = ta.GetParamToOverrideEntry<TextualParamOverwriteEntry>(textParam.ShortName);
                    if (overwriteEntry != null)
                    {
                        ParamTextValue potentialParam = textParam.ParameterList.FirstOrDefault(pv => pv.ShortName == overwriteEntry.Value);
                        if (potentialParam != null)
                        {
                            paramValue = potentialParam;
                        }
                    }
                }

                // The callback resolves dependent values by key during conversion: enforced scan
                // flags take precedence over the action's overrides, and both take precedence over
                // the value passed in.
                TextualToothWorkParameter ttwp = Helper.ConvertTextualWorkTypeParameter(textParam, wd, paramValue, (key, value) => ResolveParamValue(key, value, paramEnforcedValueList, ta), _wpInfo2Use);

                tw.AddItem(ttwp);
            }

            /*
                * Use all material params, but only those wich are restricted to the currently selected material
                */
            foreach (Base.WorkParameters.Model.Materials.MaterialParameter materialParameter in wd.Material.MaterialParameters)
            {
                // Every parameter of the chosen material is added with its default value; no
                // override source applies to material parameters.
                tw.MaterialParameterList.Add(new ValuedTextualMaterialParameter()
                {
                    Parameter = materialParameter,
                    Value = materialParameter.DefaultValue
                });
            }
            return tw;
        }

        /// <summary>
        /// Example: the key ScanAbutmentScan enforced as "false" returns "false" even if the action
        /// overrides it; an unenforced key with no override returns the incoming value unchanged.
        /// </summary>
        private static string ResolveParamValue(string key, string value, Dictionary<string, string> enforcedValueList, ToothAction ta)
        {
            if (enforcedValueList.TryGetValue(key, out var enforcedValue))
            {
                return enforcedValue;
            }
            return ta?.GetParamToOverrideEntry<TextualParamOverwriteEntry>(key)?.Value ?? value;
        }

        /// <summary>
        /// Returns the most specific existing matrix file, or null when no filename template is
        /// configured or no candidate file exists.
        /// </summary>
        protected override string GetMatrixFilePathIfAvailable()
        {
            string filePattern = _converterSettings.ScanImport01ScanDataTransformationMatrixFilenameTemplate;
            if (string.IsNullOrEmpty(filePattern))
            {
                return null;
            }

            // try to get the best match (project-procedure-proceduretype), then (procedure-proceduretype) than (proceduretype) than global matrix file
            List<string> matrices = new List<string>();
            // The template's {0} receives a suffix; the empty suffix gives the global file name.
            matrices.Add(string.Format(filePattern, ""));
            if (iTeroProject?.TreatmentData?.ProcedureId is int procedureId)
            {
                matrices.Add(string.Format(filePattern, $"-{procedureId}"));
                if (iTeroProject?.TreatmentData?.ProcedureTypeId is int procedureTypeId)
                {
                    matrices.Add(string.Format(filePattern, $"-{procedureId}-{procedureTypeId}"));
                }
            }
            // Reversal puts the most specific name first. Example: template "matrix{0}.txt",
            // procedure 3 and type 7 give the order matrix-3-7.txt, matrix-3.txt, matrix.txt.
            matrices.Reverse();

            foreach (string fileNameOnly in matrices)
            {
                // Rooted names are used as they are; relative ones are resolved against the
                // configured matrix root directory.
                string matrixFilePath = Path.IsPathRooted(fileNameOnly)
                                        ? fileNameOnly
                                        : Path.Combine(_converterSettings.ScanImport01MatrixDirRootDir, fileNameOnly);
                if (File.Exists(matrixFilePath))
                {
                    return matrixFilePath;
                }
            }

            return null;
        }

        /// <summary>
        /// Result of GetToothAction: a work type, an optional fixed material, and the parameter
        /// overrides that CreateToothWorkFromWorkDefinition applies to this tooth.
        /// </summary>
        public class ToothAction
        {
            public Base.WorkParameters.Model.WorkType WorkType { get; set; }
            public Base.WorkParameters.Model.Materials.Material Material { get; set; }

            /// <summary>
            /// Null until the first AddParamToOverride call; the lookups treat null as having no
            /// overrides.
            /// </summary>
            public List<ParamOverwriteEntry> ParamsToOverride { get; set; }

            /// <summary>
            /// Checks for an entry of any override type with this id.
            /// </summary>
            public bool IsParam2OverwriteSpecified(string paramName)
            {
                return IsParam2OverwriteSpecified<ParamOverwriteEntry>(paramName);
            }

            public bool IsParam2OverwriteSpecified<T>(string paramName) where T : ParamOverwriteEntry
            {
                return GetParamToOverrideEntry<T>(paramName) != null;
            }

            /// <summary>
            /// Filters by entry type first, then takes the first entry with the id, so among
            /// duplicate ids the earliest added wins; a matching id on an entry of another type
            /// returns null.
            /// </summary>
            public T GetParamToOverrideEntry<T>(string paramName) where T : ParamOverwriteEntry
            {
                return (ParamsToOverride?.Where(p => p is T).FirstOrDefault(p => p.Id == paramName)) as T;
            }

            /// <summary>
            /// Creates the list on first use; entries are appended without checking for an existing
            /// id.
            /// </summary>
            public void AddParamToOverride(ParamOverwriteEntry overrideEntry)
            {
                ParamsToOverride = ParamsToOverride ?? new List<ParamOverwriteEntry>();
                ParamsToOverride.Add(overrideEntry);
            }
        }
    }
}
