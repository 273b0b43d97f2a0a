using SylaNex.Import.iTero.Model;
using SylaNex.Import.iTero.Model.Mappings;
using exoScanManager.Model;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using DentalConfig;
using DentalConfig.Utils;
using System.Globalization;
using System.Net.Mime;
using Ionic.Zip;
using System.Linq;
using System.Windows;
using WPFToothSelectionControlv2;
using WPFToothSelectionControlv2.Utils.ToothNumbering;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DentalObjects;
using SylaNex.DentalObjects.Utils;
using SylaNex.DentalObjects.Utils.Math;
using SylaNex.Import.iTero.Model.Utils;
using SylaNex.Import.iTero.UI;
using SylaNex.ToothWorkSelection.Views;
using NHibernate;
using solverenScanManager;
using Patient = SylaNex.DataAccess.Model.Patient;
using Treatment = SylaNex.DataAccess.Model.Treatment.Treatment;
using Material = SylaNex.Import.iTero.Model.Material;
using DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;
using System.Collections.Generic;
using System.Diagnostics;

namespace SylaNex.Import.iTero
{
    public class iTero2DentalProjectConverter
    {
        /// <summary>
        /// Please note this value is hardcoded in the database and should not be changed!
        /// </summary>
        public const string ANTAGONIST_WORK_TYPE = "Antagonist";

        /// <summary>
        /// Please note this value is hardcoded in the database and should not be changed!
        /// </summary>
        public const string ANTAGONIST_MATERIAL = "Healthy";

        /// <summary>
        /// Please note this value is hardcoded in the database and should not be changed!
        /// </summary>
        public const string ADJACENT_WORK_TYPE = "HealthyTooth";

        /// <summary>
        /// Please note this value is hardcoded in the database and should not be changed!
        /// </summary>
        public const string ADJACENT_MATERIAL = "Healthy";

        private static readonly int patientIdTruncateValue = 16777216;
        /// <summary>
        /// Shared hash instance used only to derive deterministic patient ids from the patient
        /// name.
        /// </summary>
        private static readonly Fnv1a32Folding _hashingFunction = new Fnv1a32Folding();
        protected Func<Laboratory, LabModel, Practice> _queueForPracticeDelegate;
        private readonly Func<Laboratory, LabModel, string, string, Practice> _queueForPracticeCreationDelegate;
        protected DAOFactory _daoFactory;
        public iTeroProject iTeroProject { get; protected set; }
        public WorkParamsInfo EnforcedWorkParamsInfo { get; set; }
        protected string _iTeroProjectFileName;
        private string _mappingDBName;
        public MappingDB mappingDB { get; private set; }
        
        //performance: caches requests to database to user interaction for out usage
        protected readonly Dictionary<WorkDefinition, CustomWorkDefinition> cwdCache = new Dictionary<WorkDefinition, CustomWorkDefinition>();

        /// <summary>
        /// If set to true no scan setups will be created or looked up. Instead a new practice without scan setups is assumed. Default value is false.
        /// </summary>
        public bool SkipPracticeAddingAndLookup;

        /// <summary>
        /// If is set to true no access to the database is performed. Default value is false.
        /// </summary>
        public bool DoNotUseDatabase;

        /// <summary>
        /// If is set to true the practice id from the project will be used as a practice id in EXO Scan 3D. Default value is false.
        /// </summary>
        public bool UseProjectPracticeId;
        /// <summary>
        /// If set to true we autogereate a patient id for patients in welnodor. Default value is false.
        /// </summary>
        public bool AutogenereatePatientId;
        /// <summary>
        /// When true, a tooth with material -1 that is not part of a bridge material lookup takes
        /// the first material of its work type directly and skips the material selection dialog.
        /// </summary>
        public bool UseLegacyModeForMaterialNotDefined = true;
        /// <summary>
        /// Also pushed into the mapping database after it loads, so both use the same setting; when
        /// true, a missing work definition aborts the whole conversion as Failed.
        /// </summary>
        public bool ForceFailConversionOnMaterialNotMapped = false;
        /// <summary>
        /// Constructor.
        /// Please note that the application will create an import.log file in the directory of the project file.
        /// </summary>
        /// <param name="iTeroProjectFileName">Full name of project file.</param>
        /// <param name="mappingDBName">Full name of mapping database xml file.</param>
        /// <param name="queueForPracticeDelegate">Delegate to queue for selection of a practice. If null an exception will be thrown if neccessary. Default value is null.</param>
        /// <param name="queueForPracticeCreationDelegate">Delegate to queue for creation of a practice. If null an exception will be thrown if neccessary. Default value is null. (lab, labModel, practiceName, caseId) --> practice</param>
        public iTero2DentalProjectConverter(string iTeroProjectFileName, string mappingDBName, Func<Laboratory, LabModel, Practice> queueForPracticeDelegate, Func<Laboratory, LabModel, string, string, Practice> queueForPracticeCreationDelegate)
        {
            _iTeroProjectFileName = iTeroProjectFileName;
            _mappingDBName = mappingDBName;
            _queueForPracticeDelegate = queueForPracticeDelegate;
            _queueForPracticeCreationDelegate = queueForPracticeCreationDelegate;
            string dir = Path.GetDirectoryName(iTeroProjectFileName);
            // The log lives next to the project file; it is saved again into the target directory
            // after copying.
            _clog = new Customlogger(Path.Combine(dir, "import.log"));
            _clog.AppendLine("Initializing ScanImport01 converter for project {0}, using mapping database {1}", iTeroProjectFileName, mappingDBName);
        }

        public readonly Customlogger _clog;

