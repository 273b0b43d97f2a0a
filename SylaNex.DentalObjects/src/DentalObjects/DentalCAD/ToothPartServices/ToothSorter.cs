using SylaNex.DentalObjects.DentalCAD.Model;
using solverenScanManager;
using System;
using System.Collections.Generic;

namespace SylaNex.DentalObjects.DentalCAD.ToothPartServices
{
    /// <summary>
    /// Orders teeth by ToothServices.TOOTH_NUMBER_TO_EXTENDED, ascending. A null list is left
    /// untouched.
    /// </summary>
    public class ToothSorter
    {
        /// <summary>
        /// Sorts teeth along the jaw in the expected order. 
        /// </summary>
        public static void SortTeethAlongJaw(System.Collections.Generic.List<Tooth> teeth)
        {
            if (teeth == null) return;
            teeth.Sort(SortTeethAlongJawCompare);
        }
        /// <summary>
        /// The method needed for List.sort() for calling asort on this.
        /// </summary>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <returns></returns>
        public static int SortTeethAlongJawCompare(Tooth t1, Tooth t2)
        {
            // The same reference compares equal without reading the tooth numbers.
            if (t1 == t2) return 0;
            return ToothServices.TOOTH_NUMBER_TO_EXTENDED(t1.ToothNumber)
                - ToothServices.TOOTH_NUMBER_TO_EXTENDED(t2.ToothNumber);
        }
        /// <summary>
        /// Alternative Sort method 
        /// </summary>
        /// <param name="teeth"></param>
        public static void SortTeethAlongJaw(System.Collections.Generic.List<int> teeth)
        {
            if (teeth == null) return;
            teeth.Sort(SortTeethAlongJawCompare);
        }

        /// <summary>
        /// For reasons, this is currently overloaded for strings 
        /// </summary>
        /// <param name="teeth"></param>
        public static void SortTeethAlongJaw(System.Collections.Generic.List<string> teeth)
        {
            if (teeth == null) return;
            // Every string must parse as an integer, otherwise the sort fails with an exception.
            teeth.Sort((s1, s2) => SortTeethAlongJawCompare(Int32.Parse(s1), Int32.Parse(s2)));
        }

        public static int SortTeethAlongJawCompare(int t1, int t2)
        {
            return ToothServices.TOOTH_NUMBER_TO_EXTENDED(t1)
                - ToothServices.TOOTH_NUMBER_TO_EXTENDED(t2);
        }
    }
}
