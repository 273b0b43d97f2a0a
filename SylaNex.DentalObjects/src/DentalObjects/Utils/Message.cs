/*
 * One log entry made of a severity, a text and optional metadata of type T, as stored by
 * InMemoryLog.
 */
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
			// The prefix is a translation lookup built from the severity name, for example the key
			// "Warning.Title".
			if(includeSeverity)
			{
				return DentalConfig.ConfigBase.Translation[Severity + ".Title"] + ": " + Text;
			}
			return Text;
		}
	}
}
