/*
 * Undefined is first and therefore 0, so an uninitialized field of this type reads as Undefined.
 */
namespace SylaNex.DataAccess.Model.Treatment.Parameters
{
    public enum NumericToothWorkParameterType
    {
        Undefined,
        Ranged,
        Enumerative
    };
}
