/*
 * Message with command "resetScene" and no payload.
 */
namespace SylaNex.WebView.Messages
{
    public class ResetSceneMessage : WebViewMessage
    {
        public override string Command => "resetScene";
    }
}
