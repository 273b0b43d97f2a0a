/*
 * Each test instance gets its own temp directory. It either copies the shipped
 * config/WorkParamsDB.xml there or writes a minimal XML file. The file is opened through
 * WorkParamsInfoHelper.FromFile and DAOFactory.CreateFromWorkParams, and the tests check what the
 * DAOs read. Save tests reopen the same file, so what they assert is what was written to disk.
 * xUnit builds a new instance per test, so the constructor and Dispose bracket every test.
 */
using System;
using System.IO;
using System.Linq;
using DentalConfig;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Utils;
using Xunit;

namespace SylaNex.Tests;

public class WorkParamsTests : IDisposable
{
    /// <summary>
    /// CreateTempSubdirectory adds a unique suffix to the prefix, so parallel instances never share
    /// a directory.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("workparams").FullName;

    public WorkParamsTests()
    {
        // The ??= keeps settings that are already loaded, for example by TestDatabase; test 293
        // reads the history size from these settings.
        Config.ApplicationSettings ??= ApplicationSettingsProviderBase.Load<ApplicationSettingsDB>();
    }

    /// <summary>
    /// The delete is recursive, so copied and rewritten XML files go with the directory.
    /// </summary>
    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary> A copy of the shipped config/WorkParamsDB.xml, opened as the program opens it. </summary>
    private string CopyShippedFile()
    {
        var file = Path.Combine(_dir, "WorkParamsDB.xml");
        // The shipped file must sit under config in the test output folder; File.Copy without
        // overwrite throws if the target exists, so this is called at most once per test.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "config", "WorkParamsDB.xml"), file);
        return file;
    }

    /// <summary>
    /// Each call reads the file anew, so a second Open sees what an earlier Save wrote.
    /// </summary>
    private static DAOFactory Open(string file) => DAOFactory.CreateFromWorkParams(WorkParamsInfoHelper.FromFile(file, false, false));

    [Fact]
    public void WorkTypesCarryTheirParametersAndPerMaterialOverrides()
    {
        var crown = Open(CopyShippedFile()).WorkTypeDAO.GetItem("Crown");

        var cementGap = crown.NumericWorkTypeParameters.Single(p => p.ShortName == "CementGap");
        // The Crown's base cement gap is 0.04, capped at 0.2.
        Assert.Equal(0.04, cementGap.Value);
        Assert.Equal(0.2, cementGap.MaxValue);
        Assert.Equal(new[] { 0.3, 0.5, 0.8 }, crown.NumericEnumWorkTypeParameters.Single().Parameter.Values.Select(v => v.Value));
        Assert.Equal("Chamfer", crown.TextualWorkTypeParameters.Single().Value.ShortName);

        var zirconia = crown.GetWorkDefinition("Zirconia");
        // Zirconia overrides the gap to 0.05, and at 253 it overrides the margin type from Chamfer
        // to Shoulder.
        Assert.Equal(0.05, zirconia.GetNumericParameter(cementGap.Parameter).Value);
        Assert.Equal("Shoulder", zirconia.GetTextualParameter(crown.TextualWorkTypeParameters.Single().Parameter).Value.ShortName);
        // CoCr has no override here and returns the work type's 0.04.
        Assert.Equal(0.04, crown.GetWorkDefinition("CoCr").GetNumericParameter(cementGap.Parameter).Value);
    }

    [Fact]
    public void TextualParameterHoldsItsDependentParameterTree()
    {
        var marginType = (TextualParameter)Open(CopyShippedFile()).WorkParameterDAO.GetItem("MarginType");

        // ShoulderWidth has one dependent group; it applies to the Shoulder value and offers
        // Narrow and Wide.
        var shoulderWidth = marginType.FindDependentParamById("ShoulderWidth");
        var group = shoulderWidth.DependentValues.Single();
        Assert.Equal("Shoulder", group.BaseValue.ShortName);
        Assert.Equal(new[] { "Narrow", "Wide" }, group.ValueList.Select(v => v.ShortName));
        // Assert.Same checks that the loaded links point to the very parameter and value objects,
        // not to equal copies.
        Assert.Same(marginType, shoulderWidth.ParentIndependent);
        Assert.Same(marginType.GetTextualValueOrNull("Shoulder"), group.BaseValue);
        // KnifeEdge is restricted to the CoCr material.
        Assert.Equal(new[] { "CoCr" }, marginType.GetTextualValueOrNull("KnifeEdge").MaterialRestriction.MaterialList);
    }

    [Fact]
    public void MaterialsAreFoundByMaterialClass()
    {
        var materials = Open(CopyShippedFile()).MaterialDAO;

        Assert.Equal(new[] { "Zirconia" }, materials.FindMaterialsByMaterialClass("Ceramic"));
        // With a list of classes the results come in the order Zirconia, then CoCr, and
        // Assert.Equal pins that order.
        Assert.Equal(new[] { "Zirconia", "CoCr" }, materials.FindMaterialsByMaterialClass(new System.Collections.Generic.List<string> { "Ceramic", "Metal" }));
        Assert.Equal(new[] { "A1", "A2" }, materials.GetItem("Zirconia").GetMaterialParameterForProperty("Shade").Values.Select(v => v.ShortName));
    }