        /// <summary>
        /// Converts the iTero project into a SylaNexProject object and returns it.
        /// </summary>
        public virtual Treatment Convert(LabModel labModel, Laboratory lab2Assign, ref ImportStatus importStatus, ref string warnings, bool silentImport = false)
        {
            _clog.AppendLine("Beginning conversion of project {0}", _iTeroProjectFileName);
            // first load itero project and mapping database

            XmlSerializer xser = null;
            try
            {
                // load itero project
                xser = new XmlSynonymSerializer(typeof(iTeroProject));
                using (FileStream fs = new FileStream(_iTeroProjectFileName, FileMode.Open, FileAccess.Read))
                    iTeroProject = (iTeroProject)xser.Deserialize(fs);
                // set full name and path
                iTeroProject.ProjectFullName = _iTeroProjectFileName;
            }
            catch (Exception e)
            {
                importStatus = ImportStatus.Error;
                _clog.AppendLineAndSave("An error occurred while loading project file {0}. Error: {1}", _iTeroProjectFileName, ExceptionHelper.GetExceptionMessageIncludingInnerExceptions(e));
                warnings = ConfigBase.Translation.StringFormat("ScanImport01.ProjectLoadingFailed", _iTeroProjectFileName, ExceptionHelper.GetExceptionMessageIncludingInnerExceptions(e)); //"Project file {0} can not be loaded. Error:{1}";
                return null;
            }

            // load mapping db
            try
            {
                // load mapping db
                xser = new XmlSerializer(typeof(MappingDB));
                using (FileStream fs = new FileStream(_mappingDBName, FileMode.Open, FileAccess.Read))
                {
                    mappingDB = (MappingDB)xser.Deserialize(fs);
                    // The flag must be copied after Deserialize, because deserialization creates a
                    // new MappingDB that does not hold this setting.
                    mappingDB.ForceFailConversionOnMaterialNotMapped = ForceFailConversionOnMaterialNotMapped;
                }                   
            }
            catch (Exception e)
            {
                importStatus = ImportStatus.Error;
                _clog.AppendLineAndSave("An error occurred while loading configuration file file {0}. Error: {1}", _mappingDBName, ExceptionHelper.GetExceptionMessageIncludingInnerExceptions(e));
                warnings = ConfigBase.Translation.StringFormat("ScanImport01.ConfigurationLoadingFailed", _mappingDBName, ExceptionHelper.GetExceptionMessageIncludingInnerExceptions(e)); //"Project file {0} can not be loaded. Error:{1}";
                return null;
            }

            // if no errors occured sofar continue
            importStatus = default(ImportStatus);
            StringBuilder sb = new StringBuilder();
            bool someDataMissed = false;
            string msgToothSkipped = "Tooth {0} skipped.";
            ConfigBase.Translation.TryTranslate("ScanImport01.ToothSkipped", ref msgToothSkipped);
            // create new project
            Treatment prj = new Treatment();
            prj.ProjectGUID = Guid.NewGuid();
            // set up work params info to use
            WorkParamsInfo wpi = EnforcedWorkParamsInfo != null
                ? (WorkParamsInfo) EnforcedWorkParamsInfo.Clone()
                : null;
            // The enforced info is cloned so this treatment never mutates the caller's shared
            // instance; without it, the defaults copy is used.
            WorkParamsInfo wpiIter = wpi ?? WorkParamsInfo.GetDefaultCopy();


            prj.WorkParamsInfo = wpiIter;
            // The DAO factory depends on the chosen work params, so it must be created after
            // prj.WorkParamsInfo is set and before any work type lookup.
            _daoFactory = DAOFactory.CreateFromWorkParams(prj.WorkParamsInfo);
            mappingDB.DAOFactory = _daoFactory;

            // now let's get down to business. we get the treatment data first
            TreatmentData td = iTeroProject.TreatmentData;
            // always wire up itero objects like this to ensure that cross references are set
            td.WireUp();

            // we try to retrieve the correct practice for the lab
            Practice p = GetPractice(lab2Assign, labModel, td, !silentImport);

            // A null practice means the user cancelled or the lookup failed; nothing has been
            // written to the treatment yet.
            if (p == null)
            {
                importStatus = ImportStatus.AbortedByUser;
                _clog.AppendLineAndSave("Conversion aborted by user. (practice == null)");
                return null;
            }
            prj.Practice = p;
            // add patient to project if supplied
            if (td.Patient != null)
            {
                // GetPatient can return a new, unsaved Patient when no unique match exists in the
                // practice.
                prj.Patient = GetPatient(p, td.Patient);
                // overwrite patientcode if required
                if(this.AutogenereatePatientId && prj.Patient != null)
                {
                    string patientName = td.Patient ?? "";
                    //value computed is in range +-int32.max.value but favor positive values
                    var initialPatientCode = Math.Abs(BitConverter.ToInt32(_hashingFunction.ComputeHash(Encoding.UTF8.GetBytes(patientName)), 0)); 
                    // Codes below 16777216 are lifted by 16777216. For example, a hash of 1000
                    // becomes 16778216, so the result is never below the truncate value.
                    if(initialPatientCode < patientIdTruncateValue)
                    {
                        prj.Patient.PatientId = initialPatientCode + patientIdTruncateValue;
                    }
                    else if (int.MaxValue - initialPatientCode < patientIdTruncateValue)
                    {
                        prj.Patient.PatientId = initialPatientCode - patientIdTruncateValue;
                    }
                    else
                    {
                        // A code in the middle band is used unchanged; it already lies in
                        // 16777216..int.MaxValue-16777216.
                        prj.Patient.PatientId = initialPatientCode;
                    }
                }


            }

            // now feed reconstructions into our db helper object
            // we will then later determine, if user selection of materials is required for the current case

            if (!AddToothWorks(prj, td, sb, msgToothSkipped, ref someDataMissed, ref importStatus, ref warnings, silentImport))
                return null;

            // next we need to proceed with antagonist
            ProceedAntagonist(prj, iTeroProject); //this is a bit tricky in itero as anatgonist is a separate concept
            foreach (var tw in prj.ToothList)
            {
                tw.IsOldWork = true;
            }
            // Any skipped tooth may break a bridge, since ProceedBriges needs every bridge tooth
            // to be in the project.
            if (someDataMissed && iTeroProject.TreatmentData.HasBridges)
            {
                string bridgesMissedWarning = "One or multiple bridges may be missed due to incomplete data!";
                ConfigBase.Translation.TryTranslate("ScanImport01.Bridges.IncompleteData", ref bridgesMissedWarning);
                sb.AppendLine(bridgesMissedWarning);
            }
            // updateworkparams method updates all reference ids to database ids
            prj.UpdateWorkParams();

            // proceed bridges
            ProceedBriges(prj, iTeroProject);

            // proceed treatment params  
            ProceedTreatmentParameters(prj, iTeroProject);

            // create notes
            CreateNotes(prj, iTeroProject);

            // create matrix
            someDataMissed |= !ComputeTransformations(iTeroProject, sb);

            // setup ImportedOrderId
            string caseId = iTeroProject.TreatmentData.CaseId;
            if (string.IsNullOrWhiteSpace(caseId))
            {
                // With no case id, a UTC timestamp to the second stands in. Two imports in the
                // same second would then get the same order id.
                caseId = DateTime.UtcNow.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            }
            prj.ImportedOrderId = ImportHelper.ITERO_ID + ImportHelper.InternalOrderIdSeparator + caseId;

            warnings = sb.ToString();

            // recreate importstatus
            StringBuilder debugBuilder = new StringBuilder();
            debugBuilder.AppendLine("ProjectFileName:" + iTeroProject.ProjectFullName);
            debugBuilder.AppendLine("ExportFormatVersion:" + iTeroProject.ExportFormatVersion);
            debugBuilder.AppendLine("SoftwareVersion:" + iTeroProject.TreatmentData.SoftwareVersion);
            debugBuilder.AppendLine("ExportScheme:" + iTeroProject.TreatmentData.ExportScheme);
            if (!string.IsNullOrEmpty(warnings))
            {
                debugBuilder.AppendLine("Warnings:" + warnings);
            }

            prj.ImportDebugInformation = debugBuilder.ToString();

            if (someDataMissed)
                importStatus = ImportStatus.ImportedWithWarnings;
            else
                importStatus = ImportStatus.SuccessfullyImported;
            // Runs a second time because the steps after the first call add treatment parameters,
            // notes and connectors.
            prj.UpdateWorkParams();
            _clog.AppendLine("Conversion finished.\r\nDebug Info: {0}\r\nWarnings: {1}", debugBuilder.ToString(), sb.Length>0?sb.ToString():"None");
            return prj;
        }


