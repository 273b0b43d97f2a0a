using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace DentalConfig.Crypto
{
    /// <summary>
    /// Checks the XML-DSig signature of a configuration file with the OEM public key. A file is checked only when
    /// a public key is configured and its name is among the OEM signature's file names; otherwise it passes.
    /// </summary>
    public static class XMLSignatures
    {
        public static bool XMLSignatureCheckWithRef(string fileName, string marker, bool passIfFileNotFound)
        {
            if (!IsCheckRequired(marker))
            {
                return true;
            }
            if (!File.Exists(fileName))
            {
                return passIfFileNotFound;
            }
            return XMLSignatureCheckWithRef(File.ReadAllBytes(fileName), marker);
        }

        /// <summary>
        /// The content passes when it holds exactly one signature, that signature references the whole document
        /// and it verifies with the public key.
        /// </summary>
        public static bool XMLSignatureCheckWithRef(byte[] content, string marker)
        {
            if (!IsCheckRequired(marker))
            {
                return true;
            }
            try
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                using (var stream = new MemoryStream(content))
                {
                    doc.Load(stream);
                }
                var signatures = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
                if (signatures.Count != 1)
                {
                    return false;
                }
                var signedXml = new SignedXml(doc);
                signedXml.LoadXml((XmlElement)signatures[0]);
                if (!signedXml.SignedInfo.References.Cast<Reference>().Any(r => r.Uri == ""))
                {
                    return false;
                }
                using (var rsa = RSA.Create())
                {
                    rsa.FromXmlString(OEMSignature.PublicKey);
                    return signedXml.CheckSignature(rsa);
                }
            }
            catch (Exception ex) when (ex is XmlException || ex is CryptographicException)
            {
                ErrorReporting.AddSessionEvent("Signature check failed for " + marker + ": " + ex.Message);
                return false;
            }
        }

        private static bool IsCheckRequired(string marker)
        {
            return !string.IsNullOrEmpty(OEMSignature.PublicKey)
                && OEMSignature.FileNames != null
                && OEMSignature.FileNames.Contains(marker, StringComparer.InvariantCultureIgnoreCase);
        }
    }
}
