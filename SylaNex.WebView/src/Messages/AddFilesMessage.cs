/*
 * Message objects that carry lists of model files to the web page; Merge joins two such messages
 * into a new one, putting the right-hand files ahead of the left-hand ones.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SylaNex.WebView.Messages
{
    public class AddFilesMessage : WebViewMessage
    {
        public override string Command => "addFile";

        [JsonProperty("files")]
        public List<FileDescription> Files { get; set; }

    }

    public static class WebViewMessageExtensions
    {
        /// <summary>
        /// Builds a new message, so it gets its own correlation id and neither input is changed.
        /// Example: left [a, b] merged with right [c] gives [c, a, b].
        /// </summary>
        public static AddFilesMessage Merge(this AddFilesMessage left, AddFilesMessage right)
        {
            var message = new AddFilesMessage { Files = [] };
            message.Files.AddRange(right.Files);
            message.Files.AddRange(left.Files);
            return message;
        }
    }
}
