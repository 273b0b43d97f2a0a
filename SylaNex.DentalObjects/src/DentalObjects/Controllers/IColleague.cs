/*
 * Contract for participants in mediator messaging, plus the string keys they register for and
 * notify with. A colleague exposes the shared Mediator and receives messages through
 * MessageNotification.
 */
namespace SylaNex.DentalObjects.Controllers
{
    public interface IColleague
    {
        Mediator Mediator { get; }
        void MessageNotification(string message, object args);
    }

    /// <summary>
    /// These constants are the keys passed to Mediator.Register and NotifyColleagues; sender and
    /// receiver must use the same string exactly.
    /// </summary>
    public static class Messages
    {
        public const string GetAllPractices = "getAllPractices";
        public const string SelectLaboratory = "selectLaboratory";
        public const string SelectPractice = "selectPractice";
        public const string SelectPatient = "selectPatient";
        public const string SelectTechnician = "selectTechnician";
        public const string SearchByCountry = "searchByCountry";

        public const string UpdatePractice = "updatePractice";
        public const string UpdatePatient = "updatePatient";
        public const string UpdateTechnician = "updateTechnician";
    }
}
