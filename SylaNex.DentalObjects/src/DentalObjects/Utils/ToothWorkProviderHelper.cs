/*
 * Decides whether a treatment's tooth works changed or its antagonist type must be adjusted on
 * save, and looks up a tooth's neighbours in any IToothWorkProvider. Config settings drive the
 * antagonist check, and ArchHelper supplies the neighbour ids.
 */
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;

namespace SylaNex.DentalObjects.Utils;

public static class ToothWorkProviderHelper
{
    public static bool AntagonistNeedsToBeChangedOnSave(Treatment treatment)
    {
        // Stays false when enforcement is off, when the parameter is absent, or when it is not a
        // ValuedTextualTreatmentParameter.
        var antagonistNeedsToBeChanged = false;

        if (Config.ApplicationSettings.IsIntraoralScannerAntagonistTypeEnforced)
        {
            var antagonistParameter =
                treatment.GetTreatmentParam(Config.ApplicationSettings.AntagonistTypeString) as
                    ValuedTextualTreatmentParameter;

            if (antagonistParameter != null)
            {
                antagonistNeedsToBeChanged =
                    antagonistParameter.ValueString != Config.ApplicationSettings.EnforcedIntraoralScannerAntagonistType;
            }
        }
        
        return antagonistNeedsToBeChanged;
    }

    public static bool AnyToothWorkChanges(Treatment original, Treatment workingCopy)
    {
        // Checks run from cheapest to most detailed: count, then presence of each working-copy
        // tooth in the original, then per-tooth comparison.
        if (workingCopy.ToothList.Count != original.ToothList.Count)
        {
            return true;
        }

        var allContained = true;
        foreach (ToothWork toothWork in workingCopy.ToothList)
        {
            if (!original.ContainsToothWork(toothWork.ToothId))
            {
                allContained = false;
                break;
            }
        }

        if (!allContained)
        {
            return true;
        }

        // Reached only when counts match and every working-copy tooth id passed ContainsToothWork,
        // so each lookup targets an id the original accepted.
        foreach (ToothWork toothWork in workingCopy.ToothList)
        {
            if (!toothWork.IsSameToothWork(original.GetToothWork(toothWork.ToothId)))
            {
                return true;
            }
        }
        
        return false;
    }
    
    public static ToothWork GetMesialToothWork(IToothWorkProvider toothWorkContainer, string toothId)
    {
        // When ArchHelper gives no mesial id, null is returned without querying the container.
        var mesialId = ArchHelper.GetMesialToothIdForTooth(toothId);
        ToothWork? mesialToothWork = null;
        if (mesialId != null)
        {
            mesialToothWork = toothWorkContainer.GetToothWork(mesialId); 
        }

        return mesialToothWork;
    }
    
    public static ToothWork? GetDistalToothWork(IToothWorkProvider toothWorkContainer, string toothId)
    {
        // Mirrors the mesial lookup on the distal side.
        var distalId = ArchHelper.GetDistalToothIdForTooth(toothId);
        ToothWork? distalToothWork = null;
        if (distalId != null)
        {
            distalToothWork = toothWorkContainer.GetToothWork(distalId);
        }

        return distalToothWork;
    }
}
