/*
 * A single flag mask for tooth work, the mesial connector bit.
 */
namespace SylaNex.Utils.BitMasking
{
    internal class ToothWorkBitmask : Bitmask
    {
        public const long MesialConnector = 0x1;
    }
}
