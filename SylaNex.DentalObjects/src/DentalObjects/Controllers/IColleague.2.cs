/*
 * Participant holding a Mediator, notified with a message string plus an argument object.
 */
namespace SylaNex.DentalObjects.Controllers
{
    public interface IColleague
    {
        Mediator Mediator { get; }
        void MessageNotification(string message, object args);
    }
}
