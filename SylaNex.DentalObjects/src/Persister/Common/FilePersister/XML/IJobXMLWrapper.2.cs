/*
 * Exposes a read-write Treatment instance for an XML job wrapper.
 */
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public interface IJobXMLWrapper
    {
        DataAccess.Model.Treatment.Treatment TreatmentInstance { get; set; }
    }
}
