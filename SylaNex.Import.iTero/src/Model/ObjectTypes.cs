/*
 * Names two object kinds, Surface (0) and Line (1), same as ObjectType.
 */
namespace SylaNex.Import.iTero.Model
{
  public enum ObjectTypes
  {
    Surface,
    Line
  }
}
