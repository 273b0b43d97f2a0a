/*
 * Treatment holds one case: its metadata, the tooth works, the textual treatment parameters and
 * the custom info fields, with two boolean options packed into a bitmask. After loading,
 * UpdateWorkParams builds one DAOFactory from WorkParamsInfo and hands it to every tooth work and
 * treatment parameter so they can resolve their definitions. The storage name is made from Date
 * and TrayNo. The project's folder and file name come either from that name or from
 * ImportedFromPath, always under the configured data storage path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;
using SylaNex.DentalObjects;
using SylaNex.Utils.BitMasking;

namespace SylaNex.DataAccess.Model.Treatment
{
    using DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory;

    /// <summary>
    /// A case (table treatment): who it is for, the work per tooth and the treatment parameters,
    /// together with the work parameters it was made with.
    /// </summary>
    public class Treatment
    {
        private readonly Bitmask _flags = new SampleTreatmentBitmask();
        private IList<ToothWork> _toothList = new List<ToothWork>();

        public long RecordId { get; set; }

        /// <summary>
        /// Date and TrayNo together form StorageName, so changing either after saving changes the
        /// folder and file name the project is looked for under.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.Now;

        /// <summary>
        /// Number of the case within its day; 0 asks TreatmentDAO.Save for the next one.
        /// </summary>
        public long TrayNo { get; set; }

        public Practice Practice { get; set; }
        public Patient Patient { get; set; }
        public Technician Technician { get; set; }

        public WorkParamsInfo WorkParamsInfo { get; set; }
        public string WorkParamsSHA { get; set; }
        public string WorkParamsSignature { get; set; }

        public string Notes { get; set; }
        public Guid? ProjectGUID { get; set; }
        public string ProjectGuidHistory { get; set; }
        public string ImportedFromPath { get; set; }
        public string ImportedOrderId { get; set; }
        public string ImportedCompanyId { get; set; }
        public string ImportDebugInformation { get; set; }
        public string DentalshareStatus { get; set; }
        public string MyiTeroCaseStatus { get; set; }
        public string DSCoreCaseStatus { get; set; }

        public DateTime? DueDate { get; set; }
        public DueDateResolution DueDateResolution { get; set; }
        public byte[] OrthoRxData { get; set; }
        public string LoggedInUserHashWhoCreatedTheCase { get; set; }
        public string LoggedInUserHashWhoLastSavedTheCase { get; set; }

        /// <summary>
        /// Flags reads and writes the whole mask as one long. EnforceHandleAsLocal and
        /// ProhibitUsageOfMaterialIconsFromDisk each switch a single bit of it through SetFlag.
        /// </summary>
        private long Flags
        {
            get { return _flags.Value; }
            set { _flags.Value = value; }
        }

        public bool EnforceHandleAsLocal
        {
            get { return _flags.IsOn(SampleTreatmentBitmask.EnforceHandleAsLocal); }
            set { SetFlag(SampleTreatmentBitmask.EnforceHandleAsLocal, value); }
        }

        public bool ProhibitUsageOfMaterialIconsFromDisk
        {
            get { return _flags.IsOn(SampleTreatmentBitmask.ProhibitUsageOfMaterialIconsFromDisk); }
            set { SetFlag(SampleTreatmentBitmask.ProhibitUsageOfMaterialIconsFromDisk, value); }
        }

        public IList<ToothWork> ToothList
        {
            get { return _toothList; }
            set { _toothList = value; }
        }

        public IList<ValuedTextualTreatmentParameter> TreatmentParameterList { get; set; } = new List<ValuedTextualTreatmentParameter>();

        public IList<ValuedJobCustomInfoField> CustomInfoFieldList { get; set; } = new List<ValuedJobCustomInfoField>();

        private void SetFlag(long flag, bool on)
        {
            if (on) _flags.SetOn(flag);
            else _flags.SetOff(flag);
        }

        /// <summary>
        /// The back-reference is set before the add, so a null argument throws before the list
        /// changes. Duplicate tooth ids are not rejected, and GetToothWork then returns the first
        /// one added.
        /// </summary>
        public void AddToothWork(ToothWork toothWork)
        {
            toothWork.Treatment = this;
            _toothList.Add(toothWork);
        }

        public void ClearToothWorkList()
        {
            _toothList.Clear();
        }

        public bool ContainsToothWork(string toothId)
        {
            return GetToothWork(toothId) != null;
        }

        public ToothWork GetToothWork(string toothId)
        {
            // This is an exact string comparison, so "11" and "011" count as different teeth.
            return _toothList.FirstOrDefault(tw => tw.ToothId == toothId);
        }

        public bool ContainsTreatmentParam(string shortName)
        {
            return GetTreatmentParam(shortName) != null;
        }

        public ValuedTextualTreatmentParameter GetTreatmentParam(string shortName)
        {
            // ShortName is the parameter's ParameterString, so this finds the first parameter with
            // that string.
            return TreatmentParameterList.FirstOrDefault(p => p.ShortName == shortName);
        }

        /// <summary>
        /// True when teeth of both the upper (quadrants 1, 2) and the lower jaw (3, 4) have work.
        /// </summary>
        public bool WorkInBothJaw()
        {
            return WorkInJaw(true) && WorkInJaw(false);
        }

        public bool WorkInSingleJawOnly()
        {
            // This is an exclusive-or: false when there are no teeth with work, and false when
            // both jaws have work.
            return WorkInJaw(true) != WorkInJaw(false);
        }

        private bool WorkInJaw(bool upper)
        {
            // The id is parsed as an integer and its tens digit picks the quadrant, so "23" gives
            // 2 (upper) and "46" gives 4 (lower). Ids that do not parse, "51" (quadrant 5) or "7"
            // (7 / 10 is 0) count for neither jaw.
            return _toothList.Any(tw => int.TryParse(tw.ToothId, out int id) && (upper ? id / 10 is 1 or 2 : id / 10 is 3 or 4));
        }

        /// <summary>
        /// Looks the tooth works' and parameters' definitions up in the treatment's work
        /// parameters; to be called after loading.
        /// </summary>
        public void UpdateWorkParams()
        {
            // Without WorkParamsInfo a null factory is passed on. A treatment parameter then drops
            // its cached definition, and its Description falls back to the short name.
            DAOFactory daoFactory = WorkParamsInfo == null ? null : DAOFactory.CreateFromWorkParams(WorkParamsInfo);
            foreach (ToothWork toothWork in _toothList)
            {
                // Restores the back-reference, which AddToothWork sets but which may be missing
                // from a list loaded from storage or assigned through ToothList.
                toothWork.Treatment = this;
                toothWork.UpdateWorkParams(daoFactory);
            }
            foreach (ValuedTextualTreatmentParameter parameter in TreatmentParameterList)
            {
                parameter.UpdateWorkParams(daoFactory);
            }
        }

        /// <summary>
        /// Folder of the treatment's project, relative to the data storage path.
        /// </summary>
        public static string StoragePath(Treatment treatment)
        {
            return StorageName(treatment);
        }

        /// <summary>
        /// Name of the treatment's project file without extension: its date and tray number.
        /// </summary>
        public static string StorageName(Treatment treatment)
        {
            // The invariant culture keeps the digits and the separator independent of the
            // machine's locale. The "000" format pads to at least three digits: TrayNo 7 gives
            // "_007", while 1234 stays "_1234".
            return treatment.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "_" + treatment.TrayNo.ToString("000", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Name of the project: the imported file's name when the treatment keeps its imported
        /// place, else StorageName.
        /// </summary>
        public string GetProjectId()
        {
            // For example, ImportedFromPath "in/case12.xml" gives "case12".
            return string.IsNullOrEmpty(ImportedFromPath) ? StorageName(this) : Path.GetFileNameWithoutExtension(ImportedFromPath);
        }

        public string GetProjectAbsolutePath()
        {
            // Path.Combine returns a rooted second argument unchanged, so an absolute imported
            // path ignores DataStoragePath. An imported path with no folder part gives "", which
            // yields the data storage path itself.
            string relativePath = string.IsNullOrEmpty(ImportedFromPath) ? StoragePath(this) : Path.GetDirectoryName(ImportedFromPath);
            return Path.Combine(Config.ApplicationSettings.DataStoragePath, relativePath);
        }

        public string GetProjectFullName()
        {
            // The result is the project folder, then the project id with the project file
            // extension appended.
            return Path.Combine(GetProjectAbsolutePath(), GetProjectId() + SylaNex.Persister.Persisters.DentalProjectPersisterBase.DENTAL_PROJECT_EXTENSION);
        }

        public override string ToString()
        {
            return StorageName(this);
        }
    }
}
