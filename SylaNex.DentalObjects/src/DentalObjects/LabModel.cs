/*
 * Keeps the laboratories, practices, technicians and patients that the UI binds to in observable
 * collections, and saves each add or remove through the data-access DAOs before it changes those
 * collections. Master data goes through the static DataAccessFactory. Treatment parameters, custom
 * info fields and work-type colours come from the instance _daoFactory, which only
 * UpdateWorkParams assigns, so UpdateWorkParams must run before InitDefault. FilteredLabList is
 * derived from LabList and the remembered _countryFilter, and AddLaboratory keeps it in step.
 * Dummy practices (multi-die, scan import, chairside) are created under the laboratory with id 0
 * through AddPractice. The event-args class reports the status of a long-running task.
 */
using DentalConfig;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Treatment;
using SylaNex.Converters;
using SylaNex.DataAccess;
using SylaNex.DataAccess.DAO;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DataAccessFactory = SylaNex.DataAccess.DAOFactory;
using DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory;
using System.Windows.Media;
using GalaSoft.MvvmLight.Messaging;

namespace SylaNex.DentalObjects
{
    /// <summary>
    /// Serves as both a bindable model, through AbstractModel's OnPropertyChanged, and the
    /// ILaboratoryRepository used for master-data changes.
    /// </summary>
    public class LabModel : AbstractModel, ILaboratoryRepository
    {
        /// <summary>
        /// Readonly, so ColorWorkMapping always returns the same instance. ReloadColorMappings
        /// clears and refills it in place, and bindings keep a valid reference.
        /// </summary>
        private readonly Dictionary<string, Color> _workTypeColorMappings = new Dictionary<string, Color>();
        private ObservableCollection<Technician> _technicianList = new ObservableCollection<Technician>();
        private ObservableCollection<Practice> _practiceList = new ObservableCollection<Practice>();
        private ObservableCollection<Patient> _patientList = new ObservableCollection<Patient>();


        /// <summary>
        /// Expects values[0] to be a DateTime or null and values[1] a bool that selects the long or
        /// short pattern. A null date gives an empty string, and any other types make the casts
        /// throw.
        /// </summary>
        public static readonly GenericMultiValueConverter DueDateConverter = new GenericMultiValueConverter((values, types, parameter, culture) =>
        {
            if (values[0] == null)
            {
                return "";
            }

            DateTime dt = (DateTime)values[0];
            bool longFormat = (bool)values[1];
            return String.Format((longFormat ? _longDueDateFormat : _shortDueDateFormat), dt);
        });

        /// <summary>
        /// The "00#" pattern pads to at least three digits: 7 becomes "007" and 1234 stays "1234".
        /// </summary>
        public static string CupIdFormat { get { return "{0:00#}"; } }
        public static string ClientIdFormat { get { return Config.ApplicationSettings.ClientIdFormat; } }
        public static string TechIdFormat { get { return "{0:00#}"; } }
        /// <summary>
        /// Shares the long due-date pattern, so dates here match the long converter output.
        /// </summary>
        public static string DateTimeFormat { get { return _longDueDateFormat; } }

        /// <summary>
        /// Being const, these patterns can be used by the static converter above even though they
        /// are declared after it.
        /// </summary>
        private const string _longDueDateFormat = "{0:yyyy-MM-dd HH:mm}";
        private const string _shortDueDateFormat = "{0:yyyy-MM-dd}";

        private ObservableCollection<Laboratory> _labList;
        private ObservableCollection<Laboratory> _filteredLabList;

