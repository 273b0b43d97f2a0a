/*
 * Reads a dental project XML file into a Treatment object and makes sure its laboratory, practice,
 * patient and technician exist in the data store. LoadTreatment opens the file and takes the first
 * Treatment element. It then resolves the data in a fixed order: lab, tray number, work
 * parameters, date, practice, patient, technician, teeth, treatment parameters and custom fields.
 * Each private Proceed* method fills the shared Treatment and reports through its return value and
 * out flags. Failures are written to progressLog and end the load with null. New practices,
 * patients and technicians are only written through the repository after every step has passed.
 * The exception types at the end carry mismatch messages and loader error codes.
 */
using DentalConfig;
using DentalConfig.Utils;
using SylaNex.DataAccess;
using SylaNex.DentalObjects;
using SylaNex.DentalObjects.Utils;
using System;
using System.Linq;
using System.Windows;
using System.Xml;
using static DentalConfig.ConfigBase;

namespace SylaNex.Persister.Loader
{
    /// <summary>
    /// Loads a single project file per LoadTreatment call. It implements DentalProjectImportInfos
    /// so that the loader itself can be handed to the lab selector callback. The DAOFactory it
    /// inherits is replaced during each load.
    /// </summary>
    public class DentalProjectLoader : DentalProjectLoaderBase, DentalProjectImportInfos
    {
        /// <summary>
        /// Used only after all XML parsing has succeeded, to add new practices, patients and
        /// technicians and to update changed patients. The constructor rejects null.
        /// </summary>
        private readonly ILaboratoryRepository _repository;

        /// <summary>
        /// Optional callback that GetWorkParamsInfoIfNoDefined calls when the project defines no
        /// work parameters. If it is left null, that override returns null.
        /// </summary>
        public Func<DataAccess.Model.WorkParamsInfo> MaterialConfigurationSelector;

        public DentalProjectLoader(ILaboratoryRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException("repository");
            _repository = repository;
        }

        /// <summary>
        /// Set at the start of every load, before the file is opened. It therefore holds the path
        /// of the latest attempt even when that attempt fails, and the lab selector can read it
        /// through the DentalProjectImportInfos it receives.
        /// </summary>
        public string DentalProjectUri { get; private set; }

        /// <summary>
        /// When true, a successful load also makes the imported path relative to the data storage
        /// folder. If the path is not inside that folder, the whole load fails.
        /// </summary>
        public bool IsProjectImportedFromCadDataAndShallBeHandledAsLocallyCreated { get; set; }



        /// <summary>
        /// Convenience overload that runs a foreground, non-enforcing load: the background and
        /// enforce flags are all false.
        /// </summary>
        public DataAccess.Model.Treatment.Treatment LoadTreatment(string dentalProjectUri, Func<DentalProjectImportInfos, DataAccess.Model.Laboratory> labSelectorFunction, Func<DateTime, DataAccess.Model.PracticeIdentifier, long, DataAccess.Model.Treatment.Treatment> treatmentLookupFunction, DataAccess.Model.Laboratory defaultLab, ref string errorMessage)
        {
            return LoadTreatment(dentalProjectUri, labSelectorFunction, treatmentLookupFunction, defaultLab, false, false, false, ref errorMessage);
        }

        /// <summary>
        /// The progress log is copied into errorMessage whether or not a treatment was returned, so
        /// the text can hold warnings on success. If ProceedPatient throws a mismatch exception,
        /// errorMessage is left as it was.
        /// </summary>
        public DataAccess.Model.Treatment.Treatment LoadTreatment(string dentalProjectUri, Func<DentalProjectImportInfos, DataAccess.Model.Laboratory> labSelectorFunction, Func<DateTime, DataAccess.Model.PracticeIdentifier, long, DataAccess.Model.Treatment.Treatment> treatmentLookupFunction, DataAccess.Model.Laboratory defaultLab, bool isBackgroundCall, bool enforceNewPatientData, bool enforceNewPatientDateOfBirth, ref string errorMessage)
        {
            DataAccess.Model.Treatment.Treatment treatment = LoadTreatment(dentalProjectUri, labSelectorFunction, treatmentLookupFunction, defaultLab, isBackgroundCall, enforceNewPatientData, enforceNewPatientDateOfBirth);

            errorMessage = progressLog.ToString();
            return treatment;
        }

