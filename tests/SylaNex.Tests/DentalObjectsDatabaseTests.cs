/*
 * Integration tests of the data and dental-object layers, run against the shared test database.
 * They check how patient names are parsed and looked up, load a generated SQL script and read it
 * back through the DAOs, and inflate tooth works from work-type and material templates. They also
 * apply a prescription JSON to a treatment, using an edited copy of the sample work parameters.
 * LoadWorkParams makes sure the database is set up before it reads a work-parameter file.
 */
using System.Data.SQLite;
using SylaNex.DataAccess;
using System.Xml.Linq;
using DentalConfig.RxForm.JsonSerialization.Model;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects.Utils;
using SylaNex.DentalObjects.Utils.ToothWorkConfiguration;
using static SylaNex.DentalObjects.Utils.ToothWorkConfiguration.ToothWorkInflationService;
using Xunit;

namespace SylaNex.Tests;

/// <summary>
/// xUnit runs the tests of one collection one after another, so these tests share the single test
/// database without running at the same time.
/// </summary>
[Collection(TestDatabase.Collection)]
public class DentalObjectsDatabaseTests
{
    [Fact]
    public void PatientNamesAreParsedAndFoundInThePractice()
    {
        // With a comma the last name comes first: "Doe, Jane" gives first name Jane and last name
        // Doe.
        Assert.Equal(new[] { "Jane", "Doe" }, PatientUtil.ParsePatientNames("Doe, Jane"));
        // Only the last comma splits, so "Smith, Jr.,John" keeps "Smith, Jr." whole as the last
        // name.
        Assert.Equal(new[] { "John", "Smith, Jr." }, PatientUtil.ParsePatientNames("Smith, Jr.,John"));
        // Without a comma the last word is the last name and repeated spaces collapse, giving
        // "Anna Maria" and "Smith".
        Assert.Equal(new[] { "Anna Maria", "Smith" }, PatientUtil.ParsePatientNames("Anna   Maria Smith"));
        // A single word becomes the last name, and the first name is empty.
        Assert.Equal(new[] { "", "Cher" }, PatientUtil.ParsePatientNames("Cher"));

        var lab = TestDatabase.NewLaboratory();
        var practice = new Practice { PracticeName = "Patient test", PracticeLanguage = "de" };
        DAOFactory.PracticeDAO.Save(lab, practice);
        var jane = DAOFactory.PatientDAO.AddPatient(practice, "Jane", "Doe", null);

        // The lookup ignores case: "doe, JANE" finds the saved Jane Doe, as the matching id shows.
        Assert.Equal(jane.PatientId, PatientUtil.GetPatientFromDatabaseOrGetNewFromName(practice, "doe, JANE").PatientId);
        // An unknown name still gives a patient object, filled from the parsed name and bound to
        // the practice.
        var unknown = PatientUtil.GetPatientFromDatabaseOrGetNewFromName(practice, "Max Muster");
        Assert.Equal(("Max", "Muster", practice), (unknown.FirstName, unknown.LastName, unknown.Practice));
        // An empty name gives null instead of a patient.
        Assert.Null(PatientUtil.GetPatientFromDatabaseOrGetNewFromName(practice, ""));
        // With an empty first name only the last name is used, and the fallback is not needed.
        Assert.Equal("Doe", PatientUtil.GenerateName("", "Doe", "fallback"));
    }

