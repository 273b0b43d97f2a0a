using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.DentalObjects.Utils;

/// <summary>
/// The bridges of a tooth chart's working copy (IToothWorkContainer), as the tooth-work selection handles them.
/// </summary>
public static partial class BridgeHelper
{
    public static IList<ToothBridge> GetBridgesInTreatment(IToothWorkContainer container, bool removeNoToothUsedBridges)
    {
        return GetBridgesInTreatment(new Treatment { WorkParamsInfo = container.WorkParamsInfo, ToothList = container.ToothList }, removeNoToothUsedBridges);
    }

    /// <summary> The bridge that holds the tooth, or null. </summary>
    public static ToothBridge GetTeethInBridge(IToothWorkContainer container, string toothId, bool removeNoToothUsedBridges)
    {
        return GetBridgesInTreatment(container, removeNoToothUsedBridges).FirstOrDefault(bridge => bridge.GetToothWork(toothId) != null);
    }

    public static bool IsToothInBridge(IToothWorkContainer container, string toothId)
    {
        return GetTeethInBridge(container, toothId, false) != null;
    }

    /// <summary> The tooth works that belong to no bridge. </summary>
    public static IList<ToothWork> GetLooseTeeth(IToothWorkContainer container)
    {
        var bridged = GetBridgesInTreatment(container, false).SelectMany(bridge => bridge.ToothIdList).ToHashSet();
        return container.ToothList.Where(toothWork => !bridged.Contains(toothWork.ToothId)).ToList();
    }

    /// <summary>
    /// Joins the teeth of the bridge: a tooth gets a mesial connector when its mesial neighbour is in the bridge, except
    /// across the midline, where the connector belongs to the tooth that comes first along the arch (11, 31).
    /// </summary>
    public static void ProceedConnectorsInBridge(ToothBridge bridge)
    {
        var connectedTo = new HashSet<string>();
        foreach (var toothWork in bridge.OrderBy(tw => int.TryParse(tw.ToothId, out int n) ? solverenScanManager.ToothServices.TOOTH_NUMBER_TO_EXTENDED(n) : 0))
        {
            var mesialId = ArchHelper.GetMesialToothIdForTooth(toothWork.ToothId);
            toothWork.MesialConnector = mesialId != null && bridge.GetToothWork(mesialId) != null && !connectedTo.Contains(mesialId + "-" + toothWork.ToothId);
            if (toothWork.MesialConnector)
            {
                connectedTo.Add(toothWork.ToothId + "-" + mesialId);
            }
        }
    }
}
