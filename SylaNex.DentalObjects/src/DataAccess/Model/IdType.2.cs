/*
 * Identifier kinds with fixed values: Custom is -1, Assigned is 0.
 */
namespace SylaNex.DataAccess.Model
{
    public enum IdType
    {
        Custom = -1,
        Assigned = 0
    }
}
