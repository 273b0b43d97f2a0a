/*
 * Encodes a byte array as unpadded Base32 by shifting each byte into an integer bit buffer and
 * emitting five bits at a time from its highest unread bits.
 */
using System.Text;

namespace DentalConfig.Utils
{
    public static class Base32Extensions
    {
        private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        /// <summary> Base32 text of the bytes (RFC 4648 alphabet, without padding). </summary>
        public static string ToBase32String(this byte[] data)
        {
            // Capacity is ceil(bits / 5), the exact output length.
            var sb = new StringBuilder((data.Length * 8 + 4) / 5);
            int buffer = 0, bits = 0;
            foreach (var b in data)
            {
                buffer = (buffer << 8) | b;
                bits += 8;
                while (bits >= 5)
                {
                    bits -= 5;
                    sb.Append(Alphabet[(buffer >> bits) & 31]);
                }
            }
            // Leftover bits are left-aligned and zero-filled: byte 0xFF emits index 31 ('7'), then
            // 111 becomes 11100 = 28 ('4'), giving "74".
            if (bits > 0)
            {
                sb.Append(Alphabet[(buffer << (5 - bits)) & 31]);
            }
            return sb.ToString();
        }
    }
}
