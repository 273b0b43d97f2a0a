/*
 * Splits free-text patient names into first and last parts, builds a display name from given and
 * family names, and resolves a name to a stored patient of a practice or to a new unsaved one.
 * Name lookup relies on ParsePatientNames, so both use the same split rules.
 */
using static SylaNex.DataAccess.DAOFactory;
using SylaNex.DataAccess.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SylaNex.DentalObjects.Utils
{
	public class PatientUtil
	{
		/// <summary>
		/// Index 0 holds the first name and index 1 the last name. "Family, Given" gives
		/// ["Given","Family"], "Given Middle Family" gives ["Given Middle","Family"], and a single
		/// word "Family" gives ["","Family"]. A null input throws from Regex.Replace.
		/// </summary>
		public static String[] ParsePatientNames(String longName)
		{
			String[] tabName = new String[] { String.Empty, String.Empty };
			String tmpName = longName;

			// Only runs of space characters collapse to one; tabs and leading or trailing spaces
			// stay as they are.
			tmpName = Regex.Replace(tmpName, "[ ]+", " ", RegexOptions.None);

			int nIndex = -1;
			if (tmpName.Contains(","))
			{
				// Splitting at the last comma keeps any earlier commas inside the last-name part.
				nIndex = tmpName.LastIndexOf(',');
				tabName[1] = tmpName.Substring(0, nIndex); //LastName
				tabName[0] = tmpName.Substring(nIndex + 1).TrimStart(); //FirstName
			}
			else
			{
				nIndex = tmpName.LastIndexOf(' ');
				if (nIndex > -1)
				{
					tabName[0] = tmpName.Substring(0, nIndex); //FirstName
					tabName[1] = tmpName.Substring(nIndex + 1); //LastName
				}
				else
				{
					tabName[1] = tmpName; //LastName
				}
			}
			return tabName;
		}

		public static string GenerateName(string givenName, string familyName, string fallbackName)
		{
			// Both trims remove the separator when a part is empty. Family "Family" with an empty
			// given name gives "Family, ", then "Family,", then "Family". If both are empty, ","
			// becomes "" and the fallback is used.
			string full = (familyName + ", " + givenName).Trim().Trim(',').Trim();

			if(String.IsNullOrEmpty(full)) {
				full = fallbackName;
			}

			return full;
		}

		public static Patient GetPatientFromDatabaseOrGetNewFromName(Practice practice, string patientName)
		{
			string[] names = ParsePatientNames(patientName ?? String.Empty);

			// given name and family name map rather directly to given/first name and family/last name
			IList<Patient> patients = PatientDAO.GetPatientList(practice.Id.PracticeId, practice.Laboratory.LaboratoryId)
				.Where(patient => String.Equals(patient.LastName, names[1], StringComparison.InvariantCultureIgnoreCase) && String.Equals(patient.FirstName, names[0], StringComparison.InvariantCultureIgnoreCase))
				.ToList();
			// Only exactly one case-insensitive match on both name parts counts; zero or several
			// matches fall through.
			if(patients.Count == 1)
			{
				return patients[0];
			}

			// when there is no single match, return a new, in-memory patient
			if(patientName != null && patientName != String.Empty)
			{
				return new Patient() {
					FirstName = names[0],
					LastName = names[1],
					Practice = practice
				};
			}
			return null;
		}
	}
}
