/*
 * Names the entry kinds for the InMemoryLog that the loader delegates and tooth-work configuration
 * services take. Members have no explicit values, so they count up from Unknown at 0 to UnknownTag
 * at 40, and default(DentalProjectLoaderError) is Unknown. Inserting a member before the end
 * shifts every later number and changes what any stored integer means.
 */
namespace SylaNex.Persister.Loader
{
    public enum DentalProjectLoaderError
    {
        Unknown,
        ProjectGuidRequired,
        DocumentFileAccessOrSyntax,
        InvalidPatientId,
        PatientXmlDataNotValid,
        NoPatientSpecified,
        InvalidPracticeId,
        PracticeXmlDataNotValid,
        UnknownGetPractice,
        UnknownGetPatient,
        ToothWorkListMissing,
        DependentParameterValueMismatch,
        UnknownParentParameter,
        ToothShadeDefinitionIncomplete,
        UnknownReconstruction,
        NotSupportedMaterialForReconstruction,
        UnknownParameterValue,
        BridgeDisconnected,
        TreatmentParameterDuplicated,
        TreatmentParameterValueAdjusted,
        ErrorCheckingForExistingProject,
        NoPracticeForExistingJob,
        UnknownGetTrayNo,
        MultipleWorkParamsEmbedded,
        WorkParamsSignatureVerificationError,
        WorkParamsInvalidWorkParams,
        WorkParamsHashMismatch,
        WorkParamsSignatureMismatch,
        PracticeTagMissing,
        PatientTagMissing,
        TechnicianTagMissing,
        InvalidTechnicianId,
        InvalidParameterValue,
        TreatmentAlreadyExists,
        LocalPracticeNameDiffers,
        LocalPracticeEmailDiffers,
        PracticeDoesNotExist,
        LocalPatientDateOfBirthDiffers,
        LocalPatientNameDiffers,
        MissingProjectGUIDForImportOrderId,
        UnknownTag
    }
}
