/*
 * Saves or updates a treatment and returns a bool, with the last error and notification text
 * exposed as properties.
 */
namespace SylaNex.Persister.Persisters
{
    public interface ITreatmentPersister
    {
        bool Save(DataAccess.Model.Treatment.Treatment treatment);
        bool Update(DataAccess.Model.Treatment.Treatment treatment);
        string LastError { get; }
        string LastNotification { get; }
    }
}
