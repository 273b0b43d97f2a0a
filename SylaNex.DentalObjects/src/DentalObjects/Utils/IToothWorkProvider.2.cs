using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// Never returns null for an unknown tooth id; a default tooth work is returned instead.
    /// </summary>
    public interface IToothWorkProvider
    {
        /// <summary>
        /// returns the existing toothwork for the given toothId.
        /// If the givne toothid does not exist a "defualt" toothwork object is returned.
        /// all getter methods within the ToothWork object returns a default value.
        /// </summary>
        /// <param name="toothId"></param>
        /// <returns></returns>
        ToothWork GetToothWork(string toothId);
    }
}
