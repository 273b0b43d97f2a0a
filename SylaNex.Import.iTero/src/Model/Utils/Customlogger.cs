/*
 * Keeps a timestamped transcript of one import in memory and writes it whole to a file, also
 * sending each line to the ScanImport01 log; the buffer lock serializes appends and saves across
 * threads.
 */
using System;
using System.IO;
using System.Text;

namespace SylaNex.Import.iTero.Model.Utils
{
    /// <summary>
    /// Collects the lines of one import and writes them to the import log beside the case.
    /// </summary>
    public class Customlogger
    {
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger("ScanImport01");
        private readonly StringBuilder _lines = new StringBuilder();
        private readonly string _path;

        public Customlogger(string path)
        {
            _path = path;
        }

        public void AppendLine(string format, params object[] args)
        {
            // Without arguments the text is taken as is, so braces in it are not read as format
            // items.
            string line = args == null || args.Length == 0 ? format : string.Format(format, args);
            _log.Debug(line);
            lock (_lines)
                _lines.AppendLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + line);
        }

        public void AppendLineAndSave(string format, params object[] args)
        {
            AppendLine(format, args);
            // Each save overwrites the file with the full buffer, at the path given to the
            // constructor.
            Save(_path);
        }

        public void Save(string path)
        {
            try
            {
                lock (_lines)
                    File.WriteAllText(path, _lines.ToString());
            }
            catch (Exception e)
            {
                _log.Warn("Could not write import log " + path, e);
            }
        }
    }
}
