/*
 * Deserializes viewer messages with Json.NET into the nested message types, whose JSON property
 * names differ from their C# names.
 */
using Newtonsoft.Json;

namespace SylaNex.WebView
{
    /// <summary>
    /// Wraps Json.NET deserialization for messages coming back from the viewer.
    /// </summary>
    internal static class JsonParser
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public class Message
        {
            /// <summary>
            /// Reading a payload as the base Message yields only its topic and leaves every other
            /// field unread.
            /// </summary>
            [JsonProperty("topic")]
            public string MessageTypeId { get; set; }
        }

        public class ErrorMessage : Message
        {
            [JsonProperty("title")]
            public string Title { get; set; }
            [JsonProperty("message")]
            public string Message { get; set; }
        }
    }
}
