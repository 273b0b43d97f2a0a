using log4net;

using SylaNex.XSDGeneration;
using SylaNex.Common.Exceptions;
using SylaNex.Common.AppEnums;
using SylaNex.Persister.Persisters;
using SylaNex.DataAccess.DAO;
using SylaNex.DataAccess.DAO.Treatment;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.Persister.Common.NotificationErrors;

namespace SylaNex.Persister.Common.DBPersister
{
	/// <summary>
	/// Is used as a singleton, thus the static variable.
	/// You need a reference to an instance of the Writer you
	/// need in order to get the LastError property if an exception is caught.
	/// </summary>
	public class TreatmentDBWriter : ITreatmentPersister
	{
		private static TreatmentDBWriter theWriter;

		public string LastNotification
		{
			get { return _lastNotification; }
		}

		public string LastError
		{
			get { return _lastError; }
		}

		private string _lastError = "";
		private string _lastNotification = "";

		private TreatmentDBWriter()
		{
			
		}

		/// <summary>
		/// The writer is created lazily on the first call and the same instance is returned
		/// afterwards.
		/// </summary>
		public static TreatmentDBWriter GetInstance()
		{
			if (theWriter == null)
			{
				theWriter = new TreatmentDBWriter();
			}
			return theWriter;
		}

		/// <summary>
		/// Error and notification are reset first so that text from an earlier call never remains.
		/// DAO exceptions propagate to the caller, so true means Save did not throw.
		/// </summary>
		public bool Save(Treatment treatment)
		{
			_lastError = string.Empty;
			_lastNotification = string.Empty;

			// A new DAO is created on every call. The cast picks the IGenericDAO Save overload.
			TreatmentDAOHibernate dao = new TreatmentDAOHibernate();
			((IGenericDAO<Treatment, long>)dao).Save(treatment);

			return true;
		}

		/// <summary>
		/// Update and Save behave the same way.
		/// </summary>
		public bool Update(Treatment treatment)
		{
			return Save(treatment);
		}
	}
}
