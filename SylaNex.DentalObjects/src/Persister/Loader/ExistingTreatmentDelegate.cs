/*
 * A callback that returns a Treatment for a treatment Guid, given a log of loader errors.
 */
using System;

using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects.Utils;
using SylaNex.Persister.Loader;

namespace SylaNex.Persister.Loader
{
    public delegate Treatment ExistingTreatmentDelegate(InMemoryLog<DentalProjectLoaderError> log, Guid treatmentId);
}
