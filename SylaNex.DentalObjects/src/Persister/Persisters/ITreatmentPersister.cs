/*
 * Saves or updates a Treatment and reports the outcome as a bool, with LastError and
 * LastNotification exposing message text.
 */
using SylaNex.DataAccess.Model.Treatment;
namespace SylaNex.Persister.Persisters
{
    public interface ITreatmentPersister
    {
        bool Save(Treatment treatment);
        bool Update(Treatment treatment);
        string LastError { get; }
        string LastNotification { get; }
    }
}
