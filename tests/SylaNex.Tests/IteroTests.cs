/*
 * Exercises the scanner-case import: picking the RX file by export version, caching watchers and
 * polling a watched folder behind a lock file, what an archive import leaves behind, and turning
 * an RX file into a treatment with tooth works, materials and antagonists. Every test first calls
 * ScanImport01Plugin.Initialize, and later steps resolve services from SimpleIoc.Default or read
 * Config.ApplicationSettings. Conversion tests write a work-parameter definition file, an import
 * mapping and an RX case into a fresh temp folder, or use the config folder beside the test
 * assembly. They then run the converter with database and practice lookup turned off.
 */
using GalaSoft.MvvmLight.Ioc;
using SylaNex.Import.Common;
using SylaNex.Import.iTero;
using SylaNex.ScanImport01.Plugin;
using Xunit;

namespace SylaNex.Tests;

/// <summary>
/// Tests in one xUnit collection never run in parallel, so these tests run one at a time over the
/// shared plugin setup, the IoC container and the watch directory written into
/// Config.ApplicationSettings.
/// </summary>
[Collection("ScanImport01")]
public class IteroTests
{
    /// <summary>
    /// Returns a new folder under the temp path that already exists; the GUID in format N (32 hex
    /// digits, no hyphens) keeps runs and tests apart, and the folder is not removed afterwards.
    /// </summary>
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
        // Resolved from the container, the selector uses its configured RX kind, which the
        // assertions show prefers the v50 file when both are present.
        var preferred = SimpleIoc.Default.GetInstance<iTeroRXVersionSelector>();
        string[] both = { "scan.stl", "C1_itero_export_2_v24.xml", "C1_itero_export_2_v50.xml" };

        Assert.Equal("C1_itero_export_2_v50.xml", preferred.GetRXFileToUse(both));
        // With only the v24 file present, the other kind is taken as the fallback.
        Assert.Equal("C1_itero_export_2_v24.xml", preferred.GetRXFileToUse(new[] { "scan.stl", "C1_itero_export_2_v24.xml" }));
        // A v40 file matches neither kind and the STL never counts, so there is no RX file to use.
        Assert.Null(preferred.GetRXFileToUse(new[] { "scan.stl", "C1_itero_export_2_v40.xml" }));

        // Built directly with CaseType as its kind and the two keyed wildcard expanders from the
        // container, the preference flips: v24 wins over v50, and v50 is still taken when it is
        // alone.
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

        // Default mode without the flag yields the multi-version lock watcher.
        var first = factory.GetSystemWatcher(dir, SylaNex.ScanImport01ImportMode.Default, false);
        Assert.IsType<IteroLockSystemWatcherMultiVersion>(first);
        // Asking again with the same directory upper-cased returns the very same instance, so the
        // cache compares directories without regard to case; another directory gets a new watcher.
        Assert.Same(first, factory.GetSystemWatcher(dir.ToUpperInvariant(), SylaNex.ScanImport01ImportMode.Default, false));
        Assert.NotSame(first, factory.GetSystemWatcher(NewFolder(), SylaNex.ScanImport01ImportMode.Default, false));

