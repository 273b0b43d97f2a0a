/*
 * Converts an imported Rx form into changes on a Treatment: it stores the raw JSON, rebuilds the
 * tooth works, fills in a missing birth date, sets a few treatment parameters and writes a
 * delimited Rx block into the notes. Tooth works are built in two stages. First, one template is
 * built per distinct tooth integrity (work type, material and an optional color preset). Then each
 * tooth gets its own copy with its own parameter presets, and the injected inflation service
 * expands these into full tooth works. Parameters that inflation leaves out are added back from
 * the per-tooth presets. Each step returns an OpResult, and any failure stops the import before
 * the existing tooth works are cleared.
 */
using DentalConfig;
using DentalConfig.RxForm.JsonSerialization.Model;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;
using SylaNex.DentalObjects.Utils.ToothWorkConfiguration;
using log4net;
using System.Text;
using static SylaNex.DentalObjects.Utils.ToothWorkConfiguration.ToothWorkInflationService;

namespace SylaNex.DentalObjects.Utils;

/// <summary>
/// Transforms imported exocad exart dental Rx data into a treatment object.
/// </summary>
public class ExoArtRxAdapter
{
    /// <summary>
    /// Short name of the color value used when the Rx shade has no match in the material's color
    /// list.
    /// </summary>
    private const string FallbackColorValueShortName = "---";
    /// <summary>
    /// Marks the first and last line of the Rx block in Notes. UpdateTreatmentNotes finds an
    /// earlier block by this exact text, so changing it leaves old blocks unrecognised and a
    /// re-import appends a second block.
    /// </summary>
    private const string NotesRxInformationDelimiter = "--- exocad ART Rx Form ---";

    private readonly IToothWorkInflationService _toothWorkInflationService;

    public ExoArtRxAdapter(IToothWorkInflationService toothWorkInflationService)
    {
        _toothWorkInflationService = toothWorkInflationService;
    }

    /// <summary>
    /// Convenience constructor that builds a ToothWorkInflationService around the given logger.
    /// </summary>
    public ExoArtRxAdapter(ILog logger) : this(new ToothWorkInflationService(logger))
    {
        // intentionally empty
    }

    /// <summary>
    /// Tooth works are replaced first, and a failure there returns before the patient, the
    /// parameters or the notes are touched. OrthoRxData has already been overwritten by then.
    /// UpdateWorkParams runs once, after all parameter edits.
    /// </summary>
    public OpResult ApplyRxFormToTreatment(Treatment treatment, RxFormRoot rxImport)
    {
        // An empty or missing original JSON string keeps the bytes already stored on the
        // treatment.
        if (!string.IsNullOrEmpty(rxImport.OriginalJsonString))
        {
            treatment.OrthoRxData = Encoding.UTF8.GetBytes(rxImport.OriginalJsonString);
        }

        var rxData = rxImport.ExoArtRx;

        var updateTeethResult = UpdateToothWorksFromRxTeeth(treatment, rxData);

        if (!updateTeethResult.Success)
        {
            return updateTeethResult;
        }

        // The Rx birth date only fills a gap; a date already on the patient is never overwritten.
        if (treatment.Patient is not null && treatment.Patient.DateOfBirth is null && rxData.Patient.DateOfBirth is not null)
        {
            treatment.Patient.DateOfBirth = rxData.Patient.DateOfBirth.GetValueOrDefault();
        }

        bool containsTruSmileVideoInformation = false;
        if (rxData.General is not null)
        {
            // The arch type is added if the parameter is missing (last argument true). If the
            // parameter exists but does not list the value, it falls back to the parameter's
            // default.
            TryUpdateTextualTreatmentParameter(treatment, ParameterShortNames.OrthoArchTreatmentType, ExoArtRxDentalProjectTranslator.GetOrthoArchTreatmentTypeForRxArchType(rxData.General.Arch), true);
            // The flag is true when the video request could not be stored as given: either the
            // parameter is absent (it is not added here) or its definition lacks the value. The
            // notes then carry the request so it is not lost.
            containsTruSmileVideoInformation = !TryUpdateTextualTreatmentParameter(treatment, ParameterShortNames.RequestTruSmileVideo, ExoArtRxDentalProjectTranslator.GetRequestTruSmileVideoValueForRxVideoSelection(rxData.General.Video), false);
            // An empty shade leaves the tooth color parameter as it is, and an absent color
            // parameter is not added.
            if (!string.IsNullOrEmpty(rxData.General.ToothShade))
            {
                TryUpdateTextualTreatmentParameter(treatment, Config.ApplicationSettings.ToothColorKey, rxData.General.ToothShade, false);
            }
        }
        UpdateTreatmentNotes(treatment, rxData, containsTruSmileVideoInformation);

        treatment.UpdateWorkParams();
        return OpResult.FromSuccess();
    }

