using System;
using solverenScanManager;

namespace WPFToothSelectionControlv2.Utils.ToothNumbering
{
    /// <summary>
    /// ADA (universal) numbering 1-32 to FDI and back: ADA 1-16 run from the upper right third
    /// molar (18) over 11 and 21 to 28, ADA 17-32 from the lower left third molar (38) over 31 and
    /// 41 to 48. Numbers outside these ranges are returned unchanged.
    /// </summary>
    public static class ADAToothNumbering
    {
        public static string ADA2FDI(string ada)
        {
            if (!int.TryParse(ada, out int n) || n < 1 || n > 32)
                return ada;
            if (n <= 8) return (19 - n).ToString();        // 1 -> 18 ... 8 -> 11
            if (n <= 16) return (12 + n).ToString();       // 9 -> 21 ... 16 -> 28
            if (n <= 24) return (55 - n).ToString();       // 17 -> 38 ... 24 -> 31
            return (16 + n).ToString();                    // 25 -> 41 ... 32 -> 48
        }

        public static string FDI2ADA(string fdi)
        {
            if (!int.TryParse(fdi, out int n))
                return fdi;
            int q = n / 10, t = n % 10;
            if (t < 1 || t > 8) return fdi;
            switch (q)
            {
                case 1: return (9 - t).ToString();
                case 2: return (8 + t).ToString();
                case 3: return (25 - t).ToString();
                case 4: return (24 + t).ToString();
                default: return fdi;
            }
        }
    }

    /// <summary>
    /// Neighbours of FDI teeth: mesial is towards the midline (11 and 21, 31 and 41 are each
    /// other's mesial neighbours), distal away from it; null where there is none.
    /// </summary>
    public static class ToothNumberingUtil
    {
        public static string GetMesialToothIdForTooth(string toothId)
        {
            if (!TrySplit(toothId, out int q, out int t)) return null;
            if (t > 1) return (q * 10 + t - 1).ToString();
            int other = q switch { 1 => 2, 2 => 1, 3 => 4, 4 => 3, 5 => 6, 6 => 5, 7 => 8, 8 => 7, _ => 0 };
            return (other * 10 + 1).ToString();
        }

        public static string GetDistalToothIdForTooth(string toothId)
        {
            if (!TrySplit(toothId, out int q, out int t)) return null;
            int max = q > 4 ? 5 : 8;
            return t < max ? (q * 10 + t + 1).ToString() : null;
        }

        public static string GetAntagonistToothNumber(string toothId)
        {
            if (!TrySplit(toothId, out int q, out int t)) return null;
            int other = q switch { 1 => 4, 4 => 1, 2 => 3, 3 => 2, 5 => 8, 8 => 5, 6 => 7, 7 => 6, _ => 0 };
            return (other * 10 + t).ToString();
        }

        public static Jaws GetJawForTooth(string toothId)
        {
            return ToothServices.GetJawForTooth(toothId);
        }

        private static bool TrySplit(string toothId, out int q, out int t)
        {
            int.TryParse(toothId, out int n);
            q = n / 10;
            t = n % 10;
            return q >= 1 && q <= 8 && t >= 1 && t <= 8;
        }
    }
}

namespace WPFToothSelectionControlv2
{
    /// <summary>
    /// The central incisors as the tooth chart lays them out (viewer's left and right).
    /// </summary>
    public static class ToothSelectionControl
    {
        public const string UpperJaw_LeftMiddleToothId = "11";
        public const string UpperJaw_RightMiddleToothId = "21";
        public const string LowerJaw_LeftMiddleToothId = "41";
        public const string LowerJaw_RightMiddleToothId = "31";
    }
}
