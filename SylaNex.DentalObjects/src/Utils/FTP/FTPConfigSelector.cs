using System;
using System.Collections.Generic;
using System.IO;

namespace SylaNex.Utils.FTP
{
    /// <summary>
    /// Finds the base config file plus keyword variants named "base-keyword.ext", e.g. "ftp.xml"
    /// and "ftp-lab.xml" give keywords "" and "lab".
    /// </summary>
    public class FTPConfigSelector
    {
        /// <summary>
        /// Returns null when the path cannot be parsed or the folder cannot be listed. Files that
        /// fail to load are left out.
        /// </summary>
        public static List<FTPConfigDescriptor> GetAvailFTPConfigDescriptors(string baseFile)
        {
            string dirName = null;
            string baseNameFile = null;
            string ext = null;
            try
            {
                dirName = Path.GetDirectoryName(baseFile);
                baseNameFile = Path.GetFileNameWithoutExtension(baseFile);
                ext = Path.GetExtension(baseFile);
            }
            catch
            {
                return null;
            }

            // determine config files
            string[] files = null;
            try
            {
                files = Directory.GetFiles(dirName, baseNameFile + "-*" + ext);
            }
            catch
            {
                return null;
            }

            // determine configs and keywords
            List<FTPConfigDescriptor> result = new List<FTPConfigDescriptor>();
            // The base file itself goes first, under the empty keyword.
            FTPConfigDescriptor fcd = FTPConfigDescriptor.LoadFromFile("", baseFile);
            if (fcd != null) {
                result.Add(fcd);
            }
            foreach (string file in files)
            {
                string keyword = ExtractKeywordFromFTPConfigFileName(baseNameFile + "-", file);
                if (keyword != null)
                {
                    fcd = FTPConfigDescriptor.LoadFromFile(keyword, file);
                    if (fcd != null) {
                        result.Add(fcd);
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Extrahiert aus einem Dateinamen ein eventuell in diesem Dateinamen enthaltenes Schlüsselwort.
        /// </summary>
        /// <param name="baseName">Prefix des Dateinamen, der dem eines eventuellen Schlüsselwortes vorangeht. (Alles was vor dem Schlüsselwort steht.)</param>
        /// <param name="fileName">Dateiname von dem das Schlüsselwort extrahiert werden soll.</param>
        /// <returns>wenn es gelingt, wird das extrahierte Schlüsselwort zurückgegeben, sonst 'null'.</returns>
        private static string ExtractKeywordFromFTPConfigFileName(string baseName, string fileName)
        {
            string keyword = null;

            // den Dateinamen ohne Pfad und Endung extrahieren
            try { keyword = Path.GetFileNameWithoutExtension(fileName); } catch { return null; }

            // Das Basisdateinamensteil des übergebenen Dateinamens abschneiden (nur wirksam, wenn im übergebenen Dateinamen keine Endung fehlt ...)
            if (keyword != null && keyword.StartsWith(baseName))
            {
                // A name that is exactly the prefix, like "ftp-", has no keyword and is rejected.
                if (keyword.Length > baseName.Length) {
                    keyword = keyword.Substring(baseName.Length);
                }
                else
                    return null;
            }

            return keyword;
        }

    }
}
