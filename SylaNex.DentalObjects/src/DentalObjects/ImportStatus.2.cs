/*
 * Import outcome: undefined, success, success with warnings, user abort or error.
 */
namespace SylaNex.DentalObjects
{
    public enum ImportStatus
    {
        Undefined,
        SuccessfullyImported,
        ImportedWithWarnings,
        AbortedByUser,
        Error,
    }
}
