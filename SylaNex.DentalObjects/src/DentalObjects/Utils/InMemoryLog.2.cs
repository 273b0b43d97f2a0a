/*
 * Collects messages in the order they were added and also groups them by severity. Add writes each
 * message to both the ordered list and its severity list, so the Errors, Warnings and Information
 * views and the Has flags reflect every addition, while ToString reads the ordered list. The
 * Error, Warn and Info helpers only build a Message with the matching severity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.DentalObjects.Utils
{
    public class InMemoryLog<T>
    {
        private List<Message<T>> _messages = new List<Message<T>>();
        /// <summary>
        /// Only these three severities have lists, so adding a message with any other
        /// MessageSeverity value throws KeyNotFoundException.
        /// </summary>
        private Dictionary<MessageSeverity, List<Message<T>>> _bySeverity = new Dictionary<MessageSeverity, List<Message<T>>> {
            {MessageSeverity.Error, new List<Message<T>>()},
            {MessageSeverity.Warning, new List<Message<T>>()},
            {MessageSeverity.Information, new List<Message<T>>()},
        };

        /// <summary>
        /// Returns the internal list itself; changing it alters this severity's view but not the
        /// ordered list used by ToString.
        /// </summary>
        public IList<Message<T>> Errors => _bySeverity[MessageSeverity.Error];
        public IList<Message<T>> Warnings => _bySeverity[MessageSeverity.Warning];
        public IList<Message<T>> Information => _bySeverity[MessageSeverity.Information];

        public bool HasError => Errors.Count > 0;
        public bool HasWarning => Warnings.Count > 0;
        public bool HasInformation => Information.Count > 0;

        public void Add(Message<T> message)
        {
            _messages.Add(message);
            _bySeverity[message.Severity].Add(message);
        }

        public void Error(string message)
        {
            Add(new Message<T>(MessageSeverity.Error, message));
        }

        public void Error(string message, T meta)
        {
            Add(new Message<T>(MessageSeverity.Error, message, meta));
        }

        public void Warn(string message)
        {
            Add(new Message<T>(MessageSeverity.Warning, message));
        }

        public void Warn(string message, T meta)
        {
            Add(new Message<T>(MessageSeverity.Warning, message, meta));
        }

        public void Info(string message)
        {
            Add(new Message<T>(MessageSeverity.Information, message));
        }

        public void Info(string message, T meta)
        {
            Add(new Message<T>(MessageSeverity.Information, message, meta));
        }

        public override string ToString()
        {
            return ToString(false);
        }

        public string ToString(bool includeSeverity)
        {
            // One message per line; an empty log gives an empty string.
            return string.Join(Environment.NewLine, _messages.Select(msg => msg.ToString(includeSeverity)));
        }
    }
}
