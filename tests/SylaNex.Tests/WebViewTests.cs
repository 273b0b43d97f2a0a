/*
 * Builds preview messages through WebViewMessageFactory, serializes them with Newtonsoft.Json and
 * checks the JSON field names and values the page reads. ShippedConfiguration loads the colour
 * configuration XML, and the colour tests use it to check which file names get which colour. The
 * error test runs JSON from the page back through JsonParser. The last test checks that the page
 * is embedded in the WebView assembly.
 */
using DentalConfig;
using DentalConfig.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SylaNex.WebView;
using SylaNex.WebView.Messages;
using Xunit;

namespace SylaNex.Tests;

/// <summary>
/// The 3D preview's messages as the page reads them, and its colour configuration (config/3dpreview-configuration.xml).
/// </summary>
public class WebViewTests
{
    /// <summary> The colour configuration as the control joins it, with the program's colour params. </summary>
    private static _3DPreviewConfigurationHelper ShippedConfiguration()
    {
        // The path comes from Config.ApplicationSettings, so application settings must already be
        // loaded before this runs.
        var path = Path.Combine(Config.ApplicationSettings.ConfigDir, "3dpreview-configuration.xml");
        // DeserializeFromXml returns a task, and .Result blocks on it; each call rereads the file,
        // so every test gets a fresh helper.
        return new _3DPreviewConfigurationHelper(XmlHelper.DeserializeFromXml<_3DPreviewConfiguration>(path).Result, ConfigBase.ColorParams);
    }

    /// <summary>
    /// The message goes through JsonConvert, so the asserts see the serialized property names and
    /// explicit nulls, not the C# members.
    /// </summary>
    private static JObject Json(WebViewMessage message) => JObject.Parse(JsonConvert.SerializeObject(message));

    private static void AssertCommand(JObject json, string command)
    {
        // Every message test passes here, which pins both the command name and a correlationId
        // that parses as a GUID.
        Assert.Equal(command, (string)json["command"]);
        Assert.True(Guid.TryParse((string)json["correlationId"], out _));
    }

    [Fact]
    public void AddFileListsEachFileAsUrlWithTheColourOfItsNameAmongTheOthers()
    {
        var dir = Path.Combine(Path.GetTempPath(), "Case1");
        var files = new[] { "Case1-upperjaw.stl", "Case1-11-margin.xyz", "Case1-11-12-prep.stl" }.Select(f => new FileInfo(Path.Combine(dir, f)));
        // The margin file carries tooth 11, and the prep file "11-12" holds tooth 11 too, so the
        // margin gets coloured.
        var main = (AddFilesMessage)WebViewMessageFactory.CreateLoadProjectMessage(files, ShippedConfiguration());
        // The group message is built with opacity 0.2, and that value should only reach its own
        // file.
        var group = (AddFilesMessage)WebViewMessageFactory.CreateLoadProjectMessage(new[] { new FileInfo(Path.Combine(dir, "Case1-lowerjaw.stl")) }, ShippedConfiguration(), 0.2);

        // In the merged message the group's file comes before the main files, as the expected
        // order below shows.
        var json = Json(main.Merge(group));

        AssertCommand(json, "addFile");
        // Missing colour or opacity is read as null, so the prep file's lack of a mapping shows up
        // as a null entry.
        var sent = json["files"].Select(f => ((string)f["filePath"], (string)f["meshProperties"]["color"], (double?)f["meshProperties"]["opacity"])).ToList();
        Assert.Equal(new (string, string, double?)[]
        {
            ("file:///" + Path.Combine(dir, "Case1-lowerjaw.stl"), "#E8DCC8", 0.2),
            ("file:///" + Path.Combine(dir, "Case1-upperjaw.stl"), "#E8DCC8", null),
            ("file:///" + Path.Combine(dir, "Case1-11-margin.xyz"), "#FF0000", null),
            ("file:///" + Path.Combine(dir, "Case1-11-12-prep.stl"), null, null),
        }, sent);
    }

    [Fact]
    public void FileIsNotCountedAmongItsOwnOthers()
    {
        // The mapping's requirement regex also matches the file itself, and it is the only file
        // given.
        var preps = new _3DPreviewConfiguration { ColorMappings = [new ColorMapping { FileNameRegex = "-prep$", ColorKeyword = "3DPreview.MarginLine", RequiresAnotherFileNameWithAtLeastTheSameTeethRegex = "-prep$" }] };
        var files = new[] { "Case1-11-prep.stl" }.Select(f => new FileInfo(Path.Combine(Path.GetTempPath(), f)));

        var message = (AddFilesMessage)WebViewMessageFactory.CreateLoadProjectMessage(files, new _3DPreviewConfigurationHelper(preps, ConfigBase.ColorParams));

        // A null colour shows that the file did not satisfy its own requirement.
        Assert.Null(message.Files.Single().MeshProperties.Color);
    }

