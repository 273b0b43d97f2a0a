/*
 * Runs the automatic iTero import: once Start has subscribed to the configured watcher, each
 * reported case waits a configured delay and goes through Import. Import converts the case,
 * rejects an order id that is already stored and passes a converted treatment to Store. Store
 * saves any new patient and the treatment, then writes a folder under the data storage path that
 * holds the copied case files and the .dentalProject file. Import and Override share one lock, so
 * a watcher-driven import and a user's conflict override never overlap. A duplicate keeps its
 * converter and unpacked files alive inside the ImportInfo's ConflictResolveAction, which later
 * runs Override and only then cleans up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using log4net;
using SylaNex.DataAccess.Model;
using SylaNex.DentalObjects;
using SylaNex.Import.Common;
using SylaNex.Persister.Common.DBPersister;
using SylaNex.Persister.Persisters;
using Treatment = SylaNex.DataAccess.Model.Treatment.Treatment;

namespace SylaNex.Import.iTero
{
    /// <summary>
    /// Automatic iTero import: takes each case the watcher reports, converts it silently, stores
    /// the treatment in the database and writes its project folder (case files and .dentalProject)
    /// under the data storage path.
    /// </summary>
    public class ScanImport01ImportService : IDisposable
    {
        private static readonly ILog _log = LogManager.GetLogger("ScanImport01");
        /// <summary>
        /// Held by Import and Override for their whole run, so conversion, database writes and
        /// folder writes happen one case at a time.
        /// </summary>
        private readonly object _importLock = new object();
        private readonly LabModel _labModel;
        private readonly Laboratory _laboratory;
        /// <summary>
        /// Set only by Start; it stays null when the import is off or no watcher was made, and
        /// Dispose then has nothing to detach.
        /// </summary>
        private ProjectWatcherBase _watcher;
        private readonly AImportNotificationController _notifications;

        /// <param name="notifications">Shows each import with its conflicts (the WPF program's); null keeps the log lines only.</param>
        public ScanImport01ImportService(LabModel labModel, Laboratory laboratory, AImportNotificationController notifications = null)
        {
            _labModel = labModel;
            _laboratory = laboratory;
            _notifications = notifications;
        }

        /// <summary>
        /// Subscribes to the watcher of the configured watch dir and import mode; false when the
        /// automatic import is switched off or no watcher could be made.
        /// </summary>
        public bool Start()
        {
            var settings = Config.ApplicationSettings;
            // Both the feature flag and the auto-import flag must be on; if either is off, no
            // watcher is made.
            if (!settings.ScanImport01Enabled || !settings.ScanImport01AutoImportEnabled)
            {
                _log.Info("ScanImport01 automatic import is disabled");
                return false;
            }
            _watcher = IteroSystemWatcherFactory.Instance.GetSystemWatcher(settings.ScanImport01WatchDir, settings.ScanImport01WatchDirImportMode, settings.ScanImport01AutoImportUseLegacyWatcher);
            if (_watcher == null)
            {
                _log.Error("No watcher for " + settings.ScanImport01WatchDir);
                return false;
            }
            _watcher.ProjectArrived += OnProjectArrived;
            _watcher.Start();
            return true;
        }

        private void OnProjectArrived(object sender, ProjectArrivedEventArgs e)
        {
            // give the exporter time to finish the case before it is read
            Thread.Sleep(Math.Max(0, Config.ApplicationSettings.ScanImport01SleepForMsBeforeImport));
            // The delay runs on the thread that raised the event, before Import takes the lock;
            // Math.Max turns a negative setting such as -500 into no delay.
            Import(e.FileName);
        }

        /// <summary>
        /// Converts and stores one case; the result (or the conflict) is handed to the notification controller.
        /// </summary>
        public ImportInfo Import(string projectFile)
        {
            lock (_importLock)
            {
                var settings = Config.ApplicationSettings;
                var info = new ImportInfo { SourceProjectFileName = projectFile };
                iTero2DentalProjectConverterBase converter = null;
                // Cleared only for a duplicate case, whose converter must keep its unpacked files
                // for the later Override, which calls Cleanup itself.
                bool cleanup = true;
                try
                {
                    _log.InfoFormat("Importing {0}", projectFile);
                    // Matrix file names are resolved against the mapping database's folder, e.g. a
                    // mapping DB at D:\map\itero.db gives D:\map as the root.
                    var converterSettings = new iTeroConverterSettings
                    {
                        ScanImport01ScanDataTransformationMatrixFilenameTemplate = settings.ScanImport01ScanDataTransformationMatrixFilenameTemplate,
                        ScanImport01MatrixDirRootDir = Path.GetDirectoryName(settings.iTeroMappingDB)
                    };
                    // No practice selection delegates are passed, and the conversion below runs
                    // with silentImport set to true.
                    converter = iTero2DentalProjectConverterHelper.GetConverter(projectFile, settings.iTeroMappingDB, null, null, converterSettings);
                    ImportStatus status = ImportStatus.Undefined;
                    string warnings = null;
                    Treatment treatment = converter.Convert(_labModel, _laboratory, ref status, ref warnings, true);
                    info.Message = warnings;
                    // A null treatment ends the import here: finally still cleans up, but the info
                    // is returned without being added to the notification list.
                    if (treatment == null)
                    {
                        _log.ErrorFormat("Case {0} not imported ({1}): {2}", projectFile, status, warnings);
                        return info;
                    }

                    // Duplicates are found by the imported order id, not the case id; the
                    // exception carries both, for the log and for the later override.
                    Treatment existing = DataAccess.DAOFactory.TreatmentDAO.GetTreatmentByImportedOrderId(treatment.ImportedOrderId);
                    if (existing != null)
                    {
                        throw new IteroImportCaseExistsException(converter.iTeroProject.TreatmentData.CaseId, treatment.ImportedOrderId);
                    }
                    Store(converter, treatment, info);
                    _log.InfoFormat("Case {0} imported ({1}) into {2}", projectFile, status, info.DentalProjectFileName);
                }
                catch (IteroImportCaseExistsException ex)
                {
                    // kept until the user overrides the stored case with this import
                    _log.WarnFormat("Case {0} was imported already ({1}); not imported again", ex.CaseId, ex.ImportedOrderId);
                    var pending = converter;
                    cleanup = false;
                    // Override converts again with this same converter under the import lock, then
                    // cleans it up; until the action runs, the unpacked case stays on disk.
                    info.ConflictResolveAction = () => Override(pending, ex.ImportedOrderId, info);
                }
                catch (Exception ex)
                {
                    // Any other failure, including a patient that Store could not add, is logged,
                    // and its message replaces the converter warnings.
                    _log.Error("Case " + projectFile + " could not be imported", ex);
                    info.Message = ex.Message;
                }
                finally
                {
                    // Runs on success, on a null treatment and on any other error, so only a
                    // pending duplicate keeps its temporary folder; the setting can keep it in
                    // every case.
                    if (cleanup)
                        converter?.Cleanup(settings.ScanImport01KeepTempFolderWhenExtractedFromArchive);
                }
                _notifications?.Projects.Add(info);
                return info;
            }
        }

        /// <summary>
        /// Replaces the stored case by a new conversion of the import.
        /// </summary>
        private void Override(iTero2DentalProjectConverterBase converter, string importedOrderId, ImportInfo info)
        {
            lock (_importLock)
            {
                // The stored case is looked up again and deleted if still present; a missing one
                // is not an error. The new conversion is stored only when it yields a treatment.
                Treatment existing = DataAccess.DAOFactory.TreatmentDAO.GetTreatmentByImportedOrderId(importedOrderId);
                if (existing != null)
                    DataAccess.DAOFactory.TreatmentDAO.DeleteItem(existing);
                ImportStatus status = ImportStatus.Undefined;
                string warnings = null;
                Treatment treatment = converter.Convert(_labModel, _laboratory, ref status, ref warnings, true);
                if (treatment != null)
                    Store(converter, treatment, info);
                converter.Cleanup(Config.ApplicationSettings.ScanImport01KeepTempFolderWhenExtractedFromArchive);
            }
        }

        private void Store(iTero2DentalProjectConverterBase converter, Treatment treatment, ImportInfo info)
        {
            var settings = Config.ApplicationSettings;
            var patient = treatment.Patient;
            if (patient != null && !treatment.Practice.PatientList.Contains(patient))
            {
                // the converter names a patient the practice does not know yet: store it first
                string error;
                // A positive PatientId is passed on to AddPatient; otherwise the overload without
                // an id is used. A null result stops the store, and the thrown message includes
                // AddPatient's error.
                treatment.Patient = patient.PatientId > 0
                    ? _labModel.AddPatient(treatment.Practice, patient.PatientId, patient.FirstName, patient.LastName, out error)
                    : _labModel.AddPatient(treatment.Practice, patient.FirstName, patient.LastName, out error);
                if (treatment.Patient == null)
                    throw new iTeroException("ErrorStoringPatient " + error);
            }
            // The treatment is saved before any file is written, so an exception below leaves it
            // in the database without a complete project folder.
            TreatmentDBWriter.GetInstance().Save(treatment);

            string caseId = converter.iTeroProject.TreatmentData.CaseId;
            // Invalid file name characters in the case id become underscores, e.g. case id "12/34"
            // gives folder and file name "12_34"; a blank case id falls back to the treatment's
            // ProjectGUID.
            string name = string.IsNullOrWhiteSpace(caseId)
                ? treatment.ProjectGUID.ToString()
                : string.Concat(caseId.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
            string dir = Path.Combine(settings.DataStoragePath, name);
            // CreateDirectory does nothing when the folder exists, so a later case with the same
            // name writes into the same folder.
            Directory.CreateDirectory(dir);
            string dentalProjectFile = Path.Combine(dir, name + DentalProjectPersisterBase.DENTAL_PROJECT_EXTENSION);

            // Copy problems are only logged; the import goes on and the project file is still
            // written.
            if (!converter.CopyProjectFiles(dentalProjectFile, out string copyError, out List<string> transferred, out List<string> missed))
                _log.WarnFormat("Not all case files copied to {0}: {1}", dir, copyError);
            if (missed.Any())
                _log.WarnFormat("Case files missing: {0}", string.Join(", ", missed));

            var result = new DentalProjectPersister(treatment) { StorePatientInfos = settings.StorePatientInfos, StorePracticeInfos = settings.StorePracticeInfos }.Save(dentalProjectFile);
            // A failed save is only logged; info still receives the file name below.
            if (!result.Success)
                _log.ErrorFormat("Could not write {0}: {1}", dentalProjectFile, result.GetErrorMessage());

            info.DentalProjectFileName = dentalProjectFile;
            info.ChangedFiles = transferred;
            // The source file is deleted only after every step above ran without an exception.
            if (settings.ScanImport01DeleteSourceProjectAfterImport && File.Exists(info.SourceProjectFileName))
                File.Delete(info.SourceProjectFileName);
        }

        public void Dispose()
        {
            // Detaches the handler and stops the watcher; converters kept for pending conflicts
            // are not cleaned up here.
            if (_watcher != null)
            {
                _watcher.ProjectArrived -= OnProjectArrived;
                _watcher.Stop();
            }
        }
    }
}