        // A relative directory is refused with an ArgumentException whose message is exactly
        // WatchDirNotRooted.
        var ex = Assert.Throws<ArgumentException>(() => factory.GetSystemWatcher("relative/watch", SylaNex.ScanImport01ImportMode.Default, false));
        Assert.Equal("WatchDirNotRooted", ex.Message);
    }

    /// <summary>
    /// Exposes the watcher's Pulse through a public Tick, so the test decides exactly when and how
    /// often the folder is polled.
    /// </summary>
    private class PulsedWatcher : IteroLockSystemWatcherMultiVersion
    {
        public void Tick() => Pulse();
    }

    [Fact]
    public void LockWatcherReportsACaseFolderOnceItIsUnlockedAndSettled()
    {
        ScanImport01Plugin.Initialize();
        string watchDir = NewFolder();
        // A case folder C1 inside the watch directory holds the lock file and both RX versions.
        string caseDir = Directory.CreateDirectory(Path.Combine(watchDir, "C1")).FullName;
        string lockFile = Path.Combine(caseDir, Config.ApplicationSettings.ScanImport01LockFileName);
        // The lock file's name comes from the settings; empty content suffices, because only its
        // presence matters here.
        File.WriteAllText(lockFile, "");
        File.WriteAllText(Path.Combine(caseDir, "C1_itero_export_2_v24.xml"), "<x/>");
        File.WriteAllText(Path.Combine(caseDir, "C1_itero_export_2_v50.xml"), "<x/>");
        // Set before the watcher is created and pulsed, so that this is the directory it polls.
        Config.ApplicationSettings.ScanImport01WatchDir = watchDir;
        var watcher = new PulsedWatcher();
        var arrived = new List<string>();
        watcher.ProjectArrived += (s, e) => arrived.Add(e.FileName);

        // Two pulses while the lock file still exists must report nothing.
        watcher.Tick();
        watcher.Tick();
        Assert.Empty(arrived);

        // Once the lock is gone, three further pulses follow.
        File.Delete(lockFile);
        watcher.Tick();
        watcher.Tick();
        watcher.Tick();
        // Exactly one arrival is expected: the folder is reported once, not on every pulse, and
        // through the v50 file that the default selector prefers over v24.
        Assert.Equal(new[] { Path.Combine(caseDir, "C1_itero_export_2_v50.xml") }, arrived);
    }

    [Fact]
    public void AnArchiveWithoutAnRxFileLeavesTheWatchDirInPlaceAndItsExtractIsGone()
    {
        ScanImport01Plugin.Initialize();
        string watchDir = NewFolder();
        File.WriteAllText(Path.Combine(watchDir, "other.txt"), "kept");
        // A GUID-based archive name makes the extract-folder prefix checked below unique to this
        // run, so leftovers of other runs cannot match.
        string name = "C" + Guid.NewGuid().ToString("N");
        string zip = Path.Combine(watchDir, name + ".zip");
        // the folder, not the file, is named like an RX file
        using (var archive = System.IO.Compression.ZipFile.Open(zip, System.IO.Compression.ZipArchiveMode.Create))
            archive.CreateEntry("C1_itero_export_2/scan_v50.xml");

        // Both constructor arguments are null; the service is only handed the archive path.
        new ScanImport01ImportService(null, null).Import(zip);

        // Without an RX file the import leaves the watch directory untouched: the unrelated file
        // and the archive itself both stay.
        Assert.True(File.Exists(Path.Combine(watchDir, "other.txt")));
        Assert.True(File.Exists(zip));
        // The extract folder is expected under the temp path, named by the archive name plus a
        // hyphen; no directory with that prefix may remain after the import.
        string extract = Path.Combine(Path.GetTempPath(), $"welnodor\\sylanex\\scanimport01\\{name}-");
        Assert.DoesNotContain(Directory.GetDirectories(Path.GetDirectoryName(extract)), d => d.StartsWith(extract));
    }

    /// <summary>
    /// Minimal work-parameter database: the work types AnatomicCrown and AnatomicPontic, each
    /// allowing Zirconia and CoCr, a ScanMode treatment parameter with values Standard and Bite
    /// (default Standard), and those two materials.
    /// </summary>
    private const string Definitions = @"<?xml version=""1.0"" encoding=""utf-8""?>
<WorkParameterDB>
  <WorkTypes>
    <WorkTypeList>
      <WorkType><ShortName>AnatomicCrown</ShortName><ConnectorPossible>true</ConnectorPossible><AutoConnector>false</AutoConnector><SeparateGingivaScanPossible>false</SeparateGingivaScanPossible><ExcludeInMultiDieMode>false</ExcludeInMultiDieMode><MaterialList><Material Id=""Zirconia"" /><Material Id=""CoCr"" /></MaterialList></WorkType>
      <WorkType><ShortName>AnatomicPontic</ShortName><ConnectorPossible>true</ConnectorPossible><AutoConnector>false</AutoConnector><SeparateGingivaScanPossible>false</SeparateGingivaScanPossible><ExcludeInMultiDieMode>false</ExcludeInMultiDieMode><MaterialList><Material Id=""Zirconia"" /><Material Id=""CoCr"" /></MaterialList></WorkType>
    </WorkTypeList>
  </WorkTypes>
  <TreatmentParameterList>
    <TreatmentParameter><ShortName>ScanMode</ShortName><TreatmentParameterValues><Values><Value>Standard</Value><Value>Bite</Value></Values></TreatmentParameterValues><DefaultValue>Standard</DefaultValue></TreatmentParameter>
  </TreatmentParameterList>
  <Materials><MaterialList><Material><ShortName>Zirconia</ShortName></Material><Material><ShortName>CoCr</ShortName></Material></MaterialList></Materials>
