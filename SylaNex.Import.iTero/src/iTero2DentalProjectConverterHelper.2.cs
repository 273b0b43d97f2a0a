/*
 * Chooses which iTero project converter to build for a file, picking between the V24 and V50
 * converters by the kind of RX file the project holds. It reads two wildcard RX matchers and an RX
 * version selector from the SimpleIoc container, and returns null if any of them is null. If the
 * file's extension is in the configured direct-mode list, the file is opened as a zip and the
 * selector picks one entry name to classify. Otherwise the project file name itself is matched.
 * Zip read errors are rethrown as IteroProjectFileCorruptedException.
 */
using System;
using System.IO;
using System.Linq;
using DentalConfig;
using SylaNex.DataAccess.Model;
using SylaNex.DentalObjects;
using SylaNex.Import.Common;
using GalaSoft.MvvmLight.Ioc;
using Ionic.Zip;
using log4net;
using DentalConfig.Utils;

namespace SylaNex.Import.iTero
{
	public static class iTero2DentalProjectConverterHelper
	{
		/// <summary>
		/// Logger named "ScanImport01", shared by both methods of this class.
		/// </summary>
		private static readonly ILog _logger = LogManager.GetLogger("ScanImport01");

		/// <summary>
		/// Returns null when a container dependency is missing, and throws when the file cannot be
		/// classified. Both delegates go unchanged to the chosen converter.
		/// </summary>
		public static iTero2DentalProjectConverterBase GetConverter(string iTeroProjectFileName, string mappingDBName, Func<Laboratory, LabModel, string, Practice> queueForPracticeDelegate, Func<Laboratory, LabModel, string, string, Practice> queueForPracticeCreationDelegate)
		{
			var procedureRXHelper = SimpleIoc.Default.GetInstance<WildcardTemplateExpanderHelper>(WildcardTemplateExpanderHelper.KEY_PROCEDURE_RX_ONLY);
			if (procedureRXHelper == null)
			{
				_logger?.Error("Could not determine Converter, as procedureRXHelper is null");
				return null;
			}
			var caseTypeRXHelper = SimpleIoc.Default.GetInstance<WildcardTemplateExpanderHelper>(WildcardTemplateExpanderHelper.KEY_CASE_TYPE_ONLY);
			if (caseTypeRXHelper == null)
			{
				_logger?.Error("Could not determine Converter, as caseTypeRXHelper is null");
				return null;
			}

			var versionSelector = SimpleIoc.Default.GetInstance<iTeroRXVersionSelector>();
			if (versionSelector == null)
			{
				_logger.Error("No rx version selector defined");
				return null;
			}

			// The extension keeps its leading dot: "Case.ZIP" gives ".zip". directModeIsUsed is
			// null when the setting list is null, and the == true test below treats that as not
			// direct mode.
			var extension = System.IO.Path.GetExtension(iTeroProjectFileName)?.ToLowerInvariant();
			var directModeIsUsed = Config.ApplicationSettings.ScanImport01DirectModeExtensions?.Any(ext => String.Equals(extension, ext, StringComparison.InvariantCultureIgnoreCase));

			ScanImport01RXType? rxVersion = null;
			_logger.DebugFormat("Resolving converter for project {0}", iTeroProjectFileName);
			var fileToUse = iTeroProjectFileName;
			if (directModeIsUsed == true)
			{
				_logger.DebugFormat("Direct mode detected. Extension {0}; supported extensions: {1}", extension, String.Join("|",Config.ApplicationSettings.ScanImport01DirectModeExtensions));
				// In direct mode the name classified below is an archive entry name, but the
				// converter still receives the original archive path.
				fileToUse = GetRXFileToUse(iTeroProjectFileName, versionSelector);
				_logger.DebugFormat("Using RX File {0}", fileToUse);
				if (fileToUse == null)
				{
					_logger.Error($"No usable RX file found in {iTeroProjectFileName}");
					throw new IteroProjectFileCorruptedException($"Zipped project {iTeroProjectFileName} contains no usable project file");
				}
			}
				
			// The procedure matcher is tried first, so a name matching both patterns gives the V50
			// converter.
			if (procedureRXHelper.IsFileMatching(fileToUse))
			{
				rxVersion = ScanImport01RXType.ProcedureAndCaseType;
				_logger?.Debug("Using Procedure RX");
			}
			else if (caseTypeRXHelper.IsFileMatching(fileToUse))
			{
				rxVersion = ScanImport01RXType.CaseTypeOnly;
				_logger?.Debug("Using case type mode");
			}
			else
			{
				throw new NotSupportedException("Unknown iTero RX file format: " + fileToUse);
			}

			switch (rxVersion.Value)
			{
				case ScanImport01RXType.CaseTypeOnly:
					return new iTero2DentalProjectConverterV24(iTeroProjectFileName, mappingDBName, queueForPracticeDelegate,
						queueForPracticeCreationDelegate);
				case ScanImport01RXType.ProcedureAndCaseType:
					return new iTero2DentalProjectConverterV50(iTeroProjectFileName, mappingDBName, queueForPracticeDelegate,
						queueForPracticeCreationDelegate);
				default:
					throw new NotSupportedException($"Unknown value {rxVersion.Value} for {nameof(ScanImport01RXType)}");
			}
		}

		/// <summary>
		/// Opens the archive only to read its entry names, and disposes it before returning. A null
		/// result means no entry matched either RX pattern.
		/// </summary>
		private static String GetRXFileToUse(String iTeroZipFile, iTeroRXVersionSelector rxSelector)
		{
			try
			{
				using (var zip = new ZipFile(iTeroZipFile))
				{
					return rxSelector.GetRXFileToUse(zip.EntryFileNames);
				}
			}
			catch (BadPasswordException badPassword)
			{
				_logger?.Warn("ScanImport01.InvalidEncryption");
				throw new IteroProjectFileCorruptedException("ScanImport01.InvalidEncryption", badPassword);
			}
			catch (ZipException etoOpen)
			{
				_logger?.Error("Could not extract file '" + iTeroZipFile + "'.", etoOpen);
				// Looks for a BadReadException anywhere in the inner-exception chain, so it is
				// found even when nested.
				BadReadException read = ExceptionHelper.FindInnerExceptionOfType<BadReadException>(etoOpen);

				if (read != null)
				{
					_logger?.Error(
						$"A {nameof(BadReadException)} occured while reading file '{iTeroZipFile}'. File cannot be extracted.");
					throw new IteroProjectFileCorruptedException(read);
				}

				_logger?.Error("ScanImport01.ErrorExtractingFiles", etoOpen);
				throw new IteroProjectFileCorruptedException("ScanImport01.ErrorExtractingFiles", etoOpen);
			}
			catch (Exception ex)
			{
				_logger?.Error("ScanImport01.ErrorExtractingFiles", ex);
				throw new IteroProjectFileCorruptedException("ScanImport01.ErrorExtractingFiles", ex);
			}
		}
	}
}
