/*
 * Flag masks for parameters: hidden from the user, and advanced.
 */
namespace SylaNex.Utils.BitMasking
{
    internal class ParameterBitmask : Bitmask
    {
        public const long HiddenFromUser = 0x01;
        public const long AdvancedParameter = 0x02;
    }
}
