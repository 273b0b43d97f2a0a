/*
 * Turns a dental project XML file into an in-memory Treatment; errors go to progressLog and make
 * the load return null, while warnings let it continue. LoadTreatment first parses the file, reads
 * GUIDs and import metadata, and picks the work parameters, building a DAO factory from them. It
 * then reads practice, optional technician, patient and teeth, followed by shades, order id, notes
 * and further fields. Finally, tooth works are inflated against the chosen work parameters,
 * bridges are re-validated and treatment parameters are normalized against the parameter
 * catalogue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using log4net;
using DentalConfig;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model.Treatment;
using SylaNex.DentalObjects;
using SylaNex.DentalObjects.Utils;
using SylaNex.DentalObjects.Utils.ToothWorkConfiguration;
using SylaNex.DataAccess.DAO;
using SylaNex.DataAccess.DAO.Treatment;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;
using solverenScanManager;
using Patient = SylaNex.DataAccess.Model.Patient;
using Practice = SylaNex.DataAccess.Model.Practice;
using Technician = SylaNex.DataAccess.Model.Technician;

namespace SylaNex.Persister.Loader
{
	public class DentalProjectReducedLoader : DentalProjectLoaderBase
	{
		/// <summary>
		/// Sorts tooth numbers by their ToothServices extended form instead of their raw value;
		/// used only to order bridge members in the disconnected-bridge warning.
		/// </summary>
		private class ToothIdComparer : IComparer<int>
		{
			public int Compare(int x, int y)
			{
				return ToothServices.TOOTH_NUMBER_TO_EXTENDED(x).CompareTo(ToothServices.TOOTH_NUMBER_TO_EXTENDED(y));
			}
		}

		private string _dentalProjectUri;

		private WorkParamsInfo _wpInfo2Use;

		/// <summary>
		/// When true, one shade block per shade scheme is appended to the treatment notes after the
		/// notes are read.
		/// </summary>
		public bool AddToothShadesToProjectNotes { get; set; } = true;

		/// <summary>
		/// The initial value comes from application settings; it is passed to the tooth work
		/// inflation step.
		/// </summary>
		public bool AllowContinueOnMismatchesInToothWorkInflation { get; set; } = Config.ApplicationSettings.DentalProjectLiteAllowContinueOnMismatchesInToothWorkInflation;

		/// <summary>
		/// When null, WorkParamsInfo.Default is used for the load; this value is also returned as
		/// the base class fallback.
		/// </summary>
		public WorkParamsInfo RecipientWorkParamsInfo { get; set; }

		public bool IgnoreClientDefaults { get; set; }

		public bool SkipCreatePatientRecordInDatabase { get; set; }

		/// <summary>
		/// When false, a file without a project GUID fails with ProjectGuidRequired before anything
		/// else is read.
		/// </summary>
		public bool AllowEmptyProjectGuid { get; set; }

		/// <summary>
		/// When false, the AntagonistType treatment parameter is forced to the AntagonistType
		/// property, whatever the file says.
		/// </summary>
		public bool AllowCustomAntagonistType { get; set; }

		public string AntagonistType { get; set; }

		/// <summary>
		/// Passed negated to GetPatient; when true, the file's PatientId is also copied onto the
		/// new patient.
		/// </summary>
		public bool ReadPatientID { get; set; }

		/// <summary>
		/// Technician data is parsed only when this is true.
		/// </summary>
		public bool ReadTechnician { get; set; }

		public MaterialResolver MaterialResolver { get; set; }

		/// <summary>
		/// errorMessage receives the whole log text, warnings included, whether or not a treatment
		/// was returned.
		/// </summary>
		public Treatment LoadTreatment(string dentalProjectUri, ref string errorMessage)
		{
			Treatment result = LoadTreatment(dentalProjectUri);
			errorMessage = progressLog.ToString();
			return result;
		}

		public Treatment LoadTreatment(string dentalProjectUri)
		{
			_dentalProjectUri = dentalProjectUri;
			Treatment treatment = new Treatment();
			treatment.ProhibitUsageOfMaterialIconsFromDisk = true;
			XmlDocument xmlDocument = new XmlDocument();
			// FileShare.ReadWrite lets the file be opened while another process holds it for
			// writing. Any open or parse exception is logged as DocumentFileAccessOrSyntax, and
			// the load returns null.
			try
			{
				using FileStream inStream = new FileStream(dentalProjectUri, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				xmlDocument.Load(inStream);
			}
			catch (Exception ex)
			{
				progressLog.Error(SylaNex.DentalObjects.Utils.Utils.ExpandExceptionMessage(ex), DentalProjectLoaderError.DocumentFileAccessOrSyntax);
				return null;
			}
			// Accumulates the success of practice, technician and patient. Because &= on bool
			// always evaluates its right side, all three steps run and log their errors before the
			// combined check aborts.
			bool flag = true;
			XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("Treatment");
			// Only the first Treatment element is used. If there is none, null is returned with
			// DocumentFileAccessOrSyntax.
			if (elementsByTagName.Count > 0 && elementsByTagName[0].NodeType == XmlNodeType.Element)
			{
				XmlElement xmlElement = elementsByTagName[0] as XmlElement;
				Guid? projectGuid = GetGuid(xmlDocument);
				if (!projectGuid.HasValue && !AllowEmptyProjectGuid)
				{
					_logger.ErrorFormat("trying to import dentalproject being marked to use recipient material configuration, but no project guid is specified. Project file name: {0}", dentalProjectUri);
					progressLog.Error(ConfigBase.Translation["SylaNex.Import.ProjectGuidRequired"], DentalProjectLoaderError.ProjectGuidRequired);
					return null;
				}
				treatment.ProjectGUID = projectGuid;
				string guidHistory = GetGuidHistory(xmlDocument);
				treatment.ProjectGuidHistory = guidHistory;
				treatment.OrthoRxData = GetOrthoRxData(xmlDocument);
				treatment.ImportedOrderId = GetImportedOrderId(xmlDocument);
				treatment.ImportedCompanyId = GetImportedCompanyId(xmlDocument);
				Func<string, string> converter = (string s) => s;
				string vendorProductName = GetNodeValueByNodeName(xmlDocument, "VendorProductName", converter);
				string vendorProductVersion = GetNodeValueByNodeName(xmlDocument, "VendorProductVersion", converter);
				// Writes one "Name:value" line per non-empty vendor field; for example, only a
				// version of 2.1 gives "VendorProductVersion:2.1" followed by CRLF. The text is
				// empty when neither field is present.
				StringBuilder stringBuilder = new StringBuilder();
				if (!string.IsNullOrEmpty(vendorProductName))
				{
					stringBuilder.AppendFormat("VendorProductName:{0}\r\n", vendorProductName);
				}
				if (!string.IsNullOrEmpty(vendorProductVersion))
				{
					stringBuilder.AppendFormat("VendorProductVersion:{0}\r\n", vendorProductVersion);
				}
				treatment.ImportDebugInformation = stringBuilder.ToString();
				_wpInfo2Use = null;
				string workParamsSignature = null;
				string workParamsSHA = null;
				// The signature and SHA1 of the chosen work parameters are stored alongside them
				// on the treatment.
				_wpInfo2Use = (WorkParamsInfo)(RecipientWorkParamsInfo ?? WorkParamsInfo.Default).Clone();
				workParamsSignature = _wpInfo2Use.Signature;
				workParamsSHA = _wpInfo2Use.HashSHA1;
				treatment.WorkParamsInfo = _wpInfo2Use;
				treatment.WorkParamsSignature = workParamsSignature;
				treatment.WorkParamsSHA = workParamsSHA;
				// Replaced on each load so the later work type and treatment parameter lookups use
				// the chosen work parameters; it must come before those steps.
				base.DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory.CreateFromWorkParams(_wpInfo2Use);
				flag &= ProceedPractice(xmlDocument, treatment, out bool _);
				if (ReadTechnician)
				{
					flag &= ProceedTechnician(xmlDocument.DocumentElement, treatment);
				}
				OpResult opResult = ProceedPatient(xmlDocument, treatment);
				flag &= opResult.Success;
				// Teeth are not read once practice, technician or patient has failed.
				if (!flag)
				{
					return null;
				}
				flag &= ProceedTeeth(xmlElement, treatment);
				if (!flag)
				{
					return null;
				}
				// Incomplete shade pairs only produce warnings; loading continues.
				CheckToothShadesForTeeth(treatment);
				if (!ProceedImportOrderId(treatment, xmlDocument))
				{
					return null;
				}
				// Notes must be read before the shade text is appended, since the shade step adds
				// to the existing value.
				treatment.Notes = ProceedNotes(xmlDocument);
				ExtendNotesByToothShades(treatment);
				ProceedDueDateAndResolution(treatment, xmlDocument);
				// Bridges are captured before inflation replaces the tooth list and are compared
				// afterwards; bridges without used teeth are left out.
				IList<ToothBridge> bridgesInTreatment = BridgeHelper.GetBridgesInTreatment(treatment, removeNoToothUsedBridges: true);
				OpResult opResult2 = ApplyRecipientMaterialConfigurationToTeeth(treatment, _wpInfo2Use, AllowContinueOnMismatchesInToothWorkInflation);
				if (!opResult2.Success)
				{
					progressLog.Error(opResult2.GetErrorMessage());
					return null;
				}
				// Each bridge returned here becomes one warning line listing its teeth in
				// ToothIdComparer order, joined with hyphens and shown in display numbering.
				IEnumerable<ToothBridge> toothBridges = BridgeHelper.UpdateAndValidateBridges(treatment, bridgesInTreatment);
				if (toothBridges.Any())
				{
					stringBuilder = new StringBuilder();
					foreach (ToothBridge item in toothBridges)
					{
						stringBuilder.AppendLine(string.Join("-", item
							.Select((ToothWork tw) => int.Parse(tw.ToothId))
							.OrderBy((int t) => t, new ToothIdComparer())
							.Select((int t) => I18nProvider.GetToothNumberForDisplay(t))));
					}
					progressLog.Warn(ConfigBase.Translation.StringFormat("SylaNex.Import.BridgeDisconnected", stringBuilder.ToString()), DentalProjectLoaderError.BridgeDisconnected);
				}
				ProceedTreatmentParameters(xmlDocument, treatment);
				// Each catalogue parameter is checked in turn. A present value is replaced, with a
				// warning, when it is not a known keyword or is disabled on a single jaw while the
				// work is single-jaw. A missing parameter is added without a warning.
				IList<TextualTreatmentParameter> items = DAOFactory.TreatmentParameterDAO.GetItems();
				bool antagonistTypeAdded = false;
				foreach (TextualTreatmentParameter item2 in items)
				{
					if (treatment.ContainsTreatmentParam(item2.ShortName))
					{
						ValuedTextualTreatmentParameter treatmentParam = treatment.GetTreatmentParam(item2.ShortName);
						TextualTreatmentParameterValue valueByKeyword = item2.GetValueByKeyword(treatmentParam.ValueString);
						if (valueByKeyword == null || (valueByKeyword.DisabledOnSingleJaw && treatment.WorkInSingleJawOnly()))
						{
							string valueString = treatmentParam.ValueString;
							// AntagonistType keeps its file value when custom types are allowed,
							// yet the adjustment warning is still logged.
							if ("AntagonistType".Equals(item2.ShortName))
							{
								if (!AllowCustomAntagonistType)
								{
									treatmentParam.ValueString = AntagonistType;
								}
							}
							else
							{
								// Work in both jaws uses DefaultValueOnBothJaws when one is
								// defined, otherwise DefaultValue; a missing default leaves the
								// value null.
								TextualTreatmentParameterValue textualTreatmentParameterValue = ((treatment.WorkInBothJaw() && item2.DefaultValueOnBothJaws != null) ? item2.DefaultValueOnBothJaws : item2.DefaultValue);
								treatmentParam.ValueString = textualTreatmentParameterValue?.ShortName;
							}
							string errorMessage = ConfigBase.Translation.StringFormat("SylaNex.Import.TreatmentParameterValueAdjusted", valueString, item2.Description, treatmentParam.ValueString);
							progressLog.Warn(errorMessage, DentalProjectLoaderError.TreatmentParameterValueAdjusted);
						}
					}
					else if ("AntagonistType".Equals(item2.ShortName))
					{
						// Records the insertion so the final antagonist check below does not warn
						// about a value it just set.
						antagonistTypeAdded = true;
						treatment.TreatmentParameterList.Add(new ValuedTextualTreatmentParameter
						{
							ParameterString = item2.ShortName,
							ValueString = AntagonistType
						});
					}
					else
					{
						TextualTreatmentParameterValue textualTreatmentParameterValue2 = ((treatment.WorkInBothJaw() && item2.DefaultValueOnBothJaws != null) ? item2.DefaultValueOnBothJaws : item2.DefaultValue);
						treatment.TreatmentParameterList.Add(new ValuedTextualTreatmentParameter
						{
							ParameterString = item2.ShortName,
							ValueString = textualTreatmentParameterValue2?.ShortName
						});
					}
				}
				// Applies the configured antagonist type even when the file's value is a valid
				// keyword; a value already set inside the loop matches and is skipped.
				ValuedTextualTreatmentParameter treatmentParam2 = treatment.GetTreatmentParam("AntagonistType");
				if (treatmentParam2 != null && !AllowCustomAntagonistType && !string.Equals(AntagonistType, treatmentParam2.ValueString))
				{
					string valueString2 = treatmentParam2.ValueString;
					treatmentParam2.ValueString = AntagonistType;
					if (!antagonistTypeAdded)
					{
						// The parameter description comes from the catalogue and is null when the
						// catalogue has no AntagonistType entry.
						string errorMessage2 = ConfigBase.Translation.StringFormat("SylaNex.Import.TreatmentParameterValueAdjusted", valueString2, items.FirstOrDefault((TextualTreatmentParameter p) => "AntagonistType".Equals(p.ShortName))?.Description, treatmentParam2.ValueString);
						progressLog.Warn(errorMessage2, DentalProjectLoaderError.TreatmentParameterValueAdjusted);
					}
				}
				ProceedCustomInfoFields(xmlDocument, treatment);
				// Runs after all parameters are final; only the file name, not the directory, is
				// kept as the import path.
				treatment.UpdateWorkParams();
				treatment.ImportedFromPath = Path.GetFileName(dentalProjectUri);
				return treatment;
			}
			// Reached when the document has no Treatment element at all.
			progressLog.Error("Cannot read project. <Treatment> tag is not present!", DentalProjectLoaderError.DocumentFileAccessOrSyntax);
			return null;
		}

		/// <summary>
		/// Warns for each tooth where exactly one of the incisal and gingival shades is blank, and
		/// returns false if any tooth did. A null tooth list counts as complete. ToothId must parse
		/// as an integer, or int.Parse throws.
		/// </summary>
		private bool CheckToothShadesForTeeth(Treatment treatment)
		{
			IList<ToothWork> toothList = treatment.ToothList;
			if (toothList == null)
			{
				return true;
			}
			bool result = true;
			foreach (ToothWork item in toothList)
			{
				if ((string.IsNullOrWhiteSpace(item.ToothShadeIncisal) && !string.IsNullOrWhiteSpace(item.ToothShadeGingival)) || (!string.IsNullOrWhiteSpace(item.ToothShadeIncisal) && string.IsNullOrWhiteSpace(item.ToothShadeGingival)))
				{
					string errorMessage = ConfigBase.Translation.StringFormat("SylaNex.Import.ToothShadeDefinitionIncomplete", I18nProvider.GetToothNumberForDisplay(int.Parse(item.ToothId)));
					progressLog.Warn(errorMessage, DentalProjectLoaderError.ToothShadeDefinitionIncomplete);
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// For every scheme with non-blank shade text, appends to Notes a heading line naming the
		/// scheme, followed by the shade string.
		/// </summary>
		private void ExtendNotesByToothShades(Treatment treatment)
		{
			if (!AddToothShadesToProjectNotes)
			{
				return;
			}
			ShadeManager shadeManager = new ShadeManager(treatment.ToothList);
			IList<ShadeScheme> schemesAvail = shadeManager.GetSchemesAvail();
			foreach (ShadeScheme item in schemesAvail)
			{
				StringBuilder stringBuilder = new StringBuilder();
				string toothShadesAsString = shadeManager.GetToothShadesAsString(item);
				if (!string.IsNullOrWhiteSpace(toothShadesAsString))
				{
					stringBuilder.AppendLine(ConfigBase.Translation.StringFormat("ScanImportDP.Notes.ShadeScheme", item.Description));
					stringBuilder.AppendLine(toothShadesAsString);
					treatment.Notes += stringBuilder.ToString();
				}
			}
		}

		/// <summary>
		/// Null when no recipient work parameters were set.
		/// </summary>
		protected override WorkParamsInfo GetWorkParamsInfoIfNoDefined()
		{
			return RecipientWorkParamsInfo;
		}

		/// <summary>
		/// Replaces the tooth list contents in place: the old works are copied out, the list is
		/// cleared, and the inflated works are added back. On failure the list stays empty and only
		/// the errors are returned; LoadTreatment then discards the treatment.
		/// </summary>
		private OpResult ApplyRecipientMaterialConfigurationToTeeth(Treatment treatment, WorkParamsInfo wpInfo, bool allowContinueOnMismatchesInToothWorkInflation)
		{
			IWorkTypeDAO workTypeDAO = base.DAOFactory.WorkTypeDAO;
			ICustomWorkDefinitionDAO customWorkDefinitionDAO = SylaNex.DataAccess.DAOFactory.CustomWorkDefinitionDAO;
			List<ToothWork> previouslyToothWorks = new List<ToothWork>(treatment.ToothList);
			treatment.ToothList.Clear();
			ToothWorkInflationService toothWorkInflationService = new ToothWorkInflationService(_logger);
			OpResult<List<ToothWork>> opResult = toothWorkInflationService.CreateInflatedToothWorksFromExistingToothWorks(previouslyToothWorks, wpInfo, progressLog, new DentalProjectMetadata(treatment.ProjectGUID, _dentalProjectUri), MaterialResolver, allowContinueOnMismatchesInToothWorkInflation);
			if (!opResult.Success)
			{
				return OpResult.FromError(opResult.Errors);
			}
			foreach (ToothWork item in opResult.Result)
			{
				treatment.ToothList.Add(item);
			}
			return OpResult.FromSuccess();
		}

		/// <summary>
		/// An explicit ImportedOrderId tag wins. Otherwise, exactly one ImportedFromDevice tag
		/// yields "device@guid" and fails if there is no project GUID; for example, device text D1
		/// gives D1@ followed by the hyphenated 36-character GUID. With zero or several device
		/// tags, the value set earlier by GetImportedOrderId stays and the method returns true.
		/// </summary>
		protected internal bool ProceedImportOrderId(Treatment treatment, XmlDocument doc)
		{
			XmlNodeList elementsByTagName = doc.GetElementsByTagName("ImportedOrderId");
			if (elementsByTagName.Count == 0)
			{
				XmlNodeList elementsByTagName2 = doc.GetElementsByTagName("ImportedFromDevice");
				if (elementsByTagName2.Count == 1)
				{
					string innerText = elementsByTagName2[0].InnerText;
					if (!treatment.ProjectGUID.HasValue)
					{
						string errorMessage = "Cannot autogenerate ImportOrderId from ImportFromDevice tag without ProjectGUID";
						ConfigBase.Translation.TryTranslate("SylaNex.Import.MissingProjectGUIDForImportOrderId", ref errorMessage);
						ProgressLog.Error(errorMessage, DentalProjectLoaderError.MissingProjectGUIDForImportOrderId);
						return false;
					}
					treatment.ImportedOrderId = $"{innerText}@{treatment.ProjectGUID.GetValueOrDefault().ToString("D")}";
				}
			}
			else
			{
				treatment.ImportedOrderId = elementsByTagName[0].InnerText;
			}
			return true;
		}

		/// <summary>
		/// A null patient succeeds only when UseThisPatientIDIfMissing has a value, and then
		/// treatment.Patient stays unset; otherwise NoPatientSpecified is logged. Exceptions from
		/// GetPatient become a failed result.
		/// </summary>
		private OpResult ProceedPatient(XmlDocument treatmentDoc, Treatment treatment)
		{
			PatientBase patient;
			try
			{
				patient = GetPatient(treatmentDoc, !ReadPatientID);
			}
			catch (Exception ex)
			{
				_logger.ErrorFormat("Error reading patient data: {0}", ex);
				AddExceptionToProgressLog(ex, SylaNex.DentalObjects.Utils.MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPatient);
				return OpResult.FromError<Patient>(ex.Message);
			}
			if (patient == null)
			{
				if (UseThisPatientIDIfMissing.HasValue)
				{
					return OpResult.FromSuccess();
				}
				_logger.Error("<Patient> tag is present, patient data processing skipped.");
				string text = ConfigBase.Translation["SylaNex.Import.NoPatientSpecified"];
				progressLog.Error(text, DentalProjectLoaderError.NoPatientSpecified);
				return OpResult.FromError(text);
			}
			string firstName = patient.FirstName;
			string lastName = patient.LastName;
			Patient patient2 = null;
			// Links the patient to treatment.Practice, so ProceedPractice must run first; a
			// missing practice leaves this link null.
			patient2 = new SylaNex.DataAccess.Model.Patient
			{
				Practice = treatment.Practice,
				FirstName = firstName,
				LastName = lastName,
				DateOfBirth = patient.DateOfBirth,
				PatientGuid = patient.PatientGuid
			};
			if (ReadPatientID)
			{
				patient2.PatientId = patient.PatientId;
			}
			treatment.Patient = patient2;
			return OpResult.FromSuccess(patient2);
		}

		/// <summary>
		/// A missing practice is not an error and leaves treatment.Practice unset; only an
		/// exception from GetPractice returns false. newEntry is always false.
		/// </summary>
		private bool ProceedPractice(XmlDocument doc, Treatment treatment, out bool newEntry)
		{
			newEntry = false;
			PracticeBase practice;
			try
			{
				practice = GetPractice(doc, allowMissingPracticeId: true);
			}
			catch (Exception ex)
			{
				_logger.Error("An error occurred retrieving practice data", ex);
				AddExceptionToProgressLog(ex, SylaNex.DentalObjects.Utils.MessageSeverity.Error, DentalProjectLoaderError.UnknownGetPractice);
				return false;
			}
			if (practice == null)
			{
				return true;
			}
			DataAccess.Model.Practice practice2 = null;
			int practiceId = practice.PracticeId;
			string practiceName = practice.PracticeName;
			string practiceEmail = practice.PracticeEmail;
			practiceId = practice.PracticeId;
			practice2 = new DataAccess.Model.Practice
			{
				PracticeId = practiceId,
				PracticeName = practiceName,
				EMail = practiceEmail
			};
			treatment.Practice = practice2;
			return true;
		}

		/// <summary>
		/// Looks only for a direct Technician child of the document element, and an invalid id
		/// aborts. Names are trimmed, and a technician is created only when an id or a non-empty
		/// name remains. A Technician tag holding only whitespace names therefore yields no
		/// technician and still succeeds.
		/// </summary>
		private bool ProceedTechnician(XmlNode treatmentNode, Treatment treatment)
		{
			XmlNode xmlNode = treatmentNode.SelectSingleNode("Technician");
			bool flag = false;
			int? technicianId = null;
			string firstName = null;
			string lastName = null;
			if (xmlNode != null)
			{
				if (!ProceedTechnicianId(xmlNode, out technicianId))
				{
					return false;
				}
				XmlNode xmlNode2 = xmlNode.SelectSingleNode("TechnicianName");
				if (xmlNode2 != null)
				{
					lastName = xmlNode2.InnerText.Trim();
				}
				xmlNode2 = xmlNode.SelectSingleNode("TechnicianFirstName");
				if (xmlNode2 != null)
				{
					firstName = xmlNode2.InnerText.Trim();
				}
				flag = technicianId.HasValue || !string.IsNullOrEmpty(lastName) || !string.IsNullOrEmpty(firstName);
			}
			if (flag)
			{
				DataAccess.Model.Technician technician = new Technician(firstName, lastName);
				if (technicianId.HasValue)
				{
					technician.TechnicianId = technicianId.Value;
				}
				treatment.Technician = technician;
			}
			return true;
		}

		/// <summary>
		/// A missing TechnicianId tag succeeds with null. int.TryParse accepts surrounding
		/// whitespace and a sign, so " 42 " gives 42, while "12a" logs InvalidTechnicianId and
		/// returns false.
		/// </summary>
		private bool ProceedTechnicianId(XmlNode node, out int? technicianId)
		{
			technicianId = null;
			XmlNode xmlNode = node.SelectSingleNode("TechnicianId");
			if (xmlNode == null)
			{
				return true;
			}
			int result = 0;
			if (int.TryParse(xmlNode.InnerText, out result))
			{
				technicianId = result;
			}
			else
			{
				string errorMessage = "<TechnicianId> tag contains no valid (integer) technician id";
				ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.InvalidTechnicianId", ref errorMessage);
				progressLog.Error(errorMessage, DentalProjectLoaderError.InvalidTechnicianId);
				return false;
			}
			return true;
		}

		private static bool StringEqualsIgnoreEmpty(string s1, string s2)
		{
			if (s1 == s2)
			{
				return true;
			}
			if (string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2))
			{
				return true;
			}
			return string.Equals(s1, s2);
		}
	}
}
