/*
 * Builds the messages sent to the WebView 3D preview. These cover loading mesh files with per-file
 * color and opacity, resetting and zooming the scene, showing or hiding the group selector and FOV
 * slider, UI settings, and the UI language. Every method is static and returns a new message
 * object, so no state is shared and calls can happen in any order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DentalConfig;

namespace SylaNex.WebView.Messages
{
    public class WebViewMessageFactory
    {
        public static WebViewMessage CreateLoadProjectMessage(IEnumerable<FileInfo> files, _3DPreviewConfigurationHelper _3dPreviewConfigHelper)
        {
            return CreateLoadProjectMessage(files, _3dPreviewConfigHelper, null);
        }

        /// <summary>
        /// Each file gets a FileDescription built from its full path. Color and opacity come from
        /// the config helper, which is given this file's name plus the names of all the other
        /// files. When enforcedOpacity is set, it overrides any configured opacity.
        /// </summary>
        public static WebViewMessage CreateLoadProjectMessage(IEnumerable<FileInfo> files, _3DPreviewConfigurationHelper _3dPreviewConfigHelper, double? enforcedOpacity)
        {
            var msg = new AddFilesMessage();
            msg.Files = new List<FileDescription>();
            // The input is materialized once, so the loop and the Except inside it do not
            // enumerate the caller's sequence again.
            files = files.ToList();
            foreach (var file in files)
            {
                var meshFile = new FileDescription(file.FullName);
                msg.Files.Add(meshFile);
                // For example, with files a.stl and b.stl, the first pass calls GetData("a.stl",
                // ["b.stl"]).
                var colorDefinition = _3dPreviewConfigHelper.GetData(file.Name, files.Except([file]).Select(fi => fi.Name).ToList());
                if (colorDefinition != null)
                {
                    meshFile.MeshProperties.Color = colorDefinition.Color;
                    meshFile.MeshProperties.Opacity = enforcedOpacity ?? colorDefinition.Opacity;
                    // A file with a color definition is finished here and skips the fallback
                    // below.
                    continue;
                }

                // With no color definition, only the enforced opacity is applied, and
                // MeshProperties otherwise keeps its defaults.
                if (enforcedOpacity  != null)
                {
                    meshFile.MeshProperties.Opacity = enforcedOpacity.Value;
                }
            }

            return msg;
        }

        public static WebViewMessage CreateResetSceneMessage()
        {
            return new ResetSceneMessage();
        }

        public static WebViewMessage CreateZoomToSceneMessage()
        {
            return new ZoomToSceneMessage();
        }

        /// <summary>
        /// Leaving showFOV null keeps the FOV slider setting unset, so only the group selector is
        /// changed.
        /// </summary>
        public static WebViewMessage CreateGroupSelectorVisibilityMessage(bool visible, bool? showFOV = default)
        {
            return new AdjustUILookAndFillMessage
            {
                SceneSettings = new WebViewSceneSettings
                {
                    IsGroupSelectorVisible = visible,
                    IsFOVSliderVisible = showFOV
                }
            };
        }

        public static WebViewMessage CreateFOVSliderVisibilityMessage(bool visible)
        {
            return new AdjustUILookAndFillMessage
            {
                SceneSettings = new WebViewSceneSettings
                {
                    IsFOVSliderVisible = visible
                }
            };
        }

        /// <summary>
        /// Returns the concrete type with empty UISettings, so callers can set the color properties
        /// before sending it.
        /// </summary>
        public static AdjustUILookAndFillMessage CreateAdjustUILookAndFillMessageWithUISettings()
        {
            return new AdjustUILookAndFillMessage
            {
                UISettings = new WebViewUISettings
                {
                }
            };
        }

        public static WebViewMessage CreateSetUILanguage(string language)
        {
            return new SetLanguageMessage
            {
                LanguageId = language
            };
        }
    }
}
