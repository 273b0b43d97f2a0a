using System.Collections.Generic;
using System.IO;

namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// The work-parameter definition files of a setting: the file itself (name "default") and its variants named
    /// "&lt;base&gt;-&lt;name&gt;&lt;ext&gt;" beside it, e.g. WorkParamsDB.xml and WorkParamsDB-lab.xml give "default" and "lab".
    /// </summary>
    public static class WorkParamsHelper
    {
        /// <summary>
        /// Name and file of each existing definition file; the variants only with allowUserSelection, and the entry "?"
        /// (ask the user on start) with includeAskedUserEnabled when there is a choice. Null when no file exists.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetAvailWorkParams(string workParamsDB, bool allowUserSelection, bool includeAskedUserEnabled)
        {
            var result = new List<KeyValuePair<string, string>>();
            if (File.Exists(workParamsDB))
            {
                result.Add(new KeyValuePair<string, string>(GetNameFromFileName(workParamsDB), workParamsDB));
            }
            string dir = Path.GetDirectoryName(workParamsDB);
            if (allowUserSelection && Directory.Exists(dir))
            {
                var variants = Directory.GetFiles(dir, Path.GetFileNameWithoutExtension(workParamsDB) + "-*" + Path.GetExtension(workParamsDB));
                System.Array.Sort(variants);
                foreach (var file in variants)
                {
                    result.Add(new KeyValuePair<string, string>(GetNameFromFileName(file), file));
                }
            }
            if (includeAskedUserEnabled && result.Count > 1)
            {
                result.Add(new KeyValuePair<string, string>("?", workParamsDB));
            }
            return result.Count == 0 ? null : result;
        }

        /// <summary> "lab" for WorkParamsDB-lab.xml, "default" for a file name without a variant. </summary>
        public static string GetNameFromFileName(string fileName)
        {
            string name = Path.GetFileNameWithoutExtension(fileName);
            int dash = name.IndexOf('-');
            return dash < 0 || dash == name.Length - 1 ? "default" : name.Substring(dash + 1);
        }
    }
}
