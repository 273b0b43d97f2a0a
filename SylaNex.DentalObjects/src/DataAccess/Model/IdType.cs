/*
 * Custom is -1 and Assigned is 0, so an uninitialized IdType field reads as Assigned.
 */
namespace SylaNex.DataAccess.Model
{
    public enum IdType
    {
        Custom = -1,
        Assigned = 0
    }
}
