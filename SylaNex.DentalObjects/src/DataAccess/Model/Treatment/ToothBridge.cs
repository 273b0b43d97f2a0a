/*
 * Groups the tooth works of one bridge into a list whose identity is its BridgeId: the tooth ids,
 * ordered by the nested comparer and joined with colons. Equality therefore ignores insertion
 * order and letter case. The comparer puts upper-jaw quadrants 1 and 2 before lower quadrants 3
 * and 4, and the lower quadrant digit first within a jaw. It reverses the second digit in
 * quadrants 1 and 3, giving 18..11 then 21..28. The work type DAO passed in is used only to check
 * whether a material fits every tooth.
 */
namespace SylaNex.DataAccess.Model.Treatment;

using static SylaNex.Config;
using System;
using System.Collections.Generic;
using System.Linq;

public class ToothBridge : List<ToothWork>, IEnumerable<ToothWork> {
    public ToothBridge(IList<ToothWork> teethInBridge, SylaNex.Base.WorkParameters.DAO.IWorkTypeDAO wtdao) {
        _wtDAO = wtdao;
        this.AddRange(teethInBridge);
    }

    /// <summary>
    /// Matches by ToothId. When no tooth matches, Remove gets null and tw is simply added, and the
    /// replacement always lands at the end of the list.
    /// </summary>
    public void ReplaceToothWork(ToothWork tw) {
        ToothWork toBeRemoved = this.SingleOrDefault(item => item.ToothId == tw.ToothId);
        this.Remove(toBeRemoved);
        this.Add(tw);
    }

    public ToothWork GetToothWork(string toothId) {
        return this.SingleOrDefault(item => item.ToothId == toothId);
    }

    #region Properties
    public IList<string> ToothIdList => this.Select(t => t.ToothId).ToList();

    /// <summary>
    /// Skips missing-tooth placeholders by the work type's ShortName and fails as soon as one
    /// tooth's work type has no definition for the material. An empty bridge yields true.
    /// </summary>
    public bool IsMaterialSupported(string materialId) {
        foreach (ToothWork tw in this) {
            SylaNex.Base.WorkParameters.Model.WorkType workType = _wtDAO.GetItem(tw.WorkTypeString);
            if (!workType.ShortName.Equals(ApplicationSettings.MissingToothId) && workType.GetWorkDefinition(materialId) == null) {
                return false;
            }
        }

        return true;
    }

    public bool IsMaterialSet(string materialId) {
        foreach (ToothWork tw in this) {
            // Unlike IsMaterialSupported, this checks the stored WorkTypeString and returns true
            // if any real tooth already uses the material.
            if (!tw.WorkTypeString.Equals(ApplicationSettings.MissingToothId) && tw.MaterialString.Equals(materialId)) {
                return true;
            }
        }

        return false;
    }

    public override bool Equals(object obj) {
        if (obj is not ToothBridge other) {
            return false;
        }

        return BridgeId.Equals(other.BridgeId, StringComparison.InvariantCultureIgnoreCase);
    }

    public override int GetHashCode() {
        return BridgeId?.GetHashCode() ?? 0;
    }

    public override string ToString() {
        string bridgeString = BridgeId;

        // The id is followed directly by the first tooth's text, with no separator between them.
        foreach (ToothWork t in this) {
            bridgeString += t.ToString() + Environment.NewLine;
        }

        return bridgeString;
    }

    public string BridgeId {
        get {
            // Example: teeth 21, 11, 12 sort to 12, 11, 21 and give 12:11:21.
            IEnumerable<string> ids = this.OrderBy(s => s, new ToothIdSorter()).Select(tw => tw.ToothId);
            return string.Join(":", ids);
        }
    }

    public string GetBridgeIdLocalized(bool shortForm) {
        IEnumerable<string> ids = this.OrderBy(s => s, new ToothIdSorter()).Select(tw => tw.ToothId);
        if (shortForm) {
            // Keeps only the first and last sorted ids, so 12, 11, 21 shortens to 12 and 21.
            ids = new List<string>() { ids.First(), ids.Last() };
        }

        ids = ids.Select(id => DentalConfig.I18nProvider.GetToothNumberForDisplay(int.Parse(id)).ToString());

        return string.Join("-", ids);
    }
    #endregion Properties

    #region Sorting
    public void SortByToothSorter() {
        this.Sort(new ToothIdSorter());
    }

    #region ToothIdSorter
    private class ToothIdSorter : System.Collections.Generic.IComparer<ToothWork> {
        public int Compare(ToothWork x, ToothWork y) {
            // Nulls sort before any tooth work.
            if (x == null && y == null) {
                return 0;
            }

            if (x == null && y != null) {
                return -1;
            }

            if (x != null && y == null) {
                return 1;
            }

            if (!SameJaw(x, y)) {
                if (!IsUpper(x)) {
                    return 1;
                }
                return -1;
            }

            // Reads the quadrant and position digits, so each ToothId needs at least two
            // characters.
            char ch1 = x.ToothId[0];
            char ch2 = y.ToothId[0];
            char number1 = x.ToothId[1];
            char number2 = y.ToothId[1];

            if (ch1 == ch2) {
                int result = number1.CompareTo(number2);
                if (IsInvertOrder(x)) {
                    return -result;
                }
                return result;
            }

            return ch1.CompareTo(ch2);
        }

        private bool IsInvertOrder(ToothWork tw) {
            return tw.ToothId[0] == '1' || tw.ToothId[0] == '3';
        }

        private bool IsUpper(ToothWork x) {
            return x.ToothId[0] == '1' || x.ToothId[0] == '2';
        }

        private bool SameJaw(ToothWork x, ToothWork y) {
            return ((x.ToothId[0] == '1' || x.ToothId[0] == '2') && (y.ToothId[0] == '1' || y.ToothId[0] == '2')) || ((x.ToothId[0] == '3' || x.ToothId[0] == '4') && (y.ToothId[0] == '3' || y.ToothId[0] == '4'));
        }
    }
    #endregion ToothIdSorter
    #endregion Sorting

    private SylaNex.Base.WorkParameters.DAO.IWorkTypeDAO _wtDAO;
}
