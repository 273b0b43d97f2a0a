/*
 * Exposes a Treatment that callers can read and replace.
 */
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public interface IJobXMLWrapper
    {
        Treatment TreatmentInstance { get; set; }
    }
}
