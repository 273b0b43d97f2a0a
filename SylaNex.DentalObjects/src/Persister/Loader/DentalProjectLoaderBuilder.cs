/*
 * Fluent builder that gathers loader options and lookup delegates, with each setter returning the
 * builder so calls chain; Build passes everything to the DentalProjectLoader constructor. The four
 * lookup delegates start as the database-backed helper delegates and change only through the
 * Override methods. Every other option keeps its type default until it is set.
 */
using System;
using SylaNex.DentalObjects;
using SylaNex.DataAccess.Model;

namespace SylaNex.Persister.Loader
{
	public class DentalProjectLoaderBuilder : IDentalProjectLoaderBuilder
	{
		private ILaboratoryRepository _repository;
		private string _dentalProjectPath;
		private bool _isBackgroundCall;
		private bool _enforceNewPatientData;
		private bool _enforceNewPatientDateOfBirth;
		private bool _technicianSelectionRequired;
		private Laboratory _defaultLab;
		private LabSelectorDelegate _labSelectorDelegate;
		private TreatmentSelectorDelegate _treatmentSelectorDelegate;
		private MaterialConfigurationSelectorDelegate _materialConfigurationSelectorDelegate;
		/// <summary>
		/// These defaults need Hibernate to be initialized when the loader calls them, not when the
		/// builder is created.
		/// </summary>
		private ExistingTreatmentDelegate _existingTreatmentDelegate = DentalProjectLoadHelper.GetExistingTreatmentFromDatabaseDelegate;
		private GetPracticeDelegate _getPracticeDelegate = DentalProjectLoadHelper.GetPracticeFromDatabaseDelegate;
		private GetPatientListDelegate _getPatientListDelegate = DentalProjectLoadHelper.GetPatientListFromDatabaseDelegate;
		private GetTechnicianDelegate _getTechnicianDelegate = DentalProjectLoadHelper.GetTechnicianFromDatabaseDelegate;
		/// <summary>
		/// The only setter that rejects null. Build does not check that it was called, so an unset
		/// repository reaches the loader as null.
		/// </summary>
		public IDentalProjectLoaderBuilder SetLaboratoryRepository(ILaboratoryRepository repository)
		{
			if (repository == null)
			{
				throw new ArgumentNullException("repository");
			}
			_repository = repository;
			return this;
		}

		/// <summary>
		/// The path is not checked here; any value, including null, is handed to the loader.
		/// </summary>
		public IDentalProjectLoaderBuilder SetDentalProjectPath(string dentalProjectPath)
		{
			_dentalProjectPath = dentalProjectPath;
			return this;
		}

		public IDentalProjectLoaderBuilder IsBackgroundCall(bool isBackgroundCall)
		{
			_isBackgroundCall = isBackgroundCall;
			return this;
		}

		public IDentalProjectLoaderBuilder EnforceNewPatientData(bool enforceNewPatientData)
		{
			_enforceNewPatientData = enforceNewPatientData;
			return this;
		}

		public IDentalProjectLoaderBuilder EnforceNewPatientDateOfBirth(bool enforceNewPatientDateOfBirth)
		{
			_enforceNewPatientDateOfBirth = enforceNewPatientDateOfBirth;
			return this;
		}

		public IDentalProjectLoaderBuilder IsTechnicianSelectionRequired(bool isTechnicianSelectionRequired)
		{
			_technicianSelectionRequired = isTechnicianSelectionRequired;
			return this;
		}

		public IDentalProjectLoaderBuilder SetDefaultLab(Laboratory defaultLab)
		{
			_defaultLab = defaultLab;
			return this;
		}

		public IDentalProjectLoaderBuilder SetLabSelectorDelegate(LabSelectorDelegate labSelectorDelegate)
		{
			_labSelectorDelegate = labSelectorDelegate;
			return this;
		}

		public IDentalProjectLoaderBuilder SetTreatmentSelectorDelegate(TreatmentSelectorDelegate treatmentSelectorDelegate)
		{
			_treatmentSelectorDelegate = treatmentSelectorDelegate;
			return this;
		}

		public IDentalProjectLoaderBuilder SetMaterialConfigurationSelectorDelegate(MaterialConfigurationSelectorDelegate materialConfigurationSelectorDelegate)
		{
			_materialConfigurationSelectorDelegate = materialConfigurationSelectorDelegate;
			return this;
		}

		/// <summary>
		/// Overrides store the argument as given, so passing null removes the database default
		/// rather than restoring it.
		/// </summary>
		public IDentalProjectLoaderBuilder OverrideExistingTreatmentDelegate(ExistingTreatmentDelegate existingTreatmentDelegate)
		{
			_existingTreatmentDelegate = existingTreatmentDelegate;
			return this;
		}

		public IDentalProjectLoaderBuilder OverrideGetPracticeDelegate(GetPracticeDelegate getPracticeDelegate)
		{
			_getPracticeDelegate = getPracticeDelegate;
			return this;
		}

		public IDentalProjectLoaderBuilder OverrideGetPatientListDelegate(GetPatientListDelegate getPatientListDelegate)
		{
			_getPatientListDelegate = getPatientListDelegate;
			return this;
		}

		public IDentalProjectLoaderBuilder OverrideGetTechnicianDelegate(GetTechnicianDelegate getTechnicianDelegate)
		{
			_getTechnicianDelegate = getTechnicianDelegate;
			return this;
		}

		/// <summary>
		/// Reads the fields at call time, so each call creates a new loader from the current
		/// settings, and later setter calls do not affect loaders already built. The argument order
		/// must match the constructor's parameter order, because several adjacent parameters share
		/// the bool type.
		/// </summary>
		public DentalProjectLoader Build()
		{
			return new DentalProjectLoader(_repository, _dentalProjectPath, _isBackgroundCall, _enforceNewPatientData, _enforceNewPatientDateOfBirth, _technicianSelectionRequired, _labSelectorDelegate, _treatmentSelectorDelegate, _defaultLab, _materialConfigurationSelectorDelegate, _existingTreatmentDelegate, _getPracticeDelegate, _getPatientListDelegate, _getTechnicianDelegate);
		}
	}
}
