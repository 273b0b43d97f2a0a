/*
 * Supplies database-backed default lookups for an existing treatment, a practice, a patient list
 * and a technician. Each lookup checks Hibernate initialization before it calls its DAO. A
 * separate helper inspects a project file to decide whether the recipient material configuration
 * applies. The builder uses the four delegates as its defaults.
 */
using System;
using SylaNex.DentalObjects;
using SylaNex.DentalObjects.Utils;
using SylaNex.DataAccess;
using SylaNex.DataAccess.DAO;
using SylaNex.DataAccess.Model;
using Patient = SylaNex.DataAccess.Model.Patient;
using Practice = SylaNex.DataAccess.Model.Practice;
using Technician = SylaNex.DataAccess.Model.Technician;

namespace SylaNex.Persister.Loader
{
	public class DentalProjectLoadHelper
	{
		public static readonly ExistingTreatmentDelegate GetExistingTreatmentFromDatabaseDelegate = delegate(InMemoryLog<DentalProjectLoaderError> progressLog, Guid treatmentGuid)
		{
			// Runs before the DAO call, so an uninitialized Hibernate is reported in the log and
			// raised as HibernateNotInitializedException before any DAO is touched.
			DatabaseInitializationCheck(progressLog);
			return DAOFactory.TreatmentDAO.GetTreatmentByProjectGUID(treatmentGuid);
		};

		public static readonly GetPracticeDelegate GetPracticeFromDatabaseDelegate = delegate(InMemoryLog<DentalProjectLoaderError> progressLog, PracticeIdentifier practiceId, PracticeBase practiceInfos)
		{
			DatabaseInitializationCheck(progressLog);
			return DAOFactory.PracticeDAO.GetItem(practiceId);
		};

		public static readonly GetPatientListDelegate GetPatientListFromDatabaseDelegate = delegate(InMemoryLog<DentalProjectLoaderError> progressLog, int practiceId, int laboratoryId, PatientBase patientInfos)
		{
			DatabaseInitializationCheck(progressLog);
			return DAOFactory.PatientDAO.GetPatientList(practiceId, laboratoryId);
		};

		public static readonly GetTechnicianDelegate GetTechnicianFromDatabaseDelegate = delegate(InMemoryLog<DentalProjectLoaderError> progressLog, TechnicianIdentifier id, TechnicianBase technicianInfos)
		{
			DatabaseInitializationCheck(progressLog);
			return DAOFactory.TechnicianDAO.GetItem(id);
		};

		/// <summary>
		/// The attribute wins when present: "true" in any casing gives true, and any other value
		/// gives false. Without the attribute, the result is true only when /Treatment/Teeth has no
		/// first Tooth, so a project with teeth and no attribute gives false. File and XML errors
		/// propagate to the caller.
		/// </summary>
		public static bool IsUseRecipientMaterialConfiguration(string projectFileName)
		{
			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			using (System.IO.FileStream inStream = new System.IO.FileStream(projectFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
			{
				xmlDocument.Load(inStream);
			}
			// Resolves to the absolute XPath /Treatment/@UseRecipientMaterialConfiguration, so
			// only a root Treatment element counts.
			System.Xml.XmlNode xmlNode = xmlDocument.DocumentElement.SelectSingleNode($"/Treatment/@{"UseRecipientMaterialConfiguration"}");
			if (xmlNode != null)
			{
				return "true".Equals(xmlNode.Value, StringComparison.InvariantCultureIgnoreCase);
			}
			xmlNode = xmlDocument.DocumentElement.SelectSingleNode("/Treatment/Teeth/Tooth[1]");
			if (xmlNode == null)
			{
				return true;
			}
			return false;
		}

		private static void DatabaseInitializationCheck(InMemoryLog<DentalProjectLoaderError> progressLog)
		{
			if (!HibernateUtil.Instance.IsInitialized)
			{
				// The log may be null; the exception is thrown either way.
				progressLog?.Error("HibernateUtil not initialized.", DentalProjectLoaderError.Unknown);
				throw new HibernateNotInitializedException();
			}
		}
	}
}
