/*
 * Declares the loader types for dental project import. One interface gives the project URI and a
 * settable flag for handling CAD-imported projects as locally created. An enum lists the numbered
 * error codes, and another interface exposes such a code. Every code carries an explicit integer
 * from 0 to 40, so each name stays tied to its number whatever the declaration order.
 */
using SylaNex.DataAccess.Model;
namespace SylaNex.Persister.Loader
{
    public interface DentalProjectImportInfos
    {
        string DentalProjectUri { get; }

        /// <summary>
        /// Unlike the URI, this flag can be changed after the import info is created.
        /// </summary>
        bool IsProjectImportedFromCadDataAndShallBeHandledAsLocallyCreated {get; set;}
    }

    public enum DentalProjectLoaderError
    {
        /// <summary>
        /// Zero is the enum's default value, so an unset code reads as Unknown.
        /// </summary>
        Unknown = 0,
        ProjectGuidRequired = 1,
        DocumentFileAccessOrSyntax = 2,
        InvalidPatientId = 3,
        PatientXmlDataNotValid = 4,
        NoPatientSpecified = 5,
        InvalidPracticeId = 6,
        PracticeXmlDataNotValid = 7,
        UnknownGetPractice = 8,
        UnknownGetPatient = 9,
        ToothWorkListMissing = 10,
        DependentParameterValueMismatch = 11,
        UnknownParentParameter = 12,
        ToothShadeDefinitionIncomplete = 13,
        UnknownReconstruction = 14,
        NotSupportedMaterialForReconstruction = 15,
        UnknownParameterValue = 16,
        BridgeDisconnected = 17,
        TreatmentParameterDuplicated = 18,
        TreatmentParameterValueAdjusted = 19,
        ErrorCheckingForExistingProject = 20,
        NoPracticeForExistingJob = 21,
        UnknownGetTrayNo = 22,
        MultipleWorkParamsEmbedded = 23,
        WorkParamsSignatureVerificationError = 24,
        WorkParamsInvalidWorkParams = 25,
        WorkParamsHashMismatch = 26,
        WorkParamsSignatureMismatch = 27,
        PracticeTagMissing = 28,
        PatientTagMissing = 29,
        TechnicianTagMissing = 30,
        InvalidTechnicianId = 31,
        InvalidParameterValue = 32,
        TreatmentAlreadyExists = 33,
        LocalPracticeNameDiffers = 34,
        LocalPracticeEmailDiffers = 35,
        PracticeDoesNotExist = 36,
        LocalPatientDateOfBirthDiffers = 37,
        LocalPatientNameDiffers = 38,
        MissingProjectGUIDForImportOrderId = 39,
        UnknownTag = 40
    }

    public interface IDentalProjectLoaderException
    {
        /// <summary>
        /// Callers can branch on this code instead of parsing exception text.
        /// </summary>
        DentalProjectLoaderError Code { get; }
    }
}
