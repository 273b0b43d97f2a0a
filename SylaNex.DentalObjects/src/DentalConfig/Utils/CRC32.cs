using System.Text;

namespace DentalConfig.Utils
{
    /// <summary>
    /// CRC-32 of a text (its UTF-8 bytes), computed by System.IO.Hashing.
    /// </summary>
    public class CRC32
    {
        public byte[] ComputeHash(string text)
        {
            return System.IO.Hashing.Crc32.Hash(Encoding.UTF8.GetBytes(text));
        }
    }
}