    [Fact]
    public void GeneratedDataIsInsertedAndReadBackByTheDaos()
    {
        var file = TestDatabase.File;
        var sql = Path.Combine(DentalObjectsTests.NewFolder(), "SylaNex_V3_data.sql");
        // The assertions below expect the generated script to yield 3 practices, 2 patients and 2
        // technicians.
        SylaNexDataGenerator.GenerateDatabaseData(sql, Path.Combine(AppContext.BaseDirectory, "config", "WorkParamsDB.xml"), 3, 2, 2, 2);

        using (var connection = new SQLiteConnection(SQLSettings.GetConnectionString(file)))
        {
            connection.Open();
            // The script numbers its rows from 1 in laboratory 0: rows of earlier tests with these ids make way.
            foreach (var table in new[] { "dependentparameters", "toothworkparameters", "toothworkmaterialparameters", "treatmentcustominfofields", "treatmentvaluedparameters", "toothwork", "treatment", "workparamsinfolocal", "workparamsinfolocalimport", "workparamsinfodentalshare", "workparamsinfo", "workparamsdata", "patients", "technicians", "customworkdefinition", "clientallowedimportedids", "clients" })
            {
                // Table names come only from the fixed list above and are emptied in its order:
                // parameter and tooth-work tables first, then treatments, patients and clients.
                using var delete = new SQLiteCommand($"DELETE FROM {table}", connection);
                delete.ExecuteNonQuery();
            }
            // The whole script runs as one command text, and System.Data.SQLite executes its
            // statements one after another.
            using var insert = new SQLiteCommand(File.ReadAllText(sql), connection);
            insert.ExecuteNonQuery();
        }

        Assert.Equal(3, DAOFactory.PracticeDAO.GetPracticeList(0).Count);
        Assert.Equal(2, DAOFactory.PatientDAO.GetPatientList(1, 0).Count);
        Assert.Equal(2, DAOFactory.TechnicianDAO.GetTechnicianList(0).Count);
        // Treatment 1 exists because the script numbers its rows from 1.
        var treatment = DAOFactory.TreatmentDAO.GetItem(1);
        Assert.NotEmpty(treatment.ToothList);
        Assert.All(treatment.ToothList, tw => Assert.Contains(tw.WorkTypeString, SylaNexDataGenerator.WorkTypeSNs));
        // The reduced list holds exactly one entry per tooth work of the full treatment.
        Assert.Equal(treatment.ToothList.Count, DAOFactory.TreatmentDAO.GetToothWorkReducedList(1).Count);
        Assert.NotNull(DAOFactory.TreatmentDAO.GetWorkParamsInfo(1));
    }

    private static WorkParamsInfo LoadWorkParams(string file = null)
    {
        // The value is discarded; the property is read only so that the test database is set up
        // before the work parameters are loaded.
        _ = TestDatabase.File;
        // Without an argument, the sample file copied next to the test binaries is read.
        return WorkParamsInfoHelper.FromFile(file ?? Path.Combine(AppContext.BaseDirectory, "config", "WorkParamsDB.xml"), false, false);
    }

    [Fact]
    public void InflationFillsToothWorkParametersFromWorkTypeAndMaterial()
    {
        var workParams = LoadWorkParams();
        IToothWorkInflationService service = new ToothWorkInflationService(log4net.LogManager.GetLogger(typeof(DentalObjectsDatabaseTests)));
        // Templates are keyed by tooth id and carry no parameters of their own, so every value
        // checked below comes from the work type, the material or a default.
        var templates = new Dictionary<string, ToothWorkTemplate>
        {
            ["11"] = new ToothWorkTemplate("Crown", "Zirconia", new List<SylaNex.DataAccess.Model.Treatment.MaterialParameters.ValuedAbstractMaterialParameter>(), new List<SylaNex.DataAccess.Model.Treatment.Parameters.AToothWorkParameter>()),
            ["12"] = new ToothWorkTemplate("Crown", "CoCr", new List<SylaNex.DataAccess.Model.Treatment.MaterialParameters.ValuedAbstractMaterialParameter>(), new List<SylaNex.DataAccess.Model.Treatment.Parameters.AToothWorkParameter>()),
        };

        var result = service.CreateInflatedToothWorksFromTemplates(templates, workParams, null, new DentalProjectMetadata(null, null));

        // On failure, the service's error message becomes the assertion message.
        Assert.True(result.Success, result.GetErrorMessage());
        var zirconia = result.Result.Single(tw => tw.ToothId == "11");
        Assert.Equal(("Crown", "Zirconia"), (zirconia.WorkTypeString, zirconia.MaterialString));
        // The material's values win over the work type's, unset parameters get their defaults.
        Assert.Equal(0.05, (double)zirconia.GetNumericParameter("CementGap").Value, 6);
        Assert.Equal("Shoulder", zirconia.GetTextualParameter("MarginType").ValueString);
        Assert.Equal(0.5, (double)zirconia.GetNumericParameter("MinThickness").Value, 6);
        Assert.Equal("A2", zirconia.MaterialParameterList.OfType<SylaNex.DataAccess.Model.Treatment.MaterialParameters.ValuedTextualMaterialParameter>().Single().ValueString);
        var cocr = result.Result.Single(tw => tw.ToothId == "12");
        // The same work type with CoCr gives 0.04 and Chamfer instead of 0.05 and Shoulder, so
        // these values follow the material.
        Assert.Equal(0.04, (double)cocr.GetNumericParameter("CementGap").Value, 6);
        Assert.Equal("Chamfer", cocr.GetTextualParameter("MarginType").ValueString);

        templates["13"] = new ToothWorkTemplate("Veneer", "Zirconia", new List<SylaNex.DataAccess.Model.Treatment.MaterialParameters.ValuedAbstractMaterialParameter>(), new List<SylaNex.DataAccess.Model.Treatment.Parameters.AToothWorkParameter>());
        // Adding one Veneer/Zirconia template makes the whole call fail, even though the same call
        // with only 11 and 12 succeeded.
        Assert.False(service.CreateInflatedToothWorksFromTemplates(templates, workParams, null, new DentalProjectMetadata(null, null)).Success);
    }

