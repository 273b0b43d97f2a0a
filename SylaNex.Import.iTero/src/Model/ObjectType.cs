/*
 * Names two object kinds, Surface (0) and Line (1), same as ObjectTypes.
 */
namespace SylaNex.Import.iTero.Model
{
  public enum ObjectType
  {
    Surface,
    Line,
  }
}
