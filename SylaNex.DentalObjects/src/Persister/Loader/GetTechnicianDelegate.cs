/*
 * A callback that returns a Technician for a TechnicianIdentifier and TechnicianBase details,
 * given a loader-error log.
 */
using DentalConfig;

using SylaNex.DataAccess.Model;
using SylaNex.DentalObjects.Utils;
using SylaNex.Persister.Loader;

namespace SylaNex.Persister.Loader
{
    public delegate Technician GetTechnicianDelegate(InMemoryLog<DentalProjectLoaderError> log, TechnicianIdentifier technicianId, TechnicianBase technicianInfos);
}
