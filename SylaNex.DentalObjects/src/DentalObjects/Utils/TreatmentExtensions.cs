/*
 * Keeps a treatment's project GUID history as a semicolon-separated string that stays short, and
 * turns the tooth list into reduced records.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.DentalObjects.Utils;

public static class TreatmentExtensions
{
    private const char GUID_SEPARATOR = ';';
    private const int MAX_ENTRIES = 4;
    
    private static readonly string[] GUID_STRIPPED_PLACEHOLDER = ["..."];
    
    public static void AdjustProjectGuidHistory(this DataAccess.Model.Treatment.Treatment treatment)
    {
        treatment.ProjectGuidHistory = AppendProjectGuid(treatment.ProjectGUID.ToString(), treatment.ProjectGuidHistory);
    }

    private static string AppendProjectGuid(string newGuid, string currentProjectHistory)
    {
        currentProjectHistory ??= "";
        
        // Stops a repeated call with an unchanged project GUID from appending it twice. The match
        // ignores case.
        if (currentProjectHistory.EndsWith(newGuid, StringComparison.InvariantCultureIgnoreCase))
        {
            return currentProjectHistory;
        }

        if (currentProjectHistory.Length > 0)
        {
            currentProjectHistory += GUID_SEPARATOR;
        }

        currentProjectHistory += newGuid;
        
        string[] pieces = currentProjectHistory.Split(GUID_SEPARATOR, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        // Example: "a;b;c;d;e" becomes "a;b;...;d;e". Later appends count the placeholder as an
        // entry, so the string keeps five pieces: the first two GUIDs, "...", and the latest two.
        if (pieces.Length > MAX_ENTRIES)
        {
            pieces = pieces[..2].Concat(GUID_STRIPPED_PLACEHOLDER).Concat(pieces[^2..]).ToArray();
        }

        return string.Join(GUID_SEPARATOR, pieces);
    }

    public static IList<DataAccess.Model.Treatment.ToothWorkReduced> GetAsToothWorkReducedList(this DataAccess.Model.Treatment.Treatment treatment)
    {
        List<DataAccess.Model.Treatment.ToothWorkReduced> lstReduced = new();
        // The connector flag becomes 1 for any value other than false, and 0 only when it is
        // false.
        lstReduced.AddRange(treatment.ToothList.Select(t => new DataAccess.Model.Treatment.ToothWorkReduced(t.ToothId, t.WorkTypeString, t.MaterialString, t.MesialConnector != false ? 1 : 0)));
        return lstReduced;
    }

}
