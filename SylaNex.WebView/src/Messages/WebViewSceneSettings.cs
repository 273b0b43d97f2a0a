using Newtonsoft.Json;

namespace SylaNex.WebView.Messages
{
    /// <summary>
    /// Scene flags carried under "SceneSettings" in AdjustUILookAndFillMessage. A null flag leaves
    /// the page's setting as it is.
    /// </summary>
    public class WebViewSceneSettings
    {
        [JsonProperty("isGroupSelectorVisible")]
        public bool? IsGroupSelectorVisible { get; set; }

        [JsonProperty("isGroupSelectorOpen")]
        public bool? IsGroupSelectorOpen { get; set; }

        [JsonProperty("isFovSliderVisible")]
        public bool? IsFOVSliderVisible { get; set; }
    }
}
