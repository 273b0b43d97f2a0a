/*
 * Tests the tooth-work editor's view models against the shipped work-parameter definitions, which
 * the constructor loads into WpInfo. Most tests look up the Crown/Zirconia WorkDefinition through
 * DAOFactory and turn it into parameter presenters with InputToViewModelTransformer, often wrapped
 * in a ToothWorkPropertyEditorViewModel. They then set values and read them back through
 * TextualItems and NumericItems. Recorder fills the listener, colour-resolver and default-value
 * roles and logs each change as "name=value" so its order can be asserted. Tests that build
 * presenters or an editor call Cleanup in finally, and the last test swaps WpInfo for an extended
 * copy of the XML written to a temp file.
 */
using System.Reflection;
using System.Xml.Linq;
using DentalConfig;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.DentalObjects.Utils;
using SylaNex.ToothWorkSelection;
using SylaNex.ToothWorkSelection.Controllers;
using SylaNex.ToothWorkSelection.Helpers;
using SylaNex.ToothWorkSelection.ViewModels;
using SylaNex.ToothWorkSelection.Views;
using Xunit;

namespace SylaNex.Tests;

/// <summary>
/// The tooth-work editor's view models on the shipped definitions (config/WorkParamsDB.xml and
/// config/worktypeParamViewConfig.xml): Crown in Zirconia, whose MarginType defaults to Shoulder,
/// under which ShoulderWidth (Narrow, Wide) depends.
/// Not run beside the iTero tests: the converter's presenters send their values on the same Messenger.Default.
/// </summary>
[Collection("ScanImport01")]
public class ToothWorkSelectionTests
{
    /// <summary>
    /// Not readonly because the wrapper test replaces it with its extended definitions; xUnit
    /// builds a new class instance for each test, so that replacement stays within the one test.
    /// </summary>
    private WorkParamsInfo WpInfo;

    public ToothWorkSelectionTests()
    {
        // Loads application settings only when none are set yet, so settings already present in
        // the process are kept.
        Config.ApplicationSettings ??= ApplicationSettingsProviderBase.Load<ApplicationSettingsDB>();
        // Reads the definitions copied beside the test assembly, so the tests depend on the config
        // folder being in the output directory.
        WpInfo = WorkParamsInfoHelper.FromFile(Path.Combine(AppContext.BaseDirectory, "config", "WorkParamsDB.xml"), false, false);
    }

    /// <summary>
    /// Each call builds a DAO from the current WpInfo, so after WpInfo is reassigned it returns the
    /// definition from the new file.
    /// </summary>
    private WorkDefinition CrownInZirconia() =>
        DAOFactory.CreateFromWorkParams(WpInfo).WorkTypeDAO.GetItem("Crown").GetWorkDefinition("Zirconia");

