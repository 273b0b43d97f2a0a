/*
 * Contract for adding and removing practices, technicians and patients under a laboratory or
 * practice. Add methods report problems through an out exception string. Patient overloads
 * optionally take a caller-chosen numeric id and a nullable date of birth, and return the created
 * patient.
 */
using SylaNex.DataAccess.Model;

namespace SylaNex.DentalObjects
{
    public interface ILaboratoryRepository
    {
        /// <summary>
        /// The out string carries an error text for the caller to check after each add.
        /// </summary>
        void AddLaboratory(Laboratory lab, out string exception);
        void AddPractice(Laboratory lab, Practice p, out string exception);
        void RemovePractice(Laboratory lab, Practice p);

        void AddTechnician(Laboratory lab, Technician t, out string exception);
        void RemoveTechnician(Laboratory lab, Technician t);

        Patient AddPatient(Practice p, string firstName, string lastName, out string exception);
        /// <summary>
        /// Adds a nullable date of birth to the plain overload above.
        /// </summary>
        Patient AddPatient(Practice p, string firstName, string lastName, System.DateTime? dateOfBirth, out string exception);

        Patient AddPatient(Practice p, int customId, string firstName, string lastName, out string exception);
        /// <summary>
        /// Combines a caller-chosen id with a nullable date of birth.
        /// </summary>
        Patient AddPatient(Practice p, int customId, string firstName, string lastName, System.DateTime? dateOfBirth, out string exception);

        void UpdatePatient(Patient pat);
        void RemovePatient(Practice practice, Patient patient);
    }
}
