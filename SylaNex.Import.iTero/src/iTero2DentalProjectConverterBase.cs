using System;
using System.IO;
using System.Linq;
using SylaNex.DataAccess.Model;
using SylaNex.DentalObjects;

namespace SylaNex.Import.iTero
{
    /// <summary>
    /// Common part of the converters of both RX kinds: it loads the case and the mapping, finds
    /// practice and patient, adds antagonists, bridges, treatment parameters, notes and transforms
    /// (iTero2DentalProjectConverter) and copies the case files; the subclasses map the teeth.
    /// </summary>
    public abstract class iTero2DentalProjectConverterBase : iTero2DentalProjectConverter
    {
        protected iTero2DentalProjectConverterBase(string iTeroProjectFileName, string mappingDBName,
            Func<Laboratory, LabModel, string, Practice> queueForPracticeDelegate,
            Func<Laboratory, LabModel, string, string, Practice> queueForPracticeCreationDelegate,
            iTeroConverterSettings converterSettings)
            : base(iTeroProjectFileName, mappingDBName, null, queueForPracticeCreationDelegate)
        {
            if (queueForPracticeDelegate != null)
            {
                // the practice name of the case is handed to the selection
                _queueForPracticeDelegate = (lab, labModel) => queueForPracticeDelegate(lab, labModel, iTeroProject?.TreatmentData?.Practice);
            }
            _converterSettings = converterSettings ?? new iTeroConverterSettings();
            _iTeroDir = Path.GetDirectoryName(iTeroProjectFileName);
        }

        /// <summary>Folder of the RX file (inside the extract once an archive is unpacked).</summary>
        protected string _iTeroDir;

        /// <summary>The temporary folder the case was unpacked into; null when it was not unpacked.</summary>
        protected string _extractDir;

        protected WorkParamsInfo _wpInfo2Use;

        protected readonly iTeroConverterSettings _converterSettings;

        /// <summary>
        /// A transformation matrix file set up for this kind of case; null when there is none.
        /// </summary>
        protected virtual string GetMatrixFilePathIfAvailable()
        {
            return null;
        }

        /// <summary>
        /// Removes the temporary folder of an unpacked archive.
        /// </summary>
        public void Cleanup(bool keepTempFolder)
        {
            if (!keepTempFolder && Directory.Exists(_extractDir))
            {
                Directory.Delete(_extractDir, true);
            }
        }
    }

    /// <summary>
    /// Converter for case-type RX files (v24, v30): the tooth mapping of iTero2DentalProjectConverter.
    /// </summary>
    public class iTero2DentalProjectConverterV24 : iTero2DentalProjectConverterBase
    {
        public iTero2DentalProjectConverterV24(string iTeroProjectFileName, string mappingDBName,
            Func<Laboratory, LabModel, string, Practice> queueForPracticeDelegate,
            Func<Laboratory, LabModel, string, string, Practice> queueForPracticeCreationDelegate,
            iTeroConverterSettings converterSettings)
            : base(iTeroProjectFileName, mappingDBName, queueForPracticeDelegate, queueForPracticeCreationDelegate, converterSettings)
        {
        }

        /// <summary>
        /// An archive (direct mode) is unpacked first; the case is then converted from its RX file.
        /// </summary>
        public override DataAccess.Model.Treatment.Treatment Convert(LabModel labModel, Laboratory lab2Assign, ref ImportStatus importStatus, ref string warnings, bool silentImport = false)
        {
            string extension = Path.GetExtension(_iTeroProjectFileName);
            if (Config.ApplicationSettings.ScanImport01DirectModeExtensions?.Any(ext => string.Equals(extension, ext, StringComparison.InvariantCultureIgnoreCase)) ?? false)
            {
                _iTeroProjectFileName = UnzipIteroProject(_iTeroProjectFileName, out _extractDir);
                _iTeroDir = Path.GetDirectoryName(_iTeroProjectFileName);
            }
            return base.Convert(labModel, lab2Assign, ref importStatus, ref warnings, silentImport);
        }
    }
}
