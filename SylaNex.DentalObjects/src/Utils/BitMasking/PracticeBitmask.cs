/*
 * A single flag mask for practices, marking that data completion is required.
 */
namespace SylaNex.Utils.BitMasking
{
    public class PracticeBitmask : Bitmask
    {
        public const long DataCompletionRequired = 0x01;
    }
}
