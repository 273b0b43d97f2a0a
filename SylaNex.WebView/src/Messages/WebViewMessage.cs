/*
 * Base for every message posted to the page. It serializes the command name under "command" and a
 * new random Guid under "correlationId".
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace SylaNex.WebView.Messages
{
    [DataContract]
    public abstract class WebViewMessage
    {
        [JsonProperty("command")]
        public virtual string Command { get; }

        [JsonProperty("correlationId")]
        public Guid CorrelationId { get; private set; }

        /// <summary>
        /// Each new instance gets a fresh Guid, so no two messages share a correlation id.
        /// </summary>
        protected internal WebViewMessage()
        {
            CorrelationId = Guid.NewGuid();
        }
    }
}