    /// <summary>
    /// One object plays all three roles the presenters need: it records value changes, returns an
    /// empty default map for dependent parameters, and returns null from every colour-resolver
    /// overload.
    /// </summary>
    private class Recorder : IParamValueListener, IColorResolverProvider, IDependencyParameterDefaultValueProvider
    {
        /// <summary>
        /// Entries are appended in call order, and tests compare whole sequences, so an extra,
        /// missing or reordered notification fails them.
        /// </summary>
        public readonly List<string> Changes = new();
        /// <summary>
        /// A null value is logged with nothing after the equals sign, e.g. "MarginType=".
        /// </summary>
        public void OnTextualValueChanged(TextualParameter textParam, ParamTextValue newValue) => Changes.Add(textParam.ShortName + "=" + newValue?.ShortName);
        public void OnDependentValueChanged(string depParamUniqueId, string newValueString) => Changes.Add(depParamUniqueId + "=" + newValueString);
        /// <summary>
        /// Logs e.g. "CementGap=0.1", the entry the editor test expects after setting the cement
        /// gap.
        /// </summary>
        public void OnNumericValueChanged(string numParamShortName, double newValue) => Changes.Add(numParamShortName + "=" + newValue);
        public void OnNumericEnumValueChanged(NumericParameterEnumerative param, ParameterValueOption<double> newValue) => Changes.Add(param.ShortName + "=" + newValue?.Value);
        public IDictionary<string, string> GetDefaultValuesForDepParam(WorkType workType, Material material, Practice practice) => new Dictionary<string, string>();
        public ParamValueHighlightColorResolver GetColorResolver(NumericWorkTypeParameter param, WorkType wt, Material mat, Practice p, ref double defaultValue) => null;
        public ParamValueHighlightColorResolver GetColorResolver(NumericWorkTypeParameter param, WorkDefinition wd, Practice p, ref double defaultValue) => null;
        public ParamValueHighlightColorResolver GetColorResolver(NumericEnumWorkTypeParameter param, WorkType wt, Material mat, Practice p, ref double defaultValue) => null;
        public ParamValueHighlightColorResolver GetColorResolver(NumericEnumWorkTypeParameter param, WorkDefinition wd, Practice p, ref double defaultValue) => null;
        public ParamValueHighlightColorResolver GetColorResolver(NumericToothWorkParameter param, WorkType wt, Material mat, Practice p, ref double defaultValue) => null;
        public ParamValueHighlightColorResolver GetColorResolver(NumericToothWorkParameter param, WorkDefinition wd, Practice p, ref double defaultValue) => null;
        public ParamValueHighlightColorResolver GetColorResolver(TextualWorkTypeParameter param, WorkType wt, Material mat, Practice p, ref ParamTextValue defValue) => null;
        public ParamValueHighlightColorResolver GetColorResolver(TextualWorkTypeParameter param, WorkDefinition wd, Practice p, ref ParamTextValue defValue) => null;
        public ParamValueHighlightColorResolver GetColorResolver(TextualToothWorkParameter param, WorkType wt, Material mat, Practice p, ref ParamTextValue defValue) => null;
        public ParamValueHighlightColorResolver GetColorResolver(TextualToothWorkParameter param, WorkDefinition wd, Practice p, ref ParamTextValue defValue) => null;
    }

    /// <summary> A controller that resolves no colours, as the stored tooth work's presenters ask it to. </summary>
    public class NoController : DispatchProxy
    {
        /// <summary>
        /// Any method called through the proxy returns null, whatever its arguments.
        /// </summary>
        protected override object Invoke(MethodInfo targetMethod, object[] args) => null;
    }

    /// <summary> A tooth work in Zirconia stored with MarginType Shoulder (ShoulderWidth Wide) only. </summary>
    private ToothWork StoredWork(string workType)
    {
        // The work type comes from the caller, so the same stored data can be matched to the known
        // "Crown" or to "Veneer", which the unknown-work-type test uses.
        var crown = new ToothWork { ToothId = "11", WorkTypeString = workType, MaterialString = "Zirconia" };
        // The dependent list starts empty; the next line adds ShoulderWidth=Wide under it, a
        // stored value that later tests expect to win over the Narrow default.
        var margin = new TextualToothWorkParameter { ParameterString = "MarginType", ValueString = "Shoulder", DependentParameterList = new List<TextualDependentToothWorkParameter>() };
        margin.AddDependentParameter(new TextualDependentToothWorkParameter(margin, "ShoulderWidth", "Wide", DependentParameterKind.Textual));
        crown.AddItem(margin);
        // Binds the stored strings against the DAO built from the current definitions.
        crown.UpdateWorkParams(DAOFactory.CreateFromWorkParams(WpInfo));
        return crown;
    }

