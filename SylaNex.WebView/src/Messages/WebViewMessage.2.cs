/*
 * Defines the JSON messages posted to the embedded web view. Each message carries a fixed
 * "command" name and a new "correlationId", and some also carry data such as file lists, mesh
 * colors or UI settings. Other code builds these objects and serializes them whole, so the
 * JsonProperty names are the keys the page receives.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace SylaNex.WebView.Messages
{
    [DataContract]
    public abstract class WebViewMessage
    {
        /// <summary>
        /// The base getter returns null. Each subclass overrides it with a constant name such as
        /// "resetScene".
        /// </summary>
        [JsonProperty("command")]
        public virtual string Command { get; }

        /// <summary>
        /// Gets the correlation id of the message.
        /// </summary>
        /// <value>The correlation id of the message.</value>
        [JsonProperty("correlationId")]
        public Guid CorrelationId { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebViewMessage"/> class.
        /// </summary>
        protected internal WebViewMessage()
        {
            // Each instance gets a new Guid, so two messages built for the same action still carry
            // different ids.
            this.CorrelationId = Guid.NewGuid();
        }

    }
    public class AddFilesMessage : WebViewMessage
    {
        public override string Command
        {
            get
            {
                return "addFile";
            }
        }

        /// <summary>
        /// Left null by default. WebViewMessageFactory.CreateLoadProjectMessage fills it with one
        /// entry per file.
        /// </summary>
        [JsonProperty("files")]
        public List<FileDescription> Files { get; set; }
    }

    public class ResetSceneMessage : WebViewMessage
    {
        public override string Command
        {
            get
            {
                return "resetScene";
            }
        }
    }

    public class FileDescription
    {
        [JsonProperty("filePath")]
        public string FilePath { get; private set; }

        [JsonProperty("meshProperties")]
        public MeshProperties MeshProperties { get; private set; }

        public FileDescription(string filePath)
        {
            this.FilePath = "file:///" + filePath.Replace(@"\", @"/");
            this.MeshProperties = new MeshProperties();
        }
    }

    public class MeshProperties
    {
        [JsonProperty("color")]
        public string Color {get; set;}
        [JsonProperty("opacity")]
        public double? Opacity { get; set; }

    }

    public class ZoomToSceneMessage: WebViewMessage
    {
        public override string Command
        {
            get
            {
                return "zoomToScene";
            }
        }
    }

    public class AdjustUILookAndFillMessage : WebViewMessage
    {
        /// <summary>
        /// Unlike the other keys these are PascalCase. A message that changes only one section
        /// leaves the other object null.
        /// </summary>
        [JsonProperty("SceneSettings")]
        public WebViewSceneSettings SceneSettings { get; set; }
        [JsonProperty("UISettings")]
        public WebViewUISettings UISettings { get; set; }

        
        public override string Command
        {
            get { return "adjustUILookAndFill"; }
        }
    }

    public class WebViewSceneSettings
    {
        [JsonProperty("isGroupSelectorVisible")]
        public bool IsGroupSelectorVisible { get; set; }
        [JsonProperty("isGroupSelectorOpen")]
        public bool IsGroupSelectorOpen { get; set; }
        /// <summary>
        /// Nullable, so the slider state can be left unspecified, while the two selector flags
        /// always serialize as true or false.
        /// </summary>
        [JsonProperty("isFovSliderVisible")]
        public bool? IsFOVSliderVisible { get; set; }
    }

    public class WebViewUISettings
    {
        [JsonProperty("backgroundColor")]
        public string BackgroundColorHex { get; set; }
    }

    public class SetLanguageMessage: WebViewMessage
    {
        public override string Command => "changeLanguage";
        [JsonProperty("languageId")]
        public string LanguageId { get; set; }
    }

}
