/*
 * Names the two jaws; by default Upper is 0, Lower is 1.
 */
namespace SylaNex.Import.iTero.Model
{
  public enum JawType
  {
    Upper, 
    Lower
  }
}
