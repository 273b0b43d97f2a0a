/*
 * Declares JSON payload types for WebView messages. Property names are mapped to camelCase keys
 * through JsonProperty.
 */
using Newtonsoft.Json;

namespace SylaNex.WebView.Messages
{
    /// <summary>
    /// Colors are plain strings and are not validated here.
    /// </summary>
    public class WebViewUISettings
    {
        [JsonProperty("groupSelectorBackgroundColor")]
        public string GroupSelectorBackgroundColor { get; set; }

        [JsonProperty("groupSelectorBackgroundHoverColor")]
        public string GroupSelectorBackgroundHoverColor { get; set; }

        [JsonProperty("groupSelectorSliderForegroundColor")]
        public string GroupSelectorSliderForegroundColor { get; set; }

        [JsonProperty("groupSelectorSliderForegroundHoverColor")]
        public string GroupSelectorSliderForegroundHoverColor { get; set; }

        [JsonProperty("groupSelectorSliderBackgroundColor")]
        public string GroupSelectorSliderBackgroundColor { get; set; }

        [JsonProperty("groupSelectorSliderBackgroundHoverColor")]
        public string GroupSelectorSliderBackgroundHoverColor { get; set; }

        [JsonProperty("backgroundColor")]
        public string BackgroundColor { get; set; }
    }

    /// <summary>
    /// Command "changeLanguage" identifies this message. LanguageId is sent exactly as passed to
    /// CreateSetUILanguage.
    /// </summary>
    public class SetLanguageMessage : WebViewMessage
    {
        public override string Command => "changeLanguage";

        [JsonProperty("languageId")]
        public string LanguageId { get; set; }
    }
}