    /// <summary>
    /// Builds presenters from every parameter of the work definition, then the editor over them,
    /// with no previously stored textual or numeric items; warnings gets the editor's message text.
    /// </summary>
    private ToothWorkPropertyEditorViewModel Editor(WorkDefinition wd, Recorder recorder, out string warnings)
    {
        var helper = MaterialConfigurationHelper.Create(WpInfo);
        var presenters = InputToViewModelTransformer.CreateParameterPresentersFromWorkDefinition(wd,
            new DelegatedFallbackParameterValueCategoryProvider(new ParameterValueCategoryProvider(new List<Material>()), v => v.Category),
            false, helper, recorder, recorder, null, recorder);
        // With ParamTypeThenDB the editor lists MarginType and its dependent ShoulderWidth before
        // MinThickness and CementGap, the order the editor test asserts.
        return new ToothWorkPropertyEditorViewModel(presenters, new List<TextualToothWorkParameter>(), new List<NumericToothWorkParameter>(),
            wd, false, TothWorkParamSortOrder.ParamTypeThenDB, helper, out warnings);
    }

    [Fact]
    public void DependentParameterFollowsTheValueOfItsParent()
    {
        var wd = CrownInZirconia();
        var marginType = wd.GetTextualParams().Single(p => p.ShortName == "MarginType");
        var recorder = new Recorder();
        // Starts MarginType at Chamfer, so ShoulderWidth begins hidden.
        var presenters = InputToViewModelTransformer.CreateParameterPresentersFromTextualParam(marginType, wd, marginType.FindValueById("Chamfer"),
            new Dictionary<string, string>(), recorder, WpInfo);
        var root = presenters.OfType<RootTextParamViewModel>().Single();
        var shoulderWidth = (DependentTextParamViewModel)root.Dependants.Single();
        try
        {
            Assert.Equal("ShoulderWidth", shoulderWidth.ParameterID);
            Assert.False(shoulderWidth.IsVisible);

            // Switching the parent to Shoulder shows the dependent with its default Narrow, yet
            // the log gets no ShoulderWidth entry for that default, only for the later explicit
            // Wide.
            root.ValueAsString = "Shoulder";
            Assert.True(shoulderWidth.IsVisible);
            Assert.Equal("Narrow", shoulderWidth.ValueAsString);

            shoulderWidth.ValueAsString = "Wide";
            // Switching back to Chamfer hides the dependent, and no ShoulderWidth change is
            // logged.
            root.ValueAsString = "Chamfer";
            Assert.False(shoulderWidth.IsVisible);
            Assert.Equal(new[] { "MarginType=Shoulder", "ShoulderWidth=Wide", "MarginType=Chamfer" }, recorder.Changes);
        }
        finally
        {
            // Flatten reaches the dependent presenters as well as the root, so each is cleaned up
            // before the next test.
            presenters.Flatten().ToList().ForEach(p => p.Cleanup());
        }
    }

    [Fact]
    public void EditorShowsTheWorkDefinitionsParametersAndGivesBackTheirValues()
    {
        var recorder = new Recorder();
        var editor = Editor(CrownInZirconia(), recorder, out var warnings);
        try
        {
            // An empty warning string means the definition built the editor without complaint.
            Assert.Equal("", warnings);
            Assert.Equal(new[] { "MarginType", "ShoulderWidth", "MinThickness", "CementGap" }, editor.Params.Select(p => p.ParameterID));

            var cementGap = editor.Params.OfType<NumericParamViewModel>().Single();
            // The shipped default cement gap is 0.05; the value starts equal to it, so nothing
            // differs yet.
            Assert.Equal(0.05, cementGap.DefaultValue);
            Assert.Equal(0.05, cementGap.Value);
            Assert.False(editor.AnyNumericValueDiffersFromDefault());

            // Cleared so only the notification from the next assignment is compared.
            recorder.Changes.Clear();
            cementGap.Value = 0.1;
            Assert.True(editor.AnyNumericValueDiffersFromDefault());
            Assert.Equal(new[] { "CementGap=0.1" }, recorder.Changes);
            // Setting the value back to the default clears the flag, so the check compares values
            // rather than remembering that an edit happened.
            cementGap.Value = cementGap.DefaultValue;
            Assert.False(editor.AnyNumericValueDiffersFromDefault());

            // MinThickness, an enumerated numeric parameter, comes back among the numeric items
            // with its default 0.5.
            var numeric = editor.NumericItems;
            Assert.Equal(0.05, (double)numeric.Single(p => p.ShortName == "CementGap").Value);
            Assert.Equal(0.5, (double)numeric.Single(p => p.ShortName == "MinThickness").Value);

            // ShoulderWidth is not a separate textual item; it comes back nested under MarginType
            // with the defaults Shoulder and Narrow.
            var margin = editor.TextualItems.Single();
            Assert.Equal("Shoulder", margin.ValueString);
            var dependent = margin.DependentParameterList.Single();
            Assert.Equal(("ShoulderWidth", "Narrow"), (dependent.DependentParameterString, dependent.DependentParamValueString));
        }
        finally
        {
            editor.Cleanup();
        }
    }

