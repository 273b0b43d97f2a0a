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

        /// <summary>
        /// The data for the given (uncompressed) content and its hash; the content is kept as an LZMA archive.
        /// </summary>
        public WorkParamsData(string hash, byte[] content)
        {
            Hash = hash;
            ContentRaw = StringUtils.CompressData(content, true);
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
        /// The content as stored: an LZMA archive (StringUtils), as project files embed it in Base64.
        /// </summary>
        public byte[] ContentRaw { get; private set; }

        /// <summary>
        /// The uncompressed content.
        /// </summary>
        public byte[] ContentUnzipped
        {
            get { return StringUtils.ConvertArchiveToBytes(ContentRaw, true); }
        }
    }
}
