/*
 * Turns a dental project XML document into domain objects: patient, practice and technician
 * records, project-level tags, the work parameter set, free-form treatment parameters, custom info
 * fields and per-tooth work with nested dependent parameters. Subclasses supply fallback work
 * parameters through the abstract hook and must set DAOFactory, which tooth parsing uses to
 * resolve parameter names. Recoverable problems go into the shared in-memory ProgressLog as
 * warnings or errors tagged with a DentalProjectLoaderError code, while malformed identity data
 * throws. The public flags decide how a missing date, patient id or tooth list is handled.
 * ProceedTeeth drives ProceedSingleToothWork, which collects dependent parameter nodes and then
 * builds their trees through ProceedDependentParamTree.
 */
using SylaNex.DataAccess;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;
using SylaNex.DentalObjects;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.DentalObjects.Utils;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using DentalConfig;
using log4net;
using System.Windows;
using SylaNex.Persister.Common.FilePersister.XML;

namespace SylaNex.Persister.Loader
    {
    public abstract class DentalProjectLoaderBase
        {
        #region Fields

        /// <summary>
        /// Collects every warning and error raised while loading. It is exposed through ProgressLog
        /// and is never cleared here, so messages from successive calls on the same instance pile
        /// up.
        /// </summary>
        protected SylaNex.DentalObjects.Utils.InMemoryLog<DentalProjectLoaderError> progressLog = new InMemoryLog<DentalProjectLoaderError>();
        /// <summary>
        /// Name of the log4net logger shared by all loaders.
        /// </summary>
        public const string LOGGER_ID = "DentalProjectImport";
        /// <summary>
        /// Static, so every loader instance writes through the same logger, which LOGGER_ID names.
        /// </summary>
        protected static ILog _logger = LogManager.GetLogger(DentalProjectLoaderBase.LOGGER_ID);

        /// <summary>
        /// Root-level element names that ProceedTreatmentParameters reads elsewhere and must not
        /// turn into free-form treatment parameters. Matching is exact and case-sensitive, so an
        /// element absent from this list that has a single text child becomes a treatment
        /// parameter.
        /// </summary>
        protected string[] knownTags =
            new string[]{ "PatientId"
                , XMLWrapperPatientGuidDecorator.PatientGuidTagName
                , "Patient"
                , "PracticeId"
                , "Practice"
                , "TechnicianId"
                , "Technician"
                , "TrayNo"
                , "DateTime"
                , "DueDate"
                , "DueDateResolution"
                , "Notes"
                , "Teeth"
                , "SylaNexBuildDate"
                , "SylaNexProductName"
                , "DatabaseGUID"
                , "ProjectGUID"
                , "WorkParamsSHA"
                , "WorkParamsSignature"
                , "ImportedOrderId"
                , "ImportedCompanyId"
                , "ImportedDeviceName"
                , "ImportedFromDevice"
                , "WorkParams"
                , "CustomInfoField"
                , "ProjectUniqueId"
                , "VendorProductName"
                , "VendorProductVersion"
                , "LoggedInUserHashWhoCreatedTheCase"
                , "LoggedInUserHashWhoLastSavedTheCase"
                , "ProjectGUIDHistory"
                , "OrthoRxData"
            };

        /// <summary>
        /// Tooth child names that ProceedSingleToothWork reads directly or ignores. The generic
        /// textual-parameter scan skips them, so adding a name here stops that tag from being
        /// treated as a work or material parameter.
        /// </summary>
        protected static string[] knownToothWorkTags =
            new string[]{  "Number"
                , "ReconstructionType"
                , "MesialConnector"
                , "Material"
                , "MaterialName"
                , "Parameters"
                , "ToothShade"
                , "ToothShadeIncisal"
                , "ToothShadeGingival"
            };

        #endregion Fields

        #region Properties

        /// <summary>
        /// Source of the work parameter and material property definitions used to resolve tag names
        /// in tooth work. It must be assigned before ProceedSingleToothWork runs, because that
        /// method dereferences it without a null check.
        /// </summary>
        protected SylaNex.Base.WorkParameters.DAO.DAOFactory DAOFactory
        {
            get;
            set;
            }


        #endregion Properties

        #region Properties

        /// <summary>
        /// Supplies the work parameter set that ProceedWorkParams uses when the project embeds none
        /// and the default copy's hash does not match the project's WorkParamsSHA tag.
        /// </summary>
        protected abstract DataAccess.Model.WorkParamsInfo GetWorkParamsInfoIfNoDefined();

        public SylaNex.DentalObjects.Utils.InMemoryLog<DentalProjectLoaderError> ProgressLog
        {
            get
            {
                return this.progressLog;
            }
        }

        #endregion Properties

        #region Properties

        /// <summary>
        /// Read only by ProceedDateTime. When the date is missing and UseCurrentDateIfMissing is
        /// false, silent mode skips the question and acts as if the user had answered No, so the
        /// import is aborted.
        /// </summary>
        public bool SilentMode {set; get;}

        /// <summary>
        /// When true, ProceedDateTime falls back to the current time without asking whenever the
        /// DateTime tag is missing or unparsable.
        /// </summary>
        public bool UseCurrentDateIfMissing = false;
        public bool IgnoreMissingClient = false;
        /// <summary>
        /// Only whether this has a value is read here: a non-null value makes GetPatient(doc) skip
        /// PatientId validation and set the patient id to -1. The number itself is not used in this
        /// class.
        /// </summary>
        public int? UseThisPatientIDIfMissing = null;
        /// <summary>
        /// When true, ProceedTeeth accepts a missing Teeth element or a Teeth element with no Tooth
        /// children and still reports success.
        /// </summary>
        public bool IgnoreEmptyToothList = false;

        // Flag name used in XML format 3.0+ (both project and model attributes)
        public const string UseRecipientMaterialConfigurationFlagName = "UseRecipientMaterialConfiguration";
        #endregion Properties

        #region Methods

        /// <summary>
        /// Searches the whole document at any depth and converts the inner text of the first
        /// matching element only. If no element matches, it returns default(T), which is null for
        /// the nullable and string results used here. Exceptions thrown by the converter reach the
        /// caller.
        /// </summary>
        protected internal T GetNodeValueByNodeName<T>(XmlDocument doc, string nodeName, Func<string, T> string2ObjectConverter)
            {
            XmlNodeList nodeNameList = doc.GetElementsByTagName(nodeName);

            if (nodeNameList.Count == 0)
                {
                return default(T);
                }

            return string2ObjectConverter(nodeNameList[0].InnerText);
            }

        /// <summary>
        /// Any parse failure, including null or malformed text, is caught and becomes null, so a
        /// bad GUID reads the same as a missing one.
        /// </summary>
        private static Guid? ConvertString2Guid(string s)
            {
            Guid? retVal = null;

            try
                {
                retVal = new Guid(s);
                }
            catch
                {
                retVal = null;
                }

            return retVal;
            }

        /// <summary>
        /// Parses with int.TryParse and the current culture. For example, "12" gives 12, while
        /// "abc", "" or "12.5" give null instead of throwing.
        /// </summary>
        protected internal int? ConvertString2Int(string intValue)
            {
            int retVal = 0;

            if (!int.TryParse(intValue, out retVal))
                {
                return null;
                }

            return retVal;
            }

        /// <summary>
        /// Returns the parsed value on success. On failure it repeats the parse with int.Parse only
        /// so that the FormatException or OverflowException reaches the caller, so "99999999999"
        /// throws instead of becoming null.
        /// </summary>
        protected internal int? ConvertString2IntTrhowable(string intValue)
            {
            int retVal = 0;

            if (!int.TryParse(intValue, out retVal))
                {
                retVal = int.Parse(intValue); // Throw
                }

            return retVal;
            }
        
        /// <summary>
        /// Null or empty text gives null. Any other text is parsed with the current culture, unlike
        /// the invariant-culture parsing in GetPatient, and unparsable text is re-parsed with
        /// DateTime.Parse so that the exception is raised.
        /// </summary>
        protected internal DateTime? ConvertString2DateTrhowable(string dateValue)
            {
            if (string.IsNullOrEmpty(dateValue))
                return null;
            DateTime retVal = DateTime.Now;
            
            if (!DateTime.TryParse(dateValue, out retVal))
                    {
                    retVal = DateTime.Parse(dateValue); // Throw
                    }
            
            return retVal;
            }


        /// <summary>
        /// AddExceptionToProgressLog - adds messages to the ProgressLog
        /// </summary>
        protected void AddExceptionToProgressLog(Exception ex, MessageSeverity severity, DentalProjectLoaderError fallbackMeta)
            {
            AddExceptionToProgressLog(ex, severity, fallbackMeta, null);
            }

        /// <summary>
        /// A loader exception carries its own code, which takes precedence over the caller's
        /// fallback code. A non-empty prefix is placed on its own line above the exception message.
        /// </summary>
        protected void AddExceptionToProgressLog(Exception ex, MessageSeverity severity, DentalProjectLoaderError fallbackMeta, string prefix)
            {
            if( ex is IDentalProjectLoaderException)
                fallbackMeta = (ex as IDentalProjectLoaderException).Code;

            string message = ex.Message;

            if (!string.IsNullOrEmpty(prefix))
                message = prefix + Environment.NewLine + message;

            // Every call adds exactly one entry to the shared progress log, with the given
            // severity.
            this.progressLog.Add(new SylaNex.DentalObjects.Utils.Message<DentalProjectLoaderError>(severity, message, fallbackMeta));
            }

        /// <summary>
        /// Takes the first PracticeId element anywhere in the document. Non-integer text gives null
        /// rather than an exception, and the catch only rethrows.
        /// </summary>
        protected internal int? GetPracticeId(XmlDocument doc)
            {
            int? practiceId = null;

            try
                {
                practiceId = this.GetNodeValueByNodeName(doc, "PracticeId", ConvertString2Int);
                }
            catch (Exception)
                {
                throw;
                }

            return practiceId;
            }

        /// <summary>
        /// Unlike GetPracticeId, non-integer text here throws FormatException or OverflowException.
        /// Only a missing element gives null.
        /// </summary>
        protected internal int? GetPatientId(XmlDocument doc)
            {
            try
                {
                return this.GetNodeValueByNodeName(doc, "PatientId", ConvertString2IntTrhowable);
                }
            catch (Exception)
                {
                throw;
                }
            }

        /// <summary>
        /// A malformed or missing patient GUID gives null and never throws.
        /// </summary>
        protected internal Guid? GetPatientGuid(XmlDocument doc)
            {
            try
                {
                return this.GetNodeValueByNodeName(doc, XMLWrapperPatientGuidDecorator.PatientGuidTagName, ConvertString2Guid);
                }
            catch (Exception)
                {
                throw;
                }
            }

        /// <summary>
        /// Uses the current culture, while GetPatient reads the same tag with the invariant
        /// culture, so the two can disagree on text such as day/month orders.
        /// </summary>
        protected internal DateTime? GetPatientDateOfBirth(XmlDocument doc)
            {
            try
                {
                return this.GetNodeValueByNodeName(doc, "PatientDateOfBirth", ConvertString2DateTrhowable);
                }
            catch (Exception)
                {
                throw;
                }
            }


        /// <summary>
        /// Used to extract the patient information from a dental project.
        /// </summary>
        protected internal PatientBase GetPatient(XmlDocument doc)
            {
            // When a fallback patient id is configured, the file's PatientId is neither required
            // nor read.
            return this.GetPatient(doc, this.UseThisPatientIDIfMissing.HasValue);
            }

        /// <summary>
        /// Used to extract the patient information from a dental project.
        /// </summary>
        protected internal PatientBase GetPatient(XmlDocument doc, bool ignorePatientId)
            {
            // Only the first Patient element in the document is used, wherever it sits.
            XmlNodeList patientNodeList = doc.GetElementsByTagName("Patient");
            string patientId      = "";
            string patientFirstName = "";
            string patientLastName = "";

            // A document without a Patient element gives null rather than an empty patient.
            if (patientNodeList == null || patientNodeList.Count == 0)
                {
                return null;
                }

            XmlNode patientNode = patientNodeList[0];

            if (!IsElement(patientNode))
                {
                throw new InvalidXmlDataException(ConfigBase.Translation["SylaNex.Import.Error.PatientXMLDataNotValid"]
                    , patientNode.OuterXml
                    , DentalProjectLoaderError.PatientXmlDataNotValid);
                }

            // The relative XPath matches only a direct PatientId child of the Patient element, not
            // deeper descendants.
            XmlNode curPatientNode = patientNode.SelectSingleNode("PatientId");

            // When the id is not ignored, it must be a plain text element holding an integer. A
            // missing element, nested markup or text such as "A12" throws InvalidObjectIdInXml
            // with the InvalidPatientId code.
            if (!ignorePatientId)
                {
                if (IsIntegerElement(curPatientNode))
                    {
                    patientId = curPatientNode.InnerText;
                    }
                else
                    {
                    throw new InvalidObjectIdInXml(ConfigBase.Translation["SylaNex.Import.Error.InvalidPatientId"]
                        , DentalProjectLoaderError.InvalidPatientId);
                    }
                }

            // PatientName fills the last name. It is trimmed and stays empty when the element is
            // absent or has child markup.
            curPatientNode = patientNode.SelectSingleNode("PatientName");

            if (IsTextElement(curPatientNode) && curPatientNode.InnerText != null)
                {
                patientLastName = curPatientNode.InnerText.Trim();
                }

            curPatientNode = patientNode.SelectSingleNode("PatientFirstName");

            if (IsTextElement(curPatientNode) && curPatientNode.InnerText != null)
                {
                patientFirstName = curPatientNode.InnerText.Trim();
                }

            DateTime? patientDob = null;
            curPatientNode = patientNode.SelectSingleNode("PatientDateOfBirth");

            // Text here must parse as an invariant date, and Parse throws FormatException
            // otherwise; an empty element counts as no date. The GUID below must parse, too.
            if (IsTextElement(curPatientNode) && !String.IsNullOrEmpty(curPatientNode.InnerText))
                {
                patientDob = DateTime.Parse(curPatientNode.InnerText, DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None);
                }

            Guid? patientGuid = null;
            // Unlike the date, an empty GUID element still passes IsTextElement and its empty text
            // goes to Guid.Parse, which throws FormatException.
            curPatientNode = patientNode.SelectSingleNode(XMLWrapperPatientGuidDecorator.PatientGuidTagName);

            if (IsTextElement(curPatientNode) && curPatientNode.InnerText != null)
                {
                patientGuid = Guid.Parse(curPatientNode.InnerText);
                }


            // PatientId is -1 when ignored. Otherwise the text was already checked by
            // IsIntegerElement, so Int32.Parse succeeds, for example "<PatientId>42</PatientId>"
            // gives 42.
            PatientBase patient = new PatientBase
                {
                PatientId = ignorePatientId ? -1 : Int32.Parse(patientId),
                FirstName = patientFirstName,
                LastName = patientLastName,
                DateOfBirth = patientDob,
                PatientGuid = patientGuid
                };

            return patient;
            } 

        
        /// <summary>
        /// This overload requires a valid PracticeId whenever a Practice element is present.
        /// </summary>
        protected internal PracticeBase GetPractice(XmlDocument doc)
            {
            return this.GetPractice(doc, false);
            }
        
        /// <summary>
        /// Extracts practice information from a dental project xml data file.
        /// </summary>
        protected internal PracticeBase GetPractice(XmlDocument doc, bool allowMissingPracticeId)
            {
            // Only the first Practice element in the document is read.
            XmlNodeList practiceNodeList = doc.GetElementsByTagName("Practice");
            string practiceName = "";
            string practiceEmail = null;

            if (practiceNodeList == null || practiceNodeList.Count == 0)
                {
                return null;
                }

            XmlNode practiceNode = practiceNodeList[0];

            // Anything other than an element throws with the PracticeXmlDataNotValid code.
            if (!IsElement(practiceNode))
                {
                throw new InvalidXmlDataException(ConfigBase.Translation["SylaNex.Import.Error.PracticeXMLDataNotValid"]
                    , practiceNode.OuterXml
                    , DentalProjectLoaderError.PracticeXmlDataNotValid);
                }

            // -1 stays as the id only when a missing PracticeId is allowed and the element is
            // absent.
            int practiceId = -1;
            XmlNode curPracticeNode = practiceNode.SelectSingleNode("PracticeId");
            // The id is validated unless it is both allowed to be missing and actually absent.
            // With allowMissingPracticeId true and "<PracticeId>7</PracticeId>", 7 is read, and
            // "<PracticeId>x</PracticeId>" still throws. With it false, an absent id throws
            // InvalidObjectIdInXml.
            if (!allowMissingPracticeId || curPracticeNode != null)
                {
                if (IsIntegerElement(curPracticeNode))
                    {
                    practiceId = Int32.Parse(curPracticeNode.InnerText);
                    }
                else
                    {
                    throw new InvalidObjectIdInXml(ConfigBase.Translation["SylaNex.Import.Error.InvalidPracticeId"]
                        , DentalProjectLoaderError.InvalidPracticeId);
                    }
                }

            // The name defaults to an empty string, while the email below defaults to null when
            // absent. Both are trimmed.
            curPracticeNode = practiceNode.SelectSingleNode("PracticeName");

            if (IsTextElement(curPracticeNode) && curPracticeNode.InnerText != null)
                {
                practiceName = curPracticeNode.InnerText.Trim();
                }

            curPracticeNode = practiceNode.SelectSingleNode("PracticeEmail");

            if (IsTextElement(curPracticeNode) && curPracticeNode.InnerText != null)
                {
                practiceEmail = curPracticeNode.InnerText.Trim();
                }

            PracticeBase practice =
                new PracticeBase
                    {
                    PracticeId = practiceId,
                    PracticeName = practiceName,
                    PracticeEmail = practiceEmail
                    };

            

            return practice;
            }



        /// <summary>
        /// More lenient than the patient and practice readers: a non-element node gives null
        /// instead of throwing, and a missing or non-integer TechnicianId leaves the id null
        /// without any error.
        /// </summary>
        protected internal TechnicianBase GetTechnician(XmlDocument doc)
            {
            XmlNodeList technicianNodeList = doc.GetElementsByTagName("Technician");
            string technicianName = null;
            string technicianFirstName = null;
            int? technicianId = null;
            if( technicianNodeList==null || technicianNodeList.Count==0 )
                {
                return null;
                }
            XmlNode technicianNode = technicianNodeList[0];
            if(!IsElement(technicianNode))
                return null;
            
            XmlNode curTechnicianNode = technicianNode.SelectSingleNode("TechnicianId");
            if(IsIntegerElement(curTechnicianNode))
            {
                technicianId = Int32.Parse(curTechnicianNode.InnerText);
            }

            // TechnicianName fills the last name. An empty element gives "", and an absent one
            // leaves null.
            curTechnicianNode = technicianNode.SelectSingleNode("TechnicianName");
            if(IsTextElement(curTechnicianNode))
                {
                technicianName = curTechnicianNode.InnerText.Trim();
                }

            curTechnicianNode = technicianNode.SelectSingleNode("TechnicianFirstName");
            if (IsTextElement(curTechnicianNode))
                {
                technicianFirstName = curTechnicianNode.InnerText.Trim();
                }

            return new TechnicianBase
                {
                TechnicianId = technicianId,
                TechnicianFirstName= technicianFirstName,
                TechnicianLastName = technicianName
                };
            }

        #region OrthoRx

        /// <summary>
        /// Extracts the raw OrtorRx/OrthoProject data (typically an .ortho file).
        /// Base64 encoded without the HTTP prefix.
        /// </summary>
        protected internal byte[] GetOrthoRxData(XmlDocument doc)
            {
            // Reads the first OrthoRxData element anywhere in the document.
            XmlNodeList oroNodes = doc.GetElementsByTagName("OrthoRxData");
            string orthoRxData = oroNodes.Count == 0 ? null
                                                     : oroNodes[0].InnerText;


            // A missing or empty element gives null rather than an empty array.
            if (string.IsNullOrEmpty(orthoRxData))
                return null;

            // Text that is not valid Base64 makes Convert.FromBase64String throw FormatException,
            // which is not caught here.
            return Convert.FromBase64String(orthoRxData);
            }

        #endregion OrthoRx

        #region DentalProject tags

        /// <summary>
        /// A malformed ProjectGUID gives null, the same as a missing one.
        /// </summary>
        protected internal Guid? GetGuid(XmlDocument doc)
            {
            return this.GetNodeValueByNodeName(doc, "ProjectGUID", ConvertString2Guid);
            }

        /// <summary>
        /// This and the following string getters return the raw inner text of the first match,
        /// untrimmed, or null when the tag is absent.
        /// </summary>
        protected internal String GetGuidHistory(XmlDocument doc)
            {
            return this.GetNodeValueByNodeName(doc, "ProjectGUIDHistory", (s) => s);
            }

        protected internal String GetWorkParamsSHA(XmlDocument doc)
            {
            return this.GetNodeValueByNodeName(doc, "WorkParamsSHA", (s) => s);
            }

        protected internal String GetWorkParamsSignature(XmlDocument doc)
            {
            return this.GetNodeValueByNodeName(doc, "WorkParamsSignature", (s) => s);
            }
        protected internal String GetImportedOrderId(XmlDocument doc)
            {
            return this.GetNodeValueByNodeName(doc, "ImportedOrderId", (s) => s);
            }

        protected internal String GetImportedCompanyId(XmlDocument doc)
            {
            return this.GetNodeValueByNodeName(doc, "ImportedCompanyId", (s) => s);
            }

        /// <summary>
        /// Because the search covers the whole document, this also finds a TechnicianId nested
        /// inside Technician. Non-integer text gives null.
        /// </summary>
        protected internal int? GetTechnicianId(XmlDocument doc)
            {
            try
                {
                return this.GetNodeValueByNodeName(doc, "TechnicianId", ConvertString2Int);
                }
            catch (Exception)
                {
                throw;
                }
            }

        protected internal int? GetTrayNo(XmlDocument doc)
            {
            int? trayNo = null;
            try
                {
                trayNo = this.GetNodeValueByNodeName(doc, "TrayNo", ConvertString2Int);
                }
            catch (Exception)
                {
                throw;
                }
            return trayNo;
            }

        /// <summary>
        /// Reads the importToLocal attribute of the given element only. Just "true" in any letter
        /// case or "1" count as true. A missing attribute and values such as "yes", "0" or " true"
        /// give false.
        /// </summary>
        protected internal bool ImportToLocalLab(System.Xml.XmlElement doc)
            {
            XmlAttribute localLabAttribute = doc.GetAttributeNode("importToLocal");

            if (localLabAttribute == null)
                return false;

            string curAttributeValue = localLabAttribute.Value;

            if (null != curAttributeValue
                && (curAttributeValue.Equals(Boolean.TrueString, StringComparison.InvariantCultureIgnoreCase)
                    || curAttributeValue == "1"
                   )
               )
                return true;

            return false;
            }

        /// <summary>
        /// Uses the same truth rules as ImportToLocalLab: "true" in any case or "1", and false when
        /// the attribute is absent.
        /// </summary>
        protected internal bool GetUseRecipientMaterialConfiguration(System.Xml.XmlElement doc)
            {
            XmlAttribute attr = doc.GetAttributeNode(UseRecipientMaterialConfigurationFlagName);

            if (attr == null)
                return false;

            string value = attr.Value;

            if (null != value
                && (value.Equals(Boolean.TrueString, StringComparison.InvariantCultureIgnoreCase)
                    || value == "1"))
                return true;

            return false;
            }

        /// <summary>
        /// Unlike the other string getters, a missing Notes tag gives an empty string, not null.
        /// The text is not trimmed.
        /// </summary>
        protected internal String ProceedNotes(XmlDocument doc)
            {
            XmlNodeList nodeList = doc.GetElementsByTagName("Notes");
            if (nodeList.Count == 0)
                return string.Empty;

            return nodeList[0].InnerText;
            }

        /// <summary>
        /// The date must parse with the invariant culture. If it is missing or invalid, the outcome
        /// depends on the flags: with UseCurrentDateIfMissing the current time is used. Otherwise
        /// SilentMode aborts, and interactively the user is asked with No preselected. Yes uses the
        /// current time; No throws a plain Exception with the translated abort text.
        /// </summary>
        protected internal DateTime ProceedDateTime(XmlDocument doc)
            {
            string abortedString = "";

            XmlNodeList dateTimeNodeList = doc.GetElementsByTagName("DateTime");

            DateTime importedDateTime = DateTime.Now;

            if (dateTimeNodeList.Count == 0
                 || !DateTime.TryParse(
                        dateTimeNodeList[0].InnerText,
                        DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None,
                        out importedDateTime))
                {
                string message = "No creation date found in dental project file or date is not in valid format. Use current date?" + Environment.NewLine
                + "If you select no, import will be aborted!!!";
                ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.Parsing.NoDateTagOrInvalid", ref message);
                // A failed TryParse sets the out value to DateTime.MinValue, so the current time
                // has to be set again here before any fallback return.
                importedDateTime = DateTime.Now;
                if (!UseCurrentDateIfMissing)
                    {
                    if (SilentMode || SolverenMessageBox.Show(message
                                                                    , ""
                                                                    , MessageBoxButton.YesNo
                                                                    , MessageBoxImage.Warning
                                                                    , MessageBoxResult.No
                                                                    ) == MessageBoxResult.No
                       )
                        {
                        // The abort surfaces as a generic Exception, not a loader exception, so
                        // AddExceptionToProgressLog would log it with the caller's fallback code.
                        abortedString = "user aborted!";
                        ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.UserAborted", ref abortedString);
                        throw new Exception(abortedString);
                        }
                    }
                }
            return importedDateTime;
            }

        /// <summary>
        /// The due date is set only when DueDate parses with the invariant culture. A missing or
        /// invalid DueDate leaves both the date and its resolution untouched on the treatment.
        /// </summary>
        protected internal void ProceedDueDateAndResolution(Treatment treatment, XmlDocument doc)
            {
            // Due Date
            XmlNodeList nodeList = doc.GetElementsByTagName("DueDate");
            XmlNodeList nodeResolutionList = doc.GetElementsByTagName("DueDateResolution");
            DateTime aDueDate;
            if (nodeList.Count > 0 && DateTime.TryParse(nodeList[0].InnerText, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out aDueDate))
                {
                treatment.DueDate = aDueDate;
                DueDateResolution dueDateResolution;
                // Enum.TryParse accepts the case-sensitive member name or a numeric string.
                // Anything else, or a missing DueDateResolution tag, falls back to the
                // application's preferred resolution.
                if (nodeResolutionList.Count > 0 && Enum.TryParse(nodeResolutionList[0].InnerText, out dueDateResolution))
                    {
                    treatment.DueDateResolution = dueDateResolution;
                    }
                else // NO VALUE: Fallback to setting
                    {
                    treatment.DueDateResolution = Config.ApplicationSettings.PreferredDueDateResolution;
                    }
                }
            }


        /// <summary>
        /// Branches on how many WorkParams elements the document holds. The embedded-parameters
        /// branch never fills the SHA and signature outputs; they are set only when the defaults
        /// are used. Returning false means wpInfo is null and the failure has already been logged
        /// as an error.
        /// </summary>
        protected internal bool ProceedWorkParams(XmlDocument doc, out WorkParamsInfo wpInfo, out string workParamsSHA, out string workParamsSig)
            {
            wpInfo = null; workParamsSHA = null; workParamsSig = null;
            XmlNodeList workParamsNodeList = doc.GetElementsByTagName("WorkParams");
            // Two or more embedded sets are rejected outright, because there is no rule for
            // picking one of them.
            if (workParamsNodeList.Count > 1)
                {
                progressLog.Error(ConfigBase.Translation["SylaNex.Import.Error.Parsing.WorkParamsDBLoadFailed"]
                        + ConfigBase.Translation["SylaNex.Import.Error.Parsing.MultipleWorkParamsEmbedded"],
                             DentalProjectLoaderError.MultipleWorkParamsEmbedded);
                return false;
                }
            else if (workParamsNodeList.Count == 1)
                {
                // The element text is treated as a Base64 archive. It is decoded to bytes, hashed,
                // and looked up in the cache by that hash before being parsed.
                string wpContent = workParamsNodeList[0].InnerText;
                try
                    {
                    byte[] wpBytes = SylaNex.DentalObjects.Utils.StringUtils.ConvertBase64ArchiveToBytes(wpContent, true);

                    string wpSHA = SylaNex.DentalObjects.Utils.WorkParamsInfoHelper.ComputeBase64Hash(wpBytes);

                    // A cache hit by hash skips building the parameters from bytes. A miss builds
                    // them with WorkParamsInfoHelper.FromBytes.
                    wpInfo = SylaNex.DentalObjects.Utils.WorkParamsInfoCache.GetWorkParamsInfo(wpSHA)
                                ?? SylaNex.DentalObjects.Utils.WorkParamsInfoHelper.FromBytes(wpBytes);

                    return true;
                    }
                catch (WorkParamsSignatureMismatchException)
                    {
                    // The signature mismatch handler must stay ahead of the general catch, or that
                    // case would be logged under the generic invalid-work-params code.
                    progressLog.Error(ConfigBase.Translation["SylaNex.Import.Error.Parsing.WorkParamsDBLoadFailed"]
                                        + ConfigBase.Translation["SylaNex.Import.Error.SignatureVerificationWorkParamsError"],
                                        DentalProjectLoaderError.WorkParamsSignatureVerificationError);
                    }
                catch (Exception ex)
                    {
                    String invalidWorkParamsError = ConfigBase.Translation.StringFormat(
                                "SylaNex.Import.Error.Parsing.InvalidWorkParams", ex.Message);

                    progressLog.Error(ConfigBase.Translation["SylaNex.Import.Error.Parsing.WorkParamsDBLoadFailed"] + invalidWorkParamsError,
                                        DentalProjectLoaderError.WorkParamsInvalidWorkParams);
                    }

                return false;
                }
            else
                {
                // With nothing embedded, the project is compared against a default copy using its
                // recorded hash and signature tags.
                wpInfo = WorkParamsInfo.GetDefaultCopy();
                workParamsSHA = this.GetWorkParamsSHA(doc);
                workParamsSig = this.GetWorkParamsSignature(doc);

                // A missing WorkParamsSHA tag makes this false without triggering the warning
                // below. The hook at the end is then still used, so only an exact hash match keeps
                // the default copy.
                bool isWpHashMatch = (wpInfo.HashSHA1.Equals(workParamsSHA));
                if (!string.IsNullOrEmpty(workParamsSHA) && !isWpHashMatch)
                    {
                    progressLog.Warn(ConfigBase.Translation["SylaNex.Import.Warning.OlderVersion.WorkParamsHashMismatch"],
                                            DentalProjectLoaderError.WorkParamsHashMismatch);
                    }

                // A signature mismatch only warns and does not change which parameter set is
                // returned.
                if(!string.IsNullOrEmpty(workParamsSig) && !workParamsSig.Equals(wpInfo.Signature))
                    {
                    progressLog.Warn(ConfigBase.Translation["SylaNex.Import.Warning.OlderVersion.WorkParamsSignatureMismatch"],
                                            DentalProjectLoaderError.WorkParamsSignatureMismatch);
                    }

                if (!isWpHashMatch)
                    {
                    // Use default WorkParamsInfo based on current app version and language
                    wpInfo = this.GetWorkParamsInfoIfNoDefined();
                    }
                return true; // marked as ok-result since the value is usable
                }
            }

        /// <summary>
        /// Only direct children of the root element are examined. Elements with nested markup, no
        /// children, or CDATA content are skipped. A duplicate short name keeps the first value,
        /// logs a warning and makes the result false, but the scan continues over the remaining
        /// elements.
        /// </summary>
        protected internal bool ProceedTreatmentParameters(XmlDocument doc, Treatment treatment)
            {
            // set parameters which were defaults in the dentalproject format 3.2
            XmlNode currentNode = doc.DocumentElement.FirstChild;

            bool paramsSuccess = true;//If addition of params fails because param already exists
                                      //Still consider the project import a succces
            while (currentNode != null)
                {
                if (currentNode.NodeType != XmlNodeType.Element)
                    {
                    currentNode = currentNode.NextSibling;
                    continue;
                    }

                // An element qualifies only if its name is not a known tag and its single child is
                // a plain text node. For example, "<Shade>A2</Shade>" at root level becomes a
                // parameter named Shade with value A2.
                if ( !knownTags.Contains(currentNode.Name) && currentNode.ChildNodes.Count == 1 && currentNode.ChildNodes[0].NodeType == XmlNodeType.Text)
                    {
                    // save the current name and value of the xml node
                    string curVallTreatParamString = currentNode.Name;
                    string curVallTreatParamValue = currentNode.InnerText;
                    ValuedTextualTreatmentParameter curValTreatParam
                            = new ValuedTextualTreatmentParameter { ParameterString = curVallTreatParamString, ValueString = curVallTreatParamValue };
                    // Duplicates are detected by the parameter's ShortName, which comes from the
                    // element name.
                    if(!treatment.ContainsTreatmentParam(curValTreatParam.ShortName))
                        treatment.TreatmentParameterList.Add(curValTreatParam);
                    else
                        {
                        progressLog.Warn(string.Format(ConfigBase.Translation["SylaNex.ErrorLoadingTreatmentParametersFromFile_ParamDuplicated"],
                                curValTreatParam.FullName),
                                DentalProjectLoaderError.TreatmentParameterDuplicated);
                        paramsSuccess = false;
                        }
                    }
                currentNode = currentNode.NextSibling;
                }

            return paramsSuccess;
            }


        /// <summary>
        /// The XPath is evaluated from the document node, so it matches CustomInfoField elements
        /// only when they are direct children of a root element named Treatment. Each matched node
        /// must carry a ShortName attribute; without it, GetNamedItem returns null and reading
        /// Value throws.
        /// </summary>
        protected internal bool ProceedCustomInfoFields(XmlDocument doc, Treatment treatment)
            {
            XmlNodeList customInfoFieldNodes = doc.SelectNodes("Treatment/CustomInfoField");

            // The list is replaced, not appended to, so any custom fields already on the treatment
            // are discarded.
            treatment.CustomInfoFieldList = new List<ValuedJobCustomInfoField>();

            foreach( XmlNode customInfoNode in customInfoFieldNodes)
                {
                string shortName = customInfoNode.Attributes.GetNamedItem("ShortName").Value;
                string value = customInfoNode.InnerText;

                var valCustomField = new ValuedJobCustomInfoField();
                valCustomField.FieldId = shortName;
                valCustomField.Value = value;
                treatment.CustomInfoFieldList.Add(valCustomField);
                }
            return true;
            }

            /// <summary>
            /// Teeth must be a direct child of the given element. Tooth entries that fail their
            /// required checks are dropped silently. Without IgnoreEmptyToothList, the result is
            /// false only when Teeth is missing or holds no Tooth element at all; an existing Teeth
            /// element with none gives false without logging anything.
            /// </summary>
            protected internal bool ProceedTeeth(System.Xml.XmlElement doc, Treatment treatment)
            {
            XmlNode teethNode = doc.SelectSingleNode("Teeth");
            //If teeth node is missing
            if( !IsElement(teethNode) )
                {
                // In particular when loading a stl, we don't need to have
                // the tooth list in the XML file. We are only transmitting 
                // the materials to be used. 
                if (IgnoreEmptyToothList)
                    return true;

                string toothListError = "tooth work list is missing";
                ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.ToothWorkListMissing", ref toothListError);

                progressLog.Error(toothListError, DentalProjectLoaderError.ToothWorkListMissing);
                return false;
                }

            // Only direct Tooth children of Teeth are parsed.
            XmlNodeList toothNodeList = teethNode.SelectNodes("Tooth");

            List<ToothWork> proceedTwList = new List<ToothWork>();
            foreach (XmlNode singleTooth in toothNodeList)
                {
                ToothWork tw = null;
                if (this.ProceedSingleToothWork(singleTooth, out tw) && tw != null)
                    proceedTwList.Add(tw);
                }

            // With two Tooth nodes, one of them lacking Number, one tooth work is added and true
            // is returned. Entries are added only after every Tooth node has been parsed.
            if (IgnoreEmptyToothList || toothNodeList.Count > 0)
                {
                foreach (ToothWork tw in proceedTwList)
                    {
                    // Every loaded tooth work is flagged as old work before it is added to the
                    // treatment.
                    tw.IsOldWork = true;
                    treatment.AddToothWork(tw);
                    }
                return true;
                }
            else
                return false;
            }


        /// <summary>
        /// Number must hold an integer and ReconstructionType must be a text element; otherwise the
        /// method returns false and tw stays null. After these checks it always returns true.
        /// Problems with optional data are only logged as warnings.
        /// </summary>
        protected internal bool ProceedSingleToothWork(XmlNode node, out ToothWork tw)
            {
            tw = null;
            // Parse required informations of a tooth
            ToothWork newTw = new ToothWork();
            // The first child is captured before any other reading so that the later loop can walk
            // every direct child of the tooth.
            XmlNode toothChild = node.FirstChild;

            // The tooth id is kept as its original text, for example "11", after being checked as
            // an integer.
            XmlNode curNode = node.SelectSingleNode("Number");
            if (IsIntegerElement(curNode))
                newTw.ToothId = curNode.InnerText;
            else
                return false;

            curNode = node.SelectSingleNode("ReconstructionType");
            if (IsTextElement(curNode))
                newTw.WorkTypeString = curNode.InnerText;
            else
                return false;

            // Material is optional. It must be read before the child loop, because material
            // parameters take their MaterialString from here, and an absent Material leaves it
            // unset.
            curNode = node.SelectSingleNode("Material");
            if (IsTextElement(curNode))
                newTw.MaterialString = curNode.InnerText;

            // Only "true" or "false" (any case) are accepted. Other text leaves MesialConnector at
            // its default.
            curNode = node.SelectSingleNode("MesialConnector");
            if (IsBooleanElement(curNode))
                {
                Boolean mesialConnector = false;
                Boolean.TryParse(curNode.InnerText, out mesialConnector);
                newTw.MesialConnector = mesialConnector;
                }

            // Tooth shade 
            curNode = node.SelectSingleNode("ToothShade");
            // Each shade is stored as raw text and is optional.
            if (IsTextElement(curNode))
                {
                newTw.ToothShade = curNode.InnerText;
                }

            curNode = node.SelectSingleNode("ToothShadeIncisal");
            if (IsTextElement(curNode))
                {
                newTw.ToothShadeIncisal = curNode.InnerText;
                }

            curNode = node.SelectSingleNode("ToothShadeGingival");
            if (IsTextElement(curNode))
                {
                newTw.ToothShadeGingival = curNode.InnerText;
                }

            // Grab all the XML nodes that are part of a dependent parameter tree (can be multi-nested).
            List<XmlNode> dependentParamXMLNodeList = new List<XmlNode>();

            // Parse parameter nodes (all other elements which are not inside teeth tag)
            // and all textual dependent params that are in treatment scope (outside any tooth scope)
            XmlNode parametersNode = node.SelectSingleNode("Parameters");
            bool toothProcedSuccess = true;
            // Only children named Parameter are considered. Dependent ones are deferred. Others
            // need a text Type child naming a work parameter the DAO knows, and a Value child
            // holding an invariant-culture number; NumberStyles.Number accepts "1,234.5" as
            // 1234.5.
            if (parametersNode!=null)
                foreach(XmlNode param in parametersNode)
                    {
                    if(param.Name != "Parameter")
                        continue;

                    if(IsDependentElementNode(param))
                        {
                        dependentParamXMLNodeList.Add(param);
                        continue;
                        }

                    // proceed it now and mark it as proceeded in the list!
                    if(IsTextElement(param.SelectSingleNode("Type")) )
                        {
                        // The Type text becomes the parameter name, which is then checked against
                        // the DAO.
                        NumericToothWorkParameter numParam = new NumericToothWorkParameter { ParameterString = param.SelectSingleNode("Type").InnerText };
                        if(this.DAOFactory.WorkParameterDAO.GetItem(numParam.ParameterString) != null)
                            {
                            // "Value" node to parse must be exactly equal to 'Value'!
                            XmlNode valueNode = param.SelectSingleNode("Value");

                            if (IsNumericElement(valueNode))
                                {
                                // The TryParse result is not needed because IsNumericElement has
                                // already made the same parse succeed.
                                double val = 0;
                                Double.TryParse(valueNode.InnerText, NumberStyles.Number, NumberFormatInfo.InvariantInfo, out val);
                                numParam.Value = val;
                                newTw.AddItem(numParam);
                                }
                            else
                                {
                                string invalidValueForParameterError = "Parameter {0} has as value invalid input (Value is not numeric).";
                                ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.InvalidParameterValue", ref invalidValueForParameterError);
                                string error = string.Format(invalidValueForParameterError, numParam.ParameterString);
                                progressLog.Warn(error, DentalProjectLoaderError.InvalidParameterValue);
                                }
                            }
                        else
                            {
                            // An unknown numeric type is reported with its Type and Value text and
                            // is left out of the tooth work.
                            string dynTreatWarnLog = "Tag <{0}> with value '{1}' can not be resolved. It will be ignored.";
                            ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.UnknownTag_Treatment", ref dynTreatWarnLog);
                            progressLog.Warn(
                                string.Format(
                                    dynTreatWarnLog,
                                    numParam.ParameterString,
                                    param.SelectSingleNode("Value").InnerText
                                    ),
                                DentalProjectLoaderError.UnknownTag
                                );
                            }
                        }
                    else
                        {
                        // A Parameter with no usable Type element does not stop parsing. It leads
                        // to a single warning for the tooth after the loop.
                        toothProcedSuccess = false;
                        }
                    }

            // The warning is logged without a loader error code.
            if (!toothProcedSuccess)
                {
                string nullParamLog = "Cannot resolve one or more numeric parameter(s). Parameter(s) have no name! Tooth work for tooth {0}";
                ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.UnknownParameter", ref nullParamLog);
                progressLog.Warn(string.Format(nullParamLog, newTw.ToothId));
                }

            // Goes through the direct children of the tooth. Known tags and nodes that are not
            // plain text elements are skipped, which also covers whitespace, comments and the
            // Parameters element.
            while(toothChild != null)
                {
                if (!knownToothWorkTags.Contains(toothChild.Name)
                    && IsTextElement(toothChild))
                    {
                    // Take care of dependent (textual) parameters first...
                    // There can be dependent parameters on the root of tooth, too!
                    // Collect all possible dependent parameter nodes first
                    if(IsDependentElementNode(toothChild))
                        {
                        // Dependent nodes at tooth level are collected alongside those found under
                        // Parameters and are resolved later.
                        dependentParamXMLNodeList.Add(toothChild);
                        }
                    else if (toothChild.Name == Config.ApplicationSettings.DieTextualParameterName)
                        {
                        // The die parameter's name comes from application settings and is added as
                        // a textual parameter without a DAO lookup.
                        TextualToothWorkParameter textualDieParam = new TextualToothWorkParameter() { ParameterString = toothChild.Name, ValueString = toothChild.InnerText };
                        textualDieParam.DependentParameterList = new List<TextualDependentToothWorkParameter>();
                        newTw.AddItem(textualDieParam);
                        }
                    else
                        {
                        // The tag name is looked up both as a textual work parameter and as a
                        // material property, and the two results decide how the tag is treated.
                        TextualParameter textualParameter = DAOFactory.WorkParameterDAO.GetItem(toothChild.Name) as TextualParameter;
                        MaterialProperty materialProperty = DAOFactory.MaterialPropertyDAO.GetItem(toothChild.Name);

                        // If the name resolves both ways, the tag is ignored with a warning
                        // instead of guessing which one is meant.
                        if (textualParameter != null && materialProperty != null)
                            {
                            string textMatParamAmbiguous = "Ambiguous value: cannot resolve tag {0}.";
                            ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.AmbiguousType", ref textMatParamAmbiguous);
                            string errLog = string.Format(
                                textMatParamAmbiguous,
                                toothChild.Name);
                            progressLog.Warn(errLog);
                            }
                        // Then proceed all other textual parameters forn non-dependent ones
                        else if (textualParameter != null)
                            {
                            // The parameter is given its definition directly, together with the
                            // raw value and an empty dependent list, so that dependents can attach
                            // to it later.
                            TextualToothWorkParameter textualTempParam = new TextualToothWorkParameter();
                            // with its definition, so that its value resolves before UpdateWorkParams
                            textualTempParam.TreatmentParameter = textualParameter;
                            textualTempParam.ValueString = toothChild.InnerText;
                            textualTempParam.DependentParameterList = new List<TextualDependentToothWorkParameter>();
                            newTw.AddItem(textualTempParam);
                            }
                        else if (materialProperty != null)
                            {
                            //  material parameters    MaterialParameterString  MaterialParameterId
                            ValuedTextualMaterialParameter vTxtMatParam = new ValuedTextualMaterialParameter();
                            // A material parameter is keyed by the tag name plus the tooth's
                            // material string, so the same tag under different materials gives
                            // different ids.
                            MaterialParameterId matParamId = new MaterialParameterId();
                            matParamId.MaterialPropertyString = toothChild.Name;
                            matParamId.MaterialString = newTw.MaterialString;
                            vTxtMatParam.ParameterId = matParamId;
                            vTxtMatParam.ValueString = toothChild.InnerText;
                            newTw.MaterialParameterList.Add(vTxtMatParam);
                            }
                        else
                            {
                            // A tag that resolves to neither a work parameter nor a material
                            // property is logged with its name and value and dropped.
                            string dynTreatWarnLog = "Tag <{0}> with value '{1}' can not be resolved. It will be ignored.";
                            ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.UnknownTag_Treatment", ref dynTreatWarnLog);
                            progressLog.Warn(
                                string.Format(
                                    dynTreatWarnLog,
                                    toothChild.Name,
                                    toothChild.InnerText
                                    ),
                                DentalProjectLoaderError.UnknownTag
                                );
                            }
                        }
                    }
                // Proceed next element
                toothChild = toothChild.NextSibling;
                }

            // Treat dependent nodes until all nodes are proceed and when there is no work param missing. 
            List<XmlNode> dependentParamsNotProcessed = null;
            // Dependent parameters are resolved only when the tooth has at least one parameter.
            // Otherwise dependentParamsNotProcessed stays null and every collected dependent node
            // is reported as unresolved.
            if (newTw.Items != null && newTw.Items.Any())
                {
                // Holds the nodes whose ParentParamRef names a top-level parameter of this tooth.
                // Matching compares ShortName exactly.
                List<XmlNode> directParentParamReferenceList = new List<XmlNode>();
                List<XmlNode> strictDescendantParamList = new List<XmlNode>();
                // GetNamedItem cannot return null here, because only nodes with a ParentParamRef
                // attribute were collected.
                foreach (XmlNode xmlNode in dependentParamXMLNodeList.ToList())
                    {
                    if (newTw.Items.Any(p => p.ShortName == xmlNode.Attributes.GetNamedItem("ParentParamRef").Value))
                        {
                        directParentParamReferenceList.Add(xmlNode);
                        }
                    }

                // All direct dependent params are now found. Handle the rest
                strictDescendantParamList = dependentParamXMLNodeList.Except(directParentParamReferenceList).ToList();

                // Despite its name, this list ends up holding the handled nodes: it starts with
                // the direct dependents, and ProceedDependentParamTree appends each node it
                // builds. The report below lists the nodes that are not in it.
                dependentParamsNotProcessed = new List<XmlNode>(directParentParamReferenceList); // Create a copy for warning logging only!

                // Handle the nested textual dependent params -> Create the param and verify if the param is dependent 
                foreach (XmlNode xmlNode in directParentParamReferenceList)
                    {
                    // The parent is found by the same ShortName match used to select this node, so
                    // the first matching item is used.
                    string parentParamReference = xmlNode.Attributes.GetNamedItem("ParentParamRef").Value;
                    AToothWorkParameter parent = newTw.Items.FirstOrDefault(p => p.ShortName == parentParamReference);
                    if (parent != null)
                        {
                        // A direct dependent gets its parent reference and no name prefix.
                        TextualDependentToothWorkParameter depParamTW = CreateDependentParameter(xmlNode, parent);

                        parent.AddDependentParameter(depParamTW);

                        // Children of this dependent are searched for in the full dependent list
                        // by its ShortName.
                        List<XmlNode> anotherDependentParamXmlNode = dependentParamXMLNodeList.Where((xmlNode2) =>
                                                                            xmlNode2.Attributes.GetNamedItem("ParentParamRef").Value == depParamTW.ShortName
                                                                        ).ToList();
                        // The deeper descendants are added flat to the same top-level parent, not
                        // nested under the direct dependent. Their hierarchy is carried only by
                        // the dotted names that the tree builder creates from the element name
                        // passed here.
                        foreach (var childParam
                                in this.ProceedDependentParamTree(anotherDependentParamXmlNode, strictDescendantParamList
                                                                , xmlNode.Name
                                                                 , ref dependentParamsNotProcessed))
                            parent.AddDependentParameter(childParam);
                        } // if (Parent !=null)
                    }
                }

            // Every dependent node left unhandled is collected into one combined warning instead
            // of one warning per node.
            StringBuilder sbErrorString = new StringBuilder();
            // A null handled list counts as empty, so in that case every dependent node is
            // reported.
            foreach(XmlNode curParamNode in dependentParamXMLNodeList.Except(dependentParamsNotProcessed??Enumerable.Empty<XmlNode>()))
                {
                string depParamWithParentRefError = "Dependent parameter '{0}' with value '{1}' refers to (dependent) parameter '{2}' that does not exist anymore. It will be ignored.";

                ConfigBase.Translation.TryTranslate("SylaNex.Import.Error.UnknownParentParameter_Treatment", ref depParamWithParentRefError);

                // Parameter elements are reported by their Type and Value children; textual
                // dependents by their element name and text.
                string error = curParamNode.Name == "Parameter"
                    ? string.Format(depParamWithParentRefError, curParamNode.SelectSingleNode("Type").InnerText
                    , curParamNode.SelectSingleNode("Value").InnerText, curParamNode.Attributes.GetNamedItem("ParentParamRef").Value)
                    : string.Format(depParamWithParentRefError, curParamNode.Name, curParamNode.InnerText
                    , curParamNode.Attributes.GetNamedItem("ParentParamRef").Value);
                sbErrorString.AppendLine(error);
                }
            if (sbErrorString.Length > 0)
                progressLog.Warn(sbErrorString.ToString(), DentalProjectLoaderError.UnknownParentParameter);

            // The tooth work is published only once all parsing and logging is finished.
            tw = newTw;
            return true;
            }

        /// <summary>
        /// This method is responsible for generating a dependent parameter all along with all descendant dependent parameters
        /// each refering to its parent parameter. For more info 'inorder tree traversal' algorithm is a good reference. 
        /// </summary>
        /// <param name="successfullyProceeded">params (node list) that have been successfully added to a tooth work
        /// These values - under the name of 'dependentParamsNotProcessed' - will be used for logging - see
        /// ProceedSingleToothWork method!!!
        /// </param>
        protected internal List<TextualDependentToothWorkParameter> ProceedDependentParamTree(List<XmlNode> nodes
            , List<XmlNode> fullList
            , string prefix
            , ref List<XmlNode> successfullyProceeded)
            {
            // Walks depth-first, emitting each node before its descendants and flattening the
            // whole subtree into one list. With prefix "A", node <B ParentParamRef=...>x</B>
            // becomes "A.B". A node in fullList that references B becomes "A.B.C" in the next
            // recursion.
            List<TextualDependentToothWorkParameter> retVal = new List<TextualDependentToothWorkParameter>();
            foreach(XmlNode currentNode in nodes)
                {
                // Nodes built here have no parent reference; only the dotted prefix ties them to
                // their ancestor.
                retVal.Add( CreateDependentParameter(currentNode, null, prefix+ "."));
                // Each node built here is recorded so that the caller does not report it as
                // unresolved.
                successfullyProceeded.Add(currentNode);
                // The short name that children must reference is the Type text for Parameter
                // elements and the element name otherwise.
                string depParamShortName = currentNode.Name == "Parameter" ?
                                currentNode.SelectSingleNode("Type").InnerText
                                : currentNode.Name;
                List<XmlNode> addDepParamNodes = this.GetDepParamNodesWithReference(fullList, depParamShortName);
                if( addDepParamNodes.Count > 0)
                    retVal.AddRange(this.ProceedDependentParamTree(addDepParamNodes, fullList
                                , prefix + "." + depParamShortName // reference node is the parent for hierarchical order param subtree
                                , ref successfullyProceeded));
                }
            return retVal;
            }

        /// <summary>
        /// Every node passed in must have a ParentParamRef attribute, or reading Value fails.
        /// Matching is exact and case-sensitive.
        /// </summary>
        protected internal List<XmlNode> GetDepParamNodesWithReference(List<XmlNode> list, string reference)
            {
            return list.Where( (xmlNode) => xmlNode.Attributes.GetNamedItem("ParentParamRef").Value == reference).ToList();
            }

        /// <summary>
        /// This and the next helper match on the element name, not on ParentParamRef, so a
        /// Parameter element can only be found by the name "Parameter".
        /// </summary>
        protected internal bool ReferencesOtherDependentParameter(List<XmlNode> dependentParamXMLNodeList, string paramReference)
            {
            return dependentParamXMLNodeList.FirstOrDefault((node) => node.Name == paramReference) != null;
            }

        /// <summary>
        /// Returns the first node with the given element name, or null.
        /// </summary>
        protected internal XmlNode GetReferencedDependentParameterNode(List<XmlNode> dependentParamXMLNodeList, string paramReference)
            {
            return dependentParamXMLNodeList.FirstOrDefault((node) => node.Name == paramReference);
            }

        /// <summary>
        /// A dependent node is marked only by having a ParentParamRef attribute; its value is not
        /// checked. Callers pass only elements, because Attributes is null for other node types.
        /// </summary>
        protected internal bool IsDependentElementNode(XmlNode node)
            {
            return node.Attributes.Count > 0
                && node.Attributes.GetNamedItem("ParentParamRef") != null;
            }

        /// <summary>
        /// The prefix is put in front of the name unchanged. For example, prefix "A." and
        /// &lt;B&gt;x&lt;/B&gt; give DependentParameterString "A.B" with value "x". Numeric
        /// dependents keep their value as text.
        /// </summary>
        private TextualDependentToothWorkParameter CreateDependentParameter(XmlNode node, AToothWorkParameter parent = null, string prefix = "")
            {
            TextualDependentToothWorkParameter retVal = new TextualDependentToothWorkParameter { ParentParameter = parent };

            // A Parameter element needs both Type and Value children, or reading their InnerText
            // fails.
            if (node.Name == "Parameter")
                {
                retVal.DependentParameterKind = DependentParameterKind.Numeric;
                retVal.DependentParameterString = prefix + node.SelectSingleNode("Type").InnerText;
                retVal.DependentParamValueString = node.SelectSingleNode("Value").InnerText;
                }
            else
                {
                retVal.DependentParameterKind = DependentParameterKind.Textual;
                retVal.DependentParameterString = prefix + node.Name;
                retVal.DependentParamValueString = node.InnerText;
                }

            return retVal;
            }

        /// <summary>
        /// Null-safe: a missing node simply counts as not an element.
        /// </summary>
        protected static bool IsElement(XmlNode node)
            {
            return node != null && node.NodeType == XmlNodeType.Element;
            }

        /// <summary>
        /// An element with no children (such as &lt;X/&gt;, whose InnerText is "") or exactly one
        /// text child qualifies. CDATA, comments or nested elements make it fail.
        /// </summary>
        protected static bool IsTextElement(XmlNode node)
            {
            return
                IsElement(node)
                && (node.ChildNodes.Count == 0
                    || node.ChildNodes.Count == 1 && node.ChildNodes[0].NodeType == XmlNodeType.Text);
            }
        /// <summary>
        /// Uses Int32.TryParse with the current culture, so " 12 " passes while "12.0" and values
        /// beyond the int range fail.
        /// </summary>
        protected static bool IsIntegerElement(XmlNode node)
            {
            int value = 0;
            return
                IsTextElement(node)
                && Int32.TryParse(node.InnerText, out value);
            }
        /// <summary>
        /// Uses the invariant culture with NumberStyles.Number, so "-3.5" and "1,000" pass while
        /// "1e3" fails.
        /// </summary>
        protected static bool IsNumericElement(XmlNode node)
            {
            double value = 0;
            return
                IsTextElement(node)
                && Double.TryParse(node.InnerText, NumberStyles.Number, NumberFormatInfo.InvariantInfo, out value);
            }
        /// <summary>
        /// Accepts only "true" or "false" in any case, with surrounding whitespace allowed. "1" and
        /// "yes" fail.
        /// </summary>
        protected static bool IsBooleanElement(XmlNode node)
            {
            bool value = false;
            return
                IsTextElement(node)
                && Boolean.TryParse(node.InnerText, out value);
            }
        #endregion DentalProject tags

        #endregion Methods
        }
    }
