/*
 * Message with command "zoomToScene" and no payload.
 */
namespace SylaNex.WebView.Messages
{
    public class ZoomToSceneMessage : WebViewMessage
    {
        public override string Command => "zoomToScene";
    }
}
