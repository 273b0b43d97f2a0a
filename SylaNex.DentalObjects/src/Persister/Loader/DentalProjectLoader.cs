/*
 * Reads a dental job project XML file and turns it into a Treatment, matching its laboratory,
 * practice, patient and technician against stored records through injected delegates.
 * LoadTreatment drives the flow. It loads the document and picks the laboratory, then reads the
 * tray number, work parameters, notes and dates. It then calls ProceedPractice, ProceedPatient and
 * ProceedTechnician in that order, and each either reuses a found record or builds a new one,
 * flagging it through an out parameter. Only after all of them succeed are new records written to
 * the repository. Failures are written to the inherited progress log and make the load return
 * null, while silent mode turns every prompt into a logged failure.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Windows;

using SylaNex.DataAccess;
using SylaNex.DataAccess.DAO;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;

using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model;

using SylaNex.DentalObjects;
using SylaNex.DentalObjects.Utils;

using DentalConfig;
using DentalConfig.Utils;

namespace SylaNex.Persister.Loader
{
    /// <summary>
    /// Repraesents dental classicXML job configuration.
    /// 
    /// Derived from 'DentalProjectLoaderBase' which encapsulates XML database access.
    /// </summary>
    public class DentalProjectLoader : DentalProjectLoaderBase, IDentalProjectImportInfos
    {
        /// <summary>
        /// Used only for writing at the end of LoadTreatment (adding practice, patient and
        /// technician, updating the patient); every lookup goes through the delegates instead.
        /// </summary>
        readonly ILaboratoryRepository _repository;

        /// <summary>
        /// Handed to ProceedPatient; it only matters for background calls where a stored patient
        /// found by id (not by Guid) has a different name.
        /// </summary>
        readonly bool _enforceNewPatientData;
        /// <summary>
        /// Handed to ProceedPatient; it only matters for background calls where only the date of
        /// birth differs from a patient found by id.
        /// </summary>
        readonly bool _enforceNewPatientDateOfBirth;
        /// <summary>
        /// When true, a missing or non-integer technician id fails the load (or asks the user in
        /// interactive mode); when false the treatment just gets no technician.
        /// </summary>
        readonly bool _technicianSelectionRequired;
        /// <summary>
        /// Laboratory used for a local re-import; its LaboratoryId is read for the duplicate check
        /// and the identifiers, so that path needs it set.
        /// </summary>
        readonly Laboratory _defaultLab;

        /// <summary>
        /// Asked for a laboratory when no stored treatment matches the project Guid; it receives
        /// this loader, and a null answer ends the load without a log entry.
        /// </summary>
        readonly LabSelectorDelegate _labSelectorDelegate;
        /// <summary>
        /// Looks for a stored treatment with the same date, practice identifier and tray number; a
        /// non-null answer starts the duplicate prompt.
        /// </summary>
        readonly TreatmentSelectorDelegate _treatmentSelectorDelegate;
        /// <summary>
        /// May be null; it is only read by GetWorkParamsInfoIfNoDefined.
        /// </summary>
        readonly MaterialConfigurationSelectorDelegate _materialConfigurationSelectorDelegate;
        /// <summary>
        /// Looks up a stored treatment by project Guid; any exception it throws is logged and ends
        /// the load.
        /// </summary>
        readonly ExistingTreatmentDelegate _existingTreatmentDelegate;

        /// <summary>
        /// Lookup delegates that get the progress log, an identifier scoped to the laboratory and
        /// the data parsed from the file; a null or non-matching answer makes the loader build a
        /// new record.
        /// </summary>
        readonly GetPracticeDelegate     _getPracticeDelegate;
        readonly GetPatientListDelegate _getPatientListDelegate;
        readonly GetTechnicianDelegate _getTechnicianDelegate;

        /// <summary>
        /// Initializes the class instance
        /// </summary>
        /// <param name="repository">the dental laboratory repositiory</param>
        /// <param name="dentalProjectPath">this is an URI, for now mainly representing a local file access type</param>
        /// <param name="isBackgroundCall">set this to true when importing as a background task without UI interaction (will log errors silently)</param>
        /// <param name="enforceNewPatientData">set this to true if the first/lastname of the patient should be overwritten with data from the imported project</param>
        /// <param name="enforceNewPatientDateOfBirth">set this to true if the patient birth date should be overwritten with data from the imported project</param>
        internal DentalProjectLoader(ILaboratoryRepository repository, string dentalProjectPath, bool isBackgroundCall,
                                   bool enforceNewPatientData,
                                   bool enforceNewPatientDateOfBirth,
                                   bool technicianSelectionRequired,
                                   LabSelectorDelegate labSelectorDelegate,
                                   TreatmentSelectorDelegate treatmentSelectorDelegate,
                                   Laboratory defaultLab,
                                   MaterialConfigurationSelectorDelegate materialConfigurationSelectorDelegate,
                                   ExistingTreatmentDelegate existingTreatmentDelegate,
                                   GetPracticeDelegate getPracticeDelegate,
                                   GetPatientListDelegate getPatientListDelegate,
                                   GetTechnicianDelegate getTechnicianDelegate)
        {
            // Only the repository and the path are checked here; the delegates and the default
            // laboratory are stored as given.
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }

            if (string.IsNullOrWhiteSpace(dentalProjectPath))
            {
                throw new ArgumentException("'dentalProjectPath' should be a file path and must not be empty or only whitespace.", "dentalProjectPath");
            }

            _repository = repository;
            // SilentMode makes every conflict that would otherwise show a dialog end as a log
            // entry and a failed load.
            SilentMode = isBackgroundCall;

            _enforceNewPatientData = enforceNewPatientData;
            _enforceNewPatientDateOfBirth = enforceNewPatientDateOfBirth;

            _technicianSelectionRequired = technicianSelectionRequired;

            _labSelectorDelegate = labSelectorDelegate;
            _treatmentSelectorDelegate = treatmentSelectorDelegate;
            _defaultLab = defaultLab;

            _materialConfigurationSelectorDelegate = materialConfigurationSelectorDelegate;

            // Kept as given; LoadTreatment opens it as a plain file path.
            DentalProjectUri = dentalProjectPath;

            _existingTreatmentDelegate = existingTreatmentDelegate;

            _getPracticeDelegate   = getPracticeDelegate;
            _getPatientListDelegate = getPatientListDelegate;
            _getTechnicianDelegate = getTechnicianDelegate;
        }

        /// <summary>
        /// The URI of this job
        /// </summary>
        public string DentalProjectUri { get; private set; }
        /// <summary>
        /// When set, a successful load compares the source file's location with the storage
        /// location the treatment would get.
        /// </summary>
        public bool IsProjectImportedFromCadDataAndShallBeHandledAsLocallyCreated { get; set; }
        


        #region Treatment defining Methods

        
        /// <summary>
        /// Returns an object thats stores all needed data for creating a job from a file..
        /// </summary>
        /// <param name="errorMessage">receives the text of the progress log; if something went wrong, NULL is returned and this string contains a description of the error.</param>
        /// <returns>a 'Treatment' object or 'null' when loading has failed.</returns>
        public Treatment LoadTreatment(ref string errorMessage)
        {
            // The error message gets the whole progress log text, so it can hold warnings even
            // when a treatment is returned.
            Treatment result = LoadTreatment();
            errorMessage = progressLog.ToString();

            return result;
        }


        /// <summary>
        /// Returns a 'Treatment' object that contains all data needed for creating a new job.
        /// In case of an error while loading the job project, 'null' is returned.
        /// </summary>
        /// <returns>a 'Treatment' object or 'null' when loading has failed.</returns>
        public Treatment LoadTreatment()
        {
            // Filled step by step; every failure below drops it and returns null.
            Treatment result = new Treatment();

            var doc = new XmlDocument();
            try
            {
                // FileShare.ReadWrite lets the file be read while another process still holds it
                // open for writing.
                using (FileStream inputStream = new FileStream(DentalProjectUri, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    doc.Load(inputStream);
                }
            }
            catch (Exception e)
            {
                // A missing file or malformed XML ends here, before any delegate or repository
                // call.
                progressLog.Error(SylaNex.DentalObjects.Utils.Utils.ExpandExceptionMessage(e), DentalProjectLoaderError.DocumentFileAccessOrSyntax);
                return null;
            }
            bool success = true;

            // Import ID, passt, wenn der Treatment Datensatz existiert oder neu erzeugt wird
            XmlNodeList treatmentList = doc.GetElementsByTagName("Treatment");
            // Only the first Treatment element is used; ImportToLocalLab decides from it whether
            // this is a re-import into the local laboratory.
            var importToLocal = false;
            Laboratory newLab;
            // A document without a Treatment element skips everything and reaches the final return
            // null without a log entry.
            if (treatmentList.Count > 0 && treatmentList[0].NodeType == XmlNodeType.Element)
            {
                var treatmentElem = treatmentList[0] as XmlElement;

                importToLocal = ImportToLocalLab(treatmentElem);

                if (importToLocal == false)
                {
                    // Guid, Guid history and OrthoRx data are only read on this path; a local
                    // re-import leaves them unset.
                    Guid? guid = GetGuid(doc);
                    result.ProjectGUID = guid;

                    var history = GetGuidHistory(doc);
                    result.ProjectGuidHistory = history;

                    result.OrthoRxData = GetOrthoRxData(doc);

                    Treatment existingTreatment = null;
                    // Without a project Guid no stored treatment is looked for and the laboratory
                    // selector is always asked.
                    if (guid.HasValue)
                    {
                        try
                        {
                            existingTreatment = _existingTreatmentDelegate(progressLog, guid.Value);
                        }
                        catch (Exception exTreatmentSearch)
                        {
                            progressLog.Error(Lang(@"DentalProjectImport.ImportLocal.ErrorCheckingForProject", guid.Value,
                                                   exTreatmentSearch.GetExceptionMessageIncludingInnerExceptions()), DentalProjectLoaderError.ErrorCheckingForExistingProject);

                            return null;
                        }
                    }
                    
                    if (null != existingTreatment)
                    {
                        // The laboratory of an existing job comes from its practice, so a job
                        // without a practice cannot be continued.
                        if (null == existingTreatment.Practice)
                        {
                            progressLog.Error(Lang(@"DentalProjectImport.ImportLocal.NoPracticeForExistingJob", guid.Value), DentalProjectLoaderError.NoPracticeForExistingJob);
                            return null;
                        }

                        newLab = existingTreatment.Practice.Laboratory;
                    }
                    else
                    {
                        // Passes this loader, which implements IDentalProjectImportInfos, so the
                        // selector can inspect the import.
                        newLab = _labSelectorDelegate(this);
                        if (null == newLab)
                        {
                            return null;
                        }
                    }
                }
                else
                {
                    // A local re-import uses the default laboratory without any Guid lookup.
                    newLab = _defaultLab;
                }

                #region Tray No

                // GetTrayNo may throw or return null; both end the load under the same error code
                // but with different messages.
                Int32? trayNo;
                try
                {
                    trayNo = GetTrayNo(doc);
                }
                catch(Exception ex)
                {
                    progressLog.Error(ex.Message, DentalProjectLoaderError.UnknownGetTrayNo);
                    return null;
                }

                if (trayNo == null)
                {
                    string msg = "Cannot resolve tray number. <TrayNo> tag is not present or not a number!";
                    // TryTranslate swaps the English fallback for the translated text when a
                    // translation exists.
                    ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.TrayNoTagMissing", ref msg);
                    progressLog.Error(msg, DentalProjectLoaderError.UnknownGetTrayNo);
                    return null;
                }

                result.TrayNo = trayNo.Value;

                #endregion

                result.ImportedOrderId   = GetImportedOrderId(doc);
                result.ImportedCompanyId = GetImportedCompanyId(doc);

                WorkParamsInfo newInfo;
                string newWorkParamsSHA, newWorkParamsSignature;
                // ProceedWorkParams yields the work parameter info plus its SHA and signature; a
                // false result or a null info both stop the load.
                if (!ProceedWorkParams(doc, out newInfo, out newWorkParamsSHA, out newWorkParamsSignature))
                {
                    return null;
                }

                if (newInfo == null) return null;

                result.WorkParamsInfo = newInfo;
                result.WorkParamsSignature = newWorkParamsSignature;
                result.WorkParamsSHA = newWorkParamsSHA;
                // Replaces the inherited DAOFactory with one built from the file's work parameters
                // before the remaining steps run.
                DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory.CreateFromWorkParams(newInfo);

                result.Notes = ProceedNotes(doc);

                result.Date = ProceedDateTime(doc);

                // Writes due date and resolution straight into the result.
                ProceedDueDateAndResolution(result, doc);

                // Becomes true only when the user picks "overwrite" in the duplicate dialog; it
                // then switches off the re-import prompts inside ProceedPractice.
                bool overwrite = false;
                if (importToLocal) // Ask about override when re-importing a job
                {
                    #region Practice Id

                    // Read here only for the duplicate check; ProceedPractice reads the practice
                    // id again on its own.
                    int? practiceId;

                    try
                    {
                        practiceId = GetPracticeId(doc);
                    }
                    catch(Exception ex)
                    {
                        progressLog.Error(ex.Message, DentalProjectLoaderError.UnknownGetPractice);
                        return null;
                    }

                    if (!practiceId.HasValue)
                    {
                        string msg = "Cannot resolve practice. <PracticeId> tag is not present!";
                        ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.PracticeTagMissing", ref msg);
                        progressLog.Error(msg, DentalProjectLoaderError.PracticeTagMissing);
                        return null;
                    }

                    #endregion

                    // Duplicate check on a re-import: same date, same laboratory and practice,
                    // same tray number.
                    if (_treatmentSelectorDelegate(result.Date, new PracticeIdentifier(newLab.LaboratoryId, practiceId.Value), result.TrayNo) != null)
                    {
                        // A background import cannot ask, so an existing duplicate fails the load.
                        if (SilentMode)
                        {
                            progressLog.Error(Lang(@"DentalProjectImport.ImportLocal.TreatmentAlreadyExists"), DentalProjectLoaderError.TreatmentAlreadyExists);
                            return null;
                        }

                        // The returned index follows the button order: 0 create new, 1 overwrite,
                        // 2 abort. Any other value leaves date, tray and overwrite unchanged.
                        switch (MultiMessageBox.Show(
                            @"DentalProjectImport.ImportLocal.TreatmentAlreadyExists", 
                            new[] {
                                @"DentalProjectImport.ImportLocal.TreatmentAlreadyExists.CreateNew", 
                                @"DentalProjectImport.ImportLocal.TreatmentAlreadyExists.Overwrite", 
                                @"DentalProjectImport.ImportLocal.TreatmentAlreadyExists.Abort"
                            }))
                        {
                            // Creating a new job gives it the current time and tray number 0
                            // instead of the values from the file.
                            case 0:
                                result.Date = DateTime.Now;
                                result.TrayNo = 0;
                                break;
                            case 1:
                                overwrite = true;
                                break;
                            case 2:
                                return null;
                        }
                    }
                }

                try
                {
                    // The flag passed is true only for a re-import that is not an overwrite, so an
                    // overwrite reuses or creates the practice without the name and creation
                    // prompts.
                    success = ProceedPractice(doc, newLab, importToLocal && !overwrite, result, out var practiceIsNewEntry);
                    if (!success)
                    {
                        return null;
                    }

                    // SilentMode is passed as the background flag, so in silent mode a patient
                    // mismatch is settled by the enforce flags or by a mismatch exception. That
                    // exception is not caught anywhere in LoadTreatment and reaches the caller.
                    success = ProceedPatient(doc, result, SilentMode, _enforceNewPatientData, _enforceNewPatientDateOfBirth, out var patientIsNewEntry, out var patientSholdBeUpdated);
                    if (!success)
                    {
                        return null;
                    }

                    // Runs after ProceedPractice because the patient lookup reads
                    // treatment.Practice; the technician is read from the Treatment element
                    // itself.
                    success = ProceedTechnician(treatmentElem, newLab, result, out var technicianIsNewEntry);
                    if (!success)
                    {
                        return null;
                    }

                    success = ProceedTeeth(treatmentElem, result);
                    if(!success)
                    {
                        return null;
                    }

                    // These two steps cannot fail the load; their results are not checked.
                    ProceedTreatmentParameters(doc, result);
                    ProceedCustomInfoFields(doc, result);

                    #region Add new entries to Db

                    if (success)
                    {
                        try
                        {
                            // All Add calls write into the same message, which is checked after
                            // each call, so a failed add ends the import before the next one runs.
                            var message = "";
                            // The practice is added first; AddPatient below receives
                            // result.Practice as its owner.
                            if (practiceIsNewEntry)
                            {
                                _repository.AddPractice(newLab, result.Practice, out message);
                                if (!string.IsNullOrEmpty(message))
                                {
                                    progressLog.Error(message, DentalProjectLoaderError.Unknown);
                                    return null;
                                }
                            }
                            if (patientIsNewEntry)
                            {
                                // result.Patient is replaced with the entry the repository
                                // returns. That entry has no Guid yet: the file's Guid is set on it
                                // and stored by the update below, so a later import matches it.
                                var patientGuid = result.Patient.PatientGuid;
                                result.Patient = _repository.AddPatient(result.Practice, result.Patient.PatientId, result.Patient.FirstName, result.Patient.LastName, result.Patient.DateOfBirth, out message);
                                if (!string.IsNullOrEmpty(message))
                                {
                                    progressLog.Error(message, DentalProjectLoaderError.Unknown);
                                    return null;
                                }
                                if (result.Patient != null && patientGuid.HasValue)
                                {
                                    result.Patient.PatientGuid = patientGuid;
                                    patientSholdBeUpdated = true;
                                }
                            }
                            // updateEntry is only set for an existing patient; for a new one this
                            // block stores the Guid set above.
                            if (patientSholdBeUpdated && result.Patient != null)
                            {
                                _repository.UpdatePatient(result.Patient);
                            }
                            // A failure here is caught by the shared message check after this
                            // block.
                            if (technicianIsNewEntry)
                            {
                                _repository.AddTechnician(newLab, result.Technician, out message);
                            }

                            if (!string.IsNullOrEmpty(message))
                            {
                                progressLog.Error(message, DentalProjectLoaderError.Unknown);
                                return null;
                            }
                        }
                        catch (Exception e)
                        {
                            // Any exception from the repository calls is logged with its expanded
                            // message and ends the load.
                            progressLog.Error(SylaNex.DentalObjects.Utils.Utils.ExpandExceptionMessage(e), DentalProjectLoaderError.Unknown);
                            return null;
                        }
                    }

                    #endregion
                }
                catch(HibernateNotInitializedException)
                {
                    return null;
                }

                result.UpdateWorkParams();

                // Defaults to the source path; the block below may clear it or make it relative.
                result.ImportedFromPath = DentalProjectUri;
                if (IsProjectImportedFromCadDataAndShallBeHandledAsLocallyCreated)
                {
                    var path = DentalProjectUri;
                    // On success, path is rewritten relative to the data storage path; a file
                    // outside that folder fails the load with a generic message.
                    if (ConfigBase.MakePathRelativeTo(ref path, Config.ApplicationSettings.DataStoragePath))
                    {
                        var idealPath = Treatment.StoragePath(result);
                        var idealName = Treatment.StorageName(result);
                        var path2 = Path.GetDirectoryName(path);
                        var name2 = Path.GetFileNameWithoutExtension(path);
                        // The comparison ignores case. If the file already sits in the folder and
                        // under the name Treatment.StoragePath and StorageName give,
                        // ImportedFromPath becomes null and EnforceHandleAsLocal false. Otherwise
                        // the relative path is kept and EnforceHandleAsLocal is true.
                        var isAtIdealLocation = idealPath.Equals(path2, StringComparison.InvariantCultureIgnoreCase) &&
                                     idealName.Equals(name2, StringComparison.InvariantCultureIgnoreCase);
                        result.ImportedFromPath = isAtIdealLocation ? null : path;
                        result.EnforceHandleAsLocal = !isAtIdealLocation;
                    }
                    else
                    {
                        progressLog.Error("Something went wrong", DentalProjectLoaderError.Unknown);
                        return null;
                    }
                }

                return result;
            }

            // Reached only when the document has no Treatment element.
            return null;
        }



        /// <summary>
        /// Resolves the job's practice within the given laboratory and sets treatment.Practice.
        /// newEntry tells LoadTreatment to add it. The practice id tag and the Practice element are
        /// read separately and their exceptions are caught, so either source is enough.
        /// </summary>
        bool ProceedPractice(XmlDocument doc, Laboratory lab, bool importToLocal, Treatment treatment, out bool newEntry)
        {
            newEntry = false;

            Exception ex0 = null;
            Exception ex1 = null;
            int? practiceId = null;
            try
            {
                practiceId = GetPracticeId(doc);
            }
            catch(Exception ex)
            {
                ex0 = ex;
            }

            PracticeBase practiceInfo = null;
            try
            {
                practiceInfo = GetPractice(doc);
            }
            catch(Exception ex)
            {
                ex1 = ex;
            }

            // Fails only when neither source gave a value. With no exception both tags are
            // missing; otherwise each captured exception is logged.
            if (!practiceId.HasValue && practiceInfo == null)
            {
                if (ex0 == null && ex1 == null)
                {
                    string msg = "Cannot resolve practice. Neither <PracticeId> nor <Practice> tag is present!";
                    ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.PracticeTagMissing", ref msg);
                    progressLog.Error(msg, DentalProjectLoaderError.PracticeTagMissing);
                    return false;
                }

                if (ex1 != null)
                {
                    AddExceptionToProgressLog(ex1, MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPractice);
                }
                if (ex0 != null)
                {
                    AddExceptionToProgressLog(ex0, MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPractice);
                }
                return false;
            }

            // The PracticeId tag wins over the id inside the Practice element. For example, tag 12
            // and element id 7 give practice 12. Name and e-mail come only from the Practice
            // element and default to "" and null.
            int practiceNum = -1;
            string practiceName = "";
            string practiceEMail = null;
            if (practiceId.HasValue) practiceNum = practiceId.Value;
            else if (practiceInfo != null) practiceNum = practiceInfo.PracticeId;
            if (practiceInfo != null)
            {
                practiceName = practiceInfo.PracticeName;
                practiceEMail = practiceInfo.PracticeEmail;
            }

            // Practice ids are scoped to the laboratory, so the same number under another
            // laboratory is a different practice.
            var id = new PracticeIdentifier(lab.LaboratoryId, practiceNum);

            var practice = _getPracticeDelegate(progressLog, id, practiceInfo);
            if(practice != null)
            {
                // The name check runs only for a re-import that is not an overwrite.
                if (importToLocal)
                {
                    // Case-sensitive compare. Without a Practice element the file name is "", so
                    // any stored non-empty name counts as different.
                    if (!practice.PracticeName.Equals(practiceName))
                    {
                        if (SilentMode)
                        {
                            progressLog.Warn(Lang(@"DentalProjectImport.LocalPracticeNameDiffers"), DentalProjectLoaderError.LocalPracticeNameDiffers);
                            return false;
                        }

                        var result = MultiMessageBox.Show(
                            @"DentalProjectImport.LocalPracticeNameDiffers", 
                            new[] {
                                @"DentalProjectImport.LocalPracticeNameDiffers.OverwriteExisting",
                                @"DentalProjectImport.LocalPracticeNameDiffers.KeepCurrent",
                                @"DentalProjectImport.LocalPracticeNameDiffers.Cancel"
                            });

                        switch(result)
                        {
                            // 0 takes the name from the file, 1 keeps the stored one, and any
                            // other answer, including cancel, fails the import.
                            case 0: practice.PracticeName = practiceName; break;
                            case 1: break;
                            default: return false;
                        }
                    }
                }

                treatment.Practice = practice;
                // The e-mail check runs for every import, not only re-imports. The compare ignores
                // case, and an empty e-mail on either side never raises the prompt.
                var emailInDb = practice.EMail;
                if (!string.IsNullOrEmpty(emailInDb) && !string.IsNullOrEmpty(practiceEMail) && emailInDb.ToLowerInvariant() != practiceEMail.ToLowerInvariant())
                {
                    var message = Lang(@"DentalProjectImport.LocalPracticeEmailDiffers", emailInDb, practiceEMail);
                    if (SilentMode)
                    {
                        progressLog.Warn(message, DentalProjectLoaderError.LocalPracticeEmailDiffers);
                        return false;
                    }
                    switch (MultiMessageBox.Show(
                        message,
                        new[] {
                                @"DentalProjectImport.LocalPracticeEmailDiffers.OverwriteExisting",
                                @"DentalProjectImport.LocalPracticeEmailDiffers.KeepCurrent",
                                @"DentalProjectImport.LocalPracticeEmailDiffers.Cancel"
                            }))
                    {
                        case 0: practice.EMail = practiceEMail; break;
                        case 1: break;
                        default: return false;
                    }
                }
                else if (string.IsNullOrEmpty(emailInDb) && !string.IsNullOrEmpty(practiceEMail))
                {
                    practice.EMail = practiceEMail;
                }
            }
            else
            {
                // Not found: a re-import asks before creating the practice, while any other import
                // creates it without asking.
                if(importToLocal)
                {
                    if (SilentMode)
                    {
                        progressLog.Warn(Lang(@"DentalProjectImport.CreatePractice"), DentalProjectLoaderError.PracticeDoesNotExist);
                        return false;
                    }

                    if(MultiMessageBox.Show(@"DentalProjectImport.CreatePractice", new[] { @"DentalProjectImport.CreatePractice.Create", @"DentalProjectImport.CreatePractice.Cancel" }) != 0)
                    {
                        return false;
                    }
                }

                // The new practice has an empty address; only laboratory, id, name and e-mail come
                // from the import.
                var address = new Address("", "", "", "");
                practice = new Practice
                {
                    Laboratory = lab,
                    PracticeId = practiceNum,
                    PracticeAddress = address,
                    PracticeName = practiceName,
                    EMail = practiceEMail
                };

                treatment.Practice = practice;
                // Makes LoadTreatment call AddPractice before the patient is added.
                newEntry = true;
            }

            return true;
        }


        /// <summary>
        /// Resolves the patient within treatment.Practice, which ProceedPractice must have set, and
        /// assigns treatment.Patient. newEntry asks for an add and updateEntry for an update. Guid,
        /// id and Patient element are read independently, and any read error is kept for the log.
        /// </summary>
        bool ProceedPatient(XmlDocument treatmentDoc, Treatment treatment, bool isBackgroundCall, bool enforceNewPatientName, bool enforceNewPatientBirthDate, out bool newEntry, out bool updateEntry)
        {
            newEntry = false;
            updateEntry = false;

            Exception ex0 = null;
            Exception ex1 = null;
            Exception ex2 = null;
            int? patientId = null;
            Guid? patientGuid = null;
            try
            {
                patientGuid = GetPatientGuid(treatmentDoc);
            }
            catch(Exception ex)
            {
                ex2 = ex;
            }
            try
            {
                patientId = GetPatientId(treatmentDoc);
            }
            catch(Exception ex)
            {
                ex1 = ex;
            }

            PatientBase patientInfo = null;
            try
            {
                patientInfo = GetPatient(treatmentDoc);
            }
            catch(Exception ex)
            {
                ex0 = ex;
            }

            // UseThisPatientIDIfMissing fills in a missing PatientId tag before the presence
            // check, so it also prevents the "no patient" failure.
            if (!patientId.HasValue && UseThisPatientIDIfMissing.HasValue)
            {
                patientId = UseThisPatientIDIfMissing;
            }

            // Fails only when all three sources are empty; each captured exception is then logged
            // with its own hint text.
            if (!patientId.HasValue && !patientGuid.HasValue && patientInfo == null)
            {
                if (ex0 == null && ex1 == null && ex2 == null)
                {
                    string msg = "Cannot resolve patient. Neither <PatientId> nor <PatientGuid> nor <Patient> tag is present!";
                    ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.PatientTagMissing", ref msg);
                    progressLog.Error(msg, DentalProjectLoaderError.PatientTagMissing);
                    return false;
                }

                if (ex0 != null)
                {
                    AddExceptionToProgressLog(ex0, MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPatient);
                }
                if (ex1 != null)
                {
                    AddExceptionToProgressLog(ex1, MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPatient, Lang(@"SylaNex.Import.Error.InvalidPatientId"));
                }
                if (ex2 != null)
                {
                    AddExceptionToProgressLog(ex2, MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPatient, Lang(@"SylaNex.Import.Error.InvalidPatientGuid"));
                }
                return false;
            }

            // The PatientId tag wins over the id in the Patient element; -1 remains when only a
            // Guid is known.
            int patIdNum = -1;
            if (patientId.HasValue) patIdNum = patientId.Value;
            else if (patientInfo != null) patIdNum = patientInfo.PatientId;

            // When a Patient element exists, its Guid replaces the one read from the PatientGuid
            // tag.
            if (patientInfo != null) patientGuid = patientInfo.PatientGuid;

            var firstName = patientInfo == null ? "" : patientInfo.FirstName;
            var lastName = patientInfo == null ? "" : patientInfo.LastName;
            DateTime? dob;
            dob = patientInfo?.DateOfBirth;

            #region Patient datbase query

            Patient existingPat = null;

            var patients = _getPatientListDelegate(progressLog, treatment.Practice.PracticeId, treatment.Practice?.Laboratory?.LaboratoryId ?? default, patientInfo);
            // With a Guid only a stored patient with that same Guid matches and the id is ignored.
            // A stored patient with the right id but no Guid is then not found, and a new patient
            // is built.
            if (patientGuid.HasValue)
            {
                existingPat = patients.FirstOrDefault(pat => pat.PatientGuid.HasValue && patientGuid.Value.Equals(pat.PatientGuid.Value));
            }
            else
            {
                existingPat = patients.FirstOrDefault(pat => pat.PatientId == patIdNum);
            }

            #endregion

            if (existingPat != null)
            {
                if (patientInfo != null)
                {
                    // Empty names in the file never count as a difference, and names compare
                    // ignoring case, so "SMITH" and "Smith" are equal.
                    var firstNameDiffers = !string.IsNullOrEmpty(patientInfo.FirstName) && !string.Equals(existingPat.FirstName, patientInfo.FirstName, StringComparison.InvariantCultureIgnoreCase);
                    var lastNameDiffers  = !string.IsNullOrEmpty(patientInfo.LastName) && !string.Equals(existingPat.LastName, patientInfo.LastName, StringComparison.InvariantCultureIgnoreCase);

                    // Dates of birth are compared by date only and only when both sides have one.
                    var dobDiffers = (patientInfo.DateOfBirth != null && existingPat.DateOfBirth != null) ? (patientInfo.DateOfBirth.Value.Date != existingPat.DateOfBirth.Value.Date) : false;

                    if (firstNameDiffers || lastNameDiffers || dobDiffers)
                    {
                        // A Guid match counts as the same person, so name and date of birth are
                        // taken from the file without asking. If the file has no date or an empty
                        // name, the stored one is kept.
                        if (patientGuid.HasValue) // Match via Guid !
                        {
                            // patient found in XML DB has different name or birth data!  update it!
                            if (existingPat != null)
                            {
                                existingPat.FirstName = string.IsNullOrEmpty(patientInfo.FirstName) ? existingPat.FirstName : patientInfo.FirstName;
                                existingPat.LastName = string.IsNullOrEmpty(patientInfo.LastName) ? existingPat.LastName : patientInfo.LastName;
                                existingPat.DateOfBirth = patientInfo.DateOfBirth ?? existingPat.DateOfBirth;
                                updateEntry = true;
                            }
                        }
                        else
                        {
                            // Only the date differs: the date dialog. Any name difference: the
                            // name dialog, which also copies a differing date.
                            if ((dobDiffers && !firstNameDiffers) && !lastNameDiffers)
                            {
                                // Both dates are present here, because dobDiffers needs both to be
                                // set.
                                string message = Lang(@"DentalProjectImport.LocalPatientDateOfBirthDiffers.v2", existingPat.Name, patIdNum, existingPat.DateOfBirth.Value.Date.ToString("d"), patientInfo.DateOfBirth.Value.Date.ToString("d"));
                                // Background calls cannot ask: the enforce flag either accepts the
                                // file's date or the mismatch exception ends the import.
                                if(isBackgroundCall)
                                {
                                    if(enforceNewPatientBirthDate)
                                    {
                                        existingPat.DateOfBirth = patientInfo.DateOfBirth;
                                        updateEntry = true;
                                    }
                                    else
                                    {
                                        throw new PatientDateOfBirthMismatchException(message);
                                    }
                                }
                                else
                                {
                                    // When SilentMode is also the background flag, as in
                                    // LoadTreatment, this branch is only reached with SilentMode
                                    // false.
                                    if(SilentMode)
                                    {
                                        progressLog.Warn(Lang(@"DentalProjectImport.LocalPatientDateOfBirthDiffers.Title"), DentalProjectLoaderError.LocalPatientDateOfBirthDiffers);
                                        return false;
                                    }

                                    switch (MultiMessageBox.Show(
                                        Lang(@"DentalProjectImport.LocalPatientDateOfBirthDiffers.Title"), 
                                        message, null,
                                        new[] {
                                            @"DentalProjectImport.LocalPatientDateOfBirthDiffers.OverwriteExisting.v2", 
                                            @"DentalProjectImport.LocalPatientDateOfBirthDiffers.KeepExisting",
                                            @"DentalProjectImport.LocalPatientDateOfBirthDiffers.Cancel"
                                        }))
                                    {
                                        // 0 takes the date from the file, 1 keeps the stored date,
                                        // any other answer fails the import.
                                        case 0:
                                            existingPat.DateOfBirth = patientInfo.DateOfBirth;
                                            updateEntry = true;
                                            break;
                                        case 1: break;
                                        default: return false;
                                    }
                                }
                            }
                            else
                            {
                                // Builds "Last,First" for the message, for example LastName "B"
                                // and FirstName "A" give "B,A"; without a last name only the first
                                // name is shown.
                                string personName = String.Format("{0}{1}{2}", patientInfo.LastName ?? "", String.IsNullOrEmpty(patientInfo.LastName) ? "" : "," ,patientInfo.FirstName ?? "");
                                string message = Lang(@"DentalProjectImport.LocalPatientNameDiffers", personName, patIdNum, treatment.Practice.Laboratory.LaboratoryName, existingPat.Name);

                                if (isBackgroundCall)
                                {
                                    // Only the differing fields are copied, so updateEntry is
                                    // always true on this path.
                                    if (enforceNewPatientName)
                                    {
                                        if (firstNameDiffers) existingPat.FirstName = patientInfo.FirstName;
                                        if (lastNameDiffers)  existingPat.LastName = patientInfo.LastName;
                                        if (dobDiffers) existingPat.DateOfBirth = patientInfo.DateOfBirth;

                                        updateEntry = firstNameDiffers || lastNameDiffers || dobDiffers;
                                    }
                                    else
                                    {
                                        throw new PatientNameMismatchException(message);
                                    }
                                }
                                else
                                {
                                    if (SilentMode)
                                    {
                                        progressLog.Warn(message, DentalProjectLoaderError.LocalPatientNameDiffers);
                                        return false;
                                    }

                                    // Two buttons only: 0 overwrites, and every other answer fails
                                    // the import.
                                    if (MultiMessageBox.Show(
                                        message,
                                        new[] {
                                            "DentalProjectImport.LocalPatientNameDiffers.OverwriteExisting", 
                                            "DentalProjectImport.LocalPatientNameDiffers.Cancel"
                                    }) == 0)
                                    {
                                        if (firstNameDiffers) existingPat.FirstName = patientInfo.FirstName;
                                        if (lastNameDiffers) existingPat.LastName = patientInfo.LastName;
                                        if (dobDiffers) existingPat.DateOfBirth = patientInfo.DateOfBirth;

                                        updateEntry = firstNameDiffers || lastNameDiffers || dobDiffers;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }

                    // A stored patient without a date of birth takes the file's date whether or
                    // not a mismatch was handled above.
                    if (existingPat.DateOfBirth == null && patientInfo.DateOfBirth != null)
                    {
                        existingPat.DateOfBirth = patientInfo.DateOfBirth;
                        updateEntry = true;
                    }

                }

                treatment.Patient = existingPat;
            }
            else
            {
                // Built from the file's data; with no Patient element the names are empty and the
                // date is null. newEntry makes LoadTreatment call AddPatient.
                var patient = new Patient
                {
                    Practice = treatment.Practice,
                    FirstName = firstName,
                    LastName = lastName,
                    PatientId = patIdNum,
                    PatientGuid = patientGuid,
                    DateOfBirth = dob
                };

                treatment.Patient = patient;
                newEntry = true;
            }
            return true; // ok
        }

        /// <summary>
        /// Despite its name, doc is the Treatment element: TechnicianId is looked up as its direct
        /// child, while technician data comes from the owner document. Sets treatment.Technician,
        /// possibly to null, and newEntry asks LoadTreatment to add a new one.
        /// </summary>
        bool ProceedTechnician(XmlElement doc, Laboratory lab, Treatment treatment, out bool newEntry)
        {
            newEntry = false;

            XmlNode techElem = doc.SelectSingleNode("TechnicianId");
            TechnicianBase tInfo = GetTechnician(doc.OwnerDocument);

            if (techElem == null && tInfo == null)
            {
                // A required technician fails in silent mode. Interactively, a Yes answer
                // continues without a technician and a No answer fails with a logged error.
                if (_technicianSelectionRequired)
                {
                    if (SilentMode)
                    {
                        progressLog.Error(Lang(@"SylaNex.Import.Warning.TechnicianTagMissing"), DentalProjectLoaderError.TechnicianTagMissing);
                        return false;
                    }
                    else if (SolverenMessageBox.Show(Lang(@"SylaNex.Import.Warning.TechnicianTagMissing"), Lang("Warning"), MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                    {
                        treatment.Technician = null;
                        return true;
                    }
                    else
                    {
                        string msg = "Cannot resolve technician. <TechnicianId> tag is not present!";
                        ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.TechnicianTagMissing", ref msg);
                        progressLog.Error(msg, DentalProjectLoaderError.TechnicianTagMissing);
                        return false;
                    }
                }
                else
                {
                    treatment.Technician = null;
                    return true; // optional when no XML Tag is present...
                }
            }

            // Checks whether the TechnicianId element is present and holds an integer.
            var isInteger = IsIntegerElement(techElem);

            // Without an integer tag and without an id in the technician data, there is no usable
            // id.
            if((tInfo == null || !tInfo.TechnicianId.HasValue) && !isInteger)
            {
                if (_technicianSelectionRequired)
                {
                    string msg = "<TechnicianId> tag contains no valid (integer) technician id";
                    ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.InvalidTechnicianId", ref msg);
                    progressLog.Error(msg, DentalProjectLoaderError.InvalidTechnicianId);
                    return false;
                }
                else
                {
                    treatment.Technician = null;
                    return true; // optional when no XML Tag is present...
                }
            }

            // An integer tag wins over the technician data, so tag "5" gives 5; tag "x" with data
            // id 9 gives 9.
            var techIdNum = isInteger ? int.Parse(techElem.InnerText) : tInfo.TechnicianId.Value;
            // Technician ids are scoped to the laboratory, like practice ids.
            var id = new TechnicianIdentifier(lab.LaboratoryId, techIdNum);

            SylaNex.DataAccess.Model.Technician existingTech = _getTechnicianDelegate(progressLog, id, tInfo);

            if(existingTech != null)
            {
                treatment.Technician = existingTech;
            }
            else
            {
                // An unknown technician is created with empty names; only id and laboratory are
                // known from the file.
                existingTech = new Technician
                {
                    TechnicianId = techIdNum,
                    Laboratory = lab,
                    FirstName = "",
                    LastName = ""
                };

                treatment.Technician = existingTech;
                newEntry = true;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// The translation of the key, formatted with the arguments.
        /// </summary>
        private static string Lang(string key, params object[] args)
        {
            // Without arguments the plain translation is used; otherwise the translated text is
            // formatted with the arguments.
            return args.Length == 0 ? ConfigBase.Translation[key] : ConfigBase.Translation.StringFormat(key, args);
        }

        /// <summary>
        /// Supplies work parameters when the file defines none by asking the material configuration
        /// selector.
        /// </summary>
        protected override WorkParamsInfo GetWorkParamsInfoIfNoDefined()
        {
            // With no selector the answer is null.
            if (_materialConfigurationSelectorDelegate == null) return null;
            return _materialConfigurationSelectorDelegate();
        }
    }

    /// <summary>
    /// Thrown by ProceedPatient in background mode when a patient found by id has a different name
    /// and enforceNewPatientName is false; the message is the translated mismatch text.
    /// </summary>
    public class PatientNameMismatchException : Exception
    {
        public PatientNameMismatchException(string message) : base(message) { }
    }

    /// <summary>
    /// Thrown by ProceedPatient in background mode when only the date of birth differs and
    /// enforceNewPatientDateOfBirth is false.
    /// </summary>
    public class PatientDateOfBirthMismatchException : Exception
    {
        public PatientDateOfBirthMismatchException(string message) : base(message) { }
    }

    /// <summary>
    /// Loader error that carries a DentalProjectLoaderError code and, from the second constructor,
    /// the XML text involved.
    /// </summary>
    public class InvalidXmlDataException : Exception, IDentalProjectLoaderException
    {
        public string XmlData { get; set; }
        public DentalProjectLoaderError Code { get; set; }

        public InvalidXmlDataException(string message, DentalProjectLoaderError code) : base(message) { Code = code; }
        public InvalidXmlDataException(string message, string xmlData, DentalProjectLoaderError code) : base(message) 
        {
            XmlData = xmlData;
            Code = code;
        }
    }

    /// <summary>
    /// Loader error that carries a DentalProjectLoaderError code with its message.
    /// </summary>
    public class InvalidObjectIdInXml : Exception, IDentalProjectLoaderException
    {
        public DentalProjectLoaderError Code { get; set; }
        public InvalidObjectIdInXml(string message, DentalProjectLoaderError code) : base(message)
        { 
            Code = code; 
        }
    }

}
