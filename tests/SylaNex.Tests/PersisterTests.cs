/*
 * Round-trip tests for dental project files: a treatment built in memory is saved by the full or
 * the reduced persister, sometimes edited as XML, and loaded back to check what survives, what the
 * database gains and how missing or foreign data is handled. The constructor readies the test
 * database and loads default work parameters once from the shipped config. A lazily built lab
 * model supplies every loader's laboratory repository and default laboratory. Each test saves into
 * its own temp folder and uses its own tray number, which also gives it its own practice id.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DentalObjects;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.DentalObjects.Utils;
using SylaNex.Persister.Loader;
using SylaNex.Persister.Persisters;
using Xunit;

namespace SylaNex.Tests;

/// <summary>
/// Tests in this collection run one at a time, never alongside other tests of the same collection.
/// </summary>
[Collection(TestDatabase.Collection)]
public class PersisterTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test saves into its own temp folder,
    /// deleted recursively in Dispose.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("persister").FullName;

    /// <summary>
    /// The program's laboratory repository, set up as the start does.
    /// </summary>
    private static readonly Lazy<LabModel> LabModel = new(() =>
    {
        var labModel = new LabModel();
        labModel.UpdateWorkParams(WorkParamsInfo.Default);
        labModel.InitDefault();
        return labModel;
    });

    public PersisterTests()
    {
        // Reading TestDatabase.File makes sure that class is initialized before any test touches
        // the database.
        _ = TestDatabase.File;
        // Loads the shipped definitions only when no default is set yet, so a default set
        // elsewhere is kept.
        WorkParamsInfo.Default ??= WorkParamsInfoHelper.FromFile(Path.Combine(AppContext.BaseDirectory, "config", "WorkParamsDB.xml"), false, false);
    }

    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary>
    /// A treatment of a new practice and patient with a crown on 11 (numeric, textual and material parameter) and
    /// a pontic on 12 joined to it.
    /// </summary>
    private static Treatment NewTreatment(long trayNo)
    {
        // The practice id is 5000 plus the tray number, e.g. tray 3 gives 5003, so each test gets
        // its own practice; the name carries the tray number too.
        var practice = new Practice { PracticeId = 5000 + (int)trayNo, PracticeName = "Dr. Example " + trayNo, EMail = "a@b.c" };
        var treatment = new Treatment
        {
            Date = new DateTime(2024, 3, 5, 14, 30, 0),
            TrayNo = trayNo,
            Notes = "sample",
            ProjectGUID = Guid.NewGuid(),
            Practice = practice,
            Patient = new Patient { PatientId = 17, FirstName = "Jane", LastName = "Doe", DateOfBirth = new DateTime(1980, 1, 31), Practice = practice },
            WorkParamsInfo = WorkParamsInfo.GetDefaultCopy()
        };
        var crown = new ToothWork { ToothId = "11", WorkTypeString = "Crown", MaterialString = "Zirconia" };
        crown.AddItem(new NumericToothWorkParameter { ParameterString = "CementGap", Value = 0.05 });
        // The dependent list starts empty so that a test can add a sub-value to it.
        crown.AddItem(new TextualToothWorkParameter { ParameterString = "MarginType", ValueString = "Shoulder", DependentParameterList = new List<TextualDependentToothWorkParameter>() });
        crown.MaterialParameterList.Add(new ValuedTextualMaterialParameter
        {
            ParameterId = new MaterialParameterId { MaterialString = "Zirconia", MaterialPropertyString = "Shade" },
            ValueString = "A1"
        });
        // MesialConnector on 12 joins the pontic to the crown on 11; the loads check that it
        // survives.
        var pontic = new ToothWork { ToothId = "12", WorkTypeString = "Pontic", MaterialString = "Zirconia", MesialConnector = true };
        treatment.AddToothWork(crown);
        treatment.AddToothWork(pontic);
        // Runs after both tooth works are added.
        treatment.UpdateWorkParams();
        return treatment;
    }

    private string Save(Treatment treatment)
    {
        var file = Path.Combine(_dir, treatment.TrayNo + ".dentalProject");
        // Patient and practice data are written into the file for the loaders to read back; a
        // failed save fails the test with its error message.
        var result = new DentalProjectPersister(treatment) { StorePatientInfos = true, StorePracticeInfos = true }.Save(file);
        Assert.True(result.Success, result.GetErrorMessage());
        return file;
    }

    /// <summary>
    /// The lab selector always returns the default laboratory, and the material-configuration
    /// delegate is passed through as given, null included.
    /// </summary>
    private static DentalProjectLoader Loader(string file, MaterialConfigurationSelectorDelegate materialConfiguration)
    {
        var lab = LabModel.Value.DefaultLaboratory;
        return new DentalProjectLoaderBuilder()
            .SetLaboratoryRepository(LabModel.Value)
            .SetDentalProjectPath(file)
            .IsBackgroundCall(true)
            .SetDefaultLab(lab)
            .SetLabSelectorDelegate(infos => lab)
            .SetMaterialConfigurationSelectorDelegate(materialConfiguration)
            .Build();
    }

    [Fact]
    public void SavedProjectLoadsBackWithPracticePatientTrayAndToothWorks()
    {
        var file = Save(NewTreatment(3));

        // GetDefaultCopy serves as the material-configuration delegate.
        var loaded = Loader(file, WorkParamsInfo.GetDefaultCopy).LoadTreatment();

        Assert.NotNull(loaded);
        Assert.Equal(3, loaded.TrayNo);
        Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 0), loaded.Date);
        Assert.Equal(5003, loaded.Practice.PracticeId);
        Assert.Equal("Dr. Example 3", loaded.Practice.PracticeName);
        Assert.Equal(("Jane", "Doe", new DateTime(1980, 1, 31)), (loaded.Patient.FirstName, loaded.Patient.LastName, loaded.Patient.DateOfBirth.Value));
        var crown = loaded.GetToothWork("11");
        Assert.Equal(("Crown", "Zirconia"), (crown.WorkTypeString, crown.MaterialString));
        Assert.Equal(0.05, (double)crown.GetNumericParameter("CementGap").Value);
        Assert.Equal("Shoulder", crown.GetTextualParameter("MarginType").ValueString);
        Assert.Equal("A1", crown.MaterialParameterList.OfType<ValuedTextualMaterialParameter>().Single(p => p.ShortName == "Shade").ValueString);
        Assert.True(loaded.GetToothWork("12").MesialConnector);
        // the new practice and patient are stored by the loader
        Assert.NotNull(SylaNex.DataAccess.DAOFactory.PracticeDAO.GetItem(new PracticeIdentifier(0, 5003)));
    }

    [Fact]
    public void ReducedProjectIsRecognisedAndReadWithTheRecipientConfiguration()
    {
        // Tray 4 gets a shade on 11 and a Wide ShoulderWidth sub-value under MarginType.
        var treatment = NewTreatment(4);
        treatment.GetToothWork("11").ToothShade = "A2";
        var marginType = treatment.GetToothWork("11").GetTextualParameter("MarginType");
        marginType.DependentParameterList.Add(new TextualDependentToothWorkParameter(marginType, "ShoulderWidth", "Wide", DependentParameterKind.Textual));
        var file = Path.Combine(_dir, "reduced.dentalProject");
        // With this flag set, the saved file is marked for the recipient's material configuration.
        var saved = new DentalProjectReducedPersister(treatment, "Scanner", "1.0") { EnforceUseRicipientMaterialConfigurationFlag = true }.Save(file);
        Assert.True(saved.Success, saved.GetErrorMessage());

        // The mark is found in the reduced file and is absent from a normally saved project of
        // tray 5.
        Assert.True(DentalProjectLoadHelper.IsUseRecipientMaterialConfiguration(file));
        Assert.False(DentalProjectLoadHelper.IsUseRecipientMaterialConfiguration(Save(NewTreatment(5))));

        string log = null;
        // Read against the default work parameters as the recipient's configuration; the log is
        // passed by reference.
        var loaded = new DentalProjectReducedLoader { RecipientWorkParamsInfo = WorkParamsInfo.Default, AntagonistType = "Default" }.LoadTreatment(file, ref log);

        Assert.NotNull(loaded);
        // The project GUID, the names, the tooth works and the connector survive the reduced round
        // trip.
        Assert.Equal(treatment.ProjectGUID, loaded.ProjectGUID);
        Assert.Equal(("Jane", "Doe"), (loaded.Patient.FirstName, loaded.Patient.LastName));
        Assert.Equal(new[] { "11:Crown:Zirconia", "12:Pontic:Zirconia" }, loaded.ToothList.Select(t => t.ToothId + ":" + t.WorkTypeString + ":" + t.MaterialString).OrderBy(s => s));
        Assert.True(loaded.GetToothWork("12").MesialConnector);
        // the file's textual value and its sub-value, not the material's defaults (Shoulder, Narrow)
        var loadedMarginType = loaded.GetToothWork("11").GetTextualParameter("MarginType");
        Assert.Equal("Shoulder", loadedMarginType.ValueString);
        Assert.Equal("Wide", loadedMarginType.DependentParameterList.Single(p => p.ShortName == "ShoulderWidth").DependentParamValueString);
    }

    [Fact]
    public void ProjectWithAPatientGuidLoadsASecondTimeOntoTheStoredTreatmentAndPatient()
    {
        var treatment = NewTreatment(8);
        // A patient GUID on tray 8, practice 5008, lets a later load find the stored patient.
        treatment.Patient.PatientGuid = Guid.NewGuid();
        var file = Save(treatment);
        var first = Loader(file, WorkParamsInfo.GetDefaultCopy).LoadTreatment();
        // The first load is written to the database, so the second load meets the stored treatment
        // and patient.
        SylaNex.Persister.Common.DBPersister.TreatmentDBWriter.GetInstance().Save(first);

        var second = Loader(file, WorkParamsInfo.GetDefaultCopy);
        var again = second.LoadTreatment();

        Assert.True(again != null, second.ProgressLog.ToString());
        // The second load reuses the stored patient, the database still holds the first record for
        // the project GUID, and practice 5008 has a single patient.
        Assert.Equal(first.Patient.Id, again.Patient.Id);
        Assert.Equal(first.RecordId, SylaNex.DataAccess.DAOFactory.TreatmentDAO.GetTreatmentByProjectGUID(treatment.ProjectGUID.Value).RecordId);
        Assert.Single(SylaNex.DataAccess.DAOFactory.PatientDAO.GetPatientList(5008, 0));

        // A file with an empty first name and another birth date updates the date and keeps the stored name.
        var doc = XDocument.Load(file);
        doc.Descendants("PatientFirstName").Single().Value = "";
        // Format s writes a sortable ISO 8601 date and time.
        doc.Descendants("PatientDateOfBirth").Single().Value = new DateTime(1981, 2, 1).ToString("s");
        doc.Save(file);
        var third = Loader(file, WorkParamsInfo.GetDefaultCopy);
        Assert.True(third.LoadTreatment() != null, third.ProgressLog.ToString());
        var stored = SylaNex.DataAccess.DAOFactory.PatientDAO.GetPatientList(5008, 0).Single();
        // Only the date part of the stored birth date is compared.
        Assert.Equal(("Jane", "Doe", new DateTime(1981, 2, 1)), (stored.FirstName, stored.LastName, stored.DateOfBirth.Value.Date));
    }

    [Fact]
    public void ProjectWithoutTrayNoIsRefused()
    {
        var file = Save(NewTreatment(6));
        var doc = XDocument.Load(file);
        doc.Root.Element("TrayNo").Remove();
        doc.Save(file);

        var loader = Loader(file, WorkParamsInfo.GetDefaultCopy);
        // Without a tray number nothing is loaded and the log holds exactly one error,
        // UnknownGetTrayNo.
        Assert.Null(loader.LoadTreatment());
        Assert.Equal(DentalProjectLoaderError.UnknownGetTrayNo, loader.ProgressLog.Errors.Single().Meta);
    }

    [Fact]
    public void ProjectWithAnUnreadableDateAndAnEmptyBirthDateLoadsWithTodayAndNoBirthDate()
    {
        var file = Save(NewTreatment(9));
        var doc = XDocument.Load(file);
        // DateTime gets text that is no date, and the birth date is emptied.
        doc.Root.SetElementValue("DateTime", "not a date");
        doc.Descendants("PatientDateOfBirth").Single().Value = "";
        doc.Save(file);

        var loader = Loader(file, WorkParamsInfo.GetDefaultCopy);
        // Lets the loader take the current date when the file's date cannot be used.
        loader.UseCurrentDateIfMissing = true;
        var loaded = loader.LoadTreatment();

        Assert.True(loaded != null, loader.ProgressLog.ToString());
        // Only the date part is compared with today, and the empty birth date loads as null.
        Assert.Equal(DateTime.Today, loaded.Date.Date);
        Assert.Equal(("Jane", "Doe", null), (loaded.Patient.FirstName, loaded.Patient.LastName, loaded.Patient.DateOfBirth));
    }

    [Fact]
    public void ProjectOfOtherWorkParamsAsksForTheMaterialConfiguration()
    {
        var file = Save(NewTreatment(7));
        var doc = XDocument.Load(file);
        // Without the embedded WorkParams and with a SHA that matches no known set, the loader has
        // to ask for a material configuration.
        doc.Root.Element("WorkParams")?.Remove();
        doc.Root.SetElementValue("WorkParamsSHA", "other");
        doc.Save(file);

        var asked = 0;
        var loaded = Loader(file, () => { asked++; return WorkParamsInfo.GetDefaultCopy(); }).LoadTreatment();
        // The delegate is asked exactly once for this load.
        Assert.Equal(1, asked);
        Assert.NotNull(loaded);
        // A delegate answering null, or no delegate at all, makes the load return null.
        Assert.Null(Loader(file, () => null).LoadTreatment());
        Assert.Null(Loader(file, null).LoadTreatment());
    }
}
