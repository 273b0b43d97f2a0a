using System;
using System.Collections.Generic;
using System.Linq;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.DataAccess.DAO.Treatment
{
    /// <summary>
    /// Treatments are keyed by long.
    /// </summary>
    public interface ITreatmentDAO : IGenericDAO<DataAccess.Model.Treatment.Treatment, long>
    {
        DataAccess.Model.Treatment.Treatment GetNewestTreatment();

        /// <summary>
        /// The CanRemove overloads report whether a practice, patient or technician can be removed
        /// while treatments may reference them.
        /// </summary>
        bool CanRemove(Practice p);
        bool CanRemove(Patient p);
        bool CanRemove(Technician t);

        /// <summary>
        /// Treatments are matched by date, tray number and laboratory; on a match the id is written
        /// to treatmentId.
        /// </summary>
        bool TreatmentExists(DateTime date, long trayNo, long laboratoryId, ref long treatmentId);

        DataAccess.Model.Treatment.Treatment GetTreatmentByProjectGUID(Guid projectGUID);


        /// <summary>
        /// Looks up a treatment by the order id it was imported under.
        /// </summary>
        DataAccess.Model.Treatment.Treatment GetTreatmentByImportedOrderId(string importedOrderId);

        /// <summary>
        /// Update DentalShare Status. 
        /// </summary>
        /// <param name="projectGUID"></param>
        /// <param name="newStatus"></param>
        /// <returns>true if status was changed in the database. False for invalid newStatus value (strings comparison, character case does matter!) or no treatment found with the given projectGUID</returns>
        bool UpdateDentalshareStatus(Guid projectGUID, string newStatus);

        // Update myiTeroCase status in database. Returns false in case of invalid newStatus or treatment not found in database.
        bool UpdateMyiTeroCaseStatus(Guid projectGUID, string newStatus);

        /// <summary>
        /// Gets information needed for DentalProject verification extracted from Treatment
        /// </summary>
        /// <param name="treatmentId"></param>
        /// <returns>List of ToothWorkReduced. Empty list is returned if there is no info for ID = treatmentId</returns>
        List<DataAccess.Model.Treatment.ToothWorkReduced> GetToothWorkReducedList(long treatmentId);

    }
}
