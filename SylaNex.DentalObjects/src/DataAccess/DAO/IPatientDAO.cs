/*
 * Patient store keyed by a patient identifier, adding updates, creation inside a practice, a
 * practice-scoped save, a full-name lookup and a list filtered by practice and laboratory ids.
 */
using SylaNex.DataAccess.Model;
using System;
using System.Collections.Generic;

namespace SylaNex.DataAccess.DAO
{
    public interface IPatientDAO : IGenericDAO<Patient, PatientIdentifier>
    {
        void Update(Patient item);
        void Update(IList<Patient> items);
        /// <summary>
        /// The date of birth is nullable, so a patient can be created without one.
        /// </summary>
        Patient AddPatient(Practice practice, String patientFirstName, String patientLastName, DateTime? dateOfBirth);
        /// <summary>
        /// Same as the overload above, but the caller supplies its own numeric id.
        /// </summary>
        Patient AddPatient(Practice practice, int customId, String patientFirstName, String patientLastName, DateTime? dateOfBirth);
        void Save(Practice practice, Patient patient);
        Patient FindByFullName(string firstName, string lastName);
        IList<Patient> GetPatientList(int practiceId, int laboratoryId);
    }
}
