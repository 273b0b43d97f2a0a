/*
 * Holds the practice id, name and email read from a project file.
 */
namespace SylaNex.Persister.Loader
{
	public class PracticeBase
	{
		public int PracticeId { get; set; }

		public string PracticeName { get; set; }

		public string PracticeEmail { get; set; }
	}
}
