/*
 * Source kinds with explicit numbers, so each value stays fixed regardless of member order;
 * Unknown sits apart at 999.
 */
namespace SylaNex.DataAccess.Model
{
    public enum AdditionalAddressesSourceType
    {
        LocalAddress = 1,
        DentalShareAddress = 2,

        Unknown = 999,
    }
}