    /// <summary>
    /// Clearing the tooth work list only after templates and inflation both succeeded keeps the old
    /// tooth works on any error.
    /// </summary>
    private OpResult UpdateToothWorksFromRxTeeth(Treatment treatment, ExoArtRx rxData)
    {
        var prepareTemplatesResult = PrepareToothWorkTemplatesFromRxData(treatment, rxData);
        if (!prepareTemplatesResult.Success)
        {
            return prepareTemplatesResult;
        }

        var toothWorkTemplatesByTooth = prepareTemplatesResult.Result;

        var inflateResult = _toothWorkInflationService.CreateInflatedToothWorksFromTemplates(
            toothWorkTemplatesByTooth,
            treatment.WorkParamsInfo,
            progressLog: null,
            dentalProjectMetadata: new DentalProjectMetadata(treatment.ProjectGUID, treatment.ImportedFromPath));

        if (!inflateResult.Success)
        {
            return OpResult.FromError(inflateResult.Errors);
        }

        treatment.ClearToothWorkList();

        foreach (var inflatedToothWork in inflateResult.Result)
        {
            // The template dictionary is keyed by the tooth id as text, so each inflated work's
            // ToothId finds its own presets. A ToothId missing from the dictionary throws
            // KeyNotFoundException.
            AddMissingRxParametersToToothWork(inflatedToothWork, toothWorkTemplatesByTooth[inflatedToothWork.ToothId].ToothWorkParameterPresets);
            treatment.AddToothWork(inflatedToothWork);
        }
        return OpResult.FromSuccess();
    }

    /// <summary>
    /// Short names are compared ignoring case, and presets whose name already exists on the tooth
    /// work are skipped, so values set during inflation win. For example, an item named
    /// "orthomoveabletoothmode" blocks the OrthoMoveableToothMode preset.
    /// </summary>
    private static void AddMissingRxParametersToToothWork(ToothWork toothWork, IEnumerable<AToothWorkParameter> rxToothWorkParameters)
    {
        var missingRxParameters = rxToothWorkParameters
            .Where(rxParameter =>
                toothWork.Items.FirstOrDefault(toothWorkParameter =>
                    toothWorkParameter.ShortName.Equals(rxParameter.ShortName, StringComparison.InvariantCultureIgnoreCase)) is
                    null)
            .ToList();
        // The missing set is fixed by ToList against the original items before anything is added.
        foreach (var missingRxParameter in missingRxParameters)
        {
            toothWork.AddItem(missingRxParameter);
        }
    }