    [Fact]
    public void TextualParameterIsConvertedWithItsDependentValuesOverwritten()
    {
        var wd = CrownInZirconia();
        var marginType = wd.GetTextualParams().Single(p => p.ShortName == "MarginType");

        // The callback gets each dependent's id and default value and returns the value to store;
        // here it forces ShoulderWidth to Wide and passes any other value through.
        var shoulder = Helper.ConvertTextualWorkTypeParameter(marginType, wd, marginType.FindValueById("Shoulder"),
            (id, value) => id == "ShoulderWidth" ? "Wide" : value, WpInfo);
        Assert.Equal("MarginType", shoulder.ShortName);
        Assert.Equal("Shoulder", shoulder.ValueString);
        var dependent = shoulder.DependentParameterList.Single();
        Assert.Equal(("ShoulderWidth", "Wide"), (dependent.DependentParameterString, dependent.DependentParamValueString));

        // With Chamfer chosen no dependent applies, so the converted parameter has an empty
        // dependent list.
        var chamfer = Helper.ConvertTextualWorkTypeParameter(marginType, wd, marginType.FindValueById("Chamfer"), (id, value) => value, WpInfo);
        Assert.Equal("Chamfer", chamfer.ValueString);
        Assert.Empty(chamfer.DependentParameterList);
    }

    [Fact]
    public void ToothWorkOfAnUnknownWorkTypeShowsItsStoredParameters()
    {
        // With no matching work type, the editor is built from the stored tooth work alone and
        // shows its parameter read-only, keeping the stored dependent value Wide.
        var editor = ToothWorkPropertyEditorViewModel.CreateFromToothWorkWithMissingMaterialOrWorkType(StoredWork("Veneer"), MaterialConfigurationHelper.Create(WpInfo));

        var margin = (ReadOnlyTextParamViewModel)editor.Params.Single();
        Assert.Equal(("MarginType", "Shoulder", "Wide"), (margin.ParameterID, margin.Value, margin.DependentParams.Single().Value));
    }

    [Fact]
    public void StoredToothWorkIsShownWithItsOwnParametersAndWarnedOfNewOnes()
    {
        var wd = CrownInZirconia();
        var helper = MaterialConfigurationHelper.Create(WpInfo);
        // The stored work only has MarginType, while the definition also has numeric parameters;
        // NoController answers the colour lookups with null.
        var presenters = InputToViewModelTransformer.CreateParameterPresentersFromToothWork(StoredWork("Crown"), wd,
            new DelegatedFallbackParameterValueCategoryProvider(new ParameterValueCategoryProvider(new List<Material>()), v => v.Category),
            helper, DispatchProxy.Create<IToothWorkSelectionController, NoController>(), null, new Recorder());
        var editor = new ToothWorkPropertyEditorViewModel(presenters, new List<TextualToothWorkParameter>(), new List<NumericToothWorkParameter>(),
            wd, false, TothWorkParamSortOrder.ParamTypeThenDB, helper, out var warnings);
        try
        {
            // The definition's numeric parameters are absent from the stored work, so the editor
            // warns of them and lists only the stored textual parameters.
            Assert.Contains("new numeric parameters were added", warnings);
            Assert.Equal(new[] { "MarginType", "ShoulderWidth" }, editor.Params.Select(p => p.ParameterID));
            // The stored Wide survives rather than being reset to the Narrow default.
            Assert.Equal("Wide", editor.TextualItems.Single().DependentParameterList.Single().DependentParamValueString);
        }
        finally
        {
            editor.Cleanup();
        }
    }

