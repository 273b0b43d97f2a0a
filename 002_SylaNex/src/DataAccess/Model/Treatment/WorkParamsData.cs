using System.IO;
using System.IO.Compression;
using SylaNex.DentalObjects.Utils;

namespace SylaNex.DataAccess.Model.Treatment
{
    /// <summary>
    /// The raw content of a work-parameters definition (table workparamsdata), keyed by its hash,
    /// so treatments with the same definition share one row.
    /// </summary>
    public class WorkParamsData
    {
        protected WorkParamsData() { }

        public WorkParamsData(string hash, byte[] content)
        {
            Hash = hash;
            ContentRaw = content;
        }

        /// <summary>
        /// Builds the data for the given content, hashed as WorkParamsInfoHelper does.
        /// </summary>
        public static WorkParamsData FromBytes(byte[] content)
        {
            return new WorkParamsData(WorkParamsInfoHelper.ComputeBase64Hash(content), content);
        }

        public string Hash { get; private set; }

        /// <summary>
        /// The content as stored; it may be gzip-compressed.
        /// </summary>
        public byte[] ContentRaw { get; private set; }

        /// <summary>
        /// The content, decompressed when it is stored gzip-compressed.
        /// </summary>
        public byte[] ContentUnzipped
        {
            get
            {
                if (ContentRaw == null || ContentRaw.Length < 2 || ContentRaw[0] != 0x1f || ContentRaw[1] != 0x8b)
                {
                    return ContentRaw;
                }
                using var input = new GZipStream(new MemoryStream(ContentRaw), CompressionMode.Decompress);
                using var output = new MemoryStream();
                input.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
