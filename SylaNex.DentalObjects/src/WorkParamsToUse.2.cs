/*
 * Pairs a work-parameter source with a hash string, both freely settable.
 */
namespace SylaNex
{
	public class WorkParamsToUse
	{
		public SylaNex.WorkParamsSource Source { get; set; }
		public string Hash { get; set; }
	}
}
