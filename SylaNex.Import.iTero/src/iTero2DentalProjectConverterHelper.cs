/*
 * Picks the conversion path for an iTero project by classifying its RX file name as procedure or
 * case-type and returning the matching converter. The two wildcard helpers and the version
 * selector come from the SimpleIoc default container, and GetConverter returns null without
 * converting if any of them is null. For extensions configured for direct mode, the file is read
 * as a zip archive, and the selector chooses one RX entry name from its contents. That entry name
 * is only used for classification; the converter still receives the original project path.
 */
using System;
using System.IO.Compression;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using log4net;
using DentalConfig;
using SylaNex.Import.iTero;
using SylaNex.DataAccess.Model;
using SylaNex.Import.Common;

namespace SylaNex.Import.iTero
{
    public static class iTero2DentalProjectConverterHelper
    {
        static readonly ILog _logger = LogManager.GetLogger("ScanImport01");

        /// <summary>
        /// Returns the right converter for the passed project depending on its RX file version.
        /// </summary>
        /// <param name="iTeroProjectFileName">iTero File: either ntfx file or zipped file containing a ntfx file</param>
        /// <param name="mappingDBName">Path to local mapping database</param>
        /// <param name="queueForPracticeDelegate">This delegate will be calles, when a case cannot be assigned to a practice automatically</param>
        /// <param name="queueForPracticeCreationDelegate">Delegate for creating a new practice from template</param>
        /// <returns>iTero2DentalProjectConverter</returns>
        public static iTero2DentalProjectConverterBase GetConverter(string iTeroProjectFileName, string mappingDBName,
                                                                Func<Laboratory, DentalObjects.LabModel, string, Practice> queueForPracticeDelegate,
                                                                Func<Laboratory, DentalObjects.LabModel, string,string, Practice> queueForPracticeCreationDelegate, iTeroConverterSettings converterSettings)
        {
            // Each missing dependency is logged and returns null rather than throwing, so callers
            // must handle a null converter.
            var procedureRXHelper = SimpleIoc.Default.GetInstance<WildcardTemplateExpanderHelper>(WildcardTemplateExpanderHelper.KEY_PROCEDURE_RX_ONLY);
            if (procedureRXHelper == null)
            {
                _logger.Error("Could not determine Converter, as procedureRXHelper is null");
                return null;
            }
            var caseTypeRXHelper = SimpleIoc.Default.GetInstance<WildcardTemplateExpanderHelper>(WildcardTemplateExpanderHelper.KEY_CASE_TYPE_ONLY);
            if (caseTypeRXHelper == null)
            {
                _logger.Error("Could not determine Converter, as caseTypeRXHelper is null");
                return null;
            }

            var rxVersionSelector = SimpleIoc.Default.GetInstance<iTeroRXVersionSelector>();
            if (rxVersionSelector == null)
            {
                _logger.Error("No rx version selector defined");
                return null;
            }

            // GetExtension includes the leading dot, so the configured direct-mode extensions are
            // compared against values such as ".zip".
            string extension = System.IO.Path.GetExtension(iTeroProjectFileName)?.ToLowerInvariant();
            // A null extension list from configuration means direct mode is off, and the file name
            // itself is classified.
            bool directMode = Config.ApplicationSettings.ScanImport01DirectModeExtensions?.Any(ext => string.Equals(extension, ext, StringComparison.InvariantCultureIgnoreCase)) ?? false;
            ScanImport01RXType? detectedRXType = null;
            _logger.DebugFormat("Resolving converter for project {0}", iTeroProjectFileName);
            string iTeroRXFileName = iTeroProjectFileName;
            if (directMode)
            {
                _logger.DebugFormat("Direct mode detected. Extension {0}; supported extensions: {1}", extension, string.Join("|", Config.ApplicationSettings.ScanImport01DirectModeExtensions));
                // In Direct mode we must determine which RX file to use within the .zip archive
                iTeroRXFileName = GetRXFileToUse(iTeroProjectFileName, rxVersionSelector);
                _logger.DebugFormat("Using RX File {0}", iTeroRXFileName);
                // The selector returns null when no entry name matches either pattern, or when it
                // is given no names; both cases become a corrupted-project error.
                if (iTeroRXFileName == null)
                {
                    _logger.Error("No usable RX file found in " + iTeroProjectFileName);
                    throw new IteroProjectFileCorruptedException($"Zipped project {iTeroProjectFileName} contains no usable project file");
                }
            }

            // The procedure pattern is tested first, so a name that matches both patterns is
            // treated as Procedure.
            if (procedureRXHelper.IsFileMatching(iTeroRXFileName))
            {
                detectedRXType = ScanImport01RXType.Procedure;
                _logger.Debug($"Using Procedure RX");
            }
            else if (caseTypeRXHelper.IsFileMatching(iTeroRXFileName))
            {
                detectedRXType = ScanImport01RXType.CaseType;
                _logger.Debug($"Using case type mode");
            }
            else
            {
                throw new NotSupportedException("Unknown iTero RX file format: " + iTeroRXFileName);
            }

            // The value is always set here, because the else branch above throws for unmatched
            // names.
            switch (detectedRXType.Value)
            {
                case ScanImport01RXType.CaseType:
                    // Both converters get iTeroProjectFileName, not the chosen RX entry, so in
                    // direct mode the converter works on the whole archive.
                    return new iTero2DentalProjectConverterV24(iTeroProjectFileName, mappingDBName, queueForPracticeDelegate, queueForPracticeCreationDelegate, converterSettings);
                    
                case ScanImport01RXType.Procedure:
                    return new iTero2DentalProjectConverterV50(iTeroProjectFileName, mappingDBName, queueForPracticeDelegate, queueForPracticeCreationDelegate, converterSettings);

                default:
                    throw new NotSupportedException($"Unknown value {detectedRXType.Value} for {nameof(ScanImport01RXType)}");
            }
        }

        /// <summary>
        /// Determines which RX file inside the zipped project should be used.
        /// </summary>
        private static string GetRXFileToUse(string iTeroZipFile, iTeroRXVersionSelector rxSelector)
        {
            // Any exception inside the try, including a NotSupportedException from the selector,
            // is logged twice and rethrown as an extraction error.
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(iTeroZipFile))
                {
                    // If any entry is encrypted, the using block is left without a result and
                    // execution falls through to the invalid-encryption error below.
                    if (!archive.Entries.Any(entry => entry.IsEncrypted))
                    {
                        // FullName keeps the path inside the archive, so the wildcard patterns are
                        // matched against names that include folder prefixes.
                        return rxSelector.GetRXFileToUse(archive.Entries.Select(entry => entry.FullName));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Could not extract file '{iTeroZipFile}'.", ex);
                _logger.Error("ScanImport01.ErrorExtractingFiles", ex);
                throw new IteroProjectFileCorruptedException("ScanImport01.ErrorExtractingFiles", ex);
            }

            _logger.Warn("ScanImport01.InvalidEncryption");
            throw new IteroProjectFileCorruptedException("ScanImport01.InvalidEncryption");
        }
    }
}
