using System.Collections.Generic;
using System.Linq;

namespace SylaNex.Import.iTero.Model.Utils
{
    /// <summary>
    /// Groups teeth by a piece of information (a material, a shade, ...) in the order first seen,
    /// for the notes.
    /// </summary>
    public class ToothInfo2ToTeethCache
    {
        private readonly List<KeyValuePair<string, List<string>>> _entries = new List<KeyValuePair<string, List<string>>>();

        public void AddToothInfoToothPair(string info, string tooth)
        {
            var entry = _entries.FirstOrDefault(e => e.Key == info);
            if (entry.Value == null)
            {
                entry = new KeyValuePair<string, List<string>>(info, new List<string>());
                _entries.Add(entry);
            }
            if (!entry.Value.Contains(tooth))
                entry.Value.Add(tooth);
        }

        public IEnumerable<string> GetToothInfos() => _entries.Select(e => e.Key);

        public IList<string> GetTeethForToothInfo(string info) => _entries.First(e => e.Key == info).Value;

        public bool IsEmpty => _entries.Count == 0;
    }
}
