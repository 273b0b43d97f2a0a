using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.DentalObjects.Utils.Comparer
{
    /// <summary>
    /// Sorts the work definitions of a work type by their material, in the order of a list of
    /// material ShortNames; materials not in the list follow, by ShortName.
    /// </summary>
    public class MaterialCustomSort : IComparer
    {
        private readonly List<string> _order;

        private MaterialCustomSort(IEnumerable<string> order)
        {
            _order = order.Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
        }

        public static MaterialCustomSort FromList(IEnumerable<string> materialShortNames) => new MaterialCustomSort(materialShortNames);

        /// <summary>
        /// The file holds one material ShortName a line.
        /// </summary>
        public static MaterialCustomSort FromFile(string file) => new MaterialCustomSort(File.ReadAllLines(file));

        public int Compare(object x, object y)
        {
            string a = (x as WorkDefinition)?.Material?.ShortName, b = (y as WorkDefinition)?.Material?.ShortName;
            int ia = _order.FindIndex(s => string.Equals(s, a, StringComparison.InvariantCultureIgnoreCase));
            int ib = _order.FindIndex(s => string.Equals(s, b, StringComparison.InvariantCultureIgnoreCase));
            if (ia < 0) ia = int.MaxValue;
            if (ib < 0) ib = int.MaxValue;
            return ia != ib ? ia.CompareTo(ib) : string.Compare(a, b, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