</WorkParameterDB>";

    /// <summary>
    /// Import mapping: an imported material labelled Metal with id 2 becomes CoCr, any unmapped
    /// material falls back to Zirconia, and ScanMode follows the jaw count, Standard for one jaw
    /// and Bite for both.
    /// </summary>
    private const string Mapping = @"<ImportMappings>
  <MaterialMappings><MaterialMapping><MaterialImport label=""Metal"">2</MaterialImport><Material>CoCr</Material></MaterialMapping></MaterialMappings>
  <DefaultReconstructionMaterial>Zirconia</DefaultReconstructionMaterial>
  <AntagonistSettings id=""ScanMode""><Antagonist type=""SingleJaw"">Standard</Antagonist><Antagonist type=""BothJaws"">Bite</Antagonist></AntagonistSettings>
</ImportMappings>";

    /// <summary>A case with a crown on 16 (or the tooth of crownAdaId) and a bridge 24-26 (pontic 25); material of the crown is
    /// given as singleMaterial; the lower jaw is scanned too with bothJaws.</summary>
    private static string WriteCase(string dir, int singleMaterial, int crownAdaId = 3, bool bothJaws = false)
    {
        // Tooth numbers are universal; the assertions read them as FDI, e.g. 3 becomes 16, 5
        // becomes 14, and 12, 13, 14 become 24, 25, 26. Version 50 appears both in the file name
        // and in ExportFormatVersion, and the V50 converter is what GetConverter is expected to
        // return for it.
        string rx = Path.Combine(dir, "C1_itero_export_2_v50.xml");
        File.WriteAllText(rx, $@"<iTeroProject ExportFormatVersion=""50"">
  <TreatmentData>
    <CaseId>C1</CaseId><Patient>Jane Doe</Patient><Doctor>Dr Who</Doctor><Notes>rush</Notes><Procedure>4</Procedure><ProcedureType>1</ProcedureType>
    <Teeth>
      <Tooth AdaId=""{crownAdaId}"" RestorationType=""2"" ToothMaterial=""{singleMaterial}"" Specification=""1"" />
      <Tooth AdaId=""12"" RestorationType=""2"" ToothMaterial=""2"" Specification=""1"" TypeInBridge=""1"" BridgeID=""1"" />
      <Tooth AdaId=""13"" RestorationType=""21"" ToothMaterial=""2"" Specification=""1"" TypeInBridge=""4"" BridgeID=""1"" />
      <Tooth AdaId=""14"" RestorationType=""2"" ToothMaterial=""2"" Specification=""1"" TypeInBridge=""1"" BridgeID=""1"" />
    </Teeth>
    <Bridges><Bridge Id=""1"" Type=""1"" FromAdaId=""12"" ToAdaId=""14"" /></Bridges>
  </TreatmentData>
  <WorkParams>
    <RestorationTypes><Type Id=""2"" Name=""Crown"" /><Type Id=""21"" Name=""Missing"" /></RestorationTypes>
    <ToothInBridgeTypes><Type Id=""1"" Name=""Abutment"" /><Type Id=""4"" Name=""Pontic"" /></ToothInBridgeTypes>
    <Materials><Type Id=""2"" Name=""Metal"" /><Type Id=""7"" Name=""Lithium disilicate"" /></Materials>
    <Specification><Type Id=""1"" Name=""Full Contour"" /></Specification>
    <Procedure><Type Id=""4"" Name=""Fixed Restorative"" /></Procedure>
  </WorkParams>
  <Files><Object ObjectType=""Surface"" SubType=""Jaw"" JawId=""Upper"" FileName=""upper.stl"" />{(bothJaws ? @"<Object ObjectType=""Surface"" SubType=""Jaw"" JawId=""Lower"" FileName=""lower.stl"" />" : "")}</Files>
</iTeroProject>");
        // Only the upper scan is written, as an ASCII STL without facets, even when the RX lists a
        // lower scan too; it is the file later copied as C1-upperjaw.stl.
        File.WriteAllText(Path.Combine(dir, "upper.stl"), "solid upper\nendsolid upper\n");
        return rx;
    }

    /// <summary>
    /// Builds a fresh folder holding the definitions, the mapping and a case subfolder named after
    /// the CaseId C1, then converts the case written there.
    /// </summary>
    private static (SylaNex.DataAccess.Model.Treatment.Treatment, iTero2DentalProjectConverterBase, string) Convert(int singleMaterial)
    {
        ScanImport01Plugin.Initialize();
        string dir = NewFolder();
        string definitions = Path.Combine(dir, "WorkParamsDB.xml");
        File.WriteAllText(definitions, Definitions);
        string mapping = Path.Combine(dir, "ScanImport01.config");
        File.WriteAllText(mapping, Mapping);
        string caseDir = Directory.CreateDirectory(Path.Combine(dir, "C1")).FullName;
        return Convert(WriteCase(caseDir, singleMaterial), mapping, definitions);
    }

    private static (SylaNex.DataAccess.Model.Treatment.Treatment, iTero2DentalProjectConverterBase, string) Convert(string rx, string mapping, string definitions)
    {
        // GetConverter picks the converter class from the RX file; the two nulls and default
        // settings are passed as they stand.
        var converter = iTero2DentalProjectConverterHelper.GetConverter(rx, mapping, null, null, new iTeroConverterSettings());
        // These switches keep the conversion away from practice lookup and the database, and the
        // work parameters come from the definitions file instead.
        converter.SkipPracticeAddingAndLookup = true;
        converter.DoNotUseDatabase = true;
        converter.EnforcedWorkParamsInfo = SylaNex.DentalObjects.Utils.WorkParamsInfoHelper.FromFile(definitions, false, false);
        var status = SylaNex.DentalObjects.ImportStatus.Undefined;
        string warnings = null;
        var treatment = converter.Convert(null, null, ref status, ref warnings, true);
        // The converter is returned as well, for the type check and for CopyProjectFiles.
        return (treatment, converter, warnings);
    }

    [Fact]
    public void ProcedureRxCaseBecomesATreatmentWithItsTeethWorkTypesAndMaterials()
    {
        // Material 2 is labelled Metal, which the mapping turns into CoCr for every tooth.
        var (treatment, converter, warnings) = Convert(2);

        Assert.IsType<iTero2DentalProjectConverterV50>(converter);
        // Bridge abutments get the same AnatomicCrown work type as the single crown and the pontic
        // gets AnatomicPontic; sorting the strings makes the check independent of the converter's
        // order.
        Assert.Equal(new[] { "16:AnatomicCrown:CoCr", "24:AnatomicCrown:CoCr", "25:AnatomicPontic:CoCr", "26:AnatomicCrown:CoCr" },
            treatment.ToothList.Select(tw => tw.ToothId + ":" + tw.WorkTypeString + ":" + tw.MaterialString).OrderBy(s => s));
        // The imported order id joins the source name and the CaseId with @, the first name is the
        // first word of the Patient text, and the notes contain the case id.
        Assert.Equal("ScanImport01@C1", treatment.ImportedOrderId);
        Assert.Equal("Jane", treatment.Patient.FirstName);
        Assert.Contains("C1", treatment.Notes);
        Assert.True(string.IsNullOrEmpty(warnings), warnings);

        // Copying into a folder C1 beside C1.dentalProject: nothing may be missed, the upper scan
        // is renamed after the project as C1-upperjaw.stl, and the RX file keeps its name.
        string target = Directory.CreateDirectory(Path.Combine(NewFolder(), "C1")).FullName;
        Assert.True(converter.CopyProjectFiles(Path.Combine(target, "C1.dentalProject"), out _, out var copied, out var missed));
        Assert.Empty(missed);
        Assert.True(File.Exists(Path.Combine(target, "C1-upperjaw.stl")));
        Assert.True(File.Exists(Path.Combine(target, "C1_itero_export_2_v50.xml")));
    }

    [Fact]
    public void BridgeAcrossTheMidlineIsNamedByItsEndTeeth()
    {
        var bridge = new SylaNex.Import.iTero.Model.Utils.BridgeConstruction();
        foreach (int adaId in new[] { 9, 10, 8, 7 }) // FDI 21, 22, 11, 12
            bridge.AddTooth(new SylaNex.Import.iTero.Model.Utils.ToothConstruction(adaId, "Crown"));

        // The expected name 12-22 is not the numeric range 11-22: the ends are the outermost teeth
        // along the arch on either side of the midline, whatever the order in which teeth were
        // added.
        Assert.Equal("12-22", bridge.ConstructionName);
    }

    [Fact]
    public void ATwoJawCaseStoresItsAntagonistsAndHealthyTeethWithWorkTypesTheShippedDefinitionsHold()
    {
        ScanImport01Plugin.Initialize();
        // Uses the shipped config folder copied beside the test assembly rather than the minimal
        // definitions above.
        string config = Path.Combine(AppContext.BaseDirectory, "config");
        string rx = Path.Combine(NewFolder(), "C2_itero_export_2_v50.xml");
        // The scan ranges cover all 32 teeth, universal 1 to 16 upper and 17 to 32 lower; tooth 3
        // (FDI 16) is a metal crown and tooth 4 (FDI 15) is Regular.
        File.WriteAllText(rx, @"<iTeroProject ExportFormatVersion=""50"">
  <TreatmentData>
    <CaseId>C2</CaseId><Doctor>Dr Who</Doctor><Procedure>4</Procedure><ProcedureType>1</ProcedureType>
    <ScanRange><UpperRange FromAdaId=""1"" ToAdaId=""16"" /><LowerRange FromAdaId=""17"" ToAdaId=""32"" /></ScanRange>
    <Teeth><Tooth AdaId=""3"" RestorationType=""2"" ToothMaterial=""2"" Specification=""1"" /><Tooth AdaId=""4"" RestorationType=""1"" /></Teeth>
  </TreatmentData>
  <WorkParams>
    <RestorationTypes><Type Id=""1"" Name=""Regular"" /><Type Id=""2"" Name=""Crown"" /></RestorationTypes>
    <Materials><Type Id=""2"" Name=""Metal"" /></Materials>
    <Specification><Type Id=""1"" Name=""Full Contour"" /></Specification>
    <Procedure><Type Id=""4"" Name=""Fixed Restorative"" /></Procedure>
  </WorkParams>
  <Files><Object ObjectType=""Surface"" SubType=""Jaw"" JawId=""Upper"" FileName=""upper.stl"" /><Object ObjectType=""Surface"" SubType=""Jaw"" JawId=""Lower"" FileName=""lower.stl"" /></Files>
</iTeroProject>");
        string definitions = Path.Combine(config, "WorkParamsDB.xml");

        var (treatment, _, _) = Convert(rx, Path.Combine(config, "ScanImport01.config"), definitions);

        var workTypes = SylaNex.Base.WorkParameters.DAO.DAOFactory.CreateFromWorkParams(SylaNex.DentalObjects.Utils.WorkParamsInfoHelper.FromFile(definitions, false, false)).WorkTypeDAO;
        // Every tooth in the scan ranges becomes a tooth work, 32 in all, and each work type and
        // material pair must name a work definition in the shipped definitions, checked through a
        // DAO built from the same file.
        Assert.Equal(32, treatment.ToothList.Count);
        Assert.All(treatment.ToothList, tw => Assert.NotNull(workTypes.GetItem(tw.WorkTypeString)?.GetWorkDefinition(tw.MaterialString)));
        // A Regular tooth becomes HealthyTooth, the crown uses the shipped Crown work type, and
        // 46, the lower tooth opposite 16, becomes an Antagonist.
        Assert.Equal(new[] { "15:HealthyTooth", "16:Crown", "46:Antagonist" },
            treatment.ToothList.Where(tw => tw.ToothId is "15" or "16" or "46").Select(tw => tw.ToothId + ":" + tw.WorkTypeString).OrderBy(s => s));
    }

    [Fact]
    public void ATwoJawCaseWithoutAScanRangeGetsAnAntagonistOnEachOpposingTooth()
    {
        ScanImport01Plugin.Initialize();
        string config = Path.Combine(AppContext.BaseDirectory, "config");
        // Crown on universal 5 (FDI 14) plus the bridge 24 to 26, with both jaws listed but no
        // ScanRange.
        string rx = WriteCase(NewFolder(), 2, crownAdaId: 5, bothJaws: true);

        var (treatment, _, _) = Convert(rx, Path.Combine(config, "ScanImport01.config"), Path.Combine(config, "WorkParamsDB.xml"));

        // Without a scan range only teeth opposing a worked tooth get an Antagonist with material
        // Healthy: 14 faces 44, and 24, 25, 26 face 34, 35, 36, eight tooth works in all.
        Assert.Equal(new[] { "14:Crown:CoCr", "24:Crown:CoCr", "25:AnatomicPontic:CoCr", "26:Crown:CoCr",
                "34:Antagonist:Healthy", "35:Antagonist:Healthy", "36:Antagonist:Healthy", "44:Antagonist:Healthy" },
            treatment.ToothList.Select(tw => tw.ToothId + ":" + tw.WorkTypeString + ":" + tw.MaterialString).OrderBy(s => s));
    }

    [Fact]
    public void AToothWhoseMaterialIsNotMappedGetsTheMappingsDefaultMaterialWithAWarning()
    {
        // Material 7 has no entry in the mapping, so only the single crown on 16 takes the
        // DefaultReconstructionMaterial Zirconia and a warning is raised; the bridge teeth stay
        // CoCr.
        var (treatment, _, warnings) = Convert(7);

        var crown = treatment.ToothList.Single(tw => tw.ToothId == "16");
        Assert.Equal("Zirconia", crown.MaterialString);
        Assert.All(treatment.ToothList.Where(tw => tw.ToothId != "16"), tw => Assert.Equal("CoCr", tw.MaterialString));
        Assert.False(string.IsNullOrEmpty(warnings));
    }
}