    /// <summary>
    /// One template is built per distinct integrity, and each tooth then gets a with-expression
    /// copy that replaces only ToothWorkParameterPresets. Teeth of the same integrity therefore
    /// share work type, material and the same MaterialParameterPresets list reference, but each
    /// holds its own tooth parameters. For example, two Temporary teeth and one Pontic give two
    /// templates and three dictionary entries.
    /// </summary>
    private OpResult<Dictionary<string, ToothWorkTemplate>> PrepareToothWorkTemplatesFromRxData(Treatment treatment, ExoArtRx rxData)
    {
        var teeth = GetAllTeethFromRxData(rxData);
        var toothWorkTemplateResult = CreateToothWorkTemplatesForToothIntegrities(
            teeth.Select(idToothPair => idToothPair.Value.ToothIntegrity).Distinct().ToList(),
            treatment,
            rxData.General?.PlannedRestorativeMaterial,
            rxData.General?.ToothShade);

        if (!toothWorkTemplateResult.Success)
        {
            return OpResult.FromError<Dictionary<string, ToothWorkTemplate>>(toothWorkTemplateResult.Errors);
        }

        var toothWorkTemplatesByToothIntegrity = toothWorkTemplateResult.Result;

        // ToDictionary throws on a repeated tooth key, for instance the same key present in both
        // the upper and the lower jaw.
        return OpResult.FromSuccess(teeth.ToDictionary(
            idToothPair => idToothPair.Key.ToString(),
            idToothPair => toothWorkTemplatesByToothIntegrity[idToothPair.Value.ToothIntegrity] with
            {
                ToothWorkParameterPresets = GetToothWorkParametersForRxTooth(idToothPair.Value)
            }));
    }

    /// <summary>
    /// Only Temporary and Pontic teeth get a color preset, which needs a work definition lookup.
    /// Other integrities get an empty preset list, skip the lookup and cannot fail here.
    /// </summary>
    private static OpResult<Dictionary<ToothIntegrity, ToothWorkTemplate>> CreateToothWorkTemplatesForToothIntegrities(List<ToothIntegrity> rxToothIntegrities, Treatment treatment, string rxMaterial, string rxToothShade)
    {
        var toothWorkTemplatesByToothIntegrity = new Dictionary<ToothIntegrity, ToothWorkTemplate>();
        foreach (var rxToothIntegrity in rxToothIntegrities)
        {
            // By the unique nature of the specific work types, we already know which material and color we need based on the tooth integrity (restorative vs pontic)
            var workTypeId = ExoArtRxDentalProjectTranslator.GetWorkTypeIdForToothIntegrity(rxToothIntegrity);
            // rxMaterial is null when the Rx has no General section. The translator derives the
            // material from the integrity together with this value.
            var materialShortName = ExoArtRxDentalProjectTranslator.GetMaterialShortNameForToothIntegrity(rxToothIntegrity, rxMaterial);

            var materialParameters = new List<ValuedAbstractMaterialParameter>();
            if (rxToothIntegrity is ToothIntegrity.Temporary or ToothIntegrity.Pontic)
            {
                var workDefinitionResult = GetWorkDefinitionForWorkTypeAndMaterial(workTypeId, materialShortName, treatment.WorkParamsInfo);
                if (!workDefinitionResult.Success)
                {
                    return OpResult.FromError<Dictionary<ToothIntegrity, ToothWorkTemplate>>(workDefinitionResult.Errors);
                }

                var materialColorPreset = CreateMaterialColorParameterPreset(workDefinitionResult.Result.Material?.MaterialParameters, rxToothShade, workTypeId);
                if (materialColorPreset is not null)
                {
                    materialParameters.Add(materialColorPreset);
                }
            }
            toothWorkTemplatesByToothIntegrity[rxToothIntegrity] = new ToothWorkTemplate(
                WorkTypeString: workTypeId,
                MaterialString: materialShortName,
                MaterialParameterPresets: materialParameters,
                ToothWorkParameterPresets: new List<AToothWorkParameter>());
        }
        return OpResult.FromSuccess(toothWorkTemplatesByToothIntegrity);
    }

