/*
 * Persists and queries Patient rows, whose composite key is laboratory id, practice id and patient
 * id, through sessions from HibernateUtil.Instance.Invoke. Every insert path ends in
 * Save(Practice, Patient): the AddPatient overloads build the patient first, and the Save(Patient)
 * override reloads its practice first. In that method a PatientId of -1 is replaced by the highest
 * id in the same practice and laboratory plus one, and any other id is rejected if it already
 * exists there. The updates, the insert and the list queries each open their own session work, and
 * the writes each use their own transaction.
 */
using System;
using System.Collections.Generic;
using SylaNex.DataAccess.Model;
using NHibernate;
using NHibernate.Exceptions;

namespace SylaNex.DataAccess. DAO
{
    class PatientDAOHibernate :
        GenericHibernateDAO<Patient, PatientIdentifier>, IPatientDAO 
    {
        /// <summary>
        /// Only updates an existing row; no identifier is assigned or checked, and a failure is
        /// rolled back and rethrown as a DataException.
        /// </summary>
        public void Update(Patient item)
        {
            HibernateUtil.Instance.Invoke(
                    (session) =>
                    {
                        ITransaction tx = null;
                        try
                        {
                            tx = session.BeginTransaction();

                            // update
                            session.Update(item);

                            tx.Commit();
                        }
                        catch (Exception he)
                        {
                            HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(he, tx, "Update Patient");
                            throw new NHibernate.Exceptions.DataException("Error saving item", he);
                        }
                        finally
                        {
                            tx?.Dispose();
                        }
                    });
        }
        /// <summary>
        /// All items are updated in one transaction, so if any Update or the commit fails, none of
        /// the changes are committed.
        /// </summary>
        public void Update(IList<Patient> items)
        {
            ArgumentNullException.ThrowIfNull(items, "items");
            HibernateUtil.Instance.Invoke(
                    (session) =>
                    {
                        ITransaction tx = null;
                        try
                        {
                            tx = session.BeginTransaction();

                            // update
                            foreach (var p in items)
                            {
                                session.Update(p);
                            }
                            tx.Commit();
                        }
                        catch (Exception he)
                        {
                            HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(he, tx, "Update Patient Multiple Items");
                            throw new NHibernate.Exceptions.DataException("Error saving item", he);
                        }
                        finally
                        {
                            tx?.Dispose();
                        }
                    });
        }
        /// <summary>
        /// Search for a patient by firstname and lastname
        /// </summary>
        /// <param name="firstName">firstname</param>
        /// <param name="lastName">lastname</param>
        /// <returns>the patient found or null if no match was made</returns>
        public Patient FindByFullName(string firstName, string lastName)
        {
            return HibernateUtil.Instance.Invoke(
                (session) =>
                    {
                        Patient result = null;
                        try
                        {

                            IQuery q = session.CreateQuery("SELECT p FROM Patient p WHERE p.FirstName=:firstName AND p.LastName=:lastName");
                            q.SetString("firstName", firstName);
                            q.SetString("lastName", lastName);
                            // UniqueResult gives null when no patient has both names; if several
                            // patients match, NHibernate throws, and that error surfaces here as a
                            // DataException.
                            result= q.UniqueResult<Patient>();



                        }
                        catch (Exception he)
                        {

                            throw new NHibernate.Exceptions.DataException("Error looking up name", he);
                        }
                        return result;
                    });
        }
        /// <summary>
        /// Passes -1 as the custom id, which tells Save to allocate the next free patient number in
        /// the practice.
        /// </summary>
        public Patient AddPatient(Practice practice, string patientFirstName, string patientLastName, DateTime? dateOfBirth)
        {
            return AddPatient(practice, -1, patientFirstName, patientLastName, dateOfBirth);
        }
        /// <summary>
        /// Returns the same instance it saved, so the caller sees the PatientId and composite Id
        /// filled in by Save.
        /// </summary>
        public Patient AddPatient(Practice practice, int customId, string patientFirstName, string patientLastName, DateTime? dateOfBirth)
        {

            //patient id will be set in save method
            Patient p = new Patient { PatientId = customId, FirstName = patientFirstName, LastName = patientLastName, Practice = practice, DateOfBirth = dateOfBirth };
            
            Save(practice, p);

            return p;
        } 
        public override void Save(Patient item)
        {
            // Reloads the practice by the laboratory and practice ids found in item.Practice.Id,
            // so the save works with the stored practice rather than the one attached to the item,
            // then delegates.
            Save(DAOFactory.PracticeDAO.GetItem(new PracticeIdentifier(item.Practice.Id.LaboratoryId, item.Practice.Id.PracticeId)), item);
        }

        public void Save(Practice practice, Patient patient)
        {
            // The practice is assigned before any session work, so the patient keeps this
            // reference even if the save later fails.
            patient.Practice = practice;
            HibernateUtil.Instance.Invoke(
                (session) =>
                {
                    ITransaction tx = null;
              
                    try
                    {
                        tx = session.BeginTransaction();

                        // insert or update
                        if (patient.PatientId == -1)
                        {
                            // Numbering is per practice and laboratory: if practice 4 in
                            // laboratory 2 has patients up to 12, the new patient gets 13; a
                            // practice with no patients yields null and therefore 1; patients of
                            // other practices have no effect.
                            IQuery q = session.CreateQuery("SELECT MAX(p.PatientId) FROM Patient p WHERE p.Id.PracticeId =:practiceId AND p.Id.LaboratoryId=:labId");

                            q.SetInt32("labId", practice.Id.LaboratoryId);
                            q.SetInt32("practiceId", practice.PracticeId);


                            object nextId = q.UniqueResult();


                            // if null=> 1
                            patient.PatientId = (nextId != null) ? int.Parse(nextId.ToString()) + 1 : 1;

                        } else { 
                            // check if id is unique
                            IQuery q = session.CreateQuery("SELECT count(*) FROM Patient p WHERE p.Id.PracticeId=:practiceId AND p.Id.LaboratoryId=:labId  AND p.Id.PatientId=:patientId");
                        
                            q.SetInt32("practiceId", practice.PracticeId);
                            q.SetInt32("labId", practice.Id.LaboratoryId);
                            q.SetInt32("patientId", patient.PatientId);

                            // A caller-supplied id is accepted only if no patient in the same
                            // practice and laboratory already has it; the throw is caught below,
                            // rolled back and wrapped.
                            if (int.Parse(q.UniqueResult().ToString()) > 0)
                                throw new NonUniqueIdentifierException(Config.Translation["ErrorPatientNonUniqueId"]);
                         }
                        // The composite key is built only after the number is settled; its
                        // laboratory part is read from practice.Laboratory.
                        patient.Id =  new PatientIdentifier { PatientId = patient.PatientId, PracticeId = practice.PracticeId, LaboratoryId=practice.Laboratory.LaboratoryId};
                        session.Save(patient);
                        tx.Commit();
                    }
                    catch (Exception he)
                    {
                        // Every failure, including the duplicate-id check, is rolled back and
                        // rethrown as a DataAccessException with a translated message.
                        HibernateUtil.ErrorReportingHandleExceptionDuringTransactionWithRollback(he, tx, "Add Patient");
                        throw new DataAccessException(Config.Translation["ErrorAddingPatient"], he);
                    }
                    finally
                    {
                        tx?.Dispose();
                    }
                });
        }

       /// <summary>
        /// returns the patient list of a practice
        /// </summary>
        /// <returns>a Patient List of the practice in the laboratory </returns>
        public IList<Patient> GetPatientList(int practiceId, int laboratoryId)
        {
            return HibernateUtil.Instance.Invoke(
                    (session) =>
                    {
                        IList<Patient> patientList = new List<Patient>();
                        try
                        {
                            // Matches on the two key parts of Patient.Id and returns an empty list
                            // when the practice has no patients.
                            patientList = session.CreateQuery("From Patient p WHERE p.Id.PracticeId=:practiceId AND p.Id.LaboratoryId=:labId")
                            .SetInt32("practiceId", practiceId)
                            .SetInt32("labId", laboratoryId)
                            .List<Patient>();
                        }
                        catch (Exception he)
                        {
                            throw new DataAccessException(Config.Translation["ErrorGetPatientList"], he);
                        }
                        return patientList;
                    });
        }
     }
}
