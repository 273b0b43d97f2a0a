/*
 * Builds the message objects that the web view control queues, with one static method per action.
 * The load message pairs each file with an optional color and opacity looked up by file name. The
 * settings methods all return AdjustUILookAndFillMessage and fill only the section they change.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Media;

using DentalConfig;

namespace SylaNex.WebView.Messages
{
    public class WebViewMessageFactory
    {
        public static WebViewMessage CreateLoadProjectMessage(IEnumerable<FileInfo> files, _3DPreviewConfigurationHelper _3dPreviewConfigHelper)
        {
            var addFilesMessage = new AddFilesMessage();
            addFilesMessage.Files = new List<FileDescription>();
            foreach(FileInfo fileInfo in files)
            {
                FileDescription filedescription = new FileDescription(fileInfo.FullName);
                addFilesMessage.Files.Add(filedescription);
                // Looks up by file name only, not the full path. A null result leaves
                // meshProperties without color or opacity.
                ColorDefinition colorData = _3dPreviewConfigHelper.GetData(fileInfo.Name);
                if(colorData != null)
                {
                    filedescription.MeshProperties.Color = colorData.Color;
                    filedescription.MeshProperties.Opacity = colorData.Opacity;
                }
            }

            return addFilesMessage;
        }

        public static WebViewMessage CreateResetSceneMessage()
        {
            return new ResetSceneMessage();
        }
        public static WebViewMessage CreateZoomToSceneMessage()
        {
            return new ZoomToSceneMessage();
        }

        public static WebViewMessage CreateGroupSelectorVisibilityMessage(bool visible, bool? showFOV = null)
        {
            AdjustUILookAndFillMessage message = new AdjustUILookAndFillMessage();
            message.SceneSettings = new WebViewSceneSettings();
            message.SceneSettings.IsGroupSelectorVisible = visible;
            // When showFOV is left null, isFovSliderVisible stays null. IsGroupSelectorOpen is
            // never set here, so it serializes as false.
            message.SceneSettings.IsFOVSliderVisible = showFOV;
            return message;
        }
        public static WebViewMessage CreateFOVSliderVisibilityMessage(bool visible)
        {
            AdjustUILookAndFillMessage message = new AdjustUILookAndFillMessage();
            message.SceneSettings = new WebViewSceneSettings();
            // IsGroupSelectorVisible is not set, so this message also carries
            // isGroupSelectorVisible as false.
            message.SceneSettings.IsFOVSliderVisible = visible;
            return message;
        }
        public static WebViewMessage CreateSetBackgroundMessage(Color color)
        {
            AdjustUILookAndFillMessage message = new AdjustUILookAndFillMessage();
            message.UISettings = new WebViewUISettings();
            // Builds six uppercase hex digits from red, green and blue, dropping alpha and adding
            // no leading '#'. For example, R=255, G=128, B=0 gives "FF8000".
            var hexColorBuilder = new StringBuilder("");
            hexColorBuilder.AppendFormat("{0:X2}", color.R);
            hexColorBuilder.AppendFormat("{0:X2}", color.G);
            hexColorBuilder.AppendFormat("{0:X2}", color.B);
            message.UISettings.BackgroundColorHex = hexColorBuilder.ToString();
            return message;
        }
        public static WebViewMessage CreateSetUILanguage(string language)
        {
            var setLangMessage = new SetLanguageMessage();
            setLangMessage.LanguageId = language;
            return setLangMessage;
        }
    }
    

}
