/*
 * A callback that returns a Practice for a PracticeIdentifier and PracticeBase details, given a
 * loader-error log.
 */
using DentalConfig;

using SylaNex.DataAccess.Model;
using SylaNex.DentalObjects.Utils;
using SylaNex.Persister.Loader;

namespace SylaNex.Persister.Loader
{
    public delegate Practice GetPracticeDelegate(InMemoryLog<DentalProjectLoaderError> log, PracticeIdentifier practiceId, PracticeBase practiceInfos);
}
