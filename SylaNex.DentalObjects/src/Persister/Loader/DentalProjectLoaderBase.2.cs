/*
 * Reads a dental project XML document into patient, practice, work-parameter, treatment-parameter
 * and tooth-work data, collecting warnings and errors in an in-memory progress log instead of
 * stopping at the first problem. Small getters pull the first element with a given tag from
 * anywhere in the document through GetNodeValueByNodeName and a string converter. The Proceed
 * methods fill a Treatment in place and report success as a bool. Public flags
 * (UseCurrentDateIfMissing, IgnoreEmptyToothList, SilentMode, UseThisPatientIDIfMissing) decide
 * how missing data is handled. DAOFactory must be set before tooth works are parsed, because
 * parameter names are resolved through its DAOs, and subclasses supply the work parameters used
 * when the built-in default does not match the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;
using log4net;
using System.Runtime.CompilerServices;
using System.Text;
using DentalConfig;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Order;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;
using SylaNex.DentalObjects;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Textual;
using SylaNex.DentalObjects.Utils;
using SylaNex.Persister.Common.FilePersister.XML;

namespace SylaNex.Persister.Loader
{
    /// <summary>
    /// Subclasses must implement GetWorkParamsInfoIfNoDefined. Parsing state such as the progress
    /// log, the flags and the DAO factory lives per instance; only the logger and
    /// knownToothWorkTags are static.
    /// </summary>
    public abstract class DentalProjectLoaderBase
    {
        /// <summary>
        /// Name passed to log4net for the shared static logger below.
        /// </summary>
        public const string LOGGER_ID = "DentalProjectImport";

#pragma warning disable 169, 414
        /// <summary>
        /// When true, ProceedDateTime uses the current time for a missing or unparsable DateTime
        /// tag without asking and without aborting.
        /// </summary>
        public bool UseCurrentDateIfMissing;

        public bool IgnoreMissingClient;

        /// <summary>
        /// Only HasValue is consulted here: when set, GetPatient(doc) skips reading PatientId and
        /// gives the patient id -1.
        /// </summary>
        public int? UseThisPatientIDIfMissing;

        /// <summary>
        /// When true, ProceedTeeth succeeds for a missing Teeth element, or one with no Tooth
        /// children, instead of failing.
        /// </summary>
        public bool IgnoreEmptyToothList;

        /// <summary>
        /// Attribute name on the project element that GetUseRecipientMaterialConfiguration reads.
        /// </summary>
        public const string UseRecipientMaterialConfigurationFlagName = "UseRecipientMaterialConfiguration";

        protected DentalProjectLoaderBase()
        {
        }

        /// <summary>
        /// Called by ProceedWorkParams when no WorkParams block is embedded and the default work
        /// parameters' hash differs from the file's WorkParamsSHA; its result replaces the default
        /// copy.
        /// </summary>
        protected abstract WorkParamsInfo GetWorkParamsInfoIfNoDefined();

        /// <summary>
        /// Source of WorkParameterDAO and MaterialPropertyDAO; it must be assigned before
        /// ProceedSingleToothWork runs, since that method resolves parameter names through them.
        /// </summary>
        protected DAOFactory DAOFactory { get; set; }

        protected static ILog _logger = LogManager.GetLogger(LOGGER_ID);

        /// <summary>
        /// Collects the warnings and errors recorded by the Proceed methods, each tagged with a
        /// DentalProjectLoaderError code where one is given; callers read it through ProgressLog
        /// after loading.
        /// </summary>
        protected InMemoryLog<DentalProjectLoaderError> progressLog = new InMemoryLog<DentalProjectLoaderError>();

        public InMemoryLog<DentalProjectLoaderError> ProgressLog
        {
            get { return progressLog; }
        }

        /// <summary>
        /// When true, ProceedDateTime never shows a dialog and aborts on a missing or invalid date
        /// unless UseCurrentDateIfMissing is set.
        /// </summary>
        public bool SilentMode { get; set; }

        /// <summary>
        /// Lenient conversion: any text that Int32.TryParse rejects, including null, gives null
        /// instead of an exception.
        /// </summary>
        protected internal int? ConvertString2Int(string intValue)
        {
            int value;

            if (!Int32.TryParse(intValue, out value))
            {
                return null;
            }
            return value;
        }

        /// <summary>
        /// Strict conversion: on failure the text is parsed again with Int32.Parse only so that its
        /// exception reaches the caller; on success the parsed value is returned.
        /// </summary>
        protected internal int? ConvertString2IntTrhowable(string intValue)
        {
            int value;

            if (!Int32.TryParse(intValue, out value))
            {
                Int32.Parse(intValue);
            }
            return value;
        }

        /// <summary>
        /// Null or empty text gives null. Other text is parsed with the current culture, and text
        /// that does not parse is handed to DateTime.Parse so the parse exception propagates.
        /// </summary>
        protected internal DateTime? ConvertString2DateTrhowable(string dateValue)
        {
            if (String.IsNullOrEmpty(dateValue))
            {
                return null;
            }
            
            var value = DateTime.Now;
            if (!DateTime.TryParse(dateValue, out value))
            {
                DateTime.Parse(dateValue);
            }
            return value;
        }

        /// <summary>
        /// Any exception from the Guid constructor, for malformed or null text, is swallowed and
        /// yields null.
        /// </summary>
        private static Guid? ConvertString2Guid(string s)
        {
            Guid? value = null;
            try
            {
                value = new Guid(s);
            }
            catch
            {
                value = null;
            }
            return value;
        }

        /// <summary>
        /// Records an exception in the progress log without a prefix.
        /// </summary>
        protected void AddExceptionToProgressLog(Exception ex, MessageSeverity severity, DentalProjectLoaderError fallbackMeta)
        {
            AddExceptionToProgressLog(ex, severity, fallbackMeta, null);
        }

        /// <summary>
        /// The code carried by an IDentalProjectLoaderException overrides fallbackMeta. A non-empty
        /// prefix goes on its own line above the exception message; for example, prefix "Import"
        /// and message "Bad id" give "Import", a newline, then "Bad id".
        /// </summary>
        protected void AddExceptionToProgressLog(Exception ex, MessageSeverity severity, DentalProjectLoaderError fallbackMeta, string prefix)
        {
            if (ex is IDentalProjectLoaderException) fallbackMeta = (ex as IDentalProjectLoaderException).Code;
            var txt = ex.Message;
            if (!String.IsNullOrEmpty(prefix))
                txt = prefix + Environment.NewLine + txt;
            
            progressLog.Add(new Message<DentalProjectLoaderError>(severity, txt, fallbackMeta));
        }
        #region NodeContent

        /// <summary>
        /// A missing PracticeId tag and a non-integer value both give null, because
        /// ConvertString2Int does not throw.
        /// </summary>
        protected internal int? GetPracticeId(XmlDocument doc)
        {
            int? result = null;
            try
            {
                result = GetNodeValueByNodeName(doc, "PracticeId", ConvertString2Int);
            }
            catch (Exception)
            {
                
                throw;
            }


            return result;
        }

        /// <summary>
        /// A missing tag gives null without calling the converter, but a present tag whose text is
        /// not an integer throws from ConvertString2IntTrhowable.
        /// </summary>
        protected internal int? GetPatientId(XmlDocument doc)
        {
            try
            {
                return GetNodeValueByNodeName(doc, "PatientId", ConvertString2IntTrhowable);
            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// A missing tag and malformed GUID text both give null.
        /// </summary>
        protected internal Guid? GetPatientGuid(XmlDocument doc)
        {
            try
            {
                return GetNodeValueByNodeName(doc, XMLWrapperPatientGuidDecorator.PatientGuidTagName, ConvertString2Guid);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// A missing or empty tag gives null, and unparsable date text throws. Unlike GetPatient,
        /// this parse uses the current culture rather than the invariant one.
        /// </summary>
        protected internal DateTime? GetPatientDateOfBirth(XmlDocument doc)
        {

            try
            {
                return GetNodeValueByNodeName(doc, "PatientDateOfBirth", ConvertString2DateTrhowable);
            }
            catch (Exception)
            {
                
                throw;
            }

        }

        /// <summary>
        /// Skips PatientId whenever UseThisPatientIDIfMissing holds a value.
        /// </summary>
        protected internal PatientBase GetPatient(XmlDocument doc)
        {
            return GetPatient(doc, UseThisPatientIDIfMissing.HasValue);
        }

        /// <summary>
        /// Builds a PatientBase from the first Patient element in the document; a document without
        /// Patient gives null. PatientId must be an integer text element unless ignorePatientId is
        /// set, in which case the id becomes -1. Names are trimmed and default to empty strings. A
        /// malformed birth date or GUID makes DateTime.Parse or Guid.Parse throw.
        /// </summary>
        protected internal PatientBase GetPatient(XmlDocument doc, bool ignorePatientId)
        {
            XmlNodeList nodeList = doc.GetElementsByTagName("Patient");

            string id = "";
            string firstname = "";
            string lastname = "";
            if (nodeList == null || nodeList.Count == 0)
                return null;

            XmlNode parent = nodeList[0];
            // A first Patient node that is not an element leads to InvalidXmlDataException
            // carrying its outer XML.
            if (IsElement(parent))
            {
                // The relative XPath looks only at direct children of Patient, so a PatientId
                // elsewhere in the document does not count here.
                XmlNode child = parent.SelectSingleNode("PatientId");
                if (!ignorePatientId)
                {
                    if (IsIntegerElement(child))
                    {
                        id = child.InnerText;
                    }
                    else
                    {
                        // Covers both a missing PatientId and non-integer text, since
                        // IsIntegerElement is false for null.
                        throw new InvalidObjectIdInXml(ConfigBase.Translation["SylaNex.Import.Error.InvalidPatientId"], DentalProjectLoaderError.InvalidPatientId);
                    }
                }

                child = parent.SelectSingleNode("PatientName");
                if (IsTextElement(child) && child.InnerText != null)
                {
                    lastname = child.InnerText.Trim();
                }
                child = parent.SelectSingleNode("PatientFirstName");
                if (IsTextElement(child) && child.InnerText != null)
                {
                    firstname = child.InnerText.Trim();
                }
                DateTime? dob = null;
                child = parent.SelectSingleNode("PatientDateOfBirth");
                if (IsTextElement(child) && !String.IsNullOrEmpty(child.InnerText))
                {
                    // Invariant culture, so a value such as "1980-05-17" parses the same way on
                    // any machine.
                    dob = DateTime.Parse(child.InnerText, System.Globalization.DateTimeFormatInfo.InvariantInfo);
                }
                Guid? g = null;
                child = parent.SelectSingleNode(XMLWrapperPatientGuidDecorator.PatientGuidTagName);
                if (IsTextElement(child) && child.InnerText != null)
                {
                    // Guid.Parse throws on malformed text, so an invalid patient GUID aborts the
                    // patient read here, while GetPatientGuid returns null for the same input.
                    g = Guid.Parse(child.InnerText);
                }
                var pb = new PatientBase
                {
                    PatientId = ignorePatientId? -1 : int.Parse(id),
                    FirstName = firstname,
                    LastName = lastname,
                    DateOfBirth = dob,
                    PatientGuid = g
                };
                return pb;
            }
            throw new InvalidXmlDataException(ConfigBase.Translation["SylaNex.Import.Error.PatientXMLDataNotValid"], parent.OuterXml, DentalProjectLoaderError.PatientXmlDataNotValid);
        }

        /// <summary>
        /// In this overload the practice id is mandatory.
        /// </summary>
        protected internal PracticeBase GetPractice(XmlDocument doc)
        {
            return GetPractice(doc, false);
        }

        /// <summary>
        /// Builds a PracticeBase from the first Practice element, or returns null when there is
        /// none. The name defaults to an empty string and the email to null; both are trimmed when
        /// present.
        /// </summary>
        protected internal PracticeBase GetPractice(XmlDocument doc, bool allowMissingPracticeId)
        {
            XmlNodeList nodeList = doc.GetElementsByTagName("Practice");

            String name = "";
            String email = null;
            if (nodeList == null || nodeList.Count == 0)
                return null;

            XmlNode parent = nodeList[0];
            if (IsElement(parent))
            {
                int id = -1;
                XmlNode child = parent.SelectSingleNode("PracticeId");
                // With allowMissingPracticeId true and no PracticeId child, the block is skipped
                // and the id stays -1. A present but non-integer child still throws. With the flag
                // false, a missing child enters the block and throws, because
                // IsIntegerElement(null) is false.
                if (!allowMissingPracticeId || child!=null)
                {
                    if (IsIntegerElement(child))
                    {
                        id = Int32.Parse(child.InnerText);
                    }
                    else
                    {
                        throw new InvalidObjectIdInXml(ConfigBase.Translation["SylaNex.Import.Error.InvalidPracticeId"], DentalProjectLoaderError.InvalidPracticeId);
                    }
                }
                child = parent.SelectSingleNode("PracticeName");
                if (IsTextElement(child) && child.InnerText != null)
                {
                    name = child.InnerText.Trim();
                }
                child = parent.SelectSingleNode("PracticeEmail");
                if (IsTextElement(child) && child.InnerText != null)
                {
                    email = child.InnerText.Trim();
                }
                var pb = new PracticeBase
                {
                    PracticeId = id,
                    PracticeName = name,
                    PracticeEmail = email
                };
                return pb;
            }
            throw new InvalidXmlDataException(ConfigBase.Translation["SylaNex.Import.Error.PracticeXMLDataNotValid"],parent.OuterXml, DentalProjectLoaderError.PracticeXmlDataNotValid);
        }

        /// <summary>
        /// ProjectGUID text that is not a valid GUID gives null rather than an error.
        /// </summary>
        protected internal Guid? GetGuid(XmlDocument doc)
        {

            return GetNodeValueByNodeName(doc, "ProjectGUID", ConvertString2Guid);
        }

        /// <summary>
        /// Identity converter: returns the raw inner text of the first matching tag, or null when
        /// the tag is missing; the next two getters work the same way.
        /// </summary>
        protected internal string GetWorkParamsSHA(XmlDocument doc)
        {
            return GetNodeValueByNodeName(doc, "WorkParamsSHA", s => s);
        }

        protected internal string GetWorkParamsSignature(XmlDocument doc)
        {
            return GetNodeValueByNodeName(doc, "WorkParamsSignature", s => s);
        }

        protected internal string GetImportedOrderId(XmlDocument doc)
        {
            return GetNodeValueByNodeName(doc, "ImportedOrderId", s => s);
        }

        /// <summary>
        /// A missing or non-integer TechnicianId gives null.
        /// </summary>
        protected internal int? GetTechnicianId(XmlDocument doc)
        {
            try
            {
                return GetNodeValueByNodeName(doc, "TechnicianId", ConvertString2Int);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same lenient rule as for TechnicianId: a missing or non-integer TrayNo gives null.
        /// </summary>
        protected internal int? GetTrayNo(XmlDocument doc)
        {
            int? result = null;
            try
            {
                result = GetNodeValueByNodeName(doc, "TrayNo", ConvertString2Int);
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Reads importToLocal from the given element only. "true" in any letter case, or "1",
        /// gives true; a missing attribute or any other value, such as "yes", gives false.
        /// </summary>
        protected internal bool ImportToLocalLab(XmlElement doc)
        {
            var attr = doc.GetAttributeNode("importToLocal");
            if (attr is null)
            {
                return false;
            }
            var value = attr.Value;
            if (value != null && (String.Equals(value, "true", StringComparison.InvariantCultureIgnoreCase) || value == "1"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same "true" or "1" rule as ImportToLocalLab to the
        /// UseRecipientMaterialConfiguration attribute.
        /// </summary>
        protected internal bool GetUseRecipientMaterialConfiguration(XmlElement doc)
        {
            var attr = doc.GetAttributeNode(UseRecipientMaterialConfigurationFlagName);
            if (attr == null)
            {
                return false;
            }
            var value = attr.Value;
            if (value != null && (String.Equals(value, "true", StringComparison.InvariantCultureIgnoreCase) || value == "1"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the full inner text of the first Notes element, including the text of any nested
        /// elements, or an empty string when there is none.
        /// </summary>
        protected internal string ProceedNotes(XmlDocument doc)
        {
            XmlNodeList nodeList = doc.GetElementsByTagName("Notes");

            if (nodeList.Count == 0)
            {
                return String.Empty;
            }
            return nodeList[0].InnerText;
        }

        /// <summary>
        /// Reads the first DateTime element with the invariant culture. When it is missing or
        /// unparsable and UseCurrentDateIfMissing is set, the current time is used. Otherwise
        /// SilentMode aborts at once, and interactive mode shows a Yes/No warning that defaults to
        /// No: No aborts and Yes uses the current time. Aborting throws a plain Exception with the
        /// translated abort text, which ends the import unless a caller catches it.
        /// </summary>
        protected internal DateTime ProceedDateTime(XmlDocument doc)
        {
            string abortedString = "";

            XmlNodeList nodeList = doc.GetElementsByTagName("DateTime");

            DateTime date = DateTime.Now;
            if (nodeList.Count == 0 || 
                !DateTime.TryParse(nodeList[0].InnerText, 
                                    System.Globalization.DateTimeFormatInfo.InvariantInfo,
                                    System.Globalization.DateTimeStyles.None,
                                    out date))
            {
                // English fallback text; it is passed by ref so TryTranslate can replace it with
                // the translated message.
                string missingDateMessage = "No creation date found in dental project file or date is not in valid format. Use current date?" 
                                            + Environment.NewLine + "If you select no, import will be aborted!!!";
                
                ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.Parsing.NoDateTagOrInvalid", ref missingDateMessage);

                if (!UseCurrentDateIfMissing)
                {
                    // Short-circuit: in SilentMode the dialog is never shown and the import is
                    // aborted.
                    if (SilentMode || SolverenMessageBox.Show(missingDateMessage, "", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.No)
                    {
                        abortedString = "user aborted!";
                        ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.UserAborted", ref abortedString);
                        throw (new Exception(abortedString));
                    }
                }

                date = DateTime.Now;
            }

            return date;
        }

        /// <summary>
        /// Changes the treatment only when the first DueDate parses with the invariant culture. The
        /// first DueDateResolution is then read as an enum value, falling back to the application's
        /// preferred resolution. A missing or invalid DueDate leaves both DueDate and
        /// DueDateResolution untouched, even when a resolution tag exists.
        /// </summary>
        protected internal void ProceedDueDateAndResolution(Treatment treatment, XmlDocument doc)
        {
            XmlNodeList nodeListDueDate = doc.GetElementsByTagName("DueDate");
            XmlNodeList nodeListDueDateResolution = doc.GetElementsByTagName("DueDateResolution");

            DateTime dt;
            if (nodeListDueDate.Count > 0 && 
                    DateTime.TryParse(nodeListDueDate[0].InnerText,
                                    System.Globalization.DateTimeFormatInfo.InvariantInfo,
                                    System.Globalization.DateTimeStyles.None,
                                    out dt))
            {
                treatment.DueDate = dt;

                DueDateResolution resolution;

                if (nodeListDueDateResolution.Count > 0 && 
                        Enum.TryParse(nodeListDueDateResolution[0].InnerText, out resolution))
                {
                    treatment.DueDateResolution = resolution;
                }
                else
                {
                    treatment.DueDateResolution = Config.ApplicationSettings.PreferredDueDateResolution;
                }

            }
        }

        /// <summary>
        /// Decides which work parameters the project uses. Two or more WorkParams elements is an
        /// error. A single embedded block is decoded from base64, hashed, and looked up in
        /// WorkParamsInfoCache by that hash; it is rebuilt from the bytes only on a cache miss.
        /// Without an embedded block, the default copy is checked against the WorkParamsSHA and
        /// WorkParamsSignature tags. The SHA and signature out values are filled only in that last
        /// path.
        /// </summary>
        protected internal bool ProceedWorkParams(XmlDocument doc, out WorkParamsInfo wpInfo, out string workParamsSHA, out string workParamsSig)
        {
            wpInfo = null;
            workParamsSHA = null;
            workParamsSig = null;
            XmlNodeList nodeList = doc.GetElementsByTagName("WorkParams");
            if (nodeList.Count > 1)
            {
                progressLog.Error(
                    ConfigBase.Translation["SylaNex.Import.Error.Parsing.WorkParamsDBLoadFailed"] +
                    ConfigBase.Translation["SylaNex.Import.Error.Parsing.MultipleWorkParamsEmbedded"],
                    DentalProjectLoaderError.MultipleWorkParamsEmbedded);
                return false;
            }
            if (nodeList.Count == 1)
            {
                var base64WorkParams = nodeList[0].InnerText;

                try
                {
                    byte[] b = StringUtils.ConvertBase64ArchiveToBytes(base64WorkParams, true);
                    // The cache key is the hash of the decoded bytes, not any WorkParamsSHA tag in
                    // the file, so identical embedded blocks are looked up under the same key.
                    var wpSha = WorkParamsInfoHelper.ComputeBase64Hash(b);
                    wpInfo = WorkParamsInfoCache.GetWorkParamsInfo(wpSha);
                    if (wpInfo == null)
                    {
                        wpInfo = WorkParamsInfoHelper.FromBytes(b);
                    }
                    return true;
                }
                catch (WorkParamsSignatureMismatchException)
                {
                    progressLog.Error(
                        ConfigBase.Translation["SylaNex.Import.Error.Parsing.WorkParamsDBLoadFailed"] +
                        ConfigBase.Translation["SylaNex.Import.Error.SignatureVerificationWorkParamsError"],
                        DentalProjectLoaderError.WorkParamsSignatureVerificationError);
                    return false;
                }
                catch (Exception ex)
                {
                    var message = ConfigBase.Translation.StringFormat("SylaNex.Import.Error.Parsing.InvalidWorkParams", ex.Message);
                    progressLog.Error(ConfigBase.Translation["SylaNex.Import.Error.Parsing.WorkParamsDBLoadFailed"] + message, DentalProjectLoaderError.WorkParamsInvalidWorkParams);
                    return false;
                }
            }
            // Backwards compatibility - use default

            wpInfo = WorkParamsInfo.GetDefaultCopy();
            // In this path mismatches only produce warnings, and loading continues with true.
            workParamsSHA = GetWorkParamsSHA(doc);
            workParamsSig = GetWorkParamsSignature(doc);
            var checksumMatch = wpInfo.HashSHA1.Equals(workParamsSHA);

            // Warns only when the file actually names a SHA; an empty or missing tag produces no
            // warning here.
            if (!String.IsNullOrEmpty(workParamsSHA) && !checksumMatch)
            {
                progressLog.Warn(
                    ConfigBase.Translation["SylaNex.Import.Warning.OlderVersion.WorkParamsHashMismatch"],
                    DentalProjectLoaderError.WorkParamsHashMismatch);
            }
            if (!String.IsNullOrEmpty(workParamsSig) && !workParamsSig.Equals(wpInfo.Signature))
            {
                progressLog.Warn(
                    ConfigBase.Translation["SylaNex.Import.Warning.OlderVersion.WorkParamsSignatureMismatch"],
                    DentalProjectLoaderError.WorkParamsSignatureMismatch);
            }
            // The subclass's fallback is used on any hash mismatch, whether or not a warning was
            // written above.
            if (!checksumMatch)
            {
                wpInfo = GetWorkParamsInfoIfNoDefined();
            }

            return true;
        }

        /// <summary>
        /// Turns each unrecognised direct child of the root element into a textual treatment
        /// parameter named after its tag; for example, a root child holding only the text A2
        /// becomes a parameter with that tag name and value A2. Non-elements and tags in knownTags
        /// are skipped. Only elements whose sole child is one text node qualify, so empty elements
        /// and nested content are ignored without a message.
        /// </summary>
        protected internal bool ProceedTreatmentParameters(XmlDocument doc, Treatment treatment)
        {
            var child = doc.DocumentElement.FirstChild;
            var ret = true;
            while (child != null)
            {
                if (child.NodeType != XmlNodeType.Element)
                {
                    child = child.NextSibling;
                    continue;
                }
                if (knownTags.Contains(child.Name))
                {
                    child = child.NextSibling;
                    continue;
                }
                if (child.ChildNodes.Count == 1 && child.ChildNodes[0].NodeType == XmlNodeType.Text)
                {
                    var paramName = child.Name;
                    var paramValue = child.InnerText;

                    var valuedTextualTreatmentParameter = new ValuedTextualTreatmentParameter();
                    valuedTextualTreatmentParameter.ParameterString = paramName;
                    valuedTextualTreatmentParameter.ValueString = paramValue;
                    if (!treatment.ContainsTreatmentParam(valuedTextualTreatmentParameter.ShortName))
                    {
                        treatment.TreatmentParameterList.Add(valuedTextualTreatmentParameter);
                    }
                    else
                    {
                        // A duplicate ShortName is logged and makes the result false, but the
                        // remaining siblings are still processed.
                        progressLog.Warn(String.Format(ConfigBase.Translation["SylaNex.ErrorLoadingTreatmentParametersFromFile_ParamDuplicated"], valuedTextualTreatmentParameter.FullName), DentalProjectLoaderError.TreatmentParameterDuplicated);
                        ret = false;
                    }
                }
                child = child.NextSibling;
            }

            return ret;
        }

        /// <summary>
        /// Replaces the treatment's custom info field list with one entry per CustomInfoField
        /// element directly under a root element named Treatment; the path is relative to the
        /// document node, so a root with another name yields an empty list. Each element is
        /// expected to carry a ShortName attribute, which becomes FieldId, and its inner text
        /// becomes the value. Always returns true.
        /// </summary>
        protected internal bool ProceedCustomInfoFields(XmlDocument doc, Treatment treatment)
        {
            XmlNodeList nodeList = doc.SelectNodes("Treatment/CustomInfoField");
            treatment.CustomInfoFieldList = new List<ValuedJobCustomInfoField>();
            foreach (XmlNode node in nodeList)
            {
                var paramName = node.Attributes.GetNamedItem("ShortName").Value;
                var paramValue = node.InnerText;

                var valuedJobCustomInfoField = new ValuedJobCustomInfoField();
                valuedJobCustomInfoField.FieldId = paramName;
                valuedJobCustomInfoField.Value = paramValue;
                treatment.CustomInfoFieldList.Add(valuedJobCustomInfoField);
            }

            return true;
        }

        /// <summary>
        /// Reads the Teeth child of the given element. A missing Teeth succeeds only with
        /// IgnoreEmptyToothList; otherwise ToothWorkListMissing is logged and the method fails.
        /// Tooth entries that ProceedSingleToothWork rejects are dropped silently. Tooth works are
        /// added to the treatment, marked IsOldWork, only after the whole list has been parsed.
        /// </summary>
        protected internal bool ProceedTeeth(XmlElement doc, Treatment treatment)
        {
            XmlNode firstChild = doc.SelectSingleNode("Teeth");

            if (!IsElement(firstChild))
            {
                if (IgnoreEmptyToothList)
                {
                    return true;
                }
                string msg = "tooth work list is missing";
                ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.ToothWorkListMissing", ref msg);
                progressLog.Error(msg, DentalProjectLoaderError.ToothWorkListMissing);
                return false;
            }
            XmlNodeList nodeList = firstChild.SelectNodes("Tooth");
            var list = new List<ToothWork>();
            foreach (XmlNode tooth in nodeList)
            {
                ToothWork tw;
                if (ProceedSingleToothWork(tooth, out tw))
                {
                    if (tw != null)
                    {
                        list.Add(tw);
                    }
                }
            }
            // Success needs IgnoreEmptyToothList or at least one Tooth element, even if every one
            // was rejected. For example, Teeth with two Tooth elements that both lack Number gives
            // true with nothing added, while an empty Teeth without the flag gives false and no
            // log entry.
            if (IgnoreEmptyToothList || nodeList.Count > 0)
            {
                foreach (var tw in list)
                {
                    tw.IsOldWork = true;
                    treatment.AddToothWork(tw);
                }
                return true;
            }
            return false;
        }

           

        /// <summary>
        /// Parses one Tooth element in three passes: the fixed tags, the numeric parameters under
        /// Parameters, and the remaining direct child elements looked up by tag name. Elements
        /// carrying ParentParamRef are collected along the way and attached afterwards as dependent
        /// parameters. Only an invalid Number or ReconstructionType gives false and leaves tw null;
        /// other problems become warnings, and the tooth work is returned with true.
        /// </summary>
        protected internal bool ProceedSingleToothWork(XmlNode node, out ToothWork tw)
        {
            tw = null;
            var currentTw = new ToothWork();

            // The first child is captured here, but it is walked in the generic pass further down,
            // after the Parameters block has been read.
            var child = node.FirstChild;
            XmlNode tempNode = node.SelectSingleNode("Number");
            if (IsIntegerElement(tempNode))
            {
                currentTw.ToothId = tempNode.InnerText;
            }
            else
            {
                return false;
            }
                
            // Required: anything other than a plain text element, for example a ReconstructionType
            // with nested elements, rejects the tooth.
            tempNode = node.SelectSingleNode("ReconstructionType");
            if (IsTextElement(tempNode))
            {
                currentTw.WorkTypeString = tempNode.InnerText;
            }
            else
            {
                return false;
            }

            // Optional. When absent, MaterialString keeps whatever value the new ToothWork starts
            // with, and material parameters below are keyed with that value.
            tempNode = node.SelectSingleNode("Material");
            if (IsTextElement(tempNode))
            {
                currentTw.MaterialString = tempNode.InnerText;
            }
                
            tempNode = node.SelectSingleNode("MesialConnector");
            // Set only for text that bool.TryParse accepts ("true" or "false" in any case); "1" or
            // a missing tag leaves the default.
            if (IsBooleanElement(tempNode))
            {
                bool result = false;
                bool.TryParse(tempNode.InnerText, out result);
                currentTw.MesialConnector = result;
            }

            tempNode = node.SelectSingleNode("ToothShade");
            if (IsTextElement(tempNode))
            {
                //Tooth shade
                currentTw.ToothShade = tempNode.InnerText;
            }

            tempNode = node.SelectSingleNode("ToothShadeIncisal");
            if (IsTextElement(tempNode))
            {
                //Tooth shade incisal
                currentTw.ToothShadeIncisal = tempNode.InnerText;
            }

            tempNode = node.SelectSingleNode("ToothShadeGingival");
            if (IsTextElement(tempNode))
            {
                //Tooth shade gingival
                currentTw.ToothShadeGingival = tempNode.InnerText;
            }

            var dependentNodesList = new List<XmlNode>();

            tempNode = node.SelectSingleNode("Parameters");

            bool paramsProcessedSuccesfully = true;
            //parameters
            if (tempNode != null)
            {
                // Only children named Parameter count; comments and other elements inside
                // Parameters are skipped.
                foreach (XmlNode childNode in tempNode)
                {
                    if (childNode.Name != "Parameter") continue; // we have to skip the comments
                    // Dependent parameters may refer to parameters that have not been added yet,
                    // so they wait until all independent ones exist.
                    if (IsDependentElementNode(childNode))
                    {
                        dependentNodesList.Add(childNode); //cannot evaluate it now
                    }
                    else if (IsTextElement(childNode.SelectSingleNode("Type")))
                    {
                        var numParam = new NumericToothWorkParameter() { ParameterString = childNode.SelectSingleNode("Type").InnerText };
                        // A Type that the work-parameter DAO does not know produces an UnknownTag
                        // warning and no parameter.
                        var param = DAOFactory.WorkParameterDAO.GetItem(numParam.ParameterString);
                        if (param != null)
                        {
                            var paramValueNode = childNode.SelectSingleNode("Value");
                            if (IsNumericElement(paramValueNode))
                            {
                                double value = 0;
                                // Invariant culture, matching IsNumericElement, so "0.5" reads as
                                // 0.5 whatever the machine's locale.
                                double.TryParse(paramValueNode.InnerText, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo, out value);
                                numParam.Value = value;
                                currentTw.AddItem(numParam);
                            }
                            else
                            {
                                //warning
                                string wLog3 =
                                    "Parameter {0} has as value invalid input (Value is not numeric).";
                                ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.InvalidParameterValue", ref wLog3);

                                string warn = String.Format(wLog3,
                                                            numParam.ParameterString);
                                progressLog.Warn(warn, DentalProjectLoaderError.InvalidParameterValue);

                            }
                        }
                        else
                        {
                            //warning
                            string wLog2 =
                                "Tag <{0}> with value '{1}' can not be resolved. It will be ignored.";
                            ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.UnknownTag_Treatment", ref wLog2);

                            progressLog.Warn(
                                String.Format(wLog2,
                                              numParam.ParameterString,
                                              childNode.SelectSingleNode("Value").InnerText), DentalProjectLoaderError.UnknownTag);

                        }
                    }
                    else
                    {
                        // A Parameter without a text Type only sets a flag, so several such
                        // entries produce a single warning below.
                        paramsProcessedSuccesfully = false;
                    }
                }
            }
            if (!paramsProcessedSuccesfully)
            {
                string wLog1 = "Cannot resolve one or more numeric parameter(s). Parameter(s) have no name! Tooth work for tooth {0}";
                ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.UnknownParameter", ref wLog1);
                // Logged without a DentalProjectLoaderError code, unlike the other warnings in
                // this method.
                progressLog.Warn(string.Format(wLog1, currentTw.ToothId));
            }

            while (child != null)
            {
                // This pass skips fixed tags and elements with nested content; IsTextElement is
                // also false for comments and whitespace nodes.
                if (!knownToothWorkTags.Contains(child.Name) && IsTextElement(child))
                {
                    if (IsDependentElementNode(child))
                    {
                        dependentNodesList.Add(child); //cannot evaluate it now
                    }
                    else if (child.Name == Config.ApplicationSettings.DieTextualParameterName)
                    {
                        //debug die as own tag
                        TextualToothWorkParameter textParam = new TextualToothWorkParameter();
                        // The configured die parameter name is added directly as a textual
                        // parameter, without a DAO lookup.
                        textParam.ParameterString = child.Name;
                        textParam.ValueString = child.InnerText;
                        textParam.DependentParameterList = new List<TextualDependentToothWorkParameter>();
                        currentTw.AddItem(textParam);
                    }
                    else
                    {
                        // The tag name is looked up both as a textual work parameter and as a
                        // material property. A name known to both is reported as ambiguous and
                        // dropped, because its type cannot be decided.
                        var txtParam =
                            DAOFactory.WorkParameterDAO.GetItem(child.Name) as
                                Base.WorkParameters.Model.Treatment.Parameters.TextualParameter;
                        var textMatParam = DAOFactory.MaterialPropertyDAO.GetItem(child.Name);
                        if (txtParam != null && textMatParam != null)
                        {
                            //warning
                            string wLog = "Ambiguous value: cannot resolve tag {0}.";
                            ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.AmbiguousType", ref wLog);
                            string warn = String.Format(wLog, child.Name);
                            progressLog.Warn(warn);
                        }
                        else if (txtParam != null)
                        {
                            TextualToothWorkParameter textParam = new TextualToothWorkParameter();
                            textParam.ParameterString = child.Name;
                            textParam.ValueString = child.InnerText;
                            textParam.DependentParameterList = new List<TextualDependentToothWorkParameter>();
                            currentTw.AddItem(textParam);
                        }
                        else if (textMatParam != null)
                        {
                         
                                // Material parameters are keyed by tag name plus the tooth's
                                // material, so the Material tag's value decides which material the
                                // setting belongs to.
                                ValuedTextualMaterialParameter materialParam = new ValuedTextualMaterialParameter();
                                MaterialParameterId materialParamId = new MaterialParameterId();
                                materialParamId.MaterialPropertyString = child.Name;
                                materialParamId.MaterialString = currentTw.MaterialString;
                                materialParam.ParameterId = materialParamId;
                                materialParam.ValueString = child.InnerText;
                                currentTw.MaterialParameterList.Add(materialParam);

                        }
                        else
                        {
                            //warning
                            string wLog = "Tag <{0}> with value '{1}' can not be resolved. It will be ignored.";
                            ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.UnknownTag_Treatment", ref wLog);
                            progressLog.Warn(String.Format(wLog, child.Name,
                                                           child.InnerText), DentalProjectLoaderError.UnknownTag);
                        }
                    }
                }
                child = child.NextSibling;
            }

            // Collects the dependent nodes that get attached; any dependent node left out of it at
            // the end is reported as having no valid parent. It stays null when the tooth has no
            // parameters, and then every dependent node is reported.
            List<XmlNode> depNodesWithNoValidParent = null;

            //process parametertree
            if (currentTw.Items != null &&
                currentTw.Items.Any())
            {
                List<XmlNode> notArrangedParameterTreeNodes = new List<XmlNode>();

                // First level: dependent nodes whose ParentParamRef equals the ShortName of a
                // parameter already on the tooth. Every node here carries ParentParamRef, because
                // that attribute is what put it in dependentNodesList. The rest form the pool
                // searched for deeper levels.
                var arrangedParameterTreeNodes =
                    dependentNodesList.Where(
                        xmlNode => currentTw.Items.Any(
                            p =>
                            p.ShortName == xmlNode.Attributes.GetNamedItem("ParentParamRef").Value)).ToList();
                notArrangedParameterTreeNodes = dependentNodesList.Except(arrangedParameterTreeNodes).ToList();
                // Seeded with the first-level nodes, which the loop below attaches;
                // ProceedDependentParamTree adds the deeper nodes through the ref argument.
                depNodesWithNoValidParent = new List<XmlNode>(arrangedParameterTreeNodes);
                foreach (XmlNode arrangedParameterTreeNode in arrangedParameterTreeNodes)
                {
                    string parentParamReference =
                        arrangedParameterTreeNode.Attributes.GetNamedItem("ParentParamRef").Value;

                    var parentParam = currentTw.Items.FirstOrDefault(p => p.ShortName == parentParamReference);
                    if (parentParam != null)
                    {
                        // First-level dependent parameters get the tooth parameter as
                        // ParentParameter and no name prefix.
                        TextualDependentToothWorkParameter depParamTW = (TextualDependentToothWorkParameter)CreateDependentParameter(arrangedParameterTreeNode, parentParam);

                        //Add to parent parameter
                        parentParam.AddDependentParameter(depParamTW);


                        //recursive
                        var list = dependentNodesList.Where(xmlNode => xmlNode.Attributes.GetNamedItem("ParentParamRef").Value == depParamTW.ShortName).ToList();

                        // Deeper levels come back as one flat list, all added to the same
                        // top-level parameter and prefixed with this node's element name. For
                        // example, element C referring to dependent element B's ShortName is named
                        // "B.C", and element D in the unattached pool referring to "C" becomes
                        // "B.C.D".
                        foreach (var param in
                            ProceedDependentParamTree(list, notArrangedParameterTreeNodes, arrangedParameterTreeNode.Name, ref depNodesWithNoValidParent)) /*raise a bit the level*/
                        {
                            parentParam.AddDependentParameter(param);
                        }
                    }
                }

            }

            StringBuilder sb = new StringBuilder();

            // Every dependent node not attached at any level goes into one combined warning, one
            // line per node, so a missing parent never fails the tooth.
            foreach (var unsuccessfullyProceeded in dependentNodesList.Except(depNodesWithNoValidParent ??  new List<XmlNode>()))
            {
                string wLog2 =
                            "Dependent parameter '{0}' with value '{1}' refers to (dependent) parameter '{2}' that does not exist anymore. It will be ignored.";
                ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.UnknownParentParameter_Treatment", ref wLog2);

                // Numeric Parameter nodes are described by their Type and Value children, textual
                // ones by their element name and inner text.
                var logString = unsuccessfullyProceeded.Name == "Parameter"
                                    ? String.Format(
                                        wLog2,
                                        unsuccessfullyProceeded.SelectSingleNode("Type").InnerText,
                                        unsuccessfullyProceeded.SelectSingleNode("Value").InnerText,
                                        unsuccessfullyProceeded.Attributes.GetNamedItem("ParentParamRef").Value)
                                    : String.Format(
                                        wLog2,
                                        unsuccessfullyProceeded.Name,
                                        unsuccessfullyProceeded.InnerText,
                                        unsuccessfullyProceeded.Attributes.GetNamedItem("ParentParamRef").
                                            Value);
                sb.AppendLine(logString);
            }
            if (sb.Length > 0)
            {
                progressLog.Warn(sb.ToString(), DentalProjectLoaderError.UnknownParentParameter);
            }

            tw = currentTw;
            return true;
        }

        /// <summary>
        /// Builds dependent parameters depth-first. Each node becomes a parameter named prefix plus
        /// "." plus its name and is recorded in successfullyProceeded. The nodes in fullList whose
        /// ParentParamRef equals its plain name are then handled with the prefix extended by that
        /// name. Results are returned as one flat list with ParentParameter unset.
        /// </summary>
        protected internal List<TextualDependentToothWorkParameter> ProceedDependentParamTree(
                                                            List<XmlNode> nodes, 
                                                            List<XmlNode> fullList,
                                                            string prefix, 
                                                            ref List<XmlNode> successfullyProceeded)
        {
            List<TextualDependentToothWorkParameter> returnValue = new List<TextualDependentToothWorkParameter>();

            foreach (XmlNode node in nodes)
            {
              
                returnValue.Add(CreateDependentParameter(node, null, prefix + "."));
                successfullyProceeded.Add(node);
                // Deeper references are matched against this plain name (Type text for Parameter
                // nodes), not against a ShortName as at the first level.
                var nodeName = node.Name == "Parameter" ? node.SelectSingleNode("Type").InnerText : node.Name;
                var depParamXmlNodesReferringToActiveDepParam = GetDepParamNodesWithReference(fullList,
                                                                         nodeName);
                if (depParamXmlNodesReferringToActiveDepParam.Count>0)
                {
                    returnValue.AddRange(ProceedDependentParamTree(depParamXmlNodesReferringToActiveDepParam, fullList,
                                                   prefix + "." + nodeName,
                                                   ref successfullyProceeded)); //raise a bit the level);
                }

            }
            return returnValue;

        }

        /// <summary>
        /// Expects every node in list to carry ParentParamRef, as the dependent-node lists built in
        /// ProceedSingleToothWork do.
        /// </summary>
        protected internal List<XmlNode> GetDepParamNodesWithReference(List<XmlNode> list, string reference)
        {
            return list.Where(xmlNode => xmlNode.Attributes.GetNamedItem("ParentParamRef").Value == reference).ToList();
        }

        /// <summary>
        /// Matches by element name, so a numeric Parameter node can be found only under the name
        /// Parameter.
        /// </summary>
        protected internal bool ReferencesOtherDependentParameter(List<XmlNode> dependentParamXMLNodeList, string paramReference)
        {
            return dependentParamXMLNodeList.FirstOrDefault(node => node.Name == paramReference) != null;
        }

        protected internal XmlNode GetReferencedDependentParameterNode(List<XmlNode> dependentParamXMLNodeList, string paramReference)
        {
            return dependentParamXMLNodeList.FirstOrDefault(node => node.Name == paramReference);
        }

        /// <summary>
        /// A node counts as dependent when it has a ParentParamRef attribute, whatever its value.
        /// </summary>
        protected internal bool IsDependentElementNode(XmlNode node)
        {
            return (node.Attributes.Count > 0 && node.Attributes.GetNamedItem("ParentParamRef") != null);
        }


        /// <summary>
        /// A Parameter element becomes a numeric dependent parameter from its Type and Value
        /// children; any other element becomes a textual one from its tag name and inner text. The
        /// prefix is prepended to the name only; for example, prefix "B." and tag C give "B.C".
        /// </summary>
        private TextualDependentToothWorkParameter CreateDependentParameter(XmlNode node, AToothWorkParameter parent = null,
                                                                           string prefix = "")
        {
            TextualDependentToothWorkParameter depParam = new TextualDependentToothWorkParameter
                { ParentParameter = parent };
            if (node.Name == "Parameter")
            {
                //numeric
                depParam.DependentParameterKind = DependentParameterKind.Numeric;
                depParam.DependentParameterString = prefix + node.SelectSingleNode("Type").InnerText;
                depParam.DependentParamValueString = node.SelectSingleNode("Value").InnerText;
            }
            else
            {
                //textual
                depParam.DependentParameterKind = DependentParameterKind.Textual;
                depParam.DependentParameterString = prefix + node.Name;
                depParam.DependentParamValueString = node.InnerText;
            }
            return depParam;
        }

        /// <summary>
        /// Root-level tags that ProceedTreatmentParameters must not turn into textual treatment
        /// parameters; a plain-text root tag missing from this list would be imported as a
        /// parameter.
        /// </summary>
        protected string[] knownTags =
            {
                "PatientId",
                XMLWrapperPatientGuidDecorator.PatientGuidTagName,
                "Patient",
                "PracticeId",
                "Practice",
                "TechnicianId",
                "Technician",
                "TrayNo",
                "DateTime", 
                "DueDate", 
                "DueDateResolution", 
                "Notes", 
                "Teeth", 
                "SylaNexBuildDate",
                "SylaNexProductName",
                "DatabaseGUID",
                "ProjectGUID",
                "WorkParamsSHA",
                "WorkParamsSignature",
                "ImportedOrderId",
                "ImportedDeviceName",
                "ImportedFromDevice",
                "WorkParams",
                "CustomInfoField",
                "ProjectUniqueId",
                "VendorProductName",
                "VendorProductVersion",
                "LoggedInUserHashWhoCreatedTheCase",
                "LoggedInUserHashWhoLastSavedTheCase"
            };

        /// <summary>
        /// Tooth children that ProceedSingleToothWork either reads explicitly or ignores. Because
        /// MaterialName is listed, it is never looked up as a parameter.
        /// </summary>
        protected static string[] knownToothWorkTags =
            {
                "Number",
                "ReconstructionType",
                "MesialConnector",
                "Material",
                "MaterialName",
                "Parameters",
                "ToothShade",
                "ToothShadeIncisal",
                "ToothShadeGingival"
            };

        protected static bool IsElement(XmlNode node)
        {
            return node != null && node.NodeType == XmlNodeType.Element;
        }

        /// <summary>
        /// True for an element with no children or exactly one text child. CDATA, nested elements,
        /// or a comment beside the text fail the test, while an empty element passes with empty
        /// InnerText.
        /// </summary>
        protected static bool IsTextElement(XmlNode node)
        {
            return IsElement(node) &&
                (node.ChildNodes.Count == 0 || (node.ChildNodes.Count == 1 && node.ChildNodes[0].NodeType == XmlNodeType.Text));
        }

        /// <summary>
        /// Uses the current culture, unlike IsNumericElement.
        /// </summary>
        protected static bool IsIntegerElement(XmlNode node)
        {
            int temp = 0;
            return IsTextElement(node) && Int32.TryParse(node.InnerText, out temp);
        }

        protected static bool IsNumericElement(XmlNode node)
        {
            double temp = 0;
            // NumberStyles.Number allows signs and thousands separators, so "1,234.5" passes as
            // 1234.5, while exponent forms such as "1e3" fail.
            return IsTextElement(node) && Double.TryParse(node.InnerText, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo, out temp);
        }

        protected static bool IsBooleanElement(XmlNode node)
        {
            bool temp = false;
            // Only "true" or "false" in any letter case pass; "1" and "0" do not.
            return IsTextElement(node) && bool.TryParse(node.InnerText, out temp);
        }
        #endregion

        /// <summary>
        /// Takes the first element named nodeName anywhere in the document, in document order, and
        /// converts its inner text. A missing tag returns default(T), which is null for the
        /// nullable and reference types used here, without calling the converter; converter
        /// exceptions propagate.
        /// </summary>
        protected internal T GetNodeValueByNodeName<T>(XmlDocument doc, string nodeName, Func<string, T> string2ObjectConverter)
        {
            XmlNodeList nodeList = doc.GetElementsByTagName(nodeName);
            return nodeList.Count == 0 ? default(T) : string2ObjectConverter(nodeList[0].InnerText);
        }
    }
}
