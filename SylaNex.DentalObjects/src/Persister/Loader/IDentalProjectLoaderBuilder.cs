/*
 * Declares a fluent builder for a DentalProjectLoader. Every configuration method returns the
 * builder, so calls can be chained, and Build ends the chain by producing the loader. The settings
 * cover a laboratory repository, a project path, boolean flags, a default laboratory, and
 * callbacks that pick a lab, treatment or material configuration. There are also overrides for the
 * existing-treatment, practice, patient-list and technician lookups.
 */
using SylaNex.DentalObjects;
using SylaNex.DataAccess.Model;
namespace SylaNex.Persister.Loader
{
    public interface IDentalProjectLoaderBuilder
    {
        IDentalProjectLoaderBuilder SetLaboratoryRepository(ILaboratoryRepository repository);
        IDentalProjectLoaderBuilder SetDentalProjectPath(string dentalProjectPath);
        IDentalProjectLoaderBuilder IsBackgroundCall(bool isBackgroundCall);
        IDentalProjectLoaderBuilder EnforceNewPatientData(bool enforceNewPatientData);
        IDentalProjectLoaderBuilder EnforceNewPatientDateOfBirth(bool enforceNewPatientDateOfBirth);
        IDentalProjectLoaderBuilder IsTechnicianSelectionRequired(bool isTechnicianSelectionRequired);
        IDentalProjectLoaderBuilder SetDefaultLab(Laboratory defaultLab);
        IDentalProjectLoaderBuilder SetLabSelectorDelegate(LabSelectorDelegate labSelectorDelegate);
        IDentalProjectLoaderBuilder SetTreatmentSelectorDelegate(TreatmentSelectorDelegate treatmentSelectorDelegate);
        IDentalProjectLoaderBuilder SetMaterialConfigurationSelectorDelegate(MaterialConfigurationSelectorDelegate materialConfigurationSelectorDelegate);
        IDentalProjectLoaderBuilder OverrideExistingTreatmentDelegate(ExistingTreatmentDelegate overrideExistingTreatmentDelegate);
        IDentalProjectLoaderBuilder OverrideGetPracticeDelegate(GetPracticeDelegate getPracticeDelegate);
        IDentalProjectLoaderBuilder OverrideGetPatientListDelegate(GetPatientListDelegate getPatientListDelegate);
        IDentalProjectLoaderBuilder OverrideGetTechnicianDelegate(GetTechnicianDelegate getTechnicianDelegate);
        /// <summary>
        /// Build is the terminal call, and the interface fixes no required order among the setters
        /// before it.
        /// </summary>
        DentalProjectLoader Build();
    }
}
