using System.Xml.Linq;

namespace SylaNex.Utils.FTP
{
    /// <summary>
    /// One FTP upload configuration file and the keyword it is chosen by ("" for the base file).
    /// </summary>
    public class FTPConfigDescriptor
    {
        public string Keyword { get; private set; }

        public string FileName { get; private set; }

        public XDocument Content { get; private set; }

        /// <summary>
        /// Returns null when the file cannot be read as XML.
        /// </summary>
        public static FTPConfigDescriptor LoadFromFile(string keyword, string file)
        {
            try
            {
                return new FTPConfigDescriptor { Keyword = keyword, FileName = file, Content = XDocument.Load(file) };
            }
            catch
            {
                return null;
            }
        }
    }
}
