/*
 * Routes named messages to every colleague registered for that name, using a multi-valued
 * dictionary from message key to colleagues. Register adds a colleague under each given key, and
 * NotifyColleagues calls MessageNotification on each colleague under the key.
 */
using System.Collections.Generic;

namespace SylaNex.DentalObjects.Controllers
{
    public class Mediator
    {

        public Mediator()
        {
        }

        /// <summary>
        /// A colleague is added once per message in the sequence, so registering for three messages
        /// stores it under three keys.
        /// </summary>
        public void Register(IColleague colleague, IEnumerable<string> messages)
        {
            foreach (string message in messages)
            {
                this.internalList.AddValue(message, colleague);
            }
        }

        /// <summary>
        /// A message nobody registered for is ignored silently, with no error.
        /// </summary>
        public void NotifyColleagues(string message, object args)
        {
            if (this.internalList.ContainsKey(message))
            {
                foreach (IColleague item in internalList[message])
                {
                    item.MessageNotification(message, args);
                }
            }
        }

        private MultiDictionary<string, IColleague> internalList = new MultiDictionary<string, IColleague>();
    }
}
