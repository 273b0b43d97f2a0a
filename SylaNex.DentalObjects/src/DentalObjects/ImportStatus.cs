/*
 * Outcome of an import; Undefined is first and therefore the default.
 */
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.DentalObjects
{
    public enum ImportStatus
    {
        Undefined,
        SuccessfullyImported,
        ImportedWithWarnings,
        AbortedByUser,
        Error
    }
}
