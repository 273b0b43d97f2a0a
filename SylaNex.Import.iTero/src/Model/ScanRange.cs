/*
 * Pairs a tooth range for the upper arch with one for the lower arch.
 */
namespace SylaNex.Import.iTero.Model
{
	public class ScanRange
	{
		public TeethRange UpperRange { get; set; }
		public TeethRange LowerRange { get; set; }
	}
}
