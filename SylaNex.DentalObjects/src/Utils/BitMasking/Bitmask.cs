/*
 * Holds a long of flags that subclasses name as constants; positions are mask values, not bit
 * indexes.
 */
namespace SylaNex.Utils.BitMasking
{
    public abstract class Bitmask
    {
        protected long m_Value = 0;
        public long Value { get { return m_Value; } set { m_Value = value; } }

        public void SetOn(long position)
        {
            m_Value = position | m_Value;
        }

        public void SetOff(long position)
        {
            m_Value &= ~position;
        }
        
        public bool IsOn(long position)
        {
            // A multi-bit mask counts as on only if all its bits are set: value 0x1 with mask 0x3
            // gives false.
            return (m_Value & position) == position;
        }
    }
}