    [Fact]
    public void PrescriptionJsonIsAppliedToATreatment()
    {
        // The sample work parameters with the work types and materials that a prescription names.
        var doc = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "config", "WorkParamsDB.xml"));
        // The sample file is changed only in memory and then saved to a fresh folder, so the
        // shared copy stays as it is.
        var root = doc.Root;
        // Each added work type allows exactly one material, matching the work type and material
        // pairs the prescription below is expected to produce.
        foreach (var (workType, material) in new[] { ("HealthyTooth", "Healthy"), ("SmilePlanningTooth", "PMMA"), ("SmilePlanningPontic", "PMMA") })
        {
            root.Element("WorkTypes").Element("WorkTypeList").Add(new XElement("WorkType", new XElement("ShortName", workType),
                new XElement("ConnectorPossible", true), new XElement("AutoConnector", false), new XElement("SeparateGingivaScanPossible", false),
                new XElement("ExcludeInMultiDieMode", false), new XElement("MaterialList", new XElement("Material", new XAttribute("Id", material)))));
        }
        // The prescription's Arch value "UpperOnly" is expected to replace this default with
        // TreatmentOnOnlyUpper.
        root.Element("TreatmentParameterList").Add(new XElement("TreatmentParameter", new XElement("ShortName", "OrthoArchTreatmentType"),
            new XElement("TreatmentParameterValues", new XElement("Values", new XElement("Value", "TreatmentOnBothArches"), new XElement("Value", "TreatmentOnOnlyUpper"))),
            new XElement("DefaultValue", "TreatmentOnBothArches")));
        var materials = root.Element("Materials");
        materials.Element("MaterialProperties").Add(new XElement("MaterialProperty", new XElement("ShortName", "Color"), new XElement("DisplayHint", "ColorTiles")));
        // Healthy has no parameters, while PMMA's Color defaults to "---"; the prescription's
        // ToothShade A2 is expected to replace that default.
        materials.Element("MaterialList").Add(new XElement("Material", new XElement("ShortName", "Healthy")),
            new XElement("Material", new XElement("ShortName", "PMMA"), new XElement("MaterialParameters", new XElement("MaterialParameter", new XAttribute("MatPropId", "Color"),
                new XElement("MaterialParameterValues", new XElement("Values", new XElement("Value", "A2"), new XElement("Value", "---"))), new XElement("DefaultValue", "---")))));
        var file = Path.Combine(DentalObjectsTests.NewFolder(), "WorkParamsDB.xml");
        doc.Save(file);
        // Each tooth's flags map to a parameter checked below: the Crown flag on 11 to
        // ToothReductionPlanForCrown "true", Unmovable on 12 to OrthoMoveableToothMode -1, and
        // Extracted on 21 to ToothAlignmentSimulateExtraction 2. The video request becomes a line
        // in the notes.
        var json = """
            { "ExoArtRx": { "Created": "2024-03-05T10:00:00",
                "General": { "Arch": "UpperOnly", "Video": "request_initial_plan", "ToothShade": "A2", "PlannedRestorativeMaterial": "PMMA" },
                "Jaw": { "Upper": { "11": { "ToothIntegrity": "SmilePlanningTooth", "Crown": true },
                                    "12": { "ToothIntegrity": "HealthyTooth", "Unmovable": true },
                                    "21": { "ToothIntegrity": "SmilePlanningPontic", "Extracted": true } } },
                "Patient": { "DateOfBirth": "1980-01-31" } } }
            """;
        // The existing notes must survive the import and stay ahead of the added prescription
        // block.
        var treatment = new Treatment { WorkParamsInfo = LoadWorkParams(file), Patient = new Patient { FirstName = "Jane", LastName = "Doe" }, Notes = "call first" };
        var adapter = new ExoArtRxAdapter(log4net.LogManager.GetLogger(typeof(DentalObjectsDatabaseTests)));

        var result = adapter.ApplyRxFormToTreatment(treatment, RxFormRoot.Parse(json));

        Assert.True(result.Success, result.GetErrorMessage());
        // The raw JSON is kept byte for byte as UTF-8 in OrthoRxData.
        Assert.Equal(json, System.Text.Encoding.UTF8.GetString(treatment.OrthoRxData));
        Assert.Equal(new DateTime(1980, 1, 31), treatment.Patient.DateOfBirth);
        var teeth = treatment.ToothList.ToDictionary(tw => tw.ToothId);
        Assert.Equal(("SmilePlanningTooth", "PMMA"), (teeth["11"].WorkTypeString, teeth["11"].MaterialString));
        Assert.Equal("A2", teeth["11"].MaterialParameterList.OfType<SylaNex.DataAccess.Model.Treatment.MaterialParameters.ValuedTextualMaterialParameter>().Single().ValueString);
        Assert.Equal("true", teeth["11"].GetTextualParameter("ToothReductionPlanForCrown").ValueString);
        Assert.Equal(("HealthyTooth", "Healthy"), (teeth["12"].WorkTypeString, teeth["12"].MaterialString));
        Assert.Equal(-1d, (double)teeth["12"].GetNumericParameter("OrthoMoveableToothMode").Value);
        Assert.Equal(2d, (double)teeth["21"].GetNumericParameter("ToothAlignmentSimulateExtraction").Value);
        Assert.Equal("TreatmentOnOnlyUpper", treatment.GetTreatmentParam("OrthoArchTreatmentType").ValueString);
        Assert.StartsWith("call first", treatment.Notes);
        Assert.Contains("RequestTruSmileVideo: TruSmileVideoForInitialPlan", treatment.Notes);

        // A second import replaces the prescription block of the notes.
        Assert.True(adapter.ApplyRxFormToTreatment(treatment, RxFormRoot.Parse(json)).Success);
        // Split returns one more piece than there are markers, so this counts the marker; a count
        // of 2 after the second import means the earlier block was not kept beside the new one.
        Assert.Equal(2, treatment.Notes.Split("--- exocad ART Rx Form ---").Length - 1);

        // A prescription without a General section is applied as well.
        var withoutGeneral = RxFormRoot.Parse("""{ "ExoArtRx": { "Jaw": { "Upper": { "12": { "ToothIntegrity": "HealthyTooth" } } } } }""");
        // The work parameters are reused and the patient is empty, so the import must work without
        // a name or a date of birth.
        var healthy = new Treatment { WorkParamsInfo = treatment.WorkParamsInfo, Patient = new Patient() };
        var applied = adapter.ApplyRxFormToTreatment(healthy, withoutGeneral);
        Assert.True(applied.Success, applied.GetErrorMessage());
        Assert.Equal("HealthyTooth", healthy.GetToothWork("12").WorkTypeString);
    }
}
