/*
 * Tells one jaw from both jaws; SingleJaw (0) is the default value.
 */
namespace SylaNex.Import.iTero.Model.Mappings
{
  public enum AntagonistJawTypes
  {
    SingleJaw,
    BothJaws
  }
}