        /// <summary>
        /// Returns the filled treatment, or null on any failure. Every failure path except a
        /// missing Treatment element, a null lab from the selector and a null tray number writes to
        /// progressLog first. In a background call, PatientNameMismatchException and
        /// PatientDateOfBirthMismatchException raised by ProceedPatient are not caught here and
        /// reach the caller.
        /// </summary>
        public DataAccess.Model.Treatment.Treatment LoadTreatment(string dentalProjectUri, Func<DentalProjectImportInfos, DataAccess.Model.Laboratory> labSelectorFunction, Func<DateTime, DataAccess.Model.PracticeIdentifier, long, DataAccess.Model.Treatment.Treatment> treatmentLookupFunction, DataAccess.Model.Laboratory defaultLab, bool isBackgroundCall, bool enforceNewPatientData, bool enforceNewPatientDateOfBirth)
        {
            DataAccess.Model.Laboratory lab = null;

            DentalProjectUri = dentalProjectUri;

            // Nothing is read from the file until the data layer reports that it is initialized.
            if (!HibernateUtil.Instance.IsInitialized)
            {
                progressLog.Error("HibernateUtil not initialized.", DentalProjectLoaderError.Unknown);
                return null;
            }

            // Built up field by field. Because every failure returns null, a partly filled
            // treatment never leaves this method.
            DataAccess.Model.Treatment.Treatment treatment = new DataAccess.Model.Treatment.Treatment();

            var doc = new XmlDocument();
            try
            {
                // FileShare.ReadWrite lets the file be read while another process still has it
                // open for writing. Both I/O and XML syntax errors end up in the catch below.
                using (var fs = new System.IO.FileStream(dentalProjectUri, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    doc.Load(fs);
                }
            }
            catch (Exception ex)
            {
                this.progressLog.Error(ex.ExpandExceptionMessage(), DentalProjectLoaderError.DocumentFileAccessOrSyntax);
                return null;
            }

            bool valid = true;
            // Only the first Treatment element is used. Any others in the document are ignored.
            var treatmentNodes = doc.GetElementsByTagName("Treatment");

            if (treatmentNodes.Count > 0 && treatmentNodes[0].NodeType == XmlNodeType.Element)
            {
                var treatmentNode = treatmentNodes[0] as XmlElement;
                // Chooses where the lab comes from. Without a local import, the lab is taken from
                // the practice of a stored treatment with the same project GUID, or from the
                // selector callback. With a local import, defaultLab is used, and it must not be
                // null because lab.LaboratoryId is read later.
                var importLocal = ImportToLocalLab(treatmentNode);

                if (!importLocal)
                {
                    var projectGuid = GetGuid(doc);
                    treatment.ProjectGUID = projectGuid;

                    DataAccess.Model.Treatment.Treatment existingTreatment = null;
                    // Without a project GUID no stored treatment is looked up, so the lab always
                    // comes from the selector.
                    if (projectGuid != null)
                    {
                        try
                        {
                            // This lookup runs on the DAOFactory left from before, since
                            // DAOFactory is only replaced once the work parameters are known.
                            existingTreatment = DAOFactory.TreatmentDAO.GetTreatmentByProjectGUID(projectGuid.Value);
                        }
                        catch (Exception ex)
                        {
                            progressLog.Error(Translation.StringFormat("DentalProjectImport.ImportLocal.ErrorCheckingForProject", projectGuid.Value, ex.GetExceptionMessageIncludingInnerExceptions()), DentalProjectLoaderError.ErrorCheckingForExistingProject);
                            return null;
                        }
                    }

                    if (existingTreatment != null)
                    {
                        if (existingTreatment.Practice == null)
                        {
                            progressLog.Error(Translation.StringFormat("DentalProjectImport.ImportLocal.NoPracticeForExistingJob", projectGuid.Value), DentalProjectLoaderError.NoPracticeForExistingJob);
                            return null;
                        }
                        // A stored treatment fixes the lab to the one its practice belongs to, and
                        // the selector is not called.
                        lab = existingTreatment.Practice.Laboratory;
                    }
                    else
                    {
                        // The selector receives this loader as DentalProjectImportInfos. A null
                        // result ends the load without a log entry.
                        lab = labSelectorFunction(this);
                        if (lab == null)
                            return null;
                    }
                }
                else
                {
                    lab = defaultLab;
                }

                int? trayNo = null;
                try
                {
                    // Exceptions from GetTrayNo are logged as UnknownGetTrayNo. A null tray number
                    // ends the load without a log entry here.
                    trayNo = GetTrayNo(doc);
                }
                catch (Exception ex)
                {
                    progressLog.Error(ex.Message, DentalProjectLoaderError.UnknownGetTrayNo);
                    return null;
                }
                if (trayNo == null)
                    return null;

                treatment.TrayNo = trayNo.Value;

                treatment.ImportedOrderId = GetImportedOrderId(doc);

                DataAccess.Model.WorkParamsInfo workParamsInfo = null;
                string signature = null;
                string signatureSha = null;
                // The work parameters must be read successfully and must not be null. The
                // signature and its SHA are stored next to them on the treatment.
                if (!ProceedWorkParams(doc, out workParamsInfo, out signatureSha, out signature))
                    return null;

                if (workParamsInfo == null)
                    return null;

                treatment.WorkParamsInfo = workParamsInfo;
                treatment.WorkParamsSignature = signature;
                treatment.WorkParamsSHA = signatureSha;

                // From here on, every DAO lookup for practice, patient and technician goes through
                // the factory built from this project's work parameters.
                DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory.CreateFromWorkParams(workParamsInfo);

                // NOTE: no need to check validity since notes are not verified (no noteSHA)
                treatment.Notes = ProceedNotes(doc);
                // The date has to be read before the existing-treatment lookup below, because the
                // lookup is keyed on it.
                treatment.Date = ProceedDateTime(doc);

                ProceedDueDateAndResolution(treatment, doc);

                // Set only when the user picks Overwrite. It turns off the practice name and
                // creation prompts in ProceedPractice.
                var overwriteTreatment = false;
                // if working on imported data, check if treatment already exists. if true, let user decide how to proceed
                if (importLocal)
                {
                    int? practiceId = null;
                    try
                    {
                        // The practice id is read here as well as in ProceedPractice because the
                        // lookup needs it earlier. In this step a missing <PracticeId> is fatal
                        // even if a <Practice> block exists.
                        practiceId = GetPracticeId(doc);
                    }
                    catch (Exception ex)
                    {
                        progressLog.Error(ex.Message, DentalProjectLoaderError.UnknownGetPractice);
                        return null;
                    }

                    if (practiceId == null)
                    {
                        var msg = "Cannot resolve practice. <PracticeId> tag is not present!";
                        Translation.TryTranslate("SylaNex.Import.Error.PracticeTagMissing", ref msg);
                        progressLog.Error(msg, DentalProjectLoaderError.PracticeTagMissing);
                        return null;
                    }

                    // The key is date, lab id plus practice id, and tray number. For example, date
                    // D, lab 3, practice 12 and tray 5 finds a stored treatment only if all four
                    // match.
                    var treatmentExist = treatmentLookupFunction(treatment.Date, new DataAccess.Model.PracticeIdentifier(lab.LaboratoryId, practiceId.Value), treatment.TrayNo);
                    if (treatmentExist != null)
                    {
                        // SilentMode never shows a dialog: the duplicate is logged as an error and
                        // the load stops.
                        if (this.SilentMode)
                        {
                            this.progressLog.Error(Translation["DentalProjectImport.ImportLocal.TreatmentAlreadyExists"], DentalProjectLoaderError.TreatmentAlreadyExists);
                            return null;
                        }

                        var userChoice = MultiMessageBox.Show("DentalProjectImport.ImportLocal.TreatmentAlreadyExists",
                                                        "DentalProjectImport.ImportLocal.TreatmentAlreadyExists.CreateNew",
                                                        "DentalProjectImport.ImportLocal.TreatmentAlreadyExists.Overwrite",
                                                        "DentalProjectImport.ImportLocal.TreatmentAlreadyExists.Abort");

                        // Any return value other than 0, 1 or 2 leaves the treatment unchanged and
                        // the import goes on.
                        switch (userChoice)
                        {
                            case 0:
                                //Create new
                                treatment.Date = DateTime.Now;
                                // A new date and tray number 0 make the key differ from the stored
                                // treatment's key.
                                treatment.TrayNo = 0;
                                break;
                            case 1:
                                //Overwrite
                                overwriteTreatment = true;
                                break;
                            case 2:
                                //Abort Import
                                return null;
                        }
                    }
                }

                var newPracticeEntry = false;
                // importToLocal is passed as false when overwriting, so ProceedPractice neither
                // asks about a differing name nor asks before creating a practice. Each step's
                // result is checked right away, and the later steps depend on earlier ones.
                // ProceedPatient reads treatment.Practice.
                valid &= ProceedPractice(doc, lab, importLocal && !overwriteTreatment, treatment, out newPracticeEntry);

                if (!valid)
                    return null;

                var updatePatient = false;
                var newPatientEntry = false;
                // Needs treatment.Practice from the step before, because patients are listed per
                // practice and laboratory.
                valid &= ProceedPatient(doc, treatment, isBackgroundCall, enforceNewPatientData, enforceNewPatientDateOfBirth, out newPatientEntry, out updatePatient);

                if (!valid)
                    return null;

                var newTechnicianEntry = false;
                // Gets the Treatment element rather than the whole document, so <TechnicianId> is
                // looked up as a direct child of it.
                valid &= ProceedTechnician(treatmentNode, lab, treatment, out newTechnicianEntry);

                if (!valid)
                    return null;

                // IMPORTANT, MUST BE CALLED BEFORE ProceedTreatmentParameters is called!
                // Otherwise many old bugs are reactivated with creating crowns and bridges, where NO Kons_GUID is stored.
                // Worse so: Sometimes it leads to Null-Exceptions as well
                valid &= ProceedTeeth(treatmentNode, treatment);
                if (!valid)
                    return null;

                // Neither this step nor ProceedCustomInfoFields returns a result, so problems
                // inside them do not stop the load.
                ProceedTreatmentParameters(doc, treatment);

                // persist custom data in custom reserved fields
                ProceedCustomInfoFields(doc, treatment);
                // Every earlier failure has already returned, so this block always runs when
                // reached.
                if (valid)
                {
                    try
                    {
                        // errMsg is passed as an out parameter to each repository call, so it only
                        // holds the message from the last call that ran. It is checked after each
                        // call that sets it.
                        string errMsg = "";
                        // Order matters: the practice is added before the patient that references
                        // it. AddPatient takes treatment.Practice.
                        if (newPracticeEntry)
                            _repository.AddPractice(lab, treatment.Practice, out errMsg);
                        if (!String.IsNullOrEmpty(errMsg))
                        {
                            progressLog.Error(errMsg, DentalProjectLoaderError.Unknown);
                            return null;
                        }
                        if (newPatientEntry)
                            treatment.Patient = _repository.AddPatient(treatment.Practice, treatment.Patient.PatientId, treatment.Patient.FirstName, treatment.Patient.LastName, treatment.Patient.DateOfBirth, out errMsg);
                        if (!String.IsNullOrEmpty(errMsg))
                        {
                            progressLog.Error(errMsg, DentalProjectLoaderError.Unknown);
                            return null;
                        }
                        // Update and add exclude each other: ProceedPatient sets updateEntry only
                        // for an existing patient and newEntry only for a new one.
                        if (updatePatient && treatment.Patient != null)
                            _repository.UpdatePatient(treatment.Patient);
                        if (newTechnicianEntry)
                            _repository.AddTechnician(lab, treatment.Technician, out errMsg);

                        if (!String.IsNullOrEmpty(errMsg))
                        {
                            progressLog.Error(errMsg, DentalProjectLoaderError.Unknown);
                            return null;
                        }
                    }
                    catch (Exception ex)
                    {
                        progressLog.Error(ex.ExpandExceptionMessage(), DentalProjectLoaderError.Unknown);
                        return null;
                    }
                }

                // Runs after the repository writes, on the fully resolved treatment.
                treatment.UpdateWorkParams();

                // Defaults to the path exactly as it was passed in. The block below may replace
                // it.
                treatment.ImportedFromPath = dentalProjectUri;

                if (this.IsProjectImportedFromCadDataAndShallBeHandledAsLocallyCreated)
                {
                    var importedFilePath = dentalProjectUri;
                    
                    // if the imported path is within the storage folder, we make it relative to that storage folder 
                    if (MakePathRelativeTo(ref importedFilePath, Config.ApplicationSettings.DataStoragePath))
                    {
                        // before we save the info about this imported path to the database, we need to check whether it is actually where we need it (project file is in already in the data storage)
                        var expectedTreatmentPath = DataAccess.Model.Treatment.Treatment.StoragePath(treatment);
                        var expectedFilename = DataAccess.Model.Treatment.Treatment.StorageName(treatment);

                        var importedFileDir = System.IO.Path.GetDirectoryName(importedFilePath);
                        var importedFilename = System.IO.Path.GetFileNameWithoutExtension(importedFilePath);

                        // Directory and file name without extension are both compared
                        // case-insensitively. For example, with an expected directory "P" and
                        // expected name "N", an imported "P/N.xml" matches: ImportedFromPath
                        // becomes null and EnforceHandleAsLocal false. An imported "P/Other.xml"
                        // keeps its relative path and sets EnforceHandleAsLocal.
                        var imortedFileOutsideDataStorage = !expectedTreatmentPath.Equals(importedFileDir, StringComparison.InvariantCultureIgnoreCase) || !expectedFilename.Equals(importedFilename, StringComparison.InvariantCultureIgnoreCase);

                        treatment.ImportedFromPath = imortedFileOutsideDataStorage ? importedFilePath : null;
                        treatment.EnforceHandleAsLocal = imortedFileOutsideDataStorage;
                    }
                    else
                    {
                        progressLog.Error("Something went wrong", DentalProjectLoaderError.Unknown);
                        return null;
                    }
                }
                

                return treatment;
            }
            else
            {
                // FileNotValid
                return null;
            }

        }

        #region Object Proceeders
        /// <summary>
        /// Resolves the practice from &lt;PracticeId&gt;, from a &lt;Practice&gt; block, or from
        /// both. The id tag takes priority for the id, while name and email come only from the
        /// block. The practice is looked up by lab id plus practice id. A stored one is reused,
        /// with possible name and email edits, and a missing one is built and flagged with
        /// newEntry.
        /// </summary>
        private bool ProceedPractice(XmlDocument doc, DataAccess.Model.Laboratory lab, bool importToLocal, DataAccess.Model.Treatment.Treatment treatment, out bool newEntry)
        {
            newEntry = false;

            Exception ex1 = null;
            Exception ex2 = null;

            int? practiceIdOrNull = null;
            // Exceptions are kept instead of rethrown, so one source failing does not stop the
            // other from being used. They are only reported when both sources come back empty.
            try
            {
                practiceIdOrNull = GetPracticeId(doc);
            }
            catch (Exception ex)
            {
                ex1 = ex;
            }

            PracticeBase practice = null;
            try
            {
                practice = GetPractice(doc);
            }
            catch (Exception ex)
            {
                ex2 = ex;
            }

            // If neither source gave a value, the tag-missing error is logged when nothing threw.
            // Otherwise each captured exception is logged. When one source succeeds, the other's
            // exception is dropped.
            if (practiceIdOrNull == null && practice == null)
            {
                if (ex1 == null && ex2 == null)
                {
                    var emsg = "Cannot resolve patient. Neither <PracticeId> nor <Practice> tag is present!";
                    Translation.TryTranslate("SylaNex.Import.Error.PracticeTagMissing", ref emsg);
                    this.progressLog.Error(emsg, DentalProjectLoaderError.PracticeTagMissing);
                    return false;
                }

                if (ex2 != null)
                    this.AddExceptionToProgressLog(ex2, MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPractice);

                if (ex1 != null)
                    this.AddExceptionToProgressLog(ex1, MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPractice);

                return false;
            }

            // This -1 is always replaced, because at least one source is non-null once the check
            // above has passed.
            var practiceId = -1;
            // Stays empty when only <PracticeId> is present. In a local import against a stored
            // practice named, say, "North", that empty name counts as a difference and brings up
            // the prompt.
            var practiceName = "";
            string practiceEMail = null;

            if (practiceIdOrNull != null)
                practiceId = practiceIdOrNull.Value;
            else if (practice != null)
                practiceId = practice.PracticeId;

            if (practice != null)
            {
                practiceName = practice.PracticeName;
                practiceEMail = practice.PracticeEmail;
            }

            DataAccess.Model.PracticeIdentifier practiceEntryId = new DataAccess.Model.PracticeIdentifier(lab.LaboratoryId, practiceId);

            var existingPractice = DAOFactory.PracticeDAO.GetItem(practiceEntryId);


            if (existingPractice != null)
            {
                // The name is compared ordinally and case-sensitively, and only in a local import
                // that is not an overwrite.
                if (importToLocal && !existingPractice.PracticeName.Equals(practiceName))
                {
                    if (SilentMode)
                    {
                        this.progressLog.Warn(Translation["DentalProjectImport.LocalPracticeNameDiffers"], DentalProjectLoaderError.LocalPracticeNameDiffers);
                        return false;
                    }
                    int userChoice = MultiMessageBox.Show("DentalProjectImport.LocalPracticeNameDiffers",
                                                       "DentalProjectImport.LocalPracticeNameDiffers.OverwriteExisting",
                                                       "DentalProjectImport.LocalPracticeNameDiffers.KeepCurrent",
                                                       "DentalProjectImport.LocalPracticeNameDiffers.Cancel");

                    switch (userChoice)
                    {
                        case 0:
                            //Overwrite
                            existingPractice.PracticeName = practiceName;
                            break;
                        case 1:
                            //Keep Current
                            break;
                        default:
                            //Cancel
                            return false;
                    }
                }


                // The stored entity is referenced directly, so the email edits below change the
                // object the treatment holds.
                treatment.Practice = existingPractice;

                var existingPracticeEmail = existingPractice.EMail;

                if (!String.IsNullOrEmpty(existingPracticeEmail) && !String.IsNullOrEmpty(practiceEMail) && existingPracticeEmail.ToLowerInvariant() != practiceEMail.ToLowerInvariant())
                {
                    var msg = DentalConfig.ConfigBase.Translation.StringFormat("DentalProjectImport.LocalPracticeEmailDiffers", existingPracticeEmail, practiceEMail);

                    if (SilentMode)
                    {
                        this.progressLog.Warn(msg, DentalProjectLoaderError.LocalPracticeEmailDiffers);
                        return false;
                    }


                    int userChoice = MultiMessageBox.Show(msg,
                                                       "DentalProjectImport.LocalPracticeEmailDiffers.OverwriteExisting",
                                                       "DentalProjectImport.LocalPracticeEmailDiffers.KeepCurrent",
                                                       "DentalProjectImport.LocalPracticeEmailDiffers.Cancel");

                    switch (userChoice)
                    {
                        case 0:
                            // Overwrite
                            existingPractice.EMail = practiceEMail;
                            break;
                        case 1:
                            // Keep existing: Nothing to do here
                            break;
                        default:
                            //Cancel
                            return false;
                    }
                }

                // An empty stored email is filled from the file without asking, even in
                // SilentMode.
                if (String.IsNullOrEmpty(existingPracticeEmail) && !String.IsNullOrEmpty(practiceEMail))
                {
                    // Simply overwrite if there is no existing email and a new one is available
                    existingPractice.EMail = practiceEMail;
                }

            }
            else
            {
                // In a local import, creating a practice needs confirmation. In SilentMode it is
                // refused with a warning.
                if (importToLocal)
                {
                    if (this.SilentMode)
                    {
                        this.progressLog.Warn(Translation["DentalProjectImport.CreatePractice"], DentalProjectLoaderError.PracticeDoesNotExist);
                        return false;
                    }

                    int userChoice = MultiMessageBox.Show("DentalProjectImport.CreatePractice",
                                                       "DentalProjectImport.CreatePractice.Create",
                                                       "DentalProjectImport.CreatePractice.Cancel");

                    switch (userChoice)
                    {
                        case 0:
                            //Create
                            break;
                        default:
                            //Cancel
                            return false;
                    }
                }

                // A new practice gets an empty address. newEntry makes LoadTreatment call
                // AddPractice once all steps have passed.
                DataAccess.Model.Address address = new DataAccess.Model.Address("", "", "", "");
                DataAccess.Model.Practice newPractice = new DataAccess.Model.Practice()
                {
                    Laboratory = lab,
                    PracticeId = practiceId,
                    PracticeAddress = address,
                    PracticeName = practiceName,
                    EMail = practiceEMail
                };

                treatment.Practice = newPractice;
                newEntry = true;
            }

            return true;
        }


        /// <summary>
        /// Resolves the patient from &lt;PatientGuid&gt;, &lt;PatientId&gt; or a &lt;Patient&gt;
        /// block. It reuses the stored patient of the practice or builds a new one. Name and
        /// date-of-birth conflicts are settled by overwriting without asking (GUID match), by the
        /// enforce flags or an exception (background), by a warning (SilentMode), or by a dialog.
        /// updateEntry and newEntry tell LoadTreatment which repository call to make.
        /// </summary>
        private bool ProceedPatient(XmlDocument treatmentDoc, DataAccess.Model.Treatment.Treatment treatment, bool isBackgroundCall, bool enforceNewPatientName, bool enforceNewPatientBirthDate, out bool newEntry, out bool updateEntry)
        {
            newEntry = false;
            updateEntry = false;

            Exception ex_noPatient = null;
            Exception ex_noPatientId = null;
            Exception ex_noPatientGuid = null;

            int? patIdOrNull = null;
            Guid? patientGuid = null;
            // As in ProceedPractice, each source's exception is kept so that the other sources can
            // still be used.
            try
            {
                patientGuid = GetPatientGuid(treatmentDoc);
            }
            catch (Exception ex)
            {
                ex_noPatientGuid = ex;
            }

            try
            {
                patIdOrNull = GetPatientId(treatmentDoc);
            }
            catch (Exception ex)
            {
                ex_noPatientId = ex;
            }

            PatientBase patient = null;
            try
            {
                patient = GetPatient(treatmentDoc);
            }
            catch (Exception ex)
            {
                ex_noPatient = ex;
            }

            // The fallback id counts as a source, so it alone is enough to get past the
            // all-missing check below.
            if (patIdOrNull == null && UseThisPatientIDIfMissing.HasValue)
            {
                patIdOrNull = UseThisPatientIDIfMissing;
            }

            if (patIdOrNull == null && patientGuid == null && patient == null)
            {
                if (ex_noPatient == null && ex_noPatientGuid == null && ex_noPatientId == null)
                {
                    var emsg = "Cannot resolve patient. Neither <PatientId> nor <PatientGuid> nor <Patient> tag is present!";
                    Translation.TryTranslate("SylaNex.Import.Error.PatientTagMissing", ref emsg);
                    progressLog.Error(emsg, DentalProjectLoaderError.PatientTagMissing);
                    return false;
                }

                if (ex_noPatient != null)
                    this.AddExceptionToProgressLog(ex_noPatient, MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPatient);

                if (ex_noPatientId != null)
                    this.AddExceptionToProgressLog(ex_noPatientId, MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPatient, Translation["SylaNex.Import.Error.InvalidPatientId"]);

                if (ex_noPatientGuid != null)
                    this.AddExceptionToProgressLog(ex_noPatientGuid, MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPatient, Translation["SylaNex.Import.Error.InvalidPatientGuid"]);
                
                return false;
            }

            int patIdNum = -1; // must be disjunct from used patIDs in XML file to prevent dependency. patient identifier should be defined by practice and patientId.
            // <PatientId> (or the fallback) takes priority over the id inside the <Patient> block.
            if (patIdOrNull != null)
                patIdNum = patIdOrNull.Value;
            else if (patient != null)
                patIdNum = patient.PatientId;

            // The block's GUID replaces the <PatientGuid> tag even when the block's GUID is null.
            // In that case the id match below is used.
            if (patient != null)
                patientGuid = patient.PatientGuid;

            var firstname = patient == null ? "" : patient.FirstName;
            var lastname = patient == null ? "" : patient.LastName;
            var dateOfBirth = patient?.DateOfBirth;

            DataAccess.Model.Patient existingPatient = null;

            // GUID is the element to be prefered over id match
            var patients = DAOFactory.PatientDAO.GetPatientList(treatment.Practice.PracticeId, treatment.Practice.Laboratory.LaboratoryId);
            // Once a GUID is known, no id match is tried. An unknown GUID therefore produces a new
            // patient, even if a stored patient has the same id.
            if (patientGuid != null)
                existingPatient = patients.FirstOrDefault(pat => pat.PatientGuid != null && patientGuid.Value.Equals(pat.PatientGuid.Value));
            else
                existingPatient = patients.FirstOrDefault(pat => pat.PatientId == patIdNum);

            if (existingPatient != null)
            {
                if (patient != null)
                {
                    // A name conflict needs a non-empty imported name that differs ignoring case,
                    // so "SMITH" against "Smith" is not a conflict. Dates of birth are compared by
                    // date part only, and only when both are set.
                    bool hasFirstnameConflict = !String.IsNullOrEmpty(patient.FirstName) && !String.Equals(existingPatient.FirstName, patient.FirstName, StringComparison.InvariantCultureIgnoreCase);
                    bool hasLastNameConflict = !String.IsNullOrEmpty(patient.LastName) && !String.Equals(existingPatient.LastName, patient.LastName, StringComparison.InvariantCultureIgnoreCase);

                    bool hasNameConflict = hasFirstnameConflict || hasLastNameConflict;
                    bool hasDobConflict = patient.DateOfBirth != null && existingPatient.DateOfBirth != null && !patient.DateOfBirth.Value.Date.Equals(existingPatient.DateOfBirth.Value.Date);

                    if (hasNameConflict || hasDobConflict)
                    {
                        // Matched by GUID: the stored names take the imported ones without any
                        // prompt, in background, silent or interactive mode, and the stored date
                        // of birth is kept.
                        if (patientGuid != null)
                        {
                            if (existingPatient != null)
                            {
                                existingPatient.FirstName = patient.FirstName;
                                existingPatient.LastName = patient.LastName;
                                existingPatient.DateOfBirth = existingPatient.DateOfBirth; // ignore different DOBs
                                updateEntry = true;
                            }
                        }
                        else
                        {
                            // date of birth first. exit if date of birth mismatch if not cleared for new date. 
                            // firstname and lastname initially badly set to unknown name in old versions: 
                            // thus new names of existing (dob equally to import) patient shall overwrite old names.
                            string dateConflictMsg;
                            // Handles only a date-of-birth conflict with matching names. When both
                            // conflict, the name branch below also overwrites the date.
                            if (hasDobConflict && !hasNameConflict)
                            {
                                dateConflictMsg = Translation.StringFormat("DentalProjectImport.LocalPatientDateOfBirthDiffers.v2", existingPatient.Name, patIdNum, existingPatient.DateOfBirth.Value.Date.ToString("d"), patient.DateOfBirth.Value.Date.ToString("d"));

                                // A background call cannot ask. It either applies the new date
                                // because enforceNewPatientBirthDate is set, or throws with the
                                // formatted conflict message.
                                if (isBackgroundCall)
                                {
                                    if (enforceNewPatientBirthDate)
                                    {
                                        existingPatient.DateOfBirth = patient.DateOfBirth;
                                        updateEntry = true;
                                    }
                                    else
                                        throw new PatientDateOfBirthMismatchException(dateConflictMsg);
                                }
                                else
                                {
                                    if (this.SilentMode)
                                    {
                                        this.progressLog.Warn(Translation["DentalProjectImport.LocalPatientDateOfBirthDiffers.Title"], DentalProjectLoaderError.LocalPatientDateOfBirthDiffers);
                                        return false;
                                    }

                                    // Keep leaves the stored date and goes on. Any other choice
                                    // except Overwrite cancels the load.
                                    int userChoice = MultiMessageBox.Show(Translation["DentalProjectImport.LocalPatientDateOfBirthDiffers.Title"], dateConflictMsg,
                                                                       null,
                                                                       "DentalProjectImport.LocalPatientDateOfBirthDiffers.OverwriteExisting.v2",
                                                                       "DentalProjectImport.LocalPatientDateOfBirthDiffers.KeepExisting",
                                                                       "DentalProjectImport.LocalPatientDateOfBirthDiffers.Cancel");

                                    switch (userChoice)
                                    {
                                        case 0:
                                            //Overwrite
                                            existingPatient.DateOfBirth = patient.DateOfBirth;
                                            updateEntry = true;
                                            break;
                                        case 1:
                                            //Keep
                                            break;
                                        default:
                                            //Cancel
                                            return false;
                                    }
                                }
                            }

                            if (hasNameConflict)
                            {
                                // Builds "Last,First", or just "First" when there is no last name.
                                // For example, "Doe" and "Jane" give "Doe,Jane".
                                var importedName = String.Format("{0}{1}{2}", patient.LastName ?? "", String.IsNullOrEmpty(patient.LastName) ? "" : ",", patient.FirstName ?? "");
                                var patientNameDialogText = Translation.StringFormat("DentalProjectImport.LocalPatientNameDiffers", importedName, patIdNum, treatment.Practice.Laboratory.LaboratoryName, existingPatient.Name);

                                if (isBackgroundCall)
                                {
                                    // Only fields that actually conflict are overwritten, so an
                                    // empty imported first name never clears a stored one.
                                    if (enforceNewPatientName)
                                    {
                                        if (hasFirstnameConflict)
                                            existingPatient.FirstName = patient.FirstName;

                                        if (hasLastNameConflict)
                                            existingPatient.LastName = patient.LastName;

                                        if (hasDobConflict)
                                            existingPatient.DateOfBirth = patient.DateOfBirth;

                                        updateEntry = hasFirstnameConflict || hasLastNameConflict || hasDobConflict;
                                    }
                                    else
                                        throw new PatientNameMismatchException(patientNameDialogText);
                                }
                                else
                                {
                                    if (this.SilentMode)
                                    {
                                        this.progressLog.Warn(patientNameDialogText, DentalProjectLoaderError.LocalPatientNameDiffers);
                                        return false;
                                    }

                                    // This dialog offers only Overwrite and Cancel. Keeping the
                                    // stored name is not a choice.
                                    int userChoice2 = MultiMessageBox.Show(patientNameDialogText,
                                                                           "DentalProjectImport.LocalPatientNameDiffers.OverwriteExisting",
                                                                           "DentalProjectImport.LocalPatientNameDiffers.Cancel");

                                    switch (userChoice2)
                                    {
                                        case 0:
                                            //Overwrite
                                            if (hasFirstnameConflict)
                                                existingPatient.FirstName = patient.FirstName;

                                            if (hasLastNameConflict)
                                                existingPatient.LastName = patient.LastName;

                                            if (hasDobConflict)
                                                existingPatient.DateOfBirth = patient.DateOfBirth;

                                            updateEntry = hasFirstnameConflict || hasLastNameConflict || hasDobConflict;
                                            break;
                                        default:
                                            //Cancel
                                            return false;
                                    }
                                }
                            }
                        }

                    }

                    // A missing stored date of birth is filled from the file without asking. This
                    // also happens after the GUID path above.
                    if (existingPatient.DateOfBirth == null && patient.DateOfBirth != null)
                    {
                        existingPatient.DateOfBirth = patient.DateOfBirth;
                        updateEntry = true;
                    }
                }

                treatment.Patient = existingPatient;
            }
            else
            {
                // Without a <Patient> block the names are empty. If only a GUID was given,
                // PatientId stays at -1. newEntry leads to AddPatient in LoadTreatment.
                existingPatient = new DataAccess.Model.Patient()
                {
                    Practice = treatment.Practice,
                    FirstName = firstname,
                    LastName = lastname,
                    PatientId = patIdNum,
                    PatientGuid = patientGuid,
                    DateOfBirth = dateOfBirth,
                };

                treatment.Patient = existingPatient;
                newEntry = true;
            }


            return true;
        }

        /// <summary>
        /// Looks up the technician by lab id plus the &lt;TechnicianId&gt; child of the Treatment
        /// element. It reuses the stored technician or builds one with empty names and flags it
        /// with newEntry.
        /// </summary>
        private bool ProceedTechnician(XmlElement doc, DataAccess.Model.Laboratory lab, DataAccess.Model.Treatment.Treatment treatment, out bool newEntry)
        {
            newEntry = false;

            var techIdNode = doc.SelectSingleNode("TechnicianId");

            // A missing tag is only a problem when the settings require a technician. In that case
            // SilentMode fails, Yes in the dialog continues without a technician, and No fails
            // with the tag-missing error.
            if (techIdNode == null)
            {
                if (Config.ApplicationSettings.TechnicianSelectionRequired)
                {
                    if (this.SilentMode)
                    {
                        this.progressLog.Error(Translation["SylaNex.Import.Warning.TechnicianTagMissing"],
                                               DentalProjectLoaderError.TechnicianTagMissing);
                        return false;
                    }

                    if (SolverenMessageBox.Show(Translation["SylaNex.Import.Warning.TechnicianTagMissing"],
                                           Translation["Warning"], MessageBoxButton.YesNo, MessageBoxImage.Warning) ==
                        MessageBoxResult.Yes)
                    {
                        treatment.Technician = null;
                        return true;
                    }
                    else
                    {
                        var emsg = "Cannot resolve technician. <TechnicianId> tag is not present!";
                        Translation.TryTranslate("SylaNex.Import.Error.TechnicianTagMissing", ref emsg);
                        progressLog.Error(emsg,
                                          DentalProjectLoaderError.TechnicianTagMissing);
                        return false;
                    }
                }
                else
                {
                    treatment.Technician = null;
                    return true;
                }
            }

            // The text is checked before Int32.Parse below, so that the parse sees an integer.
            if (!IsIntegerElement(techIdNode))
            {
                var emsg = "<TechnicianId> tag contains no valid (integer) technician id";
                Translation.TryTranslate("SylaNex.Import.Error.InvalidTechnicianId", ref emsg);
                progressLog.Error(emsg, DentalProjectLoaderError.InvalidTechnicianId);
                return false;
            }

            var techId = Int32.Parse(techIdNode.InnerText);

            DataAccess.Model.TechnicianIdentifier technicianEntryKey = new DataAccess.Model.TechnicianIdentifier(lab.LaboratoryId, techId);

            DataAccess.Model.Technician existingTechnician = DAOFactory.TechnicianDAO.GetItem(technicianEntryKey);

            if (existingTechnician != null)
            {
                treatment.Technician = existingTechnician;
            }
            else
            {
                // The new technician has empty first and last names. LoadTreatment adds it through
                // AddTechnician once all steps have passed.
                DataAccess.Model.Technician newTechnician = new DataAccess.Model.Technician()
                {
                    TechnicianId = techId,
                    Laboratory = lab,
                    FirstName = "",
                    LastName = ""
                };

                treatment.Technician = newTechnician;
                newEntry = true;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Delegates to MaterialConfigurationSelector when it is set, and returns null otherwise.
        /// </summary>
        protected override DataAccess.Model.WorkParamsInfo GetWorkParamsInfoIfNoDefined()
        {
            if (MaterialConfigurationSelector == null)
                return null;

            return MaterialConfigurationSelector();
        }
    }

    /// <summary>
    /// Thrown by ProceedPatient in a background call when a stored patient's name differs and
    /// enforceNewPatientName is false. The message is the formatted conflict text.
    /// </summary>
    public class PatientNameMismatchException : Exception
    {
        public PatientNameMismatchException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Thrown by ProceedPatient in a background call when only the date of birth differs and
    /// enforceNewPatientDateOfBirth is false.
    /// </summary>
    public class PatientDateOfBirthMismatchException : Exception
    {
        public PatientDateOfBirthMismatchException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Loader exception that carries a DentalProjectLoaderError code and, through the second
    /// constructor, the XML text involved.
    /// </summary>
    public class InvalidXmlDataException : Exception, IDentalProjectLoaderException
    {
        public string XmlData { get; set; }
        public DentalProjectLoaderError Code { get; set; }

        public InvalidXmlDataException(string message, DentalProjectLoaderError code) : base(message)
        {
            this.Code = code;
        }

        public InvalidXmlDataException(string message, string xmlData, DentalProjectLoaderError code) : base(message)
        {
            XmlData = xmlData;
            this.Code = code;
        }

    }

    /// <summary>
    /// Loader exception that carries only a message and a DentalProjectLoaderError code.
    /// </summary>
    public class InvalidObjectIdInXml : Exception, IDentalProjectLoaderException
    {
        public DentalProjectLoaderError Code { get; set; }

        public InvalidObjectIdInXml(string message, DentalProjectLoaderError code) : base(message)
        {
            this.Code = code;
        }
    }

}
