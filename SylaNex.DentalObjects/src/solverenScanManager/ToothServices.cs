namespace solverenScanManager
{
	public enum Jaws
	{
		Upper,
		Lower,
		Maxilla,
		Mandibula
	}

	/// <summary>
	/// FDI tooth numbers (11-48). The extended number is the position along the arch: the upper jaw from 18 over 11 and 21
	/// to 28 (1-16), the lower jaw from 38 over 31 and 41 to 48 (17-32); NEXT and PREV walk along it within one jaw.
	/// </summary>
	public static class ToothServices
	{
		private static readonly int[] Upper = { 18, 17, 16, 15, 14, 13, 12, 11, 21, 22, 23, 24, 25, 26, 27, 28 };
		private static readonly int[] Lower = { 38, 37, 36, 35, 34, 33, 32, 31, 41, 42, 43, 44, 45, 46, 47, 48 };

		public static bool VALID_TOOTH_NUMBER(int toothNumber)
		{
			return toothNumber / 10 >= 1 && toothNumber / 10 <= 4 && toothNumber % 10 >= 1 && toothNumber % 10 <= 8;
		}

		public static bool INVALID_TOOTH_NUMBER(int toothNumber)
		{
			return !VALID_TOOTH_NUMBER(toothNumber);
		}

		public static bool? TOOTH_NUMBER_IS_UPPER_JAW(int toothNumber)
		{
			if (INVALID_TOOTH_NUMBER(toothNumber))
				return null;
			return toothNumber / 10 <= 2;
		}

		/// <summary>Position along the arch (1-32), 0 for an invalid number.</summary>
		public static int TOOTH_NUMBER_TO_EXTENDED(int toothNumber)
		{
			int i = Array.IndexOf(Upper, toothNumber);
			if (i >= 0)
				return i + 1;
			i = Array.IndexOf(Lower, toothNumber);
			return i >= 0 ? i + 17 : 0;
		}

		public static int TOOTH_NUMBER_NEXT(int toothNumber)
		{
			return Step(toothNumber, 1);
		}

		public static int TOOTH_NUMBER_PREV(int toothNumber)
		{
			return Step(toothNumber, -1);
		}

		// Returns 0 (invalid) beyond the end of the jaw.
		private static int Step(int toothNumber, int direction)
		{
			bool? upper = TOOTH_NUMBER_IS_UPPER_JAW(toothNumber);
			if (!upper.HasValue)
				return 0;
			int[] jaw = upper.Value ? Upper : Lower;
			int i = Array.IndexOf(jaw, toothNumber) + direction;
			return i >= 0 && i < jaw.Length ? jaw[i] : 0;
		}

		/// <summary>The tooth numbers of a jaw along the arch; without the wisdom teeth (x8) if asked.</summary>
		public static List<string> GetTeethInJaw(Jaws jaw, bool withoutWisdomTeeth)
		{
			int[] teeth = jaw == Jaws.Upper || jaw == Jaws.Maxilla ? Upper : Lower;
			return teeth.Where(t => !withoutWisdomTeeth || t % 10 != 8).Select(t => t.ToString()).ToList();
		}

		public static Jaws GetJawForTooth(string toothId)
		{
			int.TryParse(toothId, out int toothNumber);
			return TOOTH_NUMBER_IS_UPPER_JAW(toothNumber) == false ? Jaws.Lower : Jaws.Upper;
		}
	}
}
