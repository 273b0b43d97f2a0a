using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SylaNex.Base.WorkParameters.Model;

namespace SylaNex.DentalObjects.Comparer
{
    /// <summary>
    /// Sorts work types in the order of a user-defined file holding one ShortName a line; work types
    /// not in the file follow, by ShortName.
    /// </summary>
    public class WorkTypeCustomSort : IComparer
    {
        private readonly List<string> _order;

        public WorkTypeCustomSort(string file)
        {
            _order = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
        }

        public int Compare(object x, object y)
        {
            string a = (x as WorkType)?.ShortName, b = (y as WorkType)?.ShortName;
            int ia = _order.FindIndex(s => string.Equals(s, a, StringComparison.InvariantCultureIgnoreCase));
            int ib = _order.FindIndex(s => string.Equals(s, b, StringComparison.InvariantCultureIgnoreCase));
            if (ia < 0) ia = int.MaxValue;
            if (ib < 0) ib = int.MaxValue;
            return ia != ib ? ia.CompareTo(ib) : string.Compare(a, b, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
