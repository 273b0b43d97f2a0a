using System.Collections.Generic;

namespace SylaNex.DentalObjects.Controllers;

/// <summary>
/// Colleagues send messages to the mediator which are forwarded to te right target. This is our own implementation based on the MultiDictionary class.
/// </summary>
public class Mediator
{
    #region IMediator Member

    /// <summary>
    /// MultiDirectory which takes the message and registes it with its object.
    /// </summary>
    private MultiDictionary<string, IColleague> internalList = new();

    /// <summary>
    /// You have to specify which messages the current colleague wants to receive
    /// </summary>
    /// <param name="colleague"></param>
    /// <param name="messages"></param>
    public void Register(IColleague colleague, IEnumerable<string> messages)
    {
        //register messages to internal list
        foreach (var message in messages)
        {
            // A colleague registered twice for the same message is notified twice.
            this.internalList.AddValue(message, colleague);
        }
    }

    /// <summary>
    /// Send a message to all colleagues (typically the touched state 1,2,4,8 .. or change data, to free ...)
    /// </summary>
    /// <param name="message"></param>
    /// <param name="args"></param>
    public void NotifyColleagues(string message, object args)
    {
        if (this.internalList.ContainsKey(message))
        {
            // Colleagues are called synchronously in registration order. Registering during a
            // notification may invalidate the enumeration.
            foreach (var target in this.internalList[message])
            {
                target.MessageNotification(message, args);
            }
        }
    }

    #endregion
}
