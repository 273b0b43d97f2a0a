using SylaNex.DataAccess.Model.Treatment;
using DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory;

namespace SylaNex.DentalObjects.Utils;

/// <summary>
/// Finds the bridges of a treatment: runs of tooth works that are joined to their mesial neighbour by a mesial
/// connector.
/// </summary>
public static partial class BridgeHelper
{
    /// <summary>
    /// The bridges of the treatment, each with at least two teeth. With removeNoToothUsedBridges, bridges that hold
    /// only missing teeth are left out.
    /// </summary>
    public static IList<ToothBridge> GetBridgesInTreatment(Treatment treatment, bool removeNoToothUsedBridges)
    {
        var workTypeDAO = treatment.WorkParamsInfo == null ? null : DAOFactory.CreateFromWorkParams(treatment.WorkParamsInfo).WorkTypeDAO;
        var bridges = new List<ToothBridge>();
        var done = new HashSet<string>();
        foreach (var toothWork in treatment.ToothList)
        {
            if (done.Contains(toothWork.ToothId))
            {
                continue;
            }
            // Walk to the most distal tooth of the run, then collect the run towards mesial.
            var first = toothWork;
            var distal = DistalNeighbour(treatment, first);
            while (distal != null && distal.MesialConnector && !done.Contains(distal.ToothId))
            {
                first = distal;
                distal = DistalNeighbour(treatment, first);
            }
            var run = new List<ToothWork> { first };
            for (var current = first; current.MesialConnector;)
            {
                var mesial = treatment.GetToothWork(ArchHelper.GetMesialToothIdForTooth(current.ToothId));
                if (mesial == null || run.Contains(mesial))
                {
                    break;
                }
                run.Add(mesial);
                current = mesial;
            }
            foreach (var member in run)
            {
                done.Add(member.ToothId);
            }
            if (run.Count > 1 && !(removeNoToothUsedBridges && run.All(tw => tw.WorkTypeString == Config.ApplicationSettings.MissingToothId)))
            {
                bridges.Add(new ToothBridge(run, workTypeDAO));
            }
        }
        return bridges;
    }

    /// <summary>
    /// Sets the connectors of the given bridges again on the treatment's (rebuilt) tooth works. Returns the bridges
    /// that cannot be kept because a tooth is gone or its material allows no bridge connectors.
    /// </summary>
    public static IEnumerable<ToothBridge> UpdateAndValidateBridges(Treatment treatment, IList<ToothBridge> bridges)
    {
        var disconnected = new List<ToothBridge>();
        foreach (var bridge in bridges)
        {
            var toothWorks = bridge.Select(tw => treatment.GetToothWork(tw.ToothId)).ToList();
            if (toothWorks.Any(tw => tw == null || (tw.Material != null && tw.Material.NoBridgeConnectors)))
            {
                disconnected.Add(bridge);
                continue;
            }
            foreach (var toothWork in bridge)
            {
                treatment.GetToothWork(toothWork.ToothId).MesialConnector = toothWork.MesialConnector;
            }
        }
        return disconnected;
    }

    private static ToothWork DistalNeighbour(Treatment treatment, ToothWork toothWork)
    {
        var distalId = ArchHelper.GetDistalToothIdForTooth(toothWork.ToothId);
        return distalId == null ? null : treatment.GetToothWork(distalId);
    }
}
