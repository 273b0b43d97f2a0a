using System.Collections.Generic;
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// This interface extents the interface IToothWorkProvider adding some useful methodes requested by ToothWorkContainer
    /// </summary>
    /// @see IToothWorkProdiver
    public interface IToothWorkContainer : IToothWorkProvider
    {
        /// <summary>
        /// replaces the toothworkobject with the same tooth id
        /// </summary>
        /// <param name="tw"></param>
        void ReplaceToothWork(ToothWork tw);

        /// <summary>
        /// adds a new toothwork object to the toothworklist
        /// </summary>
        /// <param name="tw"></param>
        void AddToothWork(ToothWork tw);

        /// <summary>
        /// returns true, if a toothwork object with the given toothid exists,
        /// false if not.
        /// </summary>
        /// <param name="toothId"></param>
        /// <returns></returns>
        bool ContainsToothWork(string toothId);
        /// <summary>
        /// Returns true if there is a toothwork with the given toothid on the same jaw like
        /// the given tooth id.
        /// This method is mainly used to check operation between a maxillary or mandibular
        /// jaw!
        /// </summary>
        /// <param name="toothId"></param>
        /// <returns></returns>
        bool ContainsToothWorkInSameJaw(string toothId);

        /// <summary>
        /// Get the workparams you are using for validation
        /// </summary>
        WorkParamsInfo WorkParamsInfo { get; }

        /// <summary>
        /// returns a list with ToothWork objects.
        /// if empty an empty list is returned.
        /// </summary>
        /// <returns></returns>
        IList<ToothWork> ToothList { get; }

    }
}