        private DentalConfig.Country _countryFilter;
        private Laboratory _currentLab;
        private Practice _currentPractice;
        private DAOFactory _daoFactory;
        /// <summary>
        /// These visibility getters read the configuration on every access. A binding sees a new
        /// value only when a change notification for the property name is raised, for example
        /// through RaisePropertyChanged.
        /// </summary>
        public Visibility UploadButtonVisibilityProperty
        {
            get { return Config.ApplicationSettings.ShowUploadButton ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility NetworkCopyingButtonVisibilityProperty
        {
            get { return Config.ApplicationSettings.ShowNetworkCopyingButton ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility DentalShareUploadButtonVisibilityProperty
        {
            get { return Config.ApplicationSettings.ShowDentalShareUploadButton ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility ScanImport01Visible
        {
            get { return Config.ApplicationSettings.ScanImport01Enabled ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility ScanImport02Visible
        {
            get { return Config.ApplicationSettings.ScanImport02Enabled ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility ScanImport03Visible
        {
            get { return Config.ApplicationSettings.ScanImport03Enabled ? Visibility.Visible : Visibility.Collapsed; }
        }

        public double IconHeight
        {
            get
            {
                return Config.ApplicationSettings.IconHeight;
            }
        }

        public double IconWidth
        {
            get
            {
                return Config.ApplicationSettings.IconWidth;
            }
        }

        public ObservableCollection<Laboratory> LabList
        {
            // Created on first read, so LabList itself never returns null.
            get { if (_labList == null) _labList = new ObservableCollection<Laboratory>(); return _labList; }
            set
            {
                _labList = value;
                // Listeners are notified under the name LaboratoryList, the same name
                // AddLaboratory raises.
                OnPropertyChanged("LaboratoryList");
            }
        }

        public Dictionary<string, System.Windows.Media.Color> ColorWorkMapping
        {
            get
            {
                return _workTypeColorMappings;
            }
        }

        /// <summary>
        /// Rebuilds the colour map from the current _daoFactory. Each key is the translated name of
        /// the work type if the translator has one, otherwise the raw key. If two entries end up
        /// with the same key, Dictionary.Add throws.
        /// </summary>
        private void ReloadColorMappings(ITranslator translator)
        {
            _workTypeColorMappings.Clear();
            foreach (KeyValuePair<string, Color> colorWork in _daoFactory.WorkTypeDAO.AvaliableColors())
            {
                _workTypeColorMappings.Add(translator.TranslateOrNull(WorkType.TranslateKey(colorWork.Key)) ?? colorWork.Key, colorWork.Value);
            }
        }

        /// <summary>
        /// Not lazily created: it stays null until InitDefault, ApplyCountryFilter or
        /// ResetCountryFilter assigns it.
        /// </summary>
        public ObservableCollection<Laboratory> FilteredLabList
        {
            get
            {
                return _filteredLabList;
            }
            set
            {
                _filteredLabList = value;
                OnPropertyChanged("FilteredLabList");
            }
        }

        /// <summary>
        /// Remembers the filter so AddLaboratory can decide later whether a new lab belongs in the
        /// filtered view. The result is a snapshot of matching labs, not a live view of LabList.
        /// </summary>
        public void ApplyCountryFilter(DentalConfig.Country c)
        {
            _countryFilter = c;
            // A null country means no filter, so every lab is shown. Otherwise a lab is kept only
            // when its address country equals c.ShortName.
            if (_countryFilter == null)
                ResetCountryFilter();
            else
                FilteredLabList = new ObservableCollection<Laboratory>(LabList.Where(lab => lab.LaboratoryAddress.Country == c.ShortName));
        }

        /// <summary>
        /// Copies every lab in LabList into a new filtered collection and clears the remembered
        /// filter.
        /// </summary>
        public void ResetCountryFilter()
        {
            FilteredLabList = new ObservableCollection<Laboratory>(LabList);
            _countryFilter = null;
        }

        public ObservableCollection<Language> LanguageList { get; set; }
        public ObservableCollection<Country> CountryList { get; set; }

        public ObservableCollection<TextualTreatmentParameter> TreatmentParameters { get; private set; }
        public ObservableCollection<JobCustomInfoField> CustomInfoFields { get; set; }
        /// <summary>
        /// Always reports Collapsed, and the private setter discards any value.
        /// </summary>
        public Visibility LabDataVisible
        {
            get { return Visibility.Collapsed; }
            private set { }
        }

        /// <summary>
        /// Loads the lab list, languages, countries, treatment parameters and custom info fields.
        /// The _daoFactory calls need UpdateWorkParams to have run first, or they fail on a null
        /// factory.
        /// </summary>
        public void InitDefault()
        {
            try
            {
                // LabList must be filled before FilteredLabList copies it on the next line.
                LabList = new ObservableCollection<Laboratory>(DataAccessFactory.LaboratoryDAO.GetItems());
                FilteredLabList = new ObservableCollection<Laboratory>(LabList);           
                
                LanguageList = new ObservableCollection<Language>(ConfigBase.CultureProvider.LanguageList);
                CountryList = new ObservableCollection<Country>(ConfigBase.CultureProvider.CountryList);

                // Materialised with ToList so the DAO query finishes before the collection is
                // built.
                IList<TextualTreatmentParameter> tParams = _daoFactory.TreatmentParameterDAO.GetItems().ToList();
                TreatmentParameters = new ObservableCollection<TextualTreatmentParameter>(tParams);

                IList<JobCustomInfoField> jCustomFields = _daoFactory.JobCustomInfoFieldDAO.GetItems().ToList();
                CustomInfoFields = new ObservableCollection<JobCustomInfoField>(jCustomFields);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Normally don't use this
        /// </summary>
        /// <param name="lab"></param>
        public void RemoveLaboratory(Laboratory lab)
        {
            // Only shows a message. Neither the store nor LabList changes.
            MessageBox.Show("Removal of labs is not supported.");
        }

        /// <summary>
        /// Id 0 marks the default laboratory that DefaultLaboratory, DefaultLabExists and the
        /// dummy-practice methods look for. Returns false with an expanded error text if saving
        /// fails. FilteredLabList is not updated here.
        /// </summary>
        public bool CreateDefaultLab(out string errorMessage)
        {
            errorMessage = "";
            Laboratory defaultLab = new Laboratory()
            {
                LaboratoryId = 0,
                LaboratoryName = "Default",
                LaboratoryLanguage = "de",
                LaboratoryAddress = new Address()
                {
                    Country = "de"
                }
            };

            try
            {
                DataAccessFactory.LaboratoryDAO.Save(defaultLab);
                // Inserted at the front, and only after Save succeeds, so a failed save leaves
                // LabList untouched.
                LabList.Insert(0, defaultLab);
                return true;
            }
            catch (Exception e)
            {
                errorMessage = Utils.Utils.ExpandExceptionMessage(e);
            }

            return false;
        }

        /// <summary>
        /// Asks the store directly, so the result can differ from DefaultLaboratory, which searches
        /// only the in-memory LabList.
        /// </summary>
        public bool DefaultLabExists()
        {
            return DataAccessFactory.LaboratoryDAO.GetItem(0) != null;
        }

        /// <summary>
        /// Returns the loaded lab with id 0, or null when LabList holds none.
        /// </summary>
        public Laboratory DefaultLaboratory
        {
            get
            {
                if (LabList == null)
                {
                    return null;
                }
                return LabList.FirstOrDefault(l => (l.LaboratoryId == 0));
            }
        }

        /// <summary>
        /// Reports false without querying when the default lab is not loaded, and otherwise asks
        /// the store.
        /// </summary>
        public bool MultiDieDummyPracticeExists()
        {
            if (DefaultLaboratory == null)
            {
                return false;
            }
            return MultiDiePractice != null;
        }

        public Practice MultiDiePractice
        {
            get
            {
                // Built from 0 and Int32.MaxValue, the same values CreateMultiDieDummyPractice
                // uses for the default lab and the practice id. A new store query runs on every
                // read.
                return DataAccessFactory.PracticeDAO.GetItem(new PracticeIdentifier(0, Int32.MaxValue));
            }
        }

        /// <summary>
        /// Saves under DefaultLaboratory as it stands, so the default lab must already be in
        /// LabList. This relies on new Practice() providing a PracticeAddress. The address fields
        /// are set to empty strings rather than left unset.
        /// </summary>
        public bool CreateMultiDieDummyPractice(out string errorMessage)
        {
            errorMessage = "";
            Practice practice = new Practice();

            practice.PracticeId = Int32.MaxValue;
            practice.PracticeName = "MultiDiePractice";
            practice.PracticeLanguage = "de";

            practice.PracticeAddress.Street = "";
            practice.PracticeAddress.Zip = "";
            practice.PracticeAddress.City = "";
            practice.PracticeAddress.Country = "";

            practice.EMail = "";

            AddPractice(DefaultLaboratory, practice, out errorMessage);
            // AddPractice resets the message to empty and fills it only on failure, so an empty
            // message means the save succeeded.
            return String.IsNullOrEmpty(errorMessage);
        }

        public bool ScanImport04DummyPracticeExists()
        {
            if (DefaultLaboratory == null)
            {
                return false;
            }
            return ScanImport04Practice != null;
        }

        /// <summary>
        /// This practice is created with PracticeId 0, so it is found by name with FindByName under
        /// the default lab. The first match is returned, or null if there is none.
        /// </summary>
        public Practice ScanImport04Practice
        {
            get
            {
                return DataAccessFactory.PracticeDAO.FindByName(DefaultLaboratory, ImportHelper.E4D_ID).FirstOrDefault();
            }
        }

        /// <summary>
        /// Follows the same pattern as the multi-die practice, but the name comes from
        /// ImportHelper.E4D_ID and the id is 0.
        /// </summary>
        public bool CreateScanImport04DummyPractice(out string errorMessage)
        {
            errorMessage = "";
            Practice practice = new Practice();

            practice.PracticeId = 0;
            practice.PracticeName = ImportHelper.E4D_ID;
            practice.PracticeLanguage = "de";

            practice.PracticeAddress.Street = "";
            practice.PracticeAddress.Zip = "";
            practice.PracticeAddress.City = "";
            practice.PracticeAddress.Country = "";

            practice.EMail = "";

            AddPractice(DefaultLaboratory, practice, out errorMessage);
            return String.IsNullOrEmpty(errorMessage);
        }

        public bool ChairSideDummyPracticeExists()
        {
            if (DefaultLaboratory == null)
            {
                return false;
            }
            return ChairSidePractice != null;
        }

        /// <summary>
        /// Looked up by the configured chairside client id, so changing that setting points this at
        /// a different practice.
        /// </summary>
        public Practice ChairSidePractice
        {
            get
            {
                return DataAccessFactory.PracticeDAO.GetItem(new PracticeIdentifier(0, Config.ApplicationSettings.ChairsideClientId));
            }
        }        

        /// <summary>
        /// Id and name both come from the application settings, which keeps this practice matching
        /// the ChairSidePractice lookup.
        /// </summary>
        public bool CreateChairSideDummyPractice(out string errorMessage)
        {
            errorMessage = "";
            Practice practice = new Practice();

            practice.PracticeId = Config.ApplicationSettings.ChairsideClientId;
            practice.PracticeName = Config.ApplicationSettings.ChairsideClientName;
            practice.PracticeLanguage = "de";

            practice.PracticeAddress.Street = "";
            practice.PracticeAddress.Zip = "";
            practice.PracticeAddress.City = "";
            practice.PracticeAddress.Country = "";

            practice.EMail = "";

            AddPractice(DefaultLaboratory, practice, out errorMessage);
            return String.IsNullOrEmpty(errorMessage);
        }

        /// <summary>
        /// MUST be call AFTER adding a laboratory in LaboratoryPersistance
        /// </summary>
        /// <param name="lab"></param>
        public void AddLaboratory(Laboratory lab, out string exception)
        {
            exception = string.Empty;
            try
            {
                DataAccessFactory.LaboratoryDAO.Save(lab);
                if (!LabList.Contains(lab))
                {
                    LabList.Add(lab);
                }
                OnPropertyChanged("LaboratoryList");
            }
            catch (DataAccessException dataAccessException)
            {
                // A NonUniqueIdentifierException inside the DataAccessException supplies the
                // message, so the caller sees the duplicate-id text instead of the wrapper's text.
                if (dataAccessException.InnerException != null && dataAccessException.InnerException is NonUniqueIdentifierException)
                {
                    exception = dataAccessException.InnerException.Message;
                }
                else
                {
                    exception = dataAccessException.Message;
                }
                return;
            }
            catch (Exception ex)
            {
                exception = ex.Message;
                return;
            }

            // FilteredLabList must already be assigned here. With a filter whose ShortName is
            // "de", a lab in "ch" is saved and added to LabList but left out of FilteredLabList.
            if (_countryFilter == null)
            {
                if (!FilteredLabList.Contains(lab))
                {
                    FilteredLabList.Add(lab);
                }
            }
            else if (lab.LaboratoryAddress.Country == _countryFilter.ShortName)
            {
                if (!FilteredLabList.Contains(lab))
                {
                    FilteredLabList.Add(lab);
                }
            }
        }

        /// <summary>
        /// Normally don't use this
        /// </summary>
        /// <param name="lab"></param>
        /// <param name="p"></param>
        public void RemovePractice(Laboratory lab, Practice p)
        {
            if (p.Id != null)
            {
                IList<Patient> patients = DataAccessFactory.PatientDAO.GetPatientList(p.Id.PracticeId, lab.LaboratoryId);
                foreach (Patient pat in patients)
                {
                    DataAccessFactory.PatientDAO.DeleteItem(pat);
                }
            }
            DataAccessFactory.PracticeDAO.DeleteItem(p);
            DataAccessFactory.CustomWorkDefinitionDAO.RemoveClientSpecificDefaults(p);

            if (PracticeList.Contains(p))
            {
                PracticeList.Remove(p);
            }

            OnPropertyChanged("PracticeList");
        }

        /// <summary>
        /// Reports failure through the out string and does not throw. Inner
        /// NonUniqueIdentifierException and IdentifierConstraintException messages take precedence.
        /// PracticeList gets the practice whichever lab is passed, and only after Save succeeds.
        /// </summary>
        public void AddPractice(Laboratory lab, Practice p, out string exception)
        {
            exception = string.Empty;
            try
            {
                DataAccessFactory.PracticeDAO.Save(lab, p);
                if (!PracticeList.Contains(p))
                {
                    PracticeList.Add(p);
                }
                OnPropertyChanged("PracticeList");
            }
            catch (DataAccessException dataAccessException)
            {
                if (dataAccessException.InnerException != null
                    && (dataAccessException.InnerException is NonUniqueIdentifierException
                    || dataAccessException.InnerException is IdentifierConstraintException))
                {
                    exception = dataAccessException.InnerException.Message;
                }
                else
                {
                    exception = dataAccessException.Message;
                }
            }
            catch (Exception ex)
            {
                exception = ex.Message;
            }
        }
        

        /// <summary>
        /// Normally don't use this
        /// </summary>
        /// <param name="lab"></param>
        /// <param name="t"></param>
        public void RemoveTechnician(Laboratory lab, Technician t)
        {
            // Deletes from the store before touching the list, so an exception leaves
            // TechnicianList unchanged.
            DataAccessFactory.TechnicianDAO.DeleteItem(t);

            if (TechnicianList.Contains(t))
            {
                TechnicianList.Remove(t);
            }
            OnPropertyChanged("TechnicianList");
        }

        /// <summary>
        /// Unlike AddPractice, no property change is raised. Bindings rely on the collection's own
        /// change notification. Every failure is turned into the out message with
        /// ExpandExceptionMessage.
        /// </summary>
        public void AddTechnician(Laboratory lab, Technician t, out string exception)
        {
            exception = string.Empty;
            try
            {
                DataAccessFactory.TechnicianDAO.Save(lab, t);
                if (!TechnicianList.Contains(t))
                {
                    TechnicianList.Add(t);
                }
            }
            catch (Exception e)
            {
                exception = Utils.Utils.ExpandExceptionMessage(e);
            }
        }

        /// <summary>
        /// Forwards with no date of birth.
        /// </summary>
        public Patient AddPatient(Practice p, string firstName, string lastName, out string exception)
        {
            return AddPatient(p, firstName, lastName, null, out exception);
        }

        /// <summary>
        /// Names are trimmed, so "  X  " becomes "X", while null stays null. The DAO creates and
        /// returns the patient. It goes into PatientList only when p equals CurrentPractice, though
        /// a change is raised whenever a current practice is set. On failure it returns null with
        /// the message.
        /// </summary>
        public Patient AddPatient(Practice p, string firstName, string lastName, DateTime? dateOfBirth, out string exception)
        {
            exception = string.Empty;
            try
            {
                if (firstName != null)
                {
                    firstName = firstName.Trim();
                }

                if (lastName != null)
                {
                    lastName = lastName.Trim();
                }

                Patient pat = DataAccessFactory.PatientDAO.AddPatient(p, firstName, lastName, dateOfBirth);
                if (CurrentPractice != null)
                {
                    if (CurrentPractice.Equals(p) && !PatientList.Contains(pat))
                    {
                        PatientList.Add(pat);
                    }
                    OnPropertyChanged("PatientList");
                }
                return pat;
            }
            catch (Exception e)
            {
                exception = Utils.Utils.ExpandExceptionMessage(e);
                return null;
            }
        }

        /// <summary>
        /// Forwards with no date of birth, keeping the caller's custom id.
        /// </summary>
        public Patient AddPatient(Practice p, int customId, string firstName, string lastName, out string exception)
        {
            return AddPatient(p, customId, firstName, lastName, null, out exception);
        }

        /// <summary>
        /// Same flow as the overload without a custom id, but the id comes from the caller and is
        /// passed to the DAO.
        /// </summary>
        public Patient AddPatient(Practice p, int customId, string firstName, string lastName, DateTime? dateOfBirth, out string exception)
        {
            exception = string.Empty;
            try
            {
                if (firstName != null)
                {
                    firstName = firstName.Trim();
                }

                if (lastName != null)
                {
                    lastName = lastName.Trim();
                }

                Patient pat = DataAccessFactory.PatientDAO.AddPatient(p, customId, firstName, lastName, dateOfBirth);
                if (CurrentPractice != null)
                {
                    if (CurrentPractice.Equals(p) && !PatientList.Contains(pat))
                    {
                        PatientList.Add(pat);
                    }
                    OnPropertyChanged("PatientList");
                }
                return pat;
            }
            catch (Exception e)
            {
                exception = Utils.Utils.ExpandExceptionMessage(e);
                return null;
            }
        }

        /// <summary>
        /// Unlike AddPatient, null names become empty strings. The passed object is changed before
        /// it is saved, and exceptions propagate.
        /// </summary>
        public void UpdatePatient(Patient pat)
        {
            pat.FirstName = (pat.FirstName != null) ? pat.FirstName.Trim() : "";
            pat.LastName = (pat.LastName != null) ? pat.LastName.Trim() : "";

            DataAccessFactory.PatientDAO.Update(pat);
        }

        /// <summary>
        /// Deletes from the store first. The patient leaves PatientList only when the practice is
        /// the current one, because the list holds only that practice's patients.
        /// </summary>
        public void RemovePatient(Practice practice, Patient patient)
        {
            DataAccessFactory.PatientDAO.DeleteItem(patient);
            if (CurrentPractice != null && CurrentPractice.Equals(practice) && PatientList.Contains(patient))
            {
                PatientList.Remove(patient);
            }
        }

        /// <summary>
        /// Notifies on a change from null to a value, or from a lab to anything not Equal to it,
        /// including null. Null to null does nothing. An equal but distinct instance keeps the old
        /// object in place.
        /// </summary>
        public Laboratory CurrentLab
        {
            get
            {
                return _currentLab;
            }
            set
            {
                if (_currentLab == null && value != null)
                {
                    _currentLab = value;
                    OnPropertyChanged("CurrentLab");
                }
                else if (_currentLab != null && !_currentLab.Equals(value))
                {
                    _currentLab = value;
                    OnPropertyChanged("CurrentLab");
                }
            }
        }

        public ObservableCollection<Technician> TechnicianList
        {
            get
            {
                return _technicianList;
            }
            set
            {
                _technicianList = value;
                OnPropertyChanged("TechnicianList");
            }
        }

        /// <summary>
        /// The setter raises no change, unlike TechnicianList and PatientList. Code that replaces
        /// this collection must raise "PracticeList" itself, for example through
        /// RaisePropertyChanged.
        /// </summary>
        public ObservableCollection<Practice> PracticeList
        {
            get
            {
                return _practiceList;
            }
            set
            {
                _practiceList = value;
            }
        }

        /// <summary>
        /// Compares by reference, unlike CurrentLab. An equal but distinct Practice instance still
        /// replaces the old one and raises a change.
        /// </summary>
        public Practice CurrentPractice
        {
            get
            {
                return _currentPractice;
            }
            set
            {
                if (!ReferenceEquals(_currentPractice, value))
                {
                    _currentPractice = value;
                    OnPropertyChanged("CurrentPractice");
                }
            }
        }

        public ObservableCollection<Patient> PatientList
        {
            get
            {
                return _patientList;
            }
            set
            {
                _patientList = value;
                OnPropertyChanged("PatientList");
            }
        }

        public Treatment GetNewestTreatment()
        {
            return DataAccessFactory.TreatmentDAO.GetNewestTreatment();
        }

        /// <summary>
        /// Replaces the work-parameter factory, then refills the existing collections in place so
        /// bound views keep their instances. Collections that are still null because InitDefault
        /// has not run are skipped, and InitDefault builds them later. workParamsData also serves
        /// as the translator for the colour map.
        /// </summary>
        public void UpdateWorkParams(WorkParamsInfo workParamsData)
        {
            _daoFactory = DAOFactory.CreateFromWorkParams(workParamsData);
            if (TreatmentParameters != null)
            {
                TreatmentParameters.Clear();
                foreach (TextualTreatmentParameter tParam in _daoFactory.TreatmentParameterDAO.GetItems())
                {
                    TreatmentParameters.Add(tParam);
                }
            }
            if (CustomInfoFields != null)
            {
                CustomInfoFields.Clear();
                foreach (JobCustomInfoField field in _daoFactory.JobCustomInfoFieldDAO.GetItems())
                {
                    CustomInfoFields.Add(field);
                }
            }
            ReloadColorMappings(workParamsData);
        }

        /// <summary>
        /// Lets outside callers raise a change for any property, such as the settings-driven
        /// getters or PracticeList.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }

    #region Utility

    /// <summary>
    /// Holds either a status, with FinishingType Unknown, or a finishing type, with Status
    /// Finished. The setters are private, so the values cannot change after construction.
    /// </summary>
    public class LongRunningTaskStatusChangedEventArgs : EventArgs
    {
        public LongRunningTaskStatusChangedEventArgs(LongRunningTaskStatus status)
        {
            FinishingType = LongRunningTaskFinishingType.Unknown;
            Status = status;
        }

        public LongRunningTaskStatusChangedEventArgs(LongRunningTaskFinishingType finishingType)
        {
            FinishingType = finishingType;
            Status = LongRunningTaskStatus.Finished;
        }

        public LongRunningTaskFinishingType FinishingType { get; private set; }
        public LongRunningTaskStatus Status { get; private set; }
    }
    #endregion
}
