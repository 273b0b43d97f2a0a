/*
 * Constant placeholder strings, each a percent sign followed by one or two letters, for
 * substitution into path templates.
 */
namespace SylaNex.DentalObjects
{
	public class PathTemplatePlaceholders
	{
		public const string Date = "%d";
		public const string PracticeId = "%n";
		public const string PracticeName = "%p";
		public const string PatientFirstName = "%f";
		public const string PatientLastName = "%l";
		public const string Country = "%c";
		public const string TrayNo = "%s";
		public const string Language = "%a";
		public const string ToothColor = "%tc";
	}
}