    [Fact]
    public void TreatmentParametersJobFieldsAndTranslationsComeFromTheFile()
    {
        var file = CopyShippedFile();
        // The info object is kept because TranslateOrNull is called on it, not on the DAOs.
        var wpInfo = WorkParamsInfoHelper.FromFile(file, false, false);
        var daos = DAOFactory.CreateFromWorkParams(wpInfo);

        var scanMode = daos.TreatmentParameterDAO.GetItem("ScanMode");
        Assert.Equal(new[] { "Standard", "Bite" }, scanMode.ParameterValueList.Select(v => v.ShortName));
        Assert.Equal("Standard", scanMode.DefaultValue.ShortName);
        var orderNumber = daos.JobCustomInfoFieldDAO.GetItem("OrderNumber");
        Assert.True(orderNumber.IsRequired);
        // The history size comes from the application settings, not from the file.
        Assert.Equal(Config.ApplicationSettings.JobCustomInfoFieldHistorySize, orderNumber.HistorySize);
        Assert.Equal("Zirconia", wpInfo.TranslateOrNull("Zirconia.MaterialDescription"));
        // An unknown translation key gives null rather than throwing.
        Assert.Null(wpInfo.TranslateOrNull("Unknown.MaterialDescription"));
    }

    [Fact]
    public void SavedWorkTypeIsReadBackFromTheFile()
    {
        var file = CopyShippedFile();
        var daos = Open(file);
        var inlay = daos.WorkTypeDAO.GetItem("Inlay");
        inlay.ConnectorPossible = true;
        daos.WorkTypeDAO.AddWorkDefintion(daos.MaterialDAO.GetItem("Zirconia"), inlay);
        // Saving Inlay writes both the changed flag and the added Zirconia definition.
        daos.WorkTypeDAO.Save(inlay);

        var reread = Open(file).WorkTypeDAO.GetItem("Inlay");
        Assert.True(reread.ConnectorPossible);
        // Zirconia is appended after the existing Wax.
        Assert.Equal(new[] { "Wax", "Zirconia" }, reread.UsedMaterials.Select(wd => wd.Material.ShortName));
        // The count stays at six, so saving an existing work type replaces it rather than adding a
        // second one.
        Assert.Equal(6, Open(file).WorkTypeDAO.GetItems().Count);

        // A new work type without materials is saved, and usage checks pass over it.
        daos.WorkTypeDAO.Save(new SylaNex.Base.WorkParameters.Model.WorkType { ShortName = "Splint" });
        var again = Open(file);
        Assert.Empty(again.WorkTypeDAO.GetItem("Splint").UsedMaterials);
        // Both usage checks run over Splint's empty material list, and the test pins their results
        // as true.
        Assert.True(again.WorkTypeDAO.IsMaterialInUse(again.MaterialDAO.GetItem("Wax"), again.WorkTypeDAO.GetItem("Splint")));
        Assert.True(again.WorkTypeDAO.IsParameterInUse(again.WorkParameterDAO.GetItem("MarginType")));
    }

    [Fact]
    public void SavedParametersAreReadBackFromTheFile()
    {
        // A file without numeric parameters takes a textual parameter whose only value has a category and metadata.
        var file = Path.Combine(_dir, "WorkParamsDB.xml");
        // This minimal file has no NumericParameters element at all.
        File.WriteAllText(file, "<WorkParameterDB><WorkTypes><TextualParameters/><WorkTypeList/></WorkTypes></WorkParameterDB>");
        var glaze = new TextualParameter { ShortName = "Glaze" };
        // The value carries a category and metadata with a single module restriction, so saving
        // must write all three.
        var gloss = new ParamTextValue { ShortName = "Gloss", Category = new TextualParameterCategory { ShortName = "Shine" }, Parameter = glaze, Metadata = new ParameterValueMetadata(new ValueRestrictionGroup(new SingleModuleRestriction("Advanced")), null) };
        glaze.ParameterList.Add(gloss);
        // The default value is the same object as the list entry.
        glaze.DefaultValue = gloss;
        Open(file).WorkParameterDAO.Save(glaze);
        Assert.NotNull(Open(file).WorkParameterDAO.GetItem("Glaze").GetTextualValueOrNull("Gloss").Metadata);

        // An enumerative parameter stored without values loads with an empty list.
        var doc = System.Xml.Linq.XDocument.Load(file);
        // The enumerative parameter is written with no Values element.
        doc.Root.Element("WorkTypes").Add(System.Xml.Linq.XElement.Parse("<NumericParameters><NumericParameterEnumerative><ShortName>MinThickness</ShortName><HiddenFromUser>false</HiddenFromUser><AdvancedParameter>false</AdvancedParameter><DefaultValue>0.5</DefaultValue></NumericParameterEnumerative></NumericParameters>"));
        doc.Save(file);
        // Loading it gives an empty Values list, not null.
        Assert.Empty(((NumericParameterEnumerative)Open(file).WorkParameterDAO.GetItem("MinThickness")).Values);
    }

    [Fact]
    public void FileWithoutParameterViewConfigurationRefusesToDeleteFromIt()
    {
        var file = Path.Combine(_dir, "WorkParamsDB.xml");
        // The file has no WorkTypeParameterViewConfiguration section.
        File.WriteAllText(file, "<WorkParameterDB><WorkTypes><TextualParameters/><NumericParameters/><WorkTypeList/></WorkTypes></WorkParameterDB>");
        var dao = Open(file).ParameterViewConfigurationDao;

        // Reading from the missing section gives an empty list.
        Assert.Empty(dao.GetItems());
        // Deleting from it throws InvalidOperationException, whose message names the missing
        // section.
        var error = Assert.Throws<InvalidOperationException>(() => dao.DeleteItem(new ParameterDisplayOptions("MarginType")));
        Assert.Contains("WorkTypeParameterViewConfiguration is null", error.Message);
    }
}
