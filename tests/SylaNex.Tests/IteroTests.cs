using GalaSoft.MvvmLight.Ioc;
using SylaNex.Import.Common;
using SylaNex.Import.iTero;
using SylaNex.ScanImport01.Plugin;
using Xunit;

namespace SylaNex.Tests;

[Collection("ScanImport01")]
public class IteroTests
{
    private static string NewFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), "itero-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void RxVersionSelectorPrefersTheConfiguredKindAndFallsBackToTheOther()
    {
        ScanImport01Plugin.Initialize();
        var preferred = SimpleIoc.Default.GetInstance<iTeroRXVersionSelector>();
        string[] both = { "scan.stl", "C1_itero_export_2_v24.xml", "C1_itero_export_2_v50.xml" };

        Assert.Equal("C1_itero_export_2_v50.xml", preferred.GetRXFileToUse(both));
        Assert.Equal("C1_itero_export_2_v24.xml", preferred.GetRXFileToUse(new[] { "scan.stl", "C1_itero_export_2_v24.xml" }));
        Assert.Null(preferred.GetRXFileToUse(new[] { "scan.stl", "C1_itero_export_2_v40.xml" }));

        var caseType = new iTeroRXVersionSelector(SylaNex.ScanImport01RXType.CaseType,
            SimpleIoc.Default.GetInstance<WildcardTemplateExpanderHelper>(WildcardTemplateExpanderHelper.KEY_PROCEDURE_RX_ONLY),
            SimpleIoc.Default.GetInstance<WildcardTemplateExpanderHelper>(WildcardTemplateExpanderHelper.KEY_CASE_TYPE_ONLY));
        Assert.Equal("C1_itero_export_2_v24.xml", caseType.GetRXFileToUse(both));
        Assert.Equal("C1_itero_export_2_v50.xml", caseType.GetRXFileToUse(new[] { "C1_itero_export_2_v50.xml" }));
    }

    [Fact]
    public void WatcherFactoryCachesPerModeAndDirectoryAndRefusesARelativeDirectory()
    {
        ScanImport01Plugin.Initialize();
        var factory = IteroSystemWatcherFactory.Instance;
        string dir = NewFolder();

        var first = factory.GetSystemWatcher(dir, SylaNex.ScanImport01ImportMode.Default, false);
        Assert.IsType<IteroLockSystemWatcherMultiVersion>(first);
        Assert.Same(first, factory.GetSystemWatcher(dir.ToUpperInvariant(), SylaNex.ScanImport01ImportMode.Default, false));
        Assert.NotSame(first, factory.GetSystemWatcher(NewFolder(), SylaNex.ScanImport01ImportMode.Default, false));

        var ex = Assert.Throws<ArgumentException>(() => factory.GetSystemWatcher("relative/watch", SylaNex.ScanImport01ImportMode.Default, false));
        Assert.Equal("WatchDirNotRooted", ex.Message);
    }

    private class PulsedWatcher : IteroLockSystemWatcherMultiVersion
    {
        public void Tick() => Pulse();
    }

    [Fact]
    public void LockWatcherReportsACaseFolderOnceItIsUnlockedAndSettled()
    {
        ScanImport01Plugin.Initialize();
        string watchDir = NewFolder();
        string caseDir = Directory.CreateDirectory(Path.Combine(watchDir, "C1")).FullName;
        string lockFile = Path.Combine(caseDir, Config.ApplicationSettings.ScanImport01LockFileName);
        File.WriteAllText(lockFile, "");
        File.WriteAllText(Path.Combine(caseDir, "C1_itero_export_2_v24.xml"), "<x/>");
        File.WriteAllText(Path.Combine(caseDir, "C1_itero_export_2_v50.xml"), "<x/>");
        Config.ApplicationSettings.ScanImport01WatchDir = watchDir;
        var watcher = new PulsedWatcher();
        var arrived = new List<string>();
        watcher.ProjectArrived += (s, e) => arrived.Add(e.FileName);

        watcher.Tick();
        watcher.Tick();
        Assert.Empty(arrived);

        File.Delete(lockFile);
        watcher.Tick();
        watcher.Tick();
        watcher.Tick();
        Assert.Equal(new[] { Path.Combine(caseDir, "C1_itero_export_2_v50.xml") }, arrived);
    }
}