    private static OpResult<WorkDefinition> GetWorkDefinitionForWorkTypeAndMaterial(
        string workTypeId, string materialString, WorkParamsInfo workParamsInfo)
    {
        var workType = DAOFactory.CreateFromWorkParams(workParamsInfo).WorkTypeDAO.GetItem(workTypeId);
        var workDefinition = workType.GetWorkDefinition(materialString) ??
            // fall back to a work definition from any material of the same class but filtering by DefaultFilter first
            ToothWorkHelper.FindWorkDefinitionFromMaterialClassMatchingDefaultFilterOrIfNoMatchThenFirstAvail(workParamsInfo, workType, materialString);
        // A null result after both lookups is reported as an unsupported tooth integrity and fails
        // the whole import.
        if (workDefinition is null)
        {
            ErrorReporting.AddSessionEvent($"{nameof(ExoArtRxAdapter)}.{nameof(GetWorkDefinitionForWorkTypeAndMaterial)}.RxMaterialNotSupported(Material={materialString},WorkType={workTypeId})");
            return OpResult.FromError<WorkDefinition>(ConfigBase.Translation["SylaNex.ExocadArtRxData.Import.Error.NotSupportedRxToothIntegrity.Message"]);
        }
        return OpResult.FromSuccess(workDefinition);
    }

    /// <summary>
    /// The color value is resolved in this order: the exact Rx shade, then the "---" entry,
    /// otherwise null, in which case no color preset is added. Matching uses ==, so it is
    /// case-sensitive, unlike the comparison in AddMissingRxParametersToToothWork. A null or
    /// colorless parameter list also yields null.
    /// </summary>
    private static ValuedTextualMaterialParameter? CreateMaterialColorParameterPreset(IList<MaterialParameter>? materialParameterDefinitions, string rxToothShade, string workTypeShortName)
    {
        var colorParameterDefinition = materialParameterDefinitions?.FirstOrDefault(p => p.ShortName == ParameterShortNames.MaterialColor);
        if (colorParameterDefinition is null)
        {
            ErrorReporting.AddSessionEvent($"{nameof(ExoArtRxAdapter)}.{nameof(CreateMaterialColorParameterPreset)}.FoundNoColorParameter(WorkType={workTypeShortName})");
            return null;
        }

        var toothColorParameterValue = colorParameterDefinition.Values.FirstOrDefault(value => value.ShortName == rxToothShade);

        if (toothColorParameterValue is not null)
        {
            ErrorReporting.AddSessionEvent($"{nameof(ExoArtRxAdapter)}.{nameof(CreateMaterialColorParameterPreset)}.ColorFound(WorkType={workTypeShortName})");
        }
        else
        {
            // fallback to the "---" color
            ErrorReporting.AddSessionEvent($"{nameof(ExoArtRxAdapter)}.{nameof(CreateMaterialColorParameterPreset)}.UsingFallbackColor(WorkType={workTypeShortName})");
            toothColorParameterValue = colorParameterDefinition.Values.FirstOrDefault(value => value.ShortName == FallbackColorValueShortName);
            if (toothColorParameterValue is null)
            {
                ErrorReporting.AddSessionEvent($"{nameof(ExoArtRxAdapter)}.{nameof(CreateMaterialColorParameterPreset)}.UsingDefaultColor(WorkType={workTypeShortName})");
                return null;
            }
        }

        return new ValuedTextualMaterialParameter
        {
            Parameter = colorParameterDefinition,
            ParamValue = toothColorParameterValue,
        };
    }

    /// <summary>
    /// Upper teeth come first, then lower, each paired with its integer key from its jaw.
    /// </summary>
    private static List<KeyValuePair<int, RxTooth>> GetAllTeethFromRxData(ExoArtRx rxData)
    {
        // All exart teeth are either upper or lower teeth, and pontics are not counted (pontics are between two teeth), and also not temporaries so we don't have duplicates in the list
        return rxData.Jaw.Upper.AsEnumerable().Concat(rxData.Jaw.Lower.AsEnumerable()).ToList();
    }

