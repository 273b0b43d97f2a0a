/*
 * Holds one log entry: a severity, its text and an optional metadata value of type T, which it
 * renders either as the bare text or prefixed by a translated severity title.
 */
using DentalConfig;

namespace SylaNex.DentalObjects.Utils
{
    public class Message<T>
    {
        public MessageSeverity Severity { get; set; }
        public string Text { get; set; }
        public T Meta { get; set; }

        public Message(MessageSeverity severity, string message)
        {
            Severity = severity;
            Text = message;
        }

        /// <summary>
        /// With the two-argument constructor Meta stays default(T).
        /// </summary>
        public Message(MessageSeverity severity, string message, T meta) : this(severity, message)
        {
            Meta = meta;
        }

        public override string ToString()
        {
            return ToString(false);
        }

        public string ToString(bool includeSeverity)
        {
            if (includeSeverity)
            {
                // The translation key is the severity name plus ".Title", so Error looks up
                // "Error.Title" and renders as "<title>: <text>".
                return $"{ConfigBase.Translation[Severity.ToString() + ".Title"]}: {Text}";
            }
            else
            {
                return Text;
            }
        }
    }
}
