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