    /// <summary>
    /// The numeric values encode the Rx flags. Extraction is 2 when extracted, otherwise 0. The
    /// moveable and attachment modes are -1 when the Rx flag is set, otherwise 1. For example, an
    /// unmovable tooth with an attachment gets -1 for both modes.
    /// </summary>
    private static List<AToothWorkParameter> GetToothWorkParametersForRxTooth(RxTooth rxTooth)
    {
        var toothWorkParametersForRxTooth = new List<AToothWorkParameter>();

        if (rxTooth.ToothIntegrity is ToothIntegrity.Pontic or ToothIntegrity.Missing)
        {
            // on pontics and missing teeth exart decides whether the tooth is simulated as extracted in the alignment process
            toothWorkParametersForRxTooth.Add(new NumericToothWorkParameter
            {
                ParameterString = ParameterShortNames.ToothAlignmentSimulateExtraction,
                Value = rxTooth.Extracted ? 2d : 0d,
            });
        }
        else
        {
            // actual teeth are disabled by inverting what exart sends us
            toothWorkParametersForRxTooth.Add(new NumericToothWorkParameter
            {
                ParameterString = ParameterShortNames.OrthoMoveableToothMode,
                Value = rxTooth.Unmovable ? -1d : 1d,
            });
            toothWorkParametersForRxTooth.Add(new NumericToothWorkParameter
            {
                ParameterString = ParameterShortNames.ToothAlignmentAttachmentRestrictionMode,
                Value = rxTooth.Attachment ? -1d : 1d,
            });
        }

        // Temporary teeth also carry crown and veneer reduction plans as textual parameters. The
        // value is lowercase "true" or "false", and the parameter definition lists only that
        // value, so the value always appears in its own parameter list.
        if (rxTooth.ToothIntegrity == ToothIntegrity.Temporary)
        {
            var crownValue = new ParamTextValue
            {
                ShortName = rxTooth.Crown ? bool.TrueString.ToLowerInvariant() : bool.FalseString.ToLowerInvariant() // Crown == PrepPlanForCrown
            };
            toothWorkParametersForRxTooth.Add(new TextualToothWorkParameter
            {
                TreatmentParameter = new TextualParameter
                {
                    ShortName = ParameterShortNames.ToothReductionPlanForCrown,
                    ParameterList = new List<ParamTextValue> { crownValue }
                },
                Value = crownValue
            });
            var veneerValue = new ParamTextValue
            {
                ShortName = rxTooth.Veneer ? bool.TrueString.ToLowerInvariant() : bool.FalseString.ToLowerInvariant() // Veneer == PrepPlanForVeneer
            };
            toothWorkParametersForRxTooth.Add(new TextualToothWorkParameter
            {
                TreatmentParameter = new TextualParameter
                {
                    ShortName = ParameterShortNames.ToothReductionPlanForVeneer,
                    ParameterList = new List<ParamTextValue> { veneerValue }
                },
                Value = veneerValue
            });
        }

        return toothWorkParametersForRxTooth;
    }

    /// <summary>
    /// Returns true only when the given value was stored unchanged. An existing parameter takes the
    /// value only if its definition lists that short name (ordinal, case-sensitive); otherwise it
    /// is reset to the definition's default. A missing parameter is added without checks when
    /// addParameterIfMissing is true; otherwise nothing changes. Example: with a definition listing
    /// "A" and "B", the value "C" stores the default and returns false.
    /// </summary>
    private static bool TryUpdateTextualTreatmentParameter(Treatment treatment, string parameterName, string newParameterValue, bool addParameterIfMissing)
    {
        bool valueStoredAsGiven = false;
        var existingTreatmentParameter = treatment.GetTreatmentParam(parameterName);
        if (existingTreatmentParameter is not null)
        {
            var valueExistsInParameterDefinition = existingTreatmentParameter.Parameter.ParameterValueList.Select(parameterValue => parameterValue.ShortName).Contains(newParameterValue);
            existingTreatmentParameter.ValueString = valueExistsInParameterDefinition ? newParameterValue : existingTreatmentParameter.Parameter.DefaultValue.ShortName;
            valueStoredAsGiven = valueExistsInParameterDefinition;
        }
        else if (addParameterIfMissing)
        {
            treatment.TreatmentParameterList.Add(new ValuedTextualTreatmentParameter
            {
                ParameterString = parameterName,
                ValueString = newParameterValue
            });
            valueStoredAsGiven = true;
        }
        return valueStoredAsGiven;
    }

