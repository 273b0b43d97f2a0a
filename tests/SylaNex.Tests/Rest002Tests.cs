using SylaNex.DentalObjects.DentalCAD.Model;
using SylaNex.Utils.FTP;
using Xunit;

namespace SylaNex.Tests;

public class Rest002Tests
{
    private static string NewFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), "rest002-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void FtpConfigIsChosenByKeywordAndUnreadableVariantsAreLeftOut()
    {
        var dir = NewFolder();
        File.WriteAllText(Path.Combine(dir, "ftpconfig.xml"), "<FTPConfig><Host>base</Host></FTPConfig>");
        File.WriteAllText(Path.Combine(dir, "ftpconfig-lab.xml"), "<FTPConfig><Host>lab</Host></FTPConfig>");
        File.WriteAllText(Path.Combine(dir, "ftpconfig-broken.xml"), "not xml");
        File.WriteAllText(Path.Combine(dir, "other-lab.xml"), "<FTPConfig/>");

        var descriptors = FTPConfigSelector.GetAvailFTPConfigDescriptors(Path.Combine(dir, "ftpconfig.xml"));

        Assert.Equal(new[] { "", "lab" }, descriptors.Select(d => d.Keyword));
        var lab = descriptors.Single(d => d.Keyword == "lab");
        Assert.Equal("lab", lab.Content.Root.Element("Host").Value);
    }

    [Fact]
    public void ToothPartTypesAreLookedUpByTheirGroups()
    {
        var markers = ToothPartTypeCollection.Marker;
        Assert.Contains(ToothPartType.Marker_AxisM, markers);
        Assert.All(markers, t => Assert.StartsWith("Marker_", t.ToString()));
        Assert.Equal(Enum.GetValues<ToothPartType>().Length, ToothPartTypeCollection.AllCount);

        Assert.Contains(ToothPartType.OrthoPlannedTooth, ToothPartTypeCollection.OrthoPlannedPartsByCorrespondingInitial[ToothPartType.SegmentedTooth]);
        Assert.Equal(ToothPartType.MinThicknessVirtualPreparationForCrown,
            ToothPartTypeCollection.OrthoPlannedToCorrespondingInitialParts[ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown][0]);
        Assert.DoesNotContain(ReconstructionType.Undefined, ReconstructionTypeCollection.AllDefined);
    }

    [Fact]
    public void StartButtonListIsReadFromTheSettingsWithEachButtonKind()
    {
        var file = Path.Combine(NewFolder(), "defaultsettings-db.xml");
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

        Assert.Equal(new[] { typeof(LauncherButton), typeof(MenuSeparator), typeof(ActionButton), typeof(PluginStartButton) }, list.Items.Select(i => i.GetType()));
        var launcher = Assert.Single(list.LauncherButtons);
        Assert.Equal("tools/viewer.exe", launcher.CommandText);
        Assert.Equal("\"%d\" /lang=%a", launcher.ParameterString);
        Assert.True(launcher.NeedTreatment);
        Assert.False(launcher.NeedImplantPlanningInfo);
        Assert.Equal(2, list.GetActionButtonPosition(SylaNexAction.FTPUpload));
        Assert.Equal(-1, list.GetActionButtonPosition(SylaNexAction.NetworkCopying));
        var plugin = (PluginStartButton)list.Items[3];
        Assert.Equal("MyPlugin", plugin.Plugin);
        Assert.Equal("P", plugin.LauncherButtonTemplate.Caption);
        Assert.Equal("AnyPluginOption", Assert.Single(plugin.PluginOptions).Name.LocalName);
    }
}
