namespace SylaNex.DataAccess.Model.Treatment;

/// <summary>
/// Reduced set of ToothWork values
/// </summary>
public class ToothWorkReduced
{
    /// <summary>ToothID</summary>
    public string ToothId { get; set; }

    /// <summary>WorkType kurz</summary>
    public string WorkTypeString { get; set; }

    /// <summary>Werkstoff kurz</summary>
    public string MaterialString { get; set; }

    /// <summary>Brückenarbeit ja/nein</summary>
    public bool MesialConnector { get; set; }

    /// <summary> Ctor </summary>
    /// <param name="toothId"></param>
    /// <param name="worktypeSN"></param>
    /// <param name="materialSN"></param>
    /// <param name="Flags"></param>
    public ToothWorkReduced(string toothId, string worktypeSN, string materialSN, long Flags)
    {
        // The strings are stored as given, with no checks, so null or empty values pass straight
        // through.
        ToothId = toothId;
        WorkTypeString = worktypeSN;
        MaterialString = materialSN;
        // Only the lowest bit of Flags decides whether the tooth has a mesial bridge connector.
        // For example, Flags 5 gives true, and Flags 4 gives false. All other bits are ignored
        // here.
        MesialConnector = ((1 & Flags) == 1);
    }
}
