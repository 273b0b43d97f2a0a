/*
 * Adds to IToothWorkProvider's lookup by tooth id the ability to add and replace tooth works and
 * to check membership. It also exposes ToothList and a WorkParamsInfo. IAutoCompleteHandler.Handle
 * receives one as its working copy.
 */
using System.Collections.Generic;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.DentalObjects.Utils
{
    public interface IToothWorkContainer : IToothWorkProvider
    {
        void ReplaceToothWork(ToothWork tw);

        void AddToothWork(ToothWork tw);

        bool ContainsToothWork(string toothId);

        bool ContainsToothWorkInSameJaw(string toothId);

        WorkParamsInfo WorkParamsInfo { get; }

        IList<ToothWork> ToothList { get; }
    }
}
