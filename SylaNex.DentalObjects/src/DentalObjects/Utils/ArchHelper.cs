/*
 * Converts tooth identifiers to neighbouring tooth identifiers, parsing strings as integers and
 * leaving the numeric step and validity checks to ToothServices. Every method returns null for
 * unparsable input or an invalid result.
 */
using solverenScanManager;

namespace SylaNex.DentalObjects.Utils
{
	public static class ArchHelper
	{
		public static string GetMesialToothIdForTooth(string toothIdString)
		{
            var toothId = 0;
            if (!int.TryParse(toothIdString, out toothId))
				return null;

			// Quadrant is the tens digit: "34" gives 3 and steps with TOOTH_NUMBER_NEXT, while
			// "21" gives 2 and steps with TOOTH_NUMBER_PREV; the distal method uses the opposite
			// direction.
			int quadrantNumber = toothId / 10;

			if (quadrantNumber == 1 || quadrantNumber == 3)
			{
				//right hand side
				toothId = ToothServices.TOOTH_NUMBER_NEXT(toothId);
			}
			else
			{
				toothId = ToothServices.TOOTH_NUMBER_PREV(toothId);
			}

			// Only the result is validated here, not the input number.
			if (ToothServices.INVALID_TOOTH_NUMBER(toothId))
			{
				return null;
			}

			return toothId.ToString();
		}

		public static string GetDistalToothIdForTooth(string toothIdString)
        {
			int toothId = 0;
			if (!int.TryParse(toothIdString, out toothId))
				return null;

			int quadrantNumber = toothId / 10;

			if (quadrantNumber == 1 || quadrantNumber == 3)
			{
				//right hand side
				toothId = ToothServices.TOOTH_NUMBER_PREV(toothId);
			}
			else
			{
				toothId = ToothServices.TOOTH_NUMBER_NEXT(toothId);
			}

            if (ToothServices.INVALID_TOOTH_NUMBER(toothId))
			{
				return null;
			}

			return toothId.ToString();
		}

		/// <summary>
		/// Toothnumber that is increasing (for example 11=>12)
		/// </summary>
		public static string GetIncreasingNeighbourId(string toothId)
		{
			int i = 0;
			if (!int.TryParse(toothId, out i))
				return null;

			return GetIncreasingNeighbourId(i);
		}

		public static string GetIncreasingNeighbourId(int toothId)
        {
            // Unlike the mesial and distal helpers, these check the input number before stepping.
            if (ToothServices.INVALID_TOOTH_NUMBER(toothId))
			{
				return null;
			}

			toothId = ToothServices.TOOTH_NUMBER_NEXT(toothId);
            if (!ToothServices.INVALID_TOOTH_NUMBER(toothId))
			{
				return toothId.ToString();
			}

			return null;
		}

		/// <summary>
		/// Toothnumber that is decreasing (for example 11=>10)
		/// </summary>
		public static string GetDecreasingNeighbourId(string toothId)
		{
			int i = 0;
			if (!int.TryParse(toothId, out i))
				return null;

			return GetDecreasingNeighbourId(i);
		}

		public static string GetDecreasingNeighbourId(int toothId)
		{
			if (ToothServices.INVALID_TOOTH_NUMBER(toothId))
			{
				return null;
			}

			toothId = ToothServices.TOOTH_NUMBER_PREV(toothId);
            if (!ToothServices.INVALID_TOOTH_NUMBER(toothId))
			{
				return toothId.ToString();
			}

			return null;
		}
	}
}
