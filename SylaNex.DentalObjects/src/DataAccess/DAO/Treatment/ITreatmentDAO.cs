/*
 * Treatment store keyed by a long id. It adds newest-treatment lookup and removal checks for
 * practices, patients and technicians. It also finds treatments by project GUID or imported order
 * id, updates external case statuses and reads a treatment's reduced tooth work list and work
 * parameter info.
 */
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using System;
using System.Collections.Generic;

namespace SylaNex.DataAccess.DAO.Treatment
{
    public interface ITreatmentDAO : IGenericDAO<Model.Treatment.Treatment, long>
    {
        Model.Treatment.Treatment GetNewestTreatment();

        /// <summary>
        /// Each overload answers whether the given entity may be removed, judged against stored
        /// treatments.
        /// </summary>
        bool CanRemove(Practice p);
        bool CanRemove(Patient p);
        bool CanRemove(Technician t);
        /// <summary>
        /// The found treatment's id is handed back through the ref argument, so pass a variable and
        /// read it after a true result.
        /// </summary>
        bool TreatmentExists(DateTime date, long trayNo, long laboratoryId, ref long treatmentId);

        Model.Treatment.Treatment GetTreatmentByProjectGUID(Guid projectGUID);
        Model.Treatment.Treatment GetTreatmentByImportedOrderId(String importedOrderId);
        /// <summary>
        /// These three status updates share one shape: a project GUID and new status text in, a
        /// success flag out.
        /// </summary>
        bool UpdateDentalshareStatus(Guid projectGUID, string newStatus);
        bool UpdateMyiTeroCaseStatus(Guid projectGUID, string newStatus);
        bool UpdateDSCoreCaseStatus(Guid projectGUID, string newStatus);

        List<ToothWorkReduced> GetToothWorkReducedList(long treatmentId);

        WorkParamsInfo GetWorkParamsInfo(long treatmentId);
    }
}
