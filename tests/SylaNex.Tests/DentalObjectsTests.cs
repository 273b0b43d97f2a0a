/*
 * Tests of file-based helpers and tooth-chart logic that need no database: choosing FTP
 * configuration variants, tooth part type groups, reading the start button list from settings XML,
 * finding mesh files per tooth in a project folder, and walking bridges along the arch. NewFolder
 * gives each test, and the database tests too, a fresh empty temporary folder. ToothChart is a
 * minimal in-memory container for the bridge helpers.
 */
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects.DentalCAD.Model;
using SylaNex.DentalObjects.DentalCAD.ToothPartServices;
using SylaNex.DentalObjects.Utils;
using SylaNex.Utils.FTP;
using Xunit;

namespace SylaNex.Tests;

public class DentalObjectsTests
{
    /// <summary>
    /// The GUID in "N" form, 32 hex digits without dashes, makes the folder name unique per call;
    /// the folders are not deleted afterwards.
    /// </summary>
    internal static string NewFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), "dentalobjects-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void FtpConfigIsChosenByKeywordAndUnreadableVariantsAreLeftOut()
    {
        var dir = NewFolder();
        // Sets up the base file, a readable lab variant, an unreadable variant, and a file whose
        // name does not start with the base name.
        File.WriteAllText(Path.Combine(dir, "ftpconfig.xml"), "<FTPConfig><Host>base</Host></FTPConfig>");
        File.WriteAllText(Path.Combine(dir, "ftpconfig-lab.xml"), "<FTPConfig><Host>lab</Host></FTPConfig>");
        File.WriteAllText(Path.Combine(dir, "ftpconfig-broken.xml"), "not xml");
        File.WriteAllText(Path.Combine(dir, "other-lab.xml"), "<FTPConfig/>");

        var descriptors = FTPConfigSelector.GetAvailFTPConfigDescriptors(Path.Combine(dir, "ftpconfig.xml"));

        // The base file has the empty keyword and comes first; the broken variant and
        // other-lab.xml are left out.
        Assert.Equal(new[] { "", "lab" }, descriptors.Select(d => d.Keyword));
        var lab = descriptors.Single(d => d.Keyword == "lab");
        // Each descriptor carries the parsed XML of its own file.
        Assert.Equal("lab", lab.Content.Root.Element("Host").Value);
    }

    [Fact]
    public void ToothPartTypesAreLookedUpByTheirGroups()
    {
        var markers = ToothPartTypeCollection.Marker;
        Assert.Contains(ToothPartType.Marker_AxisM, markers);
        Assert.All(markers, t => Assert.StartsWith("Marker_", t.ToString()));
        // Every enum value is counted exactly once in AllCount.
        Assert.Equal(Enum.GetValues<ToothPartType>().Length, ToothPartTypeCollection.AllCount);

        // The two maps run in opposite directions: one from an initial part to its planned parts,
        // the other from a planned part to its initial parts.
        Assert.Contains(ToothPartType.OrthoPlannedTooth, ToothPartTypeCollection.OrthoPlannedPartsByCorrespondingInitial[ToothPartType.SegmentedTooth]);
        Assert.Equal(ToothPartType.MinThicknessVirtualPreparationForCrown,
            ToothPartTypeCollection.OrthoPlannedToCorrespondingInitialParts[ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown][0]);
        Assert.DoesNotContain(ReconstructionType.Undefined, ReconstructionTypeCollection.AllDefined);
    }

    [Fact]
    public void StartButtonListIsReadFromTheSettingsWithEachButtonKind()
    {
        var file = Path.Combine(NewFolder(), "defaultsettings-db.xml");
        // The &quot; entities and the non-breaking space &#160; in Params are expected to come
        // back as quotes and a plain space, as the assertion on ParameterString shows.
        File.WriteAllText(file, """
            <ApplicationSettingsDB>
              <StartButtonList>
                <StartButton ImageColor="#FF3366CC" IsAlwaysActive="true">
                  <Caption>Viewer</Caption>
                  <ExecPath value="tools/viewer.exe"><Params value="&quot;%d&quot;&#160;/lang=%a"/></ExecPath>
                </StartButton>
                <Separator/>
                <ActionButton ButtonAction="FTPUpload"/>
                <PluginStartButton Plugin="MyPlugin"><LauncherButtonTemplate><Caption>P</Caption></LauncherButtonTemplate><AnyPluginOption/></PluginStartButton>
              </StartButtonList>
            </ApplicationSettingsDB>
            """);

        var list = DentalConfig.ApplicationSettingsProviderBase.Load<ApplicationSettingsDB>(file, null).StartButtonList;

        // Items keeps document order and turns each element into its own class: StartButton into
        // LauncherButton and Separator into MenuSeparator.
        Assert.Equal(new[] { typeof(LauncherButton), typeof(MenuSeparator), typeof(ActionButton), typeof(PluginStartButton) }, list.Items.Select(i => i.GetType()));
        var launcher = Assert.Single(list.LauncherButtons);
        Assert.Equal("tools/viewer.exe", launcher.CommandText);
        Assert.Equal("\"%d\" /lang=%a", launcher.ParameterString);
        Assert.True(launcher.NeedTreatment);
        Assert.False(launcher.NeedImplantPlanningInfo);
        // The position is the index in Items, with the separator counted, and -1 for an action
        // that has no button.
        Assert.Equal(2, list.GetActionButtonPosition(SylaNexAction.FTPUpload));
        Assert.Equal(-1, list.GetActionButtonPosition(SylaNexAction.NetworkCopying));
        var plugin = (PluginStartButton)list.Items[3];
        Assert.Equal("MyPlugin", plugin.Plugin);
        Assert.Equal("P", plugin.LauncherButtonTemplate.Caption);
        // Child elements other than the template are kept as plugin options.
        Assert.Equal("AnyPluginOption", Assert.Single(plugin.PluginOptions).Name.LocalName);
    }

    [Fact]
    public void MeshFilesAreFoundPerToothInTheProjectFolder()
    {
        var dir = NewFolder();
        // Tooth 11 has both an stl and a ply file, 21 and 22 share one file, the lower jaw has a
        // jaw file and an antagonist file, and Other-36 belongs to a different project name.
        foreach (var name in new[] { "Case1-11.stl", "Case1-11.ply", "Case1-21-22.stl", "Case1-lowerjaw.stl", "Case1-lowerjaw-antagonist.stl", "Other-36.stl" })
        {
            File.WriteAllText(Path.Combine(dir, name), "solid");
        }
        var toothWorks = new List<ToothWorkReduced>
        {
            new("11", "AnatomicCrown", "ZI", 1), new("22", "AnatomicPontic", "ZI", 0), new("36", "AnatomicCrown", "NP", 0), new("101", "AnatomicCrown", "NP", 0)
        };

        var result = DentalProjectFileReader.ImportJaw(dir, "Case1", toothWorks, false);

        var teeth = result.Jaw.Teeth.ToDictionary(t => t.ToothNumber);
        // For 11 only the ply file is taken, as an unsegmented tooth.
        Assert.Equal("Case1-11.ply", Path.GetFileName(Assert.Single(teeth[11].Parts).FileName));
        Assert.Equal(ToothPartType.UnsegmentedTooth, teeth[11].Parts[0].PartType);
        // The shared 21-22 file goes to 22 as an unsegmented jaw, not as a tooth of its own.
        Assert.Equal("Case1-21-22.stl", Path.GetFileName(Assert.Single(teeth[22].Parts).FileName));
        Assert.Equal(ToothPartType.UnsegmentedJaw, teeth[22].Parts[0].PartType);
        var lower = teeth[36].Parts.Single(p => p.PartType == ToothPartType.UnsegmentedJaw);
        Assert.Equal("Case1-lowerjaw.stl", Path.GetFileName(lower.FileName));
        Assert.Equal("Case1-lowerjaw-antagonist.stl", Path.GetFileName(teeth[36].Parts.Single(p => p.PartType == ToothPartType.Antagonist).FileName));
        // A multi-die tooth without a file of its own sits on the strip and is listed as missing its scan.
        var die = teeth[38];
        Assert.True(die.IsMultidie);
        Assert.Equal("1", die.ToothNumberForDisplay);
        Assert.Contains(die, result.Jaw.MissingMeshsLowerjaw[ToothPartType.UnsegmentedJaw]);
        Assert.Equal(ReconstructionType.AnatomicPontic, teeth[22].ReconstructionType);
    }

    /// <summary>
    /// The bridge helpers under test get this container. Because ReplaceToothWork and
    /// ContainsToothWorkInSameJaw throw, the test also shows that these paths never call them.
    /// </summary>
    private class ToothChart(params ToothWork[] toothWorks) : IToothWorkContainer
    {
        public IList<ToothWork> ToothList { get; } = toothWorks.ToList();
        public SylaNex.DataAccess.Model.WorkParamsInfo WorkParamsInfo => null;
        public ToothWork GetToothWork(string toothId) => ToothList.FirstOrDefault(tw => tw.ToothId == toothId);
        public void ReplaceToothWork(ToothWork tw) => throw new NotSupportedException();
        public void AddToothWork(ToothWork tw) => ToothList.Add(tw);
        public bool ContainsToothWork(string toothId) => GetToothWork(toothId) != null;
        public bool ContainsToothWorkInSameJaw(string toothId) => throw new NotSupportedException();
    }

    [Fact]
    public void BridgesFollowMesialConnectorsAlongTheArch()
    {
        // The mesial step goes toward the midline and crosses it between 11 and 21; 18 to 17 and
        // the lower-jaw teeth follow the same rule.
        Assert.Equal(new[] { "12", "21", "22", "17", "31", "42" }, new[] { "13", "11", "23", "18", "32", "43" }.Select(ArchHelper.GetMesialToothIdForTooth));
        // The distal step goes away from the midline, and 28 has no distal neighbour, so it gives
        // null.
        Assert.Equal(new[] { "14", "12", "24", null }, new[] { "13", "11", "23", "28" }.Select(ArchHelper.GetDistalToothIdForTooth));

        // 13-12-11-21 is one bridge across the midline, 23 and 46 stand alone.
        var chart = new ToothChart(new[] { ("13", true), ("12", true), ("11", true), ("21", false), ("23", false), ("46", true) }
            .Select(t => new ToothWork { ToothId = t.Item1, MesialConnector = t.Item2 }).ToArray());
        // Starting from 21, at the far end of the bridge, still finds all four teeth.
        var bridge = BridgeHelper.GetTeethInBridge(chart, "21", false);
        Assert.Equal(new[] { "11", "12", "13", "21" }, bridge.ToothIdList.OrderBy(id => id));
        Assert.False(BridgeHelper.IsToothInBridge(chart, "46"));
        // Loose teeth are returned in chart order.
        Assert.Equal(new[] { "23", "46" }, BridgeHelper.GetLooseTeeth(chart).Select(tw => tw.ToothId));

        bridge.Single(tw => tw.ToothId == "21").MesialConnector = true;
        bridge.Single(tw => tw.ToothId == "12").MesialConnector = false;
        // The result shows that connectors are reset from bridge membership: 12 gets its connector
        // back because 11 is in the bridge, and 21 loses its own because its mesial neighbour 22
        // is not.
        BridgeHelper.ProceedConnectorsInBridge(bridge);
        Assert.Equal(new[] { true, true, true, false }, new[] { "13", "12", "11", "21" }.Select(id => chart.GetToothWork(id).MesialConnector));
    }
}
