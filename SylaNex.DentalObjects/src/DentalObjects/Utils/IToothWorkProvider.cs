using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// interface for tooth work container which may return the correct tooth work object for a tooth id
    /// </summary>
    public interface IToothWorkProvider
    {
        /// <summary>
        /// The lookup is by tooth id string, the same key the container's Contains methods take.
        /// </summary>
        ToothWork GetToothWork(string toothId);
    }
}
