/*
 * Persists patients whose identity is a composite of laboratory, practice and a per-practice
 * patient number. Inserts go through Save(Practice, Patient): AddPatient builds a patient and
 * calls it, and the single-argument Save first reloads the patient's practice through
 * DAOFactory.PracticeDAO and then delegates. Inside, an id of -1 is replaced by one above the
 * highest patient number in that practice, and any other id is checked for a duplicate before the
 * insert. Updates, name lookup and listing by practice each use their own session, closed in
 * finally, and failures come back wrapped in DataException or DataAccessException.
 */
using System;
using System.Collections.Generic;
using DentalConfig;
using SylaNex.DataAccess.Model;
using NHibernate;
using NHibernate.Exceptions;

namespace SylaNex.DataAccess.DAO
{
    class PatientDAOHibernate : GenericHibernateDAO<Patient, PatientIdentifier>, IPatientDAO
    {
        public void Update(Patient item)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            try
            {
                transaction = session.BeginTransaction();
                // Update treats the patient as already persisted and schedules an update, rather
                // than choosing between insert and update.
                session.Update(item);
                transaction.Commit();
            }
            catch (Exception x)
            {
                transaction.Rollback();
                throw new DataException("Error saving item", x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }

        /// <summary>
        /// Updates all the patients passed as parameter
        /// We need this because this object has way too many dependencies, and updating them is way easier this way
        /// </summary>
        /// <param name="items">Collection of items that are going to be updated</param>
        public void Update(IList<Patient> items)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            try
            {
                if (items == null)
                    throw new NullReferenceException("Items is null");

                // All patients are updated in one transaction, so one failing update rolls back
                // the others; a null list is rejected above, before the transaction begins.
                transaction = session.BeginTransaction();
                foreach (Object item in items)
                {
                    session.Update(item);
                }
                transaction.Commit();
            }
            catch (Exception x)
            {
                if (transaction != null)
                    transaction.Rollback();
                throw new DataException("Error saving item", x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }

        public Patient FindByFullName(string firstName, string lastName)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            Patient pat = null;
            try
            {
                transaction = session.BeginTransaction();

                IQuery q = session.CreateQuery("SELECT p FROM Patient p WHERE p.FirstName=:firstName AND p.LastName=:lastName");
                q.SetString("firstName", firstName);
                q.SetString("lastName", lastName);

                // UniqueResult returns null when no patient has this exact first and last name and
                // throws when more than one does; that exception is then wrapped in a
                // DataException.
                pat = q.UniqueResult<Patient>();

                transaction.Commit();
            }
            catch (Exception x)
            {
                transaction.Rollback();
                throw new DataException("Error looking up name", x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }

            return pat;
        }


        /// <summary>
        /// Adds a new patient to the specified practice
        /// </summary>
        /// <param name="practice">Practice (and Lab) to which the patient belongs to</param>
        /// <param name="patientFirstName">First name of the patient</param>
        /// <param name="patientLastName">Last name of the patient</param>
        /// <param name="dateOfBirth"></param>
        /// <returns></returns>
        public Patient AddPatient(Practice practice, string patientFirstName, string patientLastName, DateTime? dateOfBirth)
        {
            try
            {
                // -1 is the marker that makes Save(Practice, Patient) generate the patient number.
                return AddPatient(practice, -1, patientFirstName, patientLastName, dateOfBirth);
            }
            catch (Exception)
            {
                // Rethrows unchanged, keeping the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Adds a new patient to the specified practice
        /// </summary>
        /// <param name="practice">Practice (and Lab) to which the patient belongs to</param>
        /// <param name="customId"> </param>
        /// <param name="patientFirstName">First name of the patient</param>
        /// <param name="patientLastName">Last name of the patient</param>
        /// <param name="dateOfBirth"></param>
        /// <returns></returns>
        public Patient AddPatient(Practice practice, int customId, string patientFirstName, string patientLastName, DateTime? dateOfBirth)
        {
            try
            {
                Patient patient = new Patient
                {
                    PatientId = customId,
                    FirstName = patientFirstName,
                    LastName = patientLastName,
                    Practice = practice,
                    DateOfBirth = dateOfBirth
                };

                // Save sets PatientId and the composite Id on this same instance, so the returned
                // patient carries the number it was stored under.
                Save(practice, patient);
                return patient;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override void Save(Patient item)
        {
            // Reloads the practice by its laboratory and practice ids, so the patient is linked to
            // the stored practice rather than to the instance it carries; item.Practice and its Id
            // must be set.
            Save(DAOFactory.PracticeDAO.GetItem(new PracticeIdentifier(item.Practice.Id.LaboratoryId, item.Practice.Id.PracticeId)), item);
        }

        public void Save(Practice practice, Patient patient)
        {
            // The practice is assigned before the transaction begins, so it stays on the patient
            // even if the insert fails.
            patient.Practice = practice;
            ISession session = HibernateUtil.Instance.GetSession();
            ITransaction transaction = null;
            try
            {
                transaction = session.BeginTransaction();

                // Patient numbers are scoped to one practice within one laboratory, so both the
                // maximum and the duplicate check filter on both ids.
                if (patient.PatientId == -1)
                {
                    //Calculate the autoincrement depending on the biggest existing value for the given practice
                    IQuery q = session.CreateQuery("SELECT MAX(p.PatientId) FROM Patient p WHERE p.Id.PracticeId =:practiceId AND p.Id.LaboratoryId=:labId");
                    q.SetInt32("labId", practice.Id.LaboratoryId);
                    q.SetInt32("practiceId", practice.PracticeId);

                    object maximo = q.UniqueResult();

                    // A practice with no patients gives a null MAX and so number 1; with patients
                    // numbered up to 12 the new one gets 13.
                    patient.PatientId = maximo == null ? 1 : int.Parse(maximo.ToString()) + 1;
                }
                else
                {
                    IQuery q = session.CreateQuery("SELECT count(*) FROM Patient p WHERE p.Id.PracticeId=:practiceId AND p.Id.LaboratoryId=:labId  AND p.Id.PatientId=:patientId");
                    q.SetInt32("practiceId", practice.PracticeId);
                    q.SetInt32("labId", practice.Id.LaboratoryId);
                    q.SetInt32("patientId", patient.PatientId);

                    // Count comes back as a long; a positive count means the number is taken in
                    // this practice, and the exception thrown here is wrapped below in a
                    // DataAccessException.
                    if (int.Parse(((long)q.UniqueResult()).ToString()) > 0)
                    {
                        throw new NonUniqueIdentifierException(ConfigBase.Translation["ErrorPatientNonUniqueId"]);
                    }
                }

                // The composite key is filled once the number is settled, taking the laboratory id
                // from practice.Laboratory, which must therefore be loaded.
                patient.Id = new PatientIdentifier
                {
                    PatientId = patient.PatientId,
                    PracticeId = practice.PracticeId,
                    LaboratoryId = practice.Laboratory.LaboratoryId
                };

                // Save inserts; together with the duplicate check above, an existing key ends in
                // an exception instead of an overwrite.
                session.Save(patient);
                transaction.Commit();
            }
            catch (Exception x)
            {
                transaction.Rollback();
                throw new DataAccessException(ConfigBase.Translation["ErrorAddingPatient"], x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }
        }

        public IList<Patient> GetPatientList(int practiceId, int laboratoryId)
        {
            ISession session = HibernateUtil.Instance.GetSession();
            IList<Patient> patientList = new List<Patient>();
            try
            {
                // Runs without a transaction; a practice with no patients gives an empty list, and
                // the list is read before the session is closed.
                patientList = session.CreateQuery("From Patient p WHERE p.Id.PracticeId=:practiceId AND p.Id.LaboratoryId=:labId")
                                 .SetInt32("practiceId", practiceId)
                                 .SetInt32("labId", laboratoryId)
                                 .List<Patient>();


            }
            catch (Exception x)
            {
                throw new DataAccessException(ConfigBase.Translation["ErrorGetPatientList"], x);
            }
            finally
            {
                HibernateUtil.Instance.CloseSession();
            }

            return patientList;
        }
    }
}