    /// <summary>
    /// Builds a block framed by the delimiter, holding the creation time, the UTC import time and
    /// optionally the video request, then swaps it into Notes or appends it. Times use the "G"
    /// format of the current culture.
    /// </summary>
    private static void UpdateTreatmentNotes(Treatment treatment, ExoArtRx rxData, bool includeTruSmileVideo)
    {
        var rxNotes = new StringBuilder();
        rxNotes.AppendLine(NotesRxInformationDelimiter);
        if (rxData.Created is not null)
        {
            _ = rxNotes.AppendLine($"Created at: {rxData.Created.Value.ToString("G")}");
        }
        string importedAt = DateTime.UtcNow.ToString("G");
        _ = rxNotes.AppendLine($"Imported at: {importedAt}");
        if (includeTruSmileVideo)
        {
            // General is not null here, because the flag can only be true when General was present
            // in ApplyRxFormToTreatment.
            _ = rxNotes.AppendLine($"{ParameterShortNames.RequestTruSmileVideo}: {ExoArtRxDentalProjectTranslator.GetRequestTruSmileVideoValueForRxVideoSelection(rxData.General.Video)}");
        }
        rxNotes.AppendLine(NotesRxInformationDelimiter);

        // Normalising null to empty lets IndexOf and the length checks below run without null
        // handling.
        treatment.Notes ??= string.Empty;
        // try find the range between the Rx information delimiters in Notes if it exists, and replace that part with the new notes
        // if it doesn't exist, just add the new Rx information to the end of the notes
        var oldInformationStart = treatment.Notes.IndexOf(NotesRxInformationDelimiter, StringComparison.Ordinal);
        if (oldInformationStart < 0)
        {
            if (treatment.Notes.Length > 0)
            {
                // Two line breaks separate the block from existing notes; empty notes receive the
                // block alone.
                treatment.Notes += Environment.NewLine + Environment.NewLine;
            }
            treatment.Notes += rxNotes;
            return;
        }
        var oldInformationEnd = treatment.Notes.LastIndexOf(NotesRxInformationDelimiter, StringComparison.Ordinal);

        // With only one delimiter, the first and last indexes are equal, so the end is moved
        // toward the end of Notes instead of past a closing delimiter.
        if (oldInformationEnd <= oldInformationStart)
        {
            oldInformationEnd = treatment.Notes.Length - 1;
        }
        else
        {
            // Moving past the closing delimiter makes it part of the replaced range.
            oldInformationEnd += NotesRxInformationDelimiter.Length;
        }
        treatment.Notes = treatment.Notes[..oldInformationStart] + rxNotes + treatment.Notes[oldInformationEnd..];
    }

    /// <summary>
    /// Short names of the treatment, tooth work and material parameters this adapter reads or
    /// writes. They must match the short names in the parameter definitions for the lookups and
    /// comparisons above to find them.
    /// </summary>
    private static class ParameterShortNames
    {
        public const string ToothAlignmentSimulateExtraction = "ToothAlignmentSimulateExtraction";
        public const string ToothAlignmentAttachmentRestrictionMode = "ToothAlignmentAttachmentRestrictionMode";
        public const string ToothReductionPlanForCrown = "ToothReductionPlanForCrown";
        public const string ToothReductionPlanForVeneer = "ToothReductionPlanForVeneer";
        public const string RequestTruSmileVideo = "RequestTruSmileVideo";
        /// <summary>
        /// The material color parameter is named "Color", not "MaterialColor".
        /// </summary>
        public const string MaterialColor = "Color";
        public const string OrthoMoveableToothMode = "OrthoMoveableToothMode";
        public const string OrthoArchTreatmentType = "OrthoArchTreatmentType";
    }
}
