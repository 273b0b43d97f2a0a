/*
 * Holds patient values read from a project file; PatientId defaults to zero and the others to
 * null.
 */
using System;

namespace SylaNex.Persister.Loader
{
	public class PatientBase
	{
		public int PatientId { get; set; }

		public Guid? PatientGuid { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public DateTime? DateOfBirth { get; set; }
	}
}
