/*
 * Four non-overlapping flag masks for work types, bits 0x1 through 0x8, which combine in one
 * value.
 */
namespace SylaNex.Utils.BitMasking
{
    internal class WorkTypeBitmask : Bitmask
    {
        public const long ConnectorPossible = 0x0001;
        public const long AutoConnector = 0x0002;
        public const long SeparateGingivaScanPossible = 0x0004;
        public const long ImplantPossible = 0x0008;
    }
}