    [Fact]
    public void SceneCommandsCarryOnlyTheirName()
    {
        // These two commands are checked for nothing but their command name and correlation id.
        AssertCommand(Json(WebViewMessageFactory.CreateResetSceneMessage()), "resetScene");
        AssertCommand(Json(WebViewMessageFactory.CreateZoomToSceneMessage()), "zoomToScene");
    }

    [Fact]
    public void ChangeLanguageCarriesTheLanguageId()
    {
        var json = Json(WebViewMessageFactory.CreateSetUILanguage("de-DE"));
        AssertCommand(json, "changeLanguage");
        Assert.Equal("de-DE", (string)json["languageId"]);
    }

    [Fact]
    public void AdjustUILookAndFillSetsOnlyTheSceneFlagsItWasAskedFor()
    {
        // Both flags are given explicitly, so the FOV flag is serialized as false.
        var shown = Json(WebViewMessageFactory.CreateGroupSelectorVisibilityMessage(true, false));
        AssertCommand(shown, "adjustUILookAndFill");
        Assert.True((bool)shown["SceneSettings"]["isGroupSelectorVisible"]);
        Assert.False((bool)shown["SceneSettings"]["isFovSliderVisible"]);

        // With only the group flag given, the FOV flag is serialized as JSON null rather than
        // false.
        var onLoad = Json(WebViewMessageFactory.CreateGroupSelectorVisibilityMessage(true));
        Assert.Equal(JTokenType.Null, onLoad["SceneSettings"]["isFovSliderVisible"].Type);

        // The field-of-view slider leaves the group selector as it is.
        var fov = Json(WebViewMessageFactory.CreateFOVSliderVisibilityMessage(true));
        Assert.True((bool)fov["SceneSettings"]["isFovSliderVisible"]);
        Assert.Equal(JTokenType.Null, fov["SceneSettings"]["isGroupSelectorVisible"].Type);
        Assert.Equal(JTokenType.Null, fov["SceneSettings"]["isGroupSelectorOpen"].Type);
    }

    [Fact]
    public void ColourMappingWithTheSameTeethConditionNeedsAnotherFileHoldingAllTeeth()
    {
        var config = ShippedConfiguration();

        // The margin holds teeth 11 and 21, and the prep "11-21-22" holds both, so the result is
        // red.
        Assert.Equal("#FF0000", config.GetData("Case1-11-21-margin.xyz", ["Case1-upperjaw.stl", "Case1-11-21-22-prep.stl"]).Color);
        // The prep "11-22" lacks tooth 21, so no mapping applies and the result is null.
        Assert.Null(config.GetData("Case1-11-21-margin.xyz", ["Case1-11-22-prep.stl"]));
        // This file holds all the teeth but is a scan, not a prep, so the requirement is not met.
        Assert.Null(config.GetData("Case1-11-21-margin.xyz", ["Case1-11-21-22-scan.stl"]));
        // A null list of other files gives null instead of throwing.
        Assert.Null(config.GetData("Case1-11-21-margin.xyz", null));
        // No mapping matches a .txt name.
        Assert.Null(config.GetData("Case1-notes.txt", []));
    }

    [Fact]
    public void PageErrorIsReadAsTitleAndMessage()
    {
        var json = "{\"topic\":\"error\",\"title\":\"Case1-upperjaw.stl\",\"message\":\"The file cannot be read\"}";

        // The same text is read twice: first as a generic Message to get its topic, then as an
        // ErrorMessage for the title and message.
        Assert.Equal("error", JsonParser.Deserialize<JsonParser.Message>(json).MessageTypeId);
        var error = JsonParser.Deserialize<JsonParser.ErrorMessage>(json);
        Assert.Equal("Case1-upperjaw.stl", error.Title);
        Assert.Equal("The file cannot be read", error.Message);
    }

    [Fact]
    public void PageIsEmbeddedUnderTheNameTheControlServes()
    {
        // GetManifestResourceStream returns null when no resource has this name, so a renamed or
        // unembedded page fails here.
        using var page = typeof(WebViewMessage).Assembly.GetManifestResourceStream("SylaNex.WebView.index.html");
        Assert.NotNull(page);
    }
}