        /// <summary>
        /// Maps the teeth of the case to tooth works of the treatment; false when the conversion
        /// stops (importStatus and warnings tell why).
        /// </summary>
        protected virtual bool AddToothWorks(Treatment prj, TreatmentData td, StringBuilder sb, string msgToothSkipped, ref bool someDataMissed, ref ImportStatus importStatus, ref string warnings, bool silentImport)
        {
            string dataFormatMissmatch = "";
            // this class captures + allows to comfortably lookup reconstruction + material combinations
            ConstructionContainer consContainer = new ConstructionContainer();

            //this will hold all reconstruction type mappings to settle matching gab tables
            Dictionary<int, ReconstructionTypeMapping> adaId2Rtm = new Dictionary<int, ReconstructionTypeMapping>();

            // This makes sure the "material database incomplete" warning is added only once per
            // conversion.
            bool matLookupFailed = false;
            foreach (Tooth tooth in td.Teeth)
            {
                string toothNumber = I18nProvider.GetToothNumberForDisplay(tooth.FDIId);
                bool isReco4Bridge = false;
                int matId4Bridge = -1;

                // retrieve mapping
                // PLEASE NOTE: sometimes the mapping is not only depending on the reconstruction type but as well on material, jaw, number of teeth, etc.
                // we try to cover all these different constellations below

                string reconstructionType = null;
                // This is stored for every tooth, even teeth skipped later, so the later lookup by
                // AdaId always finds an entry.
                ReconstructionTypeMapping rtm = mappingDB.GetReconstructionTypeMappingForiTeroReco(tooth.RestorationType);
                adaId2Rtm.Add(tooth.AdaId, rtm);
                // now we get into slapstick ...
                // first we test, if a conversion of reconstruction type from material is possible and sufficient
                if (mappingDB.CanDetermineRestTypeFromMaterial(tooth.ToothMaterial))
                {
                    ReconstructionFromMaterial recoFromMaterial = mappingDB.GetRecoTypeFromMaterial(tooth.ToothMaterial);
                    switch (recoFromMaterial.DefaultRecoSubType)
                    {
                        case "A":
                            reconstructionType = rtm.ReconstructionTypeA;
                            break;
                        case "R":
                            reconstructionType = rtm.ReconstructionTypeR;
                            break;
                        default:
                            reconstructionType = rtm.ReconstructionType;
                            break;
                    }
                }
                else
                {
                    // These restoration type ids need shade or bridge context to choose between
                    // the plain, A and R variants. Id 9 is treated as a post below.
                    int[] shadeDependentRestorationTypeIds = {2, 3, 5, 6, 7, 9, 12};
                    if (shadeDependentRestorationTypeIds.Contains(tooth.RestorationType))
                    // we test for veeners / implant restorations before pontics since we need to further specify the type based on iTero "Color schema"
                    {
                        if (tooth.RestorationType == 9)
                        {
                            // we are dealing with a post
                            Bridge b = td.GetBridgeForToothIdADA(tooth.AdaId);
                            if (b == null)
                            {
                                // error, can this ever happen?
                                reconstructionType = rtm.ReconstructionType; // add this reconstruction with default material id
                            }
                            else if (b.IsMarylandBridge)
                            {
                                isReco4Bridge = true;
                                // QUESTION: for Maryland bridges colorshema migh be defined for adbutment or might not be defined at all...
                                if (tooth.IncisalShade != string.Empty || tooth.MiddleShade != string.Empty ||
                                    tooth.GingivalShade != string.Empty)
                                {
                                    reconstructionType = rtm.ReconstructionTypeR;
                                }
                                else
                                    reconstructionType = rtm.ReconstructionTypeA;
                            }
                            else //normal bridge
                            {
                                Tooth tooth4Mat = tooth;
                                // Material -1 means no material was given. The first pillar tooth
                                // of the bridge is used as the material source, and isReco4Bridge
                                // routes the later material lookup to that id.
                                if (tooth.ToothMaterial == -1)
                                {
                                    //it is a bridge, and a material not set; basically this is just a bad constructed project file;
                                    //try to get the material from a pontic;
                                    var pillarVisitor = new PillarFromToothInBridgeVisitor(mappingDB);
                                    b.Accept(pillarVisitor);
                                    IList<Tooth> pillarTeeth = pillarVisitor.Pillars;
                                    tooth4Mat = pillarTeeth[0];
                                    isReco4Bridge = true;
                                    matId4Bridge = tooth4Mat.ToothMaterial;
                                }
                                else
                                    matId4Bridge = tooth4Mat.ToothMaterial;

                                ReconstructionFromMaterial recoFromMaterial =
                                    mappingDB.GetRecoTypeFromMaterial(matId4Bridge);
                                if (recoFromMaterial == null)
                                {
                                    dataFormatMissmatch =
                                          "No material mapping for the material {0} defined in the iTero project. Tooth id {1}";
                                    ConfigBase.Translation.TryTranslate(
                                        "ScanImport01.ReconstructionTypeMappingMissingInConfigFile",
                                        ref dataFormatMissmatch);
                                    sb.AppendLine(string.Format(dataFormatMissmatch, matId4Bridge, toothNumber));
                                    someDataMissed = true;
                                    // The tooth is skipped here without adding "Tooth skipped",
                                    // unlike the other skip paths.
                                    continue;
                                }
                                else
                                {
                                    // Materials flagged IgnoreToothColor always use the A variant,
                                    // even when shades are present.
                                    if (recoFromMaterial.IgnoreToothColor)
                                    {
                                        reconstructionType = rtm.ReconstructionTypeA;
                                    }
                                    else if (tooth4Mat.IncisalShade != string.Empty ||
                                             tooth4Mat.MiddleShade != string.Empty ||
                                             tooth4Mat.GingivalShade != string.Empty)
                                    {
                                        reconstructionType = rtm.ReconstructionTypeR;
                                    }
                                    else
                                        reconstructionType = rtm.ReconstructionTypeA;
                                }
                            }
                        }
                        else
                        {
                            // Outside of posts, any non-empty shade (incisal, middle or gingival)
                            // selects the R variant. Note the check is against string.Empty, so a
                            // null shade counts as set.
                            if (tooth.IncisalShade != string.Empty || tooth.MiddleShade != string.Empty ||
                                tooth.GingivalShade != string.Empty)
                            {
                                // add this reconstruction with R suffix
                                reconstructionType = rtm.ReconstructionTypeR;
                            }
                            else
                            {
                                // add this reconstruction without R suffix
                                reconstructionType = rtm.ReconstructionType;
                            }
                        }
                    }
                    else if (mappingDB.TreatAsPillarInBridge(tooth))
                    {
                        // we are dealing with a veener / pillar restaurationType in a bridge
                        reconstructionType = mappingDB.GetPillarReconstructionInBridge(tooth, "OffsetInlay");
                    }
                    else
                    {
                        // Last resort: map the restoration type id directly to a work type short
                        // name; this may yield null.
                        reconstructionType = mappingDB.GetWorkTypeShortNameForiTeroReco(tooth.RestorationType);
                    }
                }

                // test if reconstructionType is set still null and if that's the case was not massageable
                if (reconstructionType == null)
                {
                    someDataMissed = true;
                    // try to get iTero name of reconstruction
                    RestorationType reco = iTeroProject.WorkParamsDB.GetRestorationForId(tooth.RestorationType);
                    if (reco == null)
                    {
                        dataFormatMissmatch = "No reconstruction type with id {0}.";
                        ConfigBase.Translation.TryTranslate("ScanImport01.ReconstructionTypeMissingInProjectFileDB", ref dataFormatMissmatch);
                        sb.AppendLine(string.Format(dataFormatMissmatch, tooth.RestorationType));
                    }
                    else
                    {
                        dataFormatMissmatch = "Reconstruction type with id {0} and iTero name {1} is not mapped.";
                        ConfigBase.Translation.TryTranslate("ScanImport01.ReconstructionTypeNoMapping", ref dataFormatMissmatch);
                        sb.AppendLine(string.Format(dataFormatMissmatch, tooth.RestorationType, reco.Name));
                    }
                    sb.AppendLine(string.Format(msgToothSkipped, toothNumber));
                    continue;
                }

                // reconstructionType is not null so let's continue
                // now we need to check if the reco type finally found in mapping is valid and avaliable for exo manager

                WorkType wt = _daoFactory.WorkTypeDAO.GetItem(reconstructionType);

                // The mapped short name must also exist in the work parameter database; otherwise
                // the tooth is skipped.
                if (wt == null)
                {
                    someDataMissed = true;
                    dataFormatMissmatch = "No reconstruction type with id {0}";
                    ConfigBase.Translation.TryTranslate("ScanImport01.ReconstructionTypeMissingInProjectFileDB", ref dataFormatMissmatch);
                    sb.AppendLine(string.Format(dataFormatMissmatch, reconstructionType));
                    sb.AppendLine(string.Format(msgToothSkipped, toothNumber));
                    continue;
                }

                // if we have come sofar, we could lookup a work type for this reconstruction
                // now we try to find a material that applies for
                // - the work type id
                // - the material id
                // - the tooth type (top/bottom jaw)
                // and add this tooth job to the construction container

                List<string> materialCandidates = new List<string>();
                Material projectMaterial = Material.Empty;
                // In legacy mode, teeth without a material take the first used material of the
                // work type and skip ConstructionContainer. This leaves out bridge material teeth
                // and pontics (type 1) in Maryland bridges. UsedMaterials[0] throws if the work
                // type has no materials.
                if (UseLegacyModeForMaterialNotDefined
                    && tooth.ToothMaterial == -1 && !isReco4Bridge && !(tooth.RestorationType == 1 && tooth.IsInBridge && tooth.Bridge.IsMarylandBridge)
                    )
                {
                    materialCandidates.Add(wt.UsedMaterials[0].Material.ShortName);
                    AddToothWork(tooth.AdaId, rtm, wt.UsedMaterials[0], prj);
                    continue;
                }
                // Bridge teeth resolved through a pillar use that pillar's material id.
                int matId2Lookup = isReco4Bridge ? matId4Bridge : tooth.ToothMaterial;
                materialCandidates = mappingDB.GetMaterialShortNameListForiTeroMaterial(matId2Lookup);
                projectMaterial = iTeroProject.WorkParamsDB.GetMaterialForMatId(matId2Lookup);
                // A dummy material means the id is not in the project's material table; warn once,
                // but go on with the dummy's name as a fallback.
                if (projectMaterial.IsMissingInRXMaterialList && !matLookupFailed)
                {
                    sb.AppendLine(ConfigBase.Translation["ScanImport01.ProjectMaterialDatabaseIncomplete"]);
                    matLookupFailed = true;
                }
                // check which work def ids have the available material type
                if (materialCandidates == null)
                {
                    materialCandidates = new List<string>();
                    materialCandidates.Add(mappingDB.DefaultReconstructionMaterial ?? projectMaterial.Name);
                }
                consContainer.AddConstruction(projectMaterial, tooth, reconstructionType, materialCandidates.Select(wt.GetWorkDefinition).Where(wd => wd != null).ToList(), false);
            }

            IDictionary<ConstructionGroup, string> matSel = new Dictionary<ConstructionGroup, string>();
            
            // In silent mode the dialog is never shown, even when a choice is needed; the first
            // candidate per group is used instead.
            if (consContainer.MaterialSelectionRequired && !silentImport)
            {
                // prepare frontend and query user
                MaterialSelectionDialog mat = new MaterialSelectionDialog(consContainer);

                var w = SylaNex.DentalObjects.Utils.UI.CreateOrActivateToolWindow(mat, "ScanImport01.MaterialSelection.Title");
                w.Owner = System.Windows.Application.Current.MainWindow;
                w.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                w.ShowDialog();
                // Closing the dialog without a selection aborts the whole import; the warnings so
                // far are only logged.
                if (!mat.SelectionDone)
                {
                    importStatus = ImportStatus.AbortedByUser;
                    _clog.AppendLineAndSave("Conversion aborted by user. (materialselection not done)\r\nWarnings: {0}", sb.ToString());
                    return false;
                }
                matSel = mat.GetMaterialForGroups();
            }
            else
            {
                // mat. selection not required; we can pick defaults and we're done
                // select first material from candidates and be happy with it
                foreach (ConstructionGroup consGroup in consContainer.ConstructionsGroupedByiTeroMaterial)
                {
                    List<string> matCandidates = consGroup.AvailableMaterials?.Select(wd => wd.Material.ShortName).ToList();
                    string matSelectedShortName = null;
                    // A group without candidates maps to null; the loop below then falls back to
                    // the mapping default material or the first used material.
                    if (matCandidates != null && matCandidates.Any())
                    {
                        matSelectedShortName = matCandidates.First();
                    }
                    matSel.Add(consGroup, matSelectedShortName);
                }
            }

            // now we iterate over every construction/tooth/material combination and add it to the project

            foreach (KeyValuePair<ConstructionGroup, string> matSelRes in matSel)
            {
                IList<Construction> singleUnitsOfGroup = matSelRes.Key.AtomicItemList;

                foreach (Construction construction in singleUnitsOfGroup)
                {
                    //Set default value for adjacent tooth work
                    ToothConstruction consTooth = construction as ToothConstruction;

                    //Check input data
                    WorkType workType = _daoFactory.WorkTypeDAO.GetItem(consTooth.WorkType);
                    string selMatShort = matSelRes.Value;
                    WorkDefinition wd = null;

                    if (!string.IsNullOrEmpty(selMatShort))
                    {
                        wd = workType.GetWorkDefinition(selMatShort);
                    }
                    else
                    {
                        string toothNumber = I18nProvider.GetToothNumberForDisplay(consTooth.FDIId);
                        string defaultMaterial = mappingDB.DefaultReconstructionMaterial;
                        if (!string.IsNullOrEmpty(defaultMaterial))
                        {
                            wd = workType.GetWorkDefinition(defaultMaterial);

                            if (wd != null)
                                sb.AppendLine(ConfigBase.Translation.StringFormat("ScanImport01.iteroMaterialNotDefinedOrMapped.UseDefaultInstead", toothNumber));
                        }

                        if (wd == null && workType.UsedMaterials != null && workType.UsedMaterials.Any())
                        {
                            // This is the last fallback: the first material configured for the
                            // work type.
                            wd = workType.UsedMaterials[0]; //it is not nullable

                            sb.AppendLine(ConfigBase.Translation.StringFormat("ScanImport01.iteroMaterialNotDefinedOrMapped.UseFirstAvail", toothNumber));
                        }
                    }
                    
                    if (wd != null)
                        AddToothWork(consTooth.AdaId, adaId2Rtm[consTooth.AdaId] /*always in hash*/, wd, prj);
                    else
                    {
                        string toothNumber = I18nProvider.GetToothNumberForDisplay(consTooth.FDIId);
                        someDataMissed = true;
                        dataFormatMissmatch = "No data avaliable for selected work type {0} and material {1}.";
                        ConfigBase.Translation.TryTranslate("ScanImport01.WorkDefinitionMissing", ref dataFormatMissmatch);

                        sb.AppendLine(string.Format(dataFormatMissmatch, consTooth.WorkType, matSelRes.Value));

                        // Failing here returns before the antagonist, bridge and note steps, with
                        // warnings up to this point.
                        if (ForceFailConversionOnMaterialNotMapped == true)
                        {
                            warnings = sb.ToString();
                            importStatus = ImportStatus.Error;
                            return false;
                        }

                        sb.AppendLine(string.Format(msgToothSkipped, toothNumber));
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Parses each space-separated matrix string. It returns false if any of them fails, but
        /// keeps the ones that parse, so index positions can shift after a failure.
        /// </summary>
        private bool ComputeTransformations(iTeroProject iTeroProject, StringBuilder sb)
        {
            List<Matrix4> actualTransformations = new List<Matrix4>();
            var transformsGood = true;
            if (iTeroProject.ActualUsedTransformsString != null && iTeroProject.ActualUsedTransformsString.Count > 0)
            {
                string errorMessage = "";
                Matrix4 res;
                foreach (var matrixString in iTeroProject.ActualUsedTransformsString)
                {
                    errorMessage = "";
                    res = Matrix4.CreateMatrixFromString(matrixString, ref errorMessage, ' ');

                    if (res == null)
                    {
                        transformsGood = false;
                        sb.AppendLine(errorMessage);
                    }
                    else 
                    {
                        actualTransformations.Add(res);
                    }
                }
            }

            // Always set, so it is an empty list rather than null when no transforms exist;
            // CopyProjectFiles relies on Count.
            iTeroProject.ActualUsedTransforms = actualTransformations;

            return transformsGood;
        }
        /// <summary>
        /// Extracts the archive into a fresh temp subfolder named with a timestamp down to 1/10000
        /// s, so repeated imports of the same file do not collide. It returns the first file that
        /// matches the watch filter; extractPath is that subfolder.
        /// </summary>
        public static string UnzipIteroProject(string fileName, out string extractPath)
        {
            //deploy zip file to temp directory
            string tempPath = null;
            try
            {
                tempPath = Path.GetTempPath();
            }
            catch (Exception e)
            {
                throw new iTeroException("Temp:" + ExceptionHelper.GetExceptionMessageIncludingInnerExceptions(e));
            }
            var subdir = DateTime.Now.ToString("yyyyMMddHHmmssffff", CultureInfo.InvariantCulture);
            var baseFileName = Path.GetFileNameWithoutExtension(fileName);
            extractPath = Path.Combine(tempPath, string.Format("welnodor\\sylanex\\scanimport01\\{0}-{1}\\", baseFileName, subdir));

            try
            {
                using (var zip = new ZipFile(fileName))
                    zip.ExtractAll(extractPath, ExtractExistingFileAction.OverwriteSilently);
            }
            catch (BadPasswordException)
            {
                throw new iTeroException("ScanImport01.InvalidEncryption");
            }
            catch (Exception e)
            {
                Trace.WriteLine("ScanImport01.ErrorExtractingFiles");
                Trace.WriteLine(ExceptionHelper.GetExceptionMessageIncludingInnerExceptions(e));
                throw new iTeroException("ScanImport01.ErrorExtractingFiles");
            }
            //find the project file
            string targetProjectFile = Directory.GetFiles(extractPath, Config.ApplicationSettings.ScanImport01WatchFilter, SearchOption.AllDirectories).FirstOrDefault();

            if (string.IsNullOrEmpty(targetProjectFile))
            {
                throw new iTeroException("ScanImport01: No Project File found!");
            }
            return targetProjectFile;

        }
        /// <summary>
        /// Copies the iTero project files to the given directory. Please be aware that the directory has to exist and needs to be write accessible.
        /// </summary>
        /// <returns><c>true</c> if all files were copied successfully. Otherwise <c>false</c>. Use out parameter filesTransfered and filesMissed for additional information.</returns>
        public bool CopyProjectFiles(string dentalProjectFileName, out string errorMessage, out List<string> filesTransfered, out List<string> filesMissed)
        {
            filesTransfered = new List<string>();
            filesMissed = new List<string>();
            errorMessage = "";
            if (string.IsNullOrWhiteSpace(dentalProjectFileName))
            {
                throw new ArgumentException("dentalProjectFileName should be a valid path");
            }
            // A rooted path is needed so the target directory check below works against a fixed
            // base.
            if (!Path.IsPathRooted(dentalProjectFileName)) throw new ArgumentException("dentalProjectFileName must be rooted path");

            //initalize paths
            string dentalProjectDirPath = Path.GetDirectoryName(dentalProjectFileName);
            var projectFileName = Path.GetFileNameWithoutExtension(dentalProjectFileName);
            var sourceDir = iTeroProject.ProjectPath;
            var targetDir = dentalProjectDirPath;

            _clog.AppendLine("Copying project from {0} to {1}", sourceDir, targetDir);

            if (!ConfigBase.CheckDirectoryWritePermissions(targetDir, false))
            {
                const string exceptionText = "Insufficient user permissions to copy iTero  project files into project directory {0}";
                string s = string.Format(exceptionText, targetDir);
                ConfigBase.Translation.TryTranslate("SylaNex.Error.InsufficientAccessRights.Project", ref s);
                errorMessage = s;
                _clog.AppendLineAndSave("Abort copying due to insufficient write permissions in directory: " + targetDir);
                return false;
            }
            StringBuilder errors = new StringBuilder();
            Matrix4 invMatrix = null;
            //copy main file to target directory and rename to dental project name
            var minIndex = iTeroProject.GetMinIndex();
            // When indexed files exist, only the lowest index set, plus files with no index, is
            // copied.
            var filesToCopy = minIndex.HasValue ? iTeroProject.GetFilesWithIndexOrWithout(minIndex.Value) : iTeroProject.Files;
            foreach (FileObject fileObject in filesToCopy)
            {
                FileMapping mapping = fileObject.FileNameSylaNex(projectFileName, iTeroProject, Config.ApplicationSettings.ScanImport01CopyUnknownFilesToDestDir);
                if (mapping != null)
                {
                    var sourceFileFull = Path.Combine(sourceDir, mapping.FileNameITero);
                    var targetFileFull = Path.Combine(targetDir, mapping.FileNameSylaNex);
                    try
                    {
                        // Both ends are checked, because the file names come from the project file
                        // and could contain "..".
                        if (!IsPathInsideDirectory(sourceDir, sourceFileFull) || !IsPathInsideDirectory(targetDir, targetFileFull))
                        {
                            throw new IOException("File path is outside the project directory.");
                        }
                        if (File.Exists(sourceFileFull))
                        {
                            // Margin lines for the lower jaw need to be mapped into the frame of
                            // the first transform when at least two transforms exist; all other
                            // files are copied as they are.
                            if (mapping.IsMarginLine
                                && iTeroProject.ActualUsedTransforms.Count > 1
                                && mapping.ReferToUpperJaw == false)
                            {
                                // The inverse product is computed once, on first use, and reused
                                // for every later margin line file.
                                if (invMatrix == null)
                                {
                                    Stopwatch sw = Stopwatch.StartNew();
                                    invMatrix = iTeroProject.ActualUsedTransforms[1].Invert().Multiply(iTeroProject.ActualUsedTransforms[0]);
                                    sw.Stop();
                                    Trace.WriteLine("Inverse computation took " + sw.Elapsed.TotalSeconds);
                                }
                                TransformationMatrixMarginLineTransformer tt = new TransformationMatrixMarginLineTransformer(invMatrix);
                                try
                                {
                                    tt.Transform(sourceFileFull, targetFileFull);
                                }
                                catch (iTeroException it)
                                {
                                    // iTero errors go to the outer catch and are recorded as copy
                                    // errors. Other transform errors are only reported, and the
                                    // file is not listed as transferred.
                                    throw it;
                                }
                                catch (Exception e)
                                {
                                    ErrorReporting.HandleException(new Exception("An error transforming iTero margin line file:" + sourceFileFull + " " + targetFileFull, e));
                                }
                            }
                            else
                            {
                                _clog.AppendLine("Copying {0} to {1}", sourceFileFull, targetFileFull);
                                File.Copy(sourceFileFull, targetFileFull, true);
                                filesTransfered.Add(targetFileFull);
                            }
                        }
                        else
                        {
                            // Doubled backslashes are collapsed only for the missed file report.
                            filesMissed.Add(sourceFileFull.Replace("\\\\", "\\"));
                        }
                    }
                    catch (Exception e)
                    {
                        errors.AppendLine(String.Format("Error copying iTero project file from {0} to {1}. Error {2}", sourceFileFull, targetFileFull, e.Message));
                    }
                }
            }
            // write implant positions
            if (iTeroProject.ScanBodyInfos != null)
            {
                foreach (var scanBodyInfo in iTeroProject.ScanBodyInfos)
                {
                    string implantFile = String.Format("{0}-{1}.{2}", projectFileName,  scanBodyInfo.FDIId, "implantposition");
                    implantFile = Path.Combine(targetDir, implantFile);
                    if (!IsPathInsideDirectory(targetDir, implantFile))
                    {
                        _clog.AppendLine("Could not store implant position for tooth {0} to {1}. Error: {2}", scanBodyInfo.FDIId, implantFile, "File path is outside the project directory.");
                        continue;
                    }

                    //lets lookup the tooth for the tooth with implant position
                    Tooth implantTooth = iTeroProject.TreatmentData.GetToothByADAId(scanBodyInfo.AdaId);

                    //check if something is to be done
                    if (implantTooth.ImplantType >= 1)
                    {
                        ImplantMapping implantMapping = mappingDB.GetImplantMapping(implantTooth.ImplantType.Value);
                        if (implantMapping == null) //hmmm, no mapping exists? something is wrong, this should not happen actually....
                        {
                            _clog.AppendLine("Could not store implant position for tooth {0} as no mapping for implant with id {1} could be found", scanBodyInfo.FDIId, implantTooth.ImplantType);
                            continue; //we just ignore this drama
                        }
                        else //mapping exists, so we can do SOME magic to the implant position
                        {
                            ImplantPosition implantPos = new ImplantPosition();
                            if (implantMapping.PositionOffset != null)
                            {
                                // This changes the scan body info in place, so calling this method
                                // twice would add the offset twice.
                                scanBodyInfo.Position.X += implantMapping.PositionOffset.X;
                                scanBodyInfo.Position.Y += implantMapping.PositionOffset.Y;
                                scanBodyInfo.Position.Z += implantMapping.PositionOffset.Z;
                            }
                            //lets just give the scan body a little bit extra height?
                            Coord3 implantPositionAxis = Vec3ToCoord3(scanBodyInfo.TopAxis);
                            Coord3 implantPositionCenterPoint = Vec3ToCoord3(scanBodyInfo.Position);
                            if (implantMapping.HeightOffset != null)
                            {
                                // The center point is moved along the normalized top axis by
                                // HeightOffset. For example, with axis (0,0,2) and an offset of
                                // 1.5, it moves by (0,0,1.5).
                                implantPositionCenterPoint = implantPositionCenterPoint.Add(implantPositionAxis.GetNormalized().Multiple(implantMapping.HeightOffset.Value));
                            }

                            implantPos.Axis = implantPositionAxis;
                            implantPos.Orientation = Vec3ToCoord3(scanBodyInfo.FrontAxis);
                            implantPos.Position = implantPositionCenterPoint;
                            implantPos.Library = implantMapping.LibraryName;
                            implantPos.Type = implantMapping.ImplantType;
                            implantPos.Subtype = implantMapping.ImplantSubtype;

                            var serializationResult = XmlHelper.SerializeToXml(implantFile, implantPos);

                            if (serializationResult.Success == false)
                            {
                                _clog.AppendLine("Could not store implant position for tooth {0} to {1}. Error: {2}", scanBodyInfo.FDIId,implantFile, serializationResult.GetErrorMessage());
                            }
                        }
                    }
                }
            }
            // copy project file
            try
            {
                if (File.Exists(iTeroProject.ProjectFullName))
                {
                    var targetFileFull = Path.Combine(targetDir, iTeroProject.ProjectFileName);
                    _clog.AppendLine("Copying {0} to {1}", iTeroProject.ProjectFullName, targetFileFull);
                    File.Copy(iTeroProject.ProjectFullName, targetFileFull, true);
                    filesTransfered.Add(targetFileFull);
                }
                else
                {
                    filesMissed.Add(iTeroProject.ProjectFullName);
                }
            }
            catch (Exception e)
            {
                errors.AppendLine(String.Format("Error copying iTero project file from {0} to {1}. Error {2}", iTeroProject.ProjectFullName, Path.Combine(targetDir, iTeroProject.ProjectFileName), e.Message));
            }            
            // write actual matrixes (mapping dental 2 itero)
            if (iTeroProject.ActualUsedTransforms != null)
            {
                var countMatrix = 0;
                var numbersOfMatrices = iTeroProject.ActualUsedTransforms.Count;
                foreach (Matrix4 matrix in iTeroProject.ActualUsedTransforms)
                {
                    //the last matrix gets no index suffix
                    var name = Path.Combine(targetDir, projectFileName + (countMatrix != numbersOfMatrices-1 ? "_" + countMatrix : "") + ".matrix4");
                    _clog.AppendLine("Saving matrixFile to {0}", name);
                    matrix.StoreToFile(name);
                    countMatrix++;
                }
            }

            //write log
            _clog.AppendLine("Copying finished.\r\nMissed files: {0}\r\nErrors: {1}", filesMissed.Any() ? string.Join(Environment.NewLine, filesMissed) : "None", errors.Length > 0 ? errors.ToString() : "None");
            // The log is saved into the target directory as well as beside the source project.
            _clog.Save(Path.Combine(targetDir, "import.log"));

            return (errors.Length == 0 || filesToCopy.Count == 0 ||filesTransfered.Count > 0);
        }
        #region private methods

        private void AddToothWork(int adaId, ReconstructionTypeMapping rtm, WorkDefinition wd, Treatment project)
        {
            // ADA ids are turned into FDI numbers because tooth works are keyed by FDI.
            string fdi = ADAToothNumbering.ADA2FDI(adaId + "");
            ToothWork tw = CreateToothWorkFromWorkDefinition(rtm, wd, fdi, project.Practice);
            project.ToothList.Add(tw);
        }

        /// <summary>
        /// Proceeds the treatment parameters.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="iTeroProject">The i tero project.</param>
        protected virtual void ProceedTreatmentParameters(Treatment project, iTeroProject iTeroProject)
        {
            //Antagonist
            
            //get data to save
            AntagonistMapping settings = mappingDB.AntagonistSettings;
            AntagonistJawTypes jawType = AntagonistJawTypes.SingleJaw;

            // Work in both jaws selects the both-jaws antagonist value from the mapping; otherwise
            // the single-jaw value.
            if (project.WorkInBothJaw())
            {
                jawType = AntagonistJawTypes.BothJaws;
            }

            Antagonist value = settings.GetAntagonistForAntagonistJawType(jawType);
            
            ValuedTextualTreatmentParameter antagTp = new ValuedTextualTreatmentParameter()
            {
                ParameterString = settings.ParamId,
                ValueString = value.ValueString
            };

            // Existing parameters are updated instead of added again, so a short name appears only
            // once.
            if (!project.ContainsTreatmentParam(antagTp.ShortName))
            {
                project.TreatmentParameterList.Add(antagTp);
            }
            else
            {
                var toChange = project.TreatmentParameterList.First(e => e.ShortName.Equals(antagTp.ShortName));

                if (toChange != null)
                {
                    toChange.ValueString = value.ValueString;
                }
            }
        }
        
        /// <summary>
        /// Creates the notes.
        /// </summary>
        /// <param name="p">The project.</param>
        /// <param name="iTeroProject">The i tero project.</param>
        protected virtual void CreateNotes(Treatment p, iTeroProject iTeroProject)
        {
            StringBuilder noteBuilder = new StringBuilder();
            TreatmentData iTeroTreatmentData = iTeroProject.TreatmentData;

            // Case ID
            string caseIDSection = "";
            if (!String.IsNullOrEmpty(iTeroTreatmentData.CaseId))
            {
                caseIDSection = "Case ID";
                ConfigBase.Translation.TryTranslate("ScanImport01.Notes.CaseId", ref caseIDSection);
                noteBuilder.AppendLine(string.Format("{0}:{1}", caseIDSection, iTeroTreatmentData.CaseId));
                noteBuilder.AppendLine();
            }

            // DueDate section
            DateTime? dueDate = iTeroTreatmentData.GetDueDateAsDateTime();
            if (dueDate != null)
            {
                string dueDateSection = "Due date";
                ConfigBase.Translation.TryTranslate("ScanImport01.Notes.DueDate", ref dueDateSection);
                noteBuilder.AppendLine(dueDateSection + ":");
                noteBuilder.AppendLine(dueDate.Value.ToShortDateString());
                noteBuilder.AppendLine();
            }

            // Additional Info section
            if (iTeroTreatmentData.Notes != String.Empty)
            {
                string additionalInfoSection = "Additional information";
                ConfigBase.Translation.TryTranslate("ScanImport01.Notes.AdditionalInfo", ref additionalInfoSection);
                noteBuilder.AppendLine(additionalInfoSection + ":");
                noteBuilder.AppendLine(iTeroTreatmentData.Notes);
                noteBuilder.AppendLine();
            }
            // Color schema
            StringBuilder colorSchemaBuilder = new StringBuilder();
            // Material section
            StringBuilder materialSectionBuilder = new StringBuilder();
            // Margin design section
            StringBuilder marginDesignSectionBuilder = new StringBuilder();
            // Implant section
            StringBuilder implantSectionBuilder = new StringBuilder();

            bool isThereImplant = false;
            // Color schema
            string colorSchemaSection = "Color schema";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ColorSchema", ref colorSchemaSection);
            colorSchemaBuilder.AppendLine(colorSchemaSection + ":");
            // The shade system line is written only if at least one tooth has a shade.
            colorSchemaBuilder.AppendLine(iTeroTreatmentData.ToothShadeSystem);
            // Material section
            string materialSection = "Materials";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.UsedMaterials", ref materialSection);
            materialSectionBuilder.AppendLine(materialSection + ":");
            // Margin design section
            string marginSection = "Margin design";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.MarginDesign", ref marginSection);
            marginDesignSectionBuilder.AppendLine(marginSection + ":");
            // Implant
            string implantSection = "Implant";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.Implant", ref implantSection);
            implantSectionBuilder.AppendLine(implantSection + ":");


            ToothInfo2ToTeethCache toothMaterials = new ToothInfo2ToTeethCache();
            ToothInfo2ToTeethCache toothShades = new ToothInfo2ToTeethCache();
            ToothInfo2ToTeethCache toothMarginDesigns = new ToothInfo2ToTeethCache();

            // now iterate over the teeth and add the important values
            foreach (Tooth tooth in iTeroTreatmentData.Teeth)
            {
                // number
                string toothNumberOrAdjacent = I18nProvider.GetToothNumberForDisplay(tooth.FDIId);

                // shade info
                if (tooth.IncisalShade != String.Empty || tooth.MiddleShade != String.Empty ||
                    tooth.GingivalShade != String.Empty)
                {
                    string shadeColorInfo = "";
                    if (tooth.IncisalShade != String.Empty)
                    {
                        string str = "Incisal shade";
                        ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ColorSchema.IncisalShade", ref str);
                        shadeColorInfo += string.Format(" {0}={1}", str, tooth.IncisalShade);
                    }
                    if (tooth.MiddleShade != String.Empty)
                    {
                        string str = "Middle shade";
                        ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ColorSchema.MiddleShade", ref str);
                        shadeColorInfo += string.Format(" {0}={1}", str, tooth.MiddleShade);
                    }
                    if (tooth.GingivalShade != String.Empty)
                    {
                        string str = "Gingival shade";
                        ConfigBase.Translation.TryTranslate("ScanImport01.Notes.ColorSchema.GingivalShade", ref str);
                        shadeColorInfo += string.Format(" {0}={1}", str, tooth.GingivalShade);
                    }
                    toothShades.AddToothInfoToothPair(shadeColorInfo, toothNumberOrAdjacent);
                } // end of add shade


                // material used for tooth
                if (tooth.ToothMaterial != -1)
                {
                    // Material -1 means no material is given, so no note line is made.
                    Material mat = iTeroProject.WorkParamsDB.GetMaterialForMatId(tooth.ToothMaterial);
                    toothMaterials.AddToothInfoToothPair(mat.Name, toothNumberOrAdjacent);
                } //end of add material id

                // add margin design into builder
                if (tooth.MarginDesignInt != String.Empty || tooth.MarginDesignExt != String.Empty)
                {
                    string marginDes = "";
                    if (tooth.MarginDesignInt != String.Empty)
                    {
                        string str = "internal";
                        ConfigBase.Translation.TryTranslate("ScanImport01.Notes.MarginDesign.Int", ref str);
                        marginDes += string.Format(" {0}={1}", str, tooth.MarginDesignInt);
                    }
                    if (tooth.MarginDesignExt != String.Empty)
                    {
                        string str = "vestibular";
                        ConfigBase.Translation.TryTranslate("ScanImport01.Notes.MarginDesign.Ext", ref str);
                        marginDes += string.Format(" {0}={1}", str, tooth.MarginDesignExt);
                    }
                    toothMarginDesigns.AddToothInfoToothPair(marginDes, toothNumberOrAdjacent);
                }

                // implant availablility
                if ((tooth.ImplantType ?? 0) != 0) // 0 there is no implant
                {
                    isThereImplant = true;

                    ImplantType implantType = iTeroProject.WorkParamsDB.GetImplantTypeForImplantId(tooth.ImplantType.Value);
                    if (implantType != null)
                    {
                        implantSectionBuilder.AppendLine(toothNumberOrAdjacent + ": " + implantType.Name);
                    }
                }
            } // end foreach tooth

            //fill materialSectionBuilder
            FillStringBuilderWithToothInfos(toothMaterials, materialSectionBuilder);
            FillStringBuilderWithToothInfos(toothShades, colorSchemaBuilder);
            FillStringBuilderWithToothInfos(toothMarginDesigns, marginDesignSectionBuilder);

            // add all sections to prj notes
            if (!toothMaterials.IsEmpty)
            {
                noteBuilder.AppendLine(materialSectionBuilder.ToString());
            }

            if (!toothShades.IsEmpty)
            {
                noteBuilder.AppendLine(colorSchemaBuilder.ToString());
            }

            // add margin design into output where data needs to be inside

            if (!toothMarginDesigns.IsEmpty)
            {
                noteBuilder.AppendLine(marginDesignSectionBuilder.ToString());
            }

            // and now implant info but only if available
            if (isThereImplant)
            {
                noteBuilder.AppendLine(implantSectionBuilder.ToString());
            }

            p.Notes = noteBuilder.ToString();
        }

        /// <summary>
        /// An output helper for anatomy parameters
        /// </summary>
        /// <param name="toothInfos">The anatomical infos with related teeth.</param>
        /// <param name="stringBuilder">The string builder in which to add the information.</param>
        protected void FillStringBuilderWithToothInfos(ToothInfo2ToTeethCache toothInfos, StringBuilder stringBuilder)
        {
            string toothKeyWord = "Tooth";
            ConfigBase.Translation.TryTranslate("ScanImport01.Notes.Tooth", ref toothKeyWord);

            foreach (string toothInfo in toothInfos.GetToothInfos())
            {
                IList<string> teeth = toothInfos.GetTeethForToothInfo(toothInfo);
                string toothNumbers = "";
                if (teeth.Count == 1)
                {
                    toothNumbers = teeth[0];
                }
                else //more than one tooth, time to use the | delimiter
                {
                    foreach (string tooth in teeth)
                    {
                        toothNumbers = toothNumbers + tooth + "|";
                    }
                    toothNumbers = toothNumbers.Substring(0, toothNumbers.Length - 1); //remove trailing | sign
                }
                stringBuilder.AppendLine(string.Format("{0} {1}: {2}", toothKeyWord, toothNumbers, toothInfo));
            }
        }


        /// <summary>
        /// Sets connectors only for bridges whose teeth are all in the project. A connector is
        /// stored as MesialConnector on the more distal tooth of each connected pair.
        /// </summary>
        private static void ProceedBriges(Treatment project, iTeroProject iTeroProject)
        {
            if (!iTeroProject.TreatmentData.HasBridges)
            {
                return;
            }

            foreach (Bridge b in iTeroProject.TreatmentData.Bridges)
            {
                // first we have to determine, if all teeth to be added are indeed in the project, if not job for bridge is not needed
                bool proceedWithJob = true;
                foreach (string toothInBridge in b.ToothNumbersFDI)
                {
                    if (!project.ContainsToothWork(toothInBridge))
                    {
                        proceedWithJob = false;
                        break;
                    }
                }
                if (proceedWithJob)
                {
                    // visit all defined teeth in the bridge and set connectors accordingly
                    foreach (string toothInBridge in b.ToothNumbersFDI)
                    {
                        ToothWork tw = project.GetToothWork(toothInBridge);
                        // look mesially
                        ToothWork neighbour = project.GetToothWork(ToothNumberingUtil.GetMesialToothIdForTooth(tw.ToothId));
                        if (neighbour != null && b.IsToothInBridge(neighbour.ToothId) && neighbour.WorkType != null)
                        {
                            bool materialsAreMatching = tw.MaterialString == neighbour.MaterialString;

                            // Two connectable neighbours are joined only when their material
                            // strings match.
                            if (tw.WorkType.ConnectorPossible && neighbour.WorkType.ConnectorPossible)
                            {
                                if (materialsAreMatching)
                                    tw.MesialConnector = true;
                            }
                            else if (tw.WorkType.ConnectorPossible && neighbour.WorkType.ConnectorCanConnectThrough)
                            {
                                // we are here since the neighbour mesially needs to connect directly to this one, the current one has no connection

                                // there is a patch job going on in the truth table, since we allow the middle tooth to be a pontic
                                // in this case, the connector from the left to the right is sitting with the left veneer, 
                                // so we need to set mesial for right harmonizing this with DentalCAD hardcoded logic.
                                // the patch yields true or false and disables further logic below
                                bool middleLeftOrRight = tw.ToothId == ToothSelectionControl.UpperJaw_LeftMiddleToothId ||
                                    tw.ToothId == ToothSelectionControl.LowerJaw_RightMiddleToothId ||
                                    tw.ToothId == ToothSelectionControl.UpperJaw_RightMiddleToothId ||
                                    tw.ToothId == ToothSelectionControl.LowerJaw_LeftMiddleToothId;


                                string neighbourNeighbourToothIdFDI = 
                                    ToothNumberingUtil.GetMesialToothIdForTooth(neighbour.ToothId); //look mesially

                                if (middleLeftOrRight)
                                {
                                    neighbourNeighbourToothIdFDI =
                                        ToothNumberingUtil.GetDistalToothIdForTooth(neighbour.ToothId); //look distally
                                }

                                ToothWork toothWorkNeighbourNeighbour = project.GetToothWork(neighbourNeighbourToothIdFDI);
                                if (toothWorkNeighbourNeighbour != null &&
                                    b.IsToothInBridge(toothWorkNeighbourNeighbour.ToothId) &&
                                    toothWorkNeighbourNeighbour.WorkType != null &&
                                    toothWorkNeighbourNeighbour.WorkType.ConnectorPossible &&
                                    toothWorkNeighbourNeighbour.MaterialString == tw.MaterialString)
                                {
                                    tw.MesialConnector = true;
                                }
                            }
                        }
                        // look distally
                        ToothWork distalNeighbour = project.GetToothWork(ToothNumberingUtil.GetDistalToothIdForTooth(tw.ToothId));
                        if (distalNeighbour != null && b.IsToothInBridge(distalNeighbour.ToothId) && distalNeighbour.WorkType != null)
                        {
                            bool materialsAreMatching = tw.MaterialString == distalNeighbour.MaterialString;

                            // The distal pair's connector is stored on the distal tooth, in
                            // keeping with the mesial-only rule.
                            if (distalNeighbour.WorkType.ConnectorPossible && tw.WorkType.ConnectorPossible)
                            {
                                if (materialsAreMatching)
                                    distalNeighbour.MesialConnector = true;
                            }
                            else if (tw.WorkType.ConnectorPossible && distalNeighbour.WorkType.ConnectorCanConnectThrough)
                            {
                                string neighbourNeighbourId =
                                    ToothNumberingUtil.GetDistalToothIdForTooth(distalNeighbour.ToothId);
                                if (neighbourNeighbourId != null && b.IsToothInBridge(neighbourNeighbourId))
                                {
                                    ToothWork nn = project.GetToothWork(neighbourNeighbourId);
                                    if (nn != null && nn.WorkType != null && nn.WorkType.ConnectorPossible && nn.MaterialString == tw.MaterialString)
                                    {
                                        distalNeighbour.MesialConnector = true;
                                    }
                                }
                            }
                        }
                        // if tw does support connections through, don't forget: tw <--through--> blub <-> needs to connect
                        if (tw.WorkType.ConnectorCanConnectThrough && distalNeighbour != null && neighbour != null && b.IsToothInBridge(neighbour.ToothId) && b.IsToothInBridge(distalNeighbour.ToothId) && neighbour.WorkType.ConnectorPossible && distalNeighbour.WorkType.ConnectorPossible && distalNeighbour.MaterialString == neighbour.MaterialString)
                        {
                            tw.MesialConnector = true;
                            distalNeighbour.MesialConnector = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a tooth work from defaults, custom practice values, preop and implant rules, and
        /// mapping overwrites, applied in that order. The later steps win.
        /// </summary>
        private ToothWork CreateToothWorkFromWorkDefinition(ReconstructionTypeMapping rtm, WorkDefinition wd, string toothId, Practice practice)
        {
            ToothWork tw = new ToothWork();

            // set worktype, material and id
            tw.WorkTypeString = wd.WorkType.ShortName;
            tw.MaterialString = wd.Material.ShortName;
            tw.ToothId = toothId;

            // next we need to check if custom work definitions fit our freshly created tooth work
            // this is decisive for the parameters that are being put into the tooth work
            CustomWorkDefinition cwd = null;

            // more performance improvement: we cache all custom work definition lookups so that the database has to be queried only once per worktype-material combination
            if (practice != null && !DoNotUseDatabase)
            {
                if (!cwdCache.ContainsKey(wd))
                    cwdCache[wd] = SylaNex.DataAccess.DAOFactory.CustomWorkDefinitionDAO.GetCustomWorkDefinition(wd.WorkType.ShortName, wd.Material.ShortName, practice);
                cwd = cwdCache[wd];
            }



            #region give numeric params their values

            foreach (NumericWorkTypeParameter numParam in wd.GetNumericParams(false))
            {
                // create object for param
                NumericToothWorkParameter ntwp = new NumericToothWorkParameter();
                ntwp.ParameterString = numParam.ShortName;
                double? newValue = numParam.Value; // always initial setup according to daos
                // test for custom work definitions if there is a custom value on this specific param setup
                if (cwd != null)
                {
                    NumericToothWorkParameter cwdPara = CustomWorkDefinition.FindNumericParameter(numParam.ShortName, cwd.ParamList);
                    // test for custom parameter
                    if (cwdPara != null)
                    {
                        // and that the value set is in range as well as the original param
                        double custVal = (double)cwdPara.Value;
                        // A custom numeric value is used only within the parameter's own min and
                        // max; otherwise the default stays.
                        if (numParam.MinValue <= custVal && custVal <= numParam.MaxValue)
                            newValue = custVal;
                    }
                }
                ntwp.Value = newValue;
                tw.AddItem(ntwp);
            }

            foreach (NumericEnumWorkTypeParameter numParam in wd.GetNumericEnumParams(false))
            {
                NumericToothWorkParameter ntwp = new NumericToothWorkParameter();
                ntwp.ParameterString = numParam.ShortName;
                double? newValue = numParam.Value == null ? (double?)null : numParam.Value.Value; // set value to looked up value
                if (cwd != null)
                {
                    NumericToothWorkParameter cwdPara = CustomWorkDefinition.FindNumericParameter(numParam.ShortName, cwd.ParamList);
                    // test for custom parameter
                    if (cwdPara != null)
                        newValue = (double)cwdPara.Value;
                }
                ntwp.Value = newValue;
                tw.AddItem(ntwp);
            }

            #endregion


            #region give textual params their values

            foreach (TextualWorkTypeParameter textParam in wd.GetTextualParams(false))
            {
                ParamTextValue selected = textParam.Value;

                if (textParam.ShortName == "SituScan")
                {
                    var jaw = ToothNumberingUtil.GetJawForTooth(toothId);
                    // SituScan is set to "true" when the project needs a preop scan for this
                    // tooth's jaw, if that value exists.
                    if (iTeroProject.IsPreopRequired(jaw))
                    {
                        ParamTextValue possibleTruePreop = textParam.FindValueById("true");
                        if (possibleTruePreop != null)
                        {
                            selected = possibleTruePreop;
                        }
                        else
                        {
                            _clog.AppendLine("Could not found true value for SituScan for tooth {0}", toothId);
                        }
                    }
                }

                if (textParam.ShortName == "ImplantType")
                {
                    if (iTeroProject.IsImplantBased(int.Parse(ADAToothNumbering.FDI2ADA(toothId))))
                    {
                        ParamTextValue possibleImplant = textParam.FindValueById("CustomAbutment");
                        if (possibleImplant != null)
                        {
                            selected = possibleImplant;
                        }
                        else
                        {
                            _clog.AppendLine("Could not found implant  value for ImplantType for tooth {0}", toothId);
                        }
                    }
                }
                //overwrite mappings
                // let's test in mappings if there are parameters to overwrite, this may potentially affect all following logic
                // so be careful in selecting the right data in the construction of the ReconstructionTypeMapping class
                // in other words, if an overwrite is defined it will always simply overwrite the parameter without further tests, so handle with care ...
                if (rtm != null && rtm.IsParam2OverwriteSpecified<TextualParamOverwriteEntry>(textParam.ShortName))
                {
                    IList<ParamTextValue> possibleValues = textParam.ParameterList;
                    ParamTextValue param =
                        possibleValues.FirstOrDefault(pv => pv.ShortName == rtm.GetParamToOverrideEntry<TextualParamOverwriteEntry>(textParam.ShortName).Value);
                    if (param != null)
                    {
                        selected = param;
                    }
                }

                TextParamController tpc = new TextParamController(_daoFactory, textParam, wd, selected);
                // The hidden zero-size window is briefly shown so the controller's WPF logic runs
                // and works out dependent values; tpc results are read only after Close.
                Window w = new Window() {Content = tpc, Visibility = Visibility.Hidden, ShowInTaskbar = false, ShowActivated = false, WindowStyle = WindowStyle.None, Width = 0, Height = 0, Top = -10000};
                w.Show();
                w.Close();

                // get results out of the generated text parameter controller
                TextualToothWorkParameter textualToothWorkParam = new TextualToothWorkParameter();
                textualToothWorkParam.TreatmentParameter = textParam.Parameter;
                textualToothWorkParam.Value = tpc.CurrentValue;
                textualToothWorkParam.DependentParameterList = new List<TextualDependentToothWorkParameter>();
                foreach (KeyValuePair<string, string> paramValuePair in tpc.DependentParameterValues)
                {
                    string paramShortName = paramValuePair.Key;
                    string paramValueId = paramValuePair.Value;

                    // overwrite mapping in iTero mapping file
                    if (rtm != null && rtm.IsParam2OverwriteSpecified<TextualParamOverwriteEntry>(paramShortName))
                    {
                        paramValueId = rtm.GetParamToOverrideEntry<TextualParamOverwriteEntry>(paramShortName).Value;
                    }
                    TextualDependentToothWorkParameter tdtp = new TextualDependentToothWorkParameter() {ParentParameter = textualToothWorkParam, DependentParameterString = paramShortName, DependentParamValueString = paramValueId};
                    textualToothWorkParam.AddDependentParameter(tdtp);
                }

                tw.AddItem(textualToothWorkParam);
            }

            #endregion

            #region give material params their values

            foreach (MaterialParameter matParam in wd.Material.MaterialParameters)
            {
                IList<ValuedAbstractMaterialParameter> toAdd = tw.MaterialParameterList;
                ValuedTextualMaterialParameter val = new ValuedTextualMaterialParameter();
                val.Parameter = matParam;
                val.Value = matParam.DefaultValue;
                toAdd.Add(val);
            }
            #endregion
            return tw;
        }

        
        private void ProceedAntagonist(Treatment project, iTeroProject iTeroProject)
        {
            // With no scan range, each existing tooth work gets an antagonist on the opposing
            // tooth, built from the mapping default or "Antagonist" with "Healthy".
            if (iTeroProject.AntagonistsRequired && iTeroProject.TreatmentData.ScanRange == null)
            {
                //get antagonist reco type from mapping
                //"Antagonist"
                string antagonistRecoType = mappingDB == null ||
                                     mappingDB.DefaultReconstruction == null ||
                                     mappingDB.DefaultReconstruction.RecoType == null
                    ? ANTAGONIST_WORK_TYPE
                    : mappingDB.DefaultReconstruction.RecoType;
                WorkType antagonistWorkType = _daoFactory.WorkTypeDAO.GetItem(antagonistRecoType);
                if (antagonistWorkType == null)
                {
                    string dataIncorrect =
                        "Provided value {0} for default reconstruction type was not found in the database.";
                    ConfigBase.Translation.TryTranslate("ScanImport01.ReconstructionTypeDefaultValueMissing", ref dataIncorrect);
                    ExoMessageBox.Show(string.Format(dataIncorrect, antagonistRecoType));
                    return;
                }

                // The material falls back only when RecoType is null, so a set RecoType with a
                // null Material passes null through.
                string matType = mappingDB == null ||
                                 mappingDB.DefaultReconstruction == null ||
                                 mappingDB.DefaultReconstruction.RecoType == null
                    ? ADJACENT_MATERIAL
                    : mappingDB.DefaultReconstruction.Material;
                //"Healthy"
                WorkDefinition adjacentWorkDefinition = antagonistWorkType.GetWorkDefinition(matType);
                if (adjacentWorkDefinition == null)
                {
                    string dataIncorrect = "Could not create Antagonist from work type {0} and material {1}.";
                    ConfigBase.Translation.TryTranslate("ScanImport01.AntagonistDataInvalid", ref dataIncorrect);
                    ExoMessageBox.Show(string.Format(dataIncorrect, antagonistRecoType, matType));
                    return;
                }

                // Ids are copied first, because the loop adds to ToothList.
                List<string> toothIdListAd = new List<string>(project.ToothList.Select(tw => tw.ToothId));
                foreach (string toothIdAd in toothIdListAd)
                {
                    string toothIdAn = ToothNumberingUtil.GetAntagonistToothNumber(toothIdAd);
                    ToothWork antagonist = CreateToothWorkFromWorkDefinition(null, adjacentWorkDefinition, toothIdAn, null);
                    project.ToothList.Add(antagonist);
                }

            }
            else
            {
                bool onlyRecoInUpperJaw = iTeroProject.OnlyMissingOrSkippedRecoInJaw(Jaws.Upper);
                bool onlyRecoInLowerJaw = iTeroProject.OnlyMissingOrSkippedRecoInJaw(Jaws.Lower);

                List<string> adjacentTeeth = new List<string>();

                if (iTeroProject.TreatmentData.ScanRange?.LowerRange != null)
                {
                    adjacentTeeth = iTeroProject.TreatmentData.ScanRange.LowerRange.GetTeethInRangeFDI().ToList();
                    //Lowerjaw or Fulldenture?
                    foreach (string toothId in adjacentTeeth)
                    {
                        // A jaw whose reconstructions are all missing or skipped is filled as
                        // antagonist; otherwise its scanned teeth are adjacent healthy teeth.
                        string recoName = onlyRecoInLowerJaw ? ANTAGONIST_WORK_TYPE : ADJACENT_WORK_TYPE;
                        string matName = onlyRecoInLowerJaw ? ANTAGONIST_MATERIAL : ADJACENT_MATERIAL;
                        // Teeth that already carry work are never replaced.
                        if (!project.ContainsToothWork(toothId))
                        {
                            ToothWork tw = new ToothWork() {ToothId = toothId, WorkTypeString = recoName, MaterialString = matName};
                            project.AddToothWork(tw);
                        }
                    }
                }

                if (iTeroProject.TreatmentData.ScanRange?.UpperRange != null)
                {
                    adjacentTeeth = iTeroProject.TreatmentData.ScanRange.UpperRange.GetTeethInRangeFDI().ToList();

                    foreach (string toothId in adjacentTeeth)
                    {
                        string recoName = onlyRecoInUpperJaw ? ANTAGONIST_WORK_TYPE : ADJACENT_WORK_TYPE;
                        string matName = onlyRecoInUpperJaw ? ANTAGONIST_MATERIAL : ADJACENT_MATERIAL;
                        if (!project.ContainsToothWork(toothId))
                        {
                            ToothWork tw = new ToothWork() { ToothId = toothId, WorkTypeString = recoName, MaterialString = matName };
                            project.AddToothWork(tw);
                        }
                    }
                }
            }
        }

        private static Patient GetPatient(Practice practice, string patientName)
        {
            // names[0] is the first name and names[1] the last name. The match ignores case, and
            // only a single match is reused.
            string[] names = PatientUtil.ParsePatientNames(patientName);
            IList<Patient> patients = practice.PatientList.Where(patient => String.Equals(patient.LastName, names[1], StringComparison.InvariantCultureIgnoreCase) && String.Equals(patient.FirstName, names[0], StringComparison.InvariantCultureIgnoreCase)).ToList();
            if (patients.Count == 1)
            {
                return patients[0];
            }
            else if (patientName != null && patientName != String.Empty)
            {   // create new patient
                // Ambiguous or missing matches make a new, unsaved patient whenever a name is
                // given.
                return new Patient() {FirstName = names[0], LastName = names[1], Practice = practice};
            }
            else
                return null;
        }

        private string PracticeImportedId
        {
            get
            {
                // This is the key stored in AllowedImportedIds that ties a practice to this
                // scanner's practice id.
                return string.Format("{0}{1}-{2}", ImportHelper.ITERO_ID, ImportHelper.InternalOrderIdSeparator, iTeroProject.TreatmentData.PracticeId);
            }
        }

        private Practice GetPractice(Laboratory lab, LabModel labModel, TreatmentData td, bool interactiveMode = true)
        {
            string expectedPracticeName = td.Practice;

            // first we look up the practice in our database
            IList<Practice> practices = SkipPracticeAddingAndLookup
                ? new List<Practice>()
                        : GetPracticesWithName(lab, expectedPracticeName);

            // if this is null we had an error, so return null
            if (practices == null) return null;

            Practice outPractice = null;
            if (practices.Count == 0)
            {
                if (_queueForPracticeCreationDelegate == null)
                {
                    // none found so we have to add this practice
                    outPractice = new Practice();
                    outPractice.PracticeName = expectedPracticeName;
                    // A missing, non-numeric or zero practice id throws instead of making a
                    // practice without an id.
                    if (UseProjectPracticeId)
                    {
                        int practiceId = 0;
                        if(Int32.TryParse(td.PracticeId, out practiceId))
                        {
                            if(practiceId != 0)
                                outPractice.PracticeId = practiceId;
                            else
                                throw new iTeroException("practice id specified in itero project is not a valid integer:" + td.PracticeId);
                        }
                        else
                            throw new iTeroException("practice id specified in itero project is not a valid integer:" + td.PracticeId);
                    }

                    // With lookup skipped, the practice is made in memory only and is not stored.
                    if (!SkipPracticeAddingAndLookup)
                    {
                        outPractice.IsDataCompletionRequired = true;
                        outPractice.AllowedImportedIds = new List<string> {PracticeImportedId};
                        string errorMessage = null;

                        // queue for practice has to register for new details in main app!
                        labModel.AddPractice(lab, outPractice, out errorMessage);
                        
                        // when errors were thrown output them...
                        if (!String.IsNullOrEmpty(errorMessage))
                        {
                            throw new iTeroException("ErrorStoringPractice" + Environment.NewLine + errorMessage);
                        }
                    }
                    return outPractice;
                }
                // now, a new option is available to create a practice right away
                // only if the lab in import is set to LabOnDemand functionality
                else
                {
                    try
                    {
                        outPractice = _queueForPracticeCreationDelegate(lab, labModel, expectedPracticeName /*practicename*/, "ScanImport01.AddPracticeFirst");
                              
                    }
                    catch
                    {
                        // we don't handle things here because it might be necessary if sth. kept unhandled to go the default way (exception)) and queue for the user the create practice dialog. 
                    }

                    if (outPractice != null)
                    {
                        // an new practice was returned, so update the id to make it find - and be 'findable' for importing updates of the practice
                        if (outPractice.AllowedImportedIds == null) outPractice.AllowedImportedIds = new List<string>();

                        if (!outPractice.AllowedImportedIds.Contains(PracticeImportedId))
                            outPractice.AllowedImportedIds.Add(PracticeImportedId);

                        return outPractice;
                    }
                }
            }

            // okay, higher logic ahead. 

            // test if we find a practice with the identifier
            Practice practiceWithImportedId = practices.FirstOrDefault(e => e.AllowedImportedIds != null && e.AllowedImportedIds.Contains(PracticeImportedId));
            if (practiceWithImportedId != null)
                return practiceWithImportedId;

            // otherwise abort
            // apply interactive rights here
            if (_queueForPracticeDelegate != null && interactiveMode != false)
            {
                // a practice by that name was found so we ask the user to select the practice to use or add a new one
                // NOTE: we don't update id here, as this is already the update
                try
                {
                    outPractice = _queueForPracticeDelegate(lab, labModel);
                    // attention::a null return is actually a perfectly valid option for the user, for now this can happen in this version of code...
                    if (outPractice == null) return null;
                    if (outPractice.AllowedImportedIds == null) outPractice.AllowedImportedIds = new List<string>();
                    if (!outPractice.AllowedImportedIds.Contains(PracticeImportedId))
                        outPractice.AllowedImportedIds.Add(PracticeImportedId);
                }
                catch (Exception e)
                {
                    // If selection fails, the error is shown and null is returned, so the
                    // conversion aborts.
                    ExoMessageBox.Show(e.Message);
                }
            }
            else
                throw new IteroImportNonUniquePracticeException(td.CaseId, expectedPracticeName, PracticeImportedId);


            // return the practice	
            return outPractice;

        }

        /// <summary>
        /// Get a list of practices with the specified name from the DB
        /// </summary>
        /// <param name="lab">The lab.</param>
        /// <param name="practiceName">Name of the practice.</param>
        /// <returns></returns>
        private static IList<Practice> GetPracticesWithName(Laboratory lab, string practiceName)
        {
            IList<Practice> practices = null;
            try
            {
                // get practice/scansetup from database
                practices = HibernateUtil.Instance.Invoke(s => GetPracticesWithName(lab, practiceName, s));
            }
            catch (Exception e)
            {
                ExoMessageBox.Show(e.Message);
            }
            return practices;
        }

        /// <summary>
        /// Get a list of practices with the specified name from the DB (with the provided session it can be part of a transaction)
        /// </summary>
        /// <param name="lab">The lab.</param>
        /// <param name="practiceName">Name of the practice.</param>
        /// <param name="session">The session.</param>
        /// <returns></returns>
        private static IList<Practice> GetPracticesWithName(Laboratory lab, string practiceName, ISession session)
        {
            // Named parameters keep the practice name out of the query text.
            IQuery q = session.CreateQuery("FROM Practice p WHERE p.PracticeName = :practiceName AND p.Id.LaboratoryId = :labId");
            q.SetString("practiceName", practiceName);
            q.SetInt32("labId", lab.LaboratoryId);
            return q.List<Practice>();
        }

        private static bool IsPathInsideDirectory(string baseDir, string path)
        {
            try
            {
                // A trailing separator stops a sibling such as "dir2" from matching the base
                // "dir". Any path error counts as outside.
                string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
                if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    fullBase += Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static Coord3 Vec3ToCoord3(Vec3 vec3)
        {   if (vec3 != null)
                return new Coord3(vec3.X, vec3.Y, vec3.Z);
            else
                return null;
        }
        #endregion
    }
}
