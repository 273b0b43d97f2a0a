/*
 * Patient data access keyed by PatientIdentifier, with updates and patient creation under a
 * practice, with an optional custom id and a nullable birth date. It also adds lookup by full name
 * and listing by practice and laboratory id.
 */
using System;
using System.Collections.Generic;
using SylaNex.DataAccess.Model;

namespace SylaNex.DataAccess.DAO
{
    public interface IPatientDAO : IGenericDAO<Patient, PatientIdentifier>
    {
        void Update(Patient item);
        void Update(IList<Patient> items);

        Patient AddPatient(Practice practice, string patientFirstName, string patientLastName, DateTime? dateOfBirth);
        Patient AddPatient(Practice practice, int customId, string patientFirstName, string patientLastName, DateTime? dateOfBirth);
        void Save(Practice practice, Patient patient);


        Patient FindByFullName(string firstName, string lastName);

        IList<Patient> GetPatientList(int practiceId, int laboratoryId);
    }
}
