using SylaNex.DataAccess.Model;

namespace SylaNex.DentalObjects.Utils;

/// <summary>
/// Finds a work params DB that the program has already loaded by the hash of its content, so
/// that a project embedding the same DB does not parse it again.
/// </summary>
public static class WorkParamsInfoCache
{
    /// <summary>
    /// A copy of the loaded default work params when their content hash
    /// (<see cref="WorkParamsInfoHelper.ComputeBase64Hash"/>) is <paramref name="sha"/>, else null.
    /// </summary>
    public static WorkParamsInfo GetWorkParamsInfo(string sha)
    {
        var wpInfo = WorkParamsInfo.Default;
        if (sha == null || wpInfo == null || !sha.Equals(wpInfo.Hash))
        {
            return null;
        }
        return WorkParamsInfo.GetDefaultCopy();
    }
}
