using SylaNex.DataAccess.Model;


namespace SylaNex.DentalObjects
{
    /// <summary>
    /// Makes sure that the mode can only be add or change the given models
    /// </summary>
    public interface ILaboratoryRepository
    {
        /// <summary>
        /// Add a laboratory into the database.
        /// If the id is set to the laboratory it will be changed.
        /// </summary>
        /// <param name="lab"></param>
        void AddLaboratory(Laboratory lab,out string exception);
 

		
        /// <summary>
        /// Add a practice to a given laboratory.
        /// The practice object in the laboratory will be changed,
        /// </summary>
        /// <param name="lab"></param>
        /// <param name="p"></param>
        void AddPractice(Laboratory lab, Practice p, out string exception);


        /// <summary>
        /// Removes a practice from a given laboratory
        /// </summary>
        /// <param name="lab"></param>
        /// <param name="p"></param>
        void RemovePractice(Laboratory lab, Practice p);

        /// <summary>
        /// add a technician to a given laboratory
        /// </summary>
        /// <param name="lab"></param>
        /// <param name="t"></param>
        /// <param name="exception"></param> 
        void AddTechnician(Laboratory lab, Technician t, out string exception);

        /// <summary>
        /// Removes a technician to a given laboratory
        /// </summary>
        /// <param name="lab"></param>
        /// <param name="t"></param>
        void RemoveTechnician(Laboratory lab, Technician t);
		
        /// <summary>
        /// Adds a patient to a given practice
        /// </summary>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        Patient AddPatient(Practice p, string firstName, string lastName, out string exception);

        /// <summary>
        /// Adds a patient to a given practice
        /// </summary>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        /// <param name="dateOfBirth"></param>
        Patient AddPatient(Practice p, string firstName, string lastName, System.DateTime? dateOfBirth, out string exception);

        /// <summary>
        /// Adds a patient to a given practice
        /// </summary>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        Patient AddPatient(Practice p, int customId, string firstName, string lastName, out string exception);

        /// <summary>
        /// Adds a patient to a given practice
        /// </summary>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        /// <param name="dateOfBirth"></param>
        Patient AddPatient(Practice p, int customId, string firstName, string lastName, System.DateTime? dateOfBirth, out string exception);



        /// <summary>
        /// Persists changes to an existing patient; it does not add a new one.
        /// </summary>
        void UpdatePatient(Patient pat);

        /// <summary>
        /// Needs the owning practice because patients are attached to practices.
        /// </summary>
        void RemovePatient(Practice practice, Patient patient);
    }

}
