/*
 * Message that carries colors and scene flags to the web page. The WithColor extensions fill its
 * UISettings one color at a time and return the same instance, so calls can be chained. The color
 * property's dependency-property name picks which setting to fill.
 */
using Newtonsoft.Json;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace SylaNex.WebView.Messages
{
    public class AdjustUILookAndFillMessage : WebViewMessage
    {
        [JsonProperty("SceneSettings")]
        public WebViewSceneSettings SceneSettings { get; set; }

        [JsonProperty("UISettings")]
        public WebViewUISettings UISettings { get; set; }

        public override string Command => "adjustUILookAndFill";
    }

    public static class AdjustUILookAndFillMessageExtension
    {
        /// <summary>
        /// A null color leaves the message as it is. This lets a caller chain every color property
        /// and send only those that have a value.
        /// </summary>
        public static AdjustUILookAndFillMessage WithColor(this AdjustUILookAndFillMessage message, DependencyProperty property, Color? color)
        {
            if (!color.HasValue)
            {
                return message;
            }

            return message.WithColor(property, color.Value);
        }

        /// <summary>
        /// Creates UISettings on first use, so a message built without it can still take colors.
        /// The same instance is changed and returned.
        /// </summary>
        public static AdjustUILookAndFillMessage WithColor(this AdjustUILookAndFillMessage message, DependencyProperty property, Color color)
        {
            if(message.UISettings == null)
            {
                message.UISettings = new WebViewUISettings();
            }

            // Writes the color as "#RRGGBB" in upper-case hex, and the alpha channel is dropped.
            // Example: R=255, G=128, B=0 gives "#FF8000".
            var sb = new StringBuilder();
            sb.Append("#");
            sb.AppendFormat("{0:X2}", color.R);
            sb.AppendFormat("{0:X2}", color.G);
            sb.AppendFormat("{0:X2}", color.B);
            // Matching works because each color dependency property is registered under the same
            // name as its UISettings property. A name that matches no case leaves every color as
            // it was, although UISettings has still been created.
            switch (property.Name)
            {
                case nameof(message.UISettings.GroupSelectorBackgroundColor):
                    message.UISettings.GroupSelectorBackgroundColor = sb.ToString();
                    break;
                case nameof(message.UISettings.GroupSelectorBackgroundHoverColor):
                    message.UISettings.GroupSelectorBackgroundHoverColor = sb.ToString();
                    break;
                case nameof(message.UISettings.GroupSelectorSliderForegroundColor):
                    message.UISettings.GroupSelectorSliderForegroundColor = sb.ToString();
                    break;
                case nameof(message.UISettings.GroupSelectorSliderForegroundHoverColor):
                    message.UISettings.GroupSelectorSliderForegroundHoverColor = sb.ToString();
                    break;
                case nameof(message.UISettings.GroupSelectorSliderBackgroundColor):
                    message.UISettings.GroupSelectorSliderBackgroundColor = sb.ToString();
                    break;
                case nameof(message.UISettings.GroupSelectorSliderBackgroundHoverColor):
                    message.UISettings.GroupSelectorSliderBackgroundHoverColor = sb.ToString();
                    break;
                case nameof(message.UISettings.BackgroundColor):
                    message.UISettings.BackgroundColor = sb.ToString();
                    break;
            }

            return message;
        }
    }
}
