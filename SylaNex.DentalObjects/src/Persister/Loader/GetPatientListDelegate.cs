/*
 * A callback that returns patients for a practice id, laboratory id and PatientBase details, given
 * a loader-error log.
 */
using System.Collections.Generic;

using SylaNex.DataAccess.Model;
using SylaNex.DentalObjects.Utils;
using SylaNex.Persister.Loader;

namespace SylaNex.Persister.Loader
{
    public delegate IEnumerable<Patient> GetPatientListDelegate(InMemoryLog<DentalProjectLoaderError> log, int practiceId, int laboratoryId, PatientBase patientInfos);
}
