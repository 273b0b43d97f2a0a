/*
 * Enumerates three rule identifiers, Rule1 to Rule3, valued 0 to 2 by default.
 */
namespace SylaNex.Import.iTero.Model.Mappings
{
  public enum Rules
  {
    Rule1,
    Rule2,
    Rule3
  }
}