    [Fact]
    public void NumericKindDependentParameterComesBackAsNumeric()
    {
        var wd = CrownInZirconia();
        // Changes the loaded definition's dependent kind before building the editor, to check that
        // the kind is carried through to the output item rather than left as Textual.
        wd.GetTextualParams().Single(p => p.ShortName == "MarginType").Parameter.DependentParameterList.Single().Kind = DependentParameterKind.Numeric;
        var editor = Editor(wd, new Recorder(), out _);
        try
        {
            Assert.Equal(DependentParameterKind.Numeric, editor.TextualItems.Single().DependentParameterList.Single().DependentParameterKind);
        }
        finally
        {
            editor.Cleanup();
        }
    }

    [Fact]
    public void WrapperValuesFollowTheirConditionsAndASelectedValueSetPassesItsValueOn()
    {
        // A GUID file name keeps this test's copy apart from any other file in the temp folder.
        var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        var xml = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "config", "WorkParamsDB.xml"));
        // Adds a Preparation parameter that wraps MarginType: a plain Chamfer shown only while
        // MinThickness is 0.8, and a value set ByThickness whose value is Shoulder at MinThickness
        // 0.5 and Chamfer at 0.3.
        xml.Descendants("WorkTypeParameterViewConfiguration").Single().Add(XElement.Parse(
            @"<Parameter Name=""Preparation"" Ordinal=""5"" DisplayAs=""Default""><Values>
                <Value Name=""Chamfer""><VisibleWhen Parameter=""MinThickness""><PossibleValues><Value>0.8</Value></PossibleValues></VisibleWhen></Value>
                <ValueSet Name=""ByThickness"">
                  <Value Name=""Shoulder""><ActiveWhen Parameter=""MinThickness"" ValueString=""0.5"" /></Value>
                  <Value Name=""Chamfer""><ActiveWhen Parameter=""MinThickness"" ValueString=""0.3"" /></Value>
                </ValueSet></Values><WrappedParameterShortName>MarginType</WrappedParameterShortName></Parameter>"));
        xml.Save(file);
        // Reassigned so CrownInZirconia and Editor read the extended definitions.
        WpInfo = WorkParamsInfoHelper.FromFile(file, false, false);
        var editor = Editor(CrownInZirconia(), new Recorder(), out _);
        try
        {
            var wrapper = editor.Params.OfType<WrapperTextParamViewModel>().Single();
            // The wrapper's values follow their order in the added XML: the plain Chamfer first,
            // then the value set.
            var (chamfer, byThickness) = (wrapper.Values[0], (ValueSetViewModel)wrapper.Values[1]);
            var minThickness = editor.Params.OfType<EnumParamViewModel>().Single();
            Assert.False(chamfer.IsVisible);
            // MinThickness defaults to 0.5, so the plain Chamfer is hidden and the set shows
            // Shoulder.
            Assert.Equal("Shoulder", byThickness.DisplayShortName);

            // With the set selected, moving MinThickness to 0.3 switches it to Chamfer, and the
            // wrapped MarginType comes back as Chamfer.
            wrapper.Value = byThickness;
            minThickness.SelectedOption = minThickness.ValueOptions.Single(o => o.Value == 0.3);
            Assert.Equal("Chamfer", editor.TextualItems.Single().ValueString);

            // At 0.8 the plain Chamfer's condition holds and it shows, while the set, whose
            // conditions name only 0.5 and 0.3, is hidden.
            minThickness.SelectedOption = minThickness.ValueOptions.Single(o => o.Value == 0.8);
            Assert.True(chamfer.IsVisible);
            Assert.False(byThickness.IsVisible);
        }
        finally
        {
            editor.Cleanup();
        }
    }
}
