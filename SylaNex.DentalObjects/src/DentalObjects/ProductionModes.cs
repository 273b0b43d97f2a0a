/*
 * Production mode choice; Patient is first and so the default.
 */
namespace SylaNex.DentalObjects
{
    public enum ProductionModes
    {
        Patient,
        MultiDie
    }
}
