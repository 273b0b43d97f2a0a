using System;
using System.IO;
using System.Security.Cryptography;
using DentalConfig.Crypto;
using SylaNex.DataAccess.Model;

namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// Opens work-parameter definitions from a file or from bytes, and hashes and checks their content.
    /// </summary>
    public static class WorkParamsInfoHelper
    {
        /// <summary> The MD5 hash of the content, which identifies a definition set. </summary>
        public static byte[] ComputeHash(byte[] content)
        {
            return MD5.HashData(content);
        }

        public static string ComputeBase64Hash(byte[] content)
        {
            return Convert.ToBase64String(ComputeHash(content));
        }

        public static WorkParamsInfo FromFile(string fileName, bool createIfNotFound, bool needWriteAccess)
        {
            return WorkParamsInfoLocal.FromFile(fileName, createIfNotFound, needWriteAccess);
        }

        public static WorkParamsInfo FromBytes(byte[] content)
        {
            return WorkParamsInfoLocalImport.FromBytes(content);
        }

        /// <summary> Checks the signature of the content where the OEM signature demands one. </summary>
        public static bool CheckSignature(byte[] content)
        {
            return XMLSignatures.XMLSignatureCheckWithRef(content, WorkParamsInfo._marker);
        }

        /// <summary>
        /// Reads the history id from a uri of WorkParamsInfo.ToUriString: the user of a
        /// "dentalshare://user?hash=..&amp;description=..." uri, else the name of the local file.
        /// </summary>
        public static WorkParams.WorkParamsDescriptorMeta GetWorkParamsInfoHistoryId(string uri)
        {
            if (uri != null && uri.StartsWith("dentalshare://", StringComparison.OrdinalIgnoreCase))
            {
                string rest = uri.Substring("dentalshare://".Length);
                int q = rest.IndexOf('?');
                string user = q < 0 ? rest : rest.Substring(0, q);
                string description = null;
                foreach (var part in (q < 0 ? "" : rest.Substring(q + 1)).Split('&'))
                {
                    if (part.StartsWith("description="))
                        description = Uri.UnescapeDataString(part.Substring("description=".Length));
                }
                return new WorkParams.WorkParamsDescriptorDentalShareMeta { HistoryId = user, Username = user, Description = string.IsNullOrEmpty(description) ? null : description };
            }
            string historyId = WorkParamsInfoLocal.GetHistoryId(uri);
            return new WorkParams.WorkPamsDescriptorLocalMeta { HistoryId = historyId, Description = historyId };
        }

        /// <summary> Throws when the content is no work-parameter document. </summary>
        public static void VerifyContent(byte[] content)
        {
            using (var reader = new StreamReader(new MemoryStream(content)))
            {
                XRootNamespace.Load(reader);
            }
        }
    }
}
