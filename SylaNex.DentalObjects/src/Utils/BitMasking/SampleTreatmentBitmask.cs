/*
 * Eight single-bit flag masks for sample treatments, distinct powers of two from 0x0001 to 0x0080,
 * so they combine without overlap in one Bitmask value.
 */
namespace SylaNex.Utils.BitMasking
{
    internal class SampleTreatmentBitmask : Bitmask
    {
        public const long UseArticulator = 0x0001;
        public const long IsUnread = 0x0002;
        public const long ShowCompletenessWarning = 0x0004;
        public const long EnforceHandleAsLocal = 0x0008;        
        public const long ProhibitUsageOfMaterialIconsFromDisk = 0x0010;
        public const long IsAutomaticallyImported = 0x0020;
        public const long IsImportedFromMyItero = 0x0040;
        public const long DueDateDateWithTimePrecession = 0x0080;
    }
}
