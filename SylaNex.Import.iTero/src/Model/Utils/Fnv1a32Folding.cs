/*
 * Computes a 32-bit FNV-1a hash through the HashAlgorithm interface, so it works with ComputeHash
 * and streams; the state is one running value that Initialize resets.
 */
using System.Security.Cryptography;

namespace SylaNex.Import.iTero.Model.Utils
{
    /// <summary>
    /// 32-bit FNV-1a hash of the input bytes.
    /// </summary>
    public class Fnv1a32Folding : HashAlgorithm
    {
        private uint _hash;

        public Fnv1a32Folding()
        {
            HashSizeValue = 32;
            Initialize();
        }

        public override void Initialize()
        {
            _hash = 2166136261;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (int i = ibStart; i < ibStart + cbSize; i++)
                _hash = unchecked((_hash ^ array[i]) * 16777619);
        }

        protected override byte[] HashFinal()
        {
            // The bytes come in BitConverter's platform byte order, which is little-endian on most
            // machines.
            return System.BitConverter.GetBytes(_hash);
        }
    }
}
