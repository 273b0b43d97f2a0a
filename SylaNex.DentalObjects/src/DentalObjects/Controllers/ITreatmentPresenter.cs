/*
 * Contract for a component that displays a treatment, loads one while closing an open load dialog,
 * or shows a set of treatments by record id in that dialog.
 */
using SylaNex.DataAccess.Model.Treatment;
using System.Collections.Generic;

namespace SylaNex.DentalObjects.Controllers
{
    public interface ITreatmentPresenter
    {
        /// <summary>
        /// Returns a flag telling the caller whether the treatment was set.
        /// </summary>
        bool SetTreatment(Treatment t);

        void LoadTreatmentClosingLoadDialogIfOpen(Treatment t);
        void ShowTreatmentsInLoadDialog(IReadOnlyList<long> treatmentRecordIds);
    }
}
