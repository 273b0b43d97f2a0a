/*
 * Lists four subtypes, Jaw, Die, Crown and Margin, valued 0 to 3.
 */
namespace SylaNex.Import.iTero.Model
{
  public enum SubType
  {
    Jaw,
    Die,
    Crown,
    Margin
  }
}
