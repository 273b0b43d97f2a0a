/*
 * Declares what a caller can ask of the tooth work selection controller. The caller reports
 * textual, dependent textual and numeric parameter edits, each keyed by practice, work type and
 * material. It can read back the pending default changes for a practice, and it moves a tooth's
 * work through selection, clearing and closing of its form. Material property values and custom
 * work definitions are read and updated through the same controller. Dependency defaults and
 * colour resolution come from its two base interfaces.
 */
using System.Collections.Generic;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects;
using SylaNex.ToothWorkSelection.Views;

namespace SylaNex.ToothWorkSelection.Controllers
{
    public interface IToothWorkSelectionController : IDependencyParameterDefaultValueProvider, IColorResolverProvider
    {
        void NotifyTextualParameterValueChanged(Practice practice, WorkType workType, Material material,TextualParameter textParam, ParamTextValue newValue);
        void NotifyDependentTextualParameterValueChanged(Practice practice, WorkType workType, Material material, string dependentParamUniqueId, string newValue);
        void NotifyNumericParameterValueChanged(Practice practice, WorkType workType, Material material, string numParamShortName, double newValue);
        Material GetMaterialSuggestion(WorkType workType, string toothId);
        /// <summary>
        /// The three uncommitted-change getters split pending changes by kind: numeric values,
        /// textual values, and dependent textual values held as strings. Each is keyed by string.
        /// </summary>
        IDictionary<string, double> GetUncommittedDefaultClientChanges(Practice practice);
        IDictionary<string, ParamTextValue> GetUncommittedDefaultClientChangesTextual(Practice practice);
        IDictionary<string, string> GetUncommittedDefaultClientChangesDependentTextual(Practice client);
        bool TreatmentContainsWorkForTooth(string ToothId);
        void ClearToothWork(string toothId);
        void ToothWorkSelected(ToothWork tw);
        void NotifyChangesCanceled(Practice practiceId);
        /// <summary>
        /// The action records whether the form closed with nothing done, an addition or a deletion.
        /// </summary>
        void CloseToothWorkForm(string ToothId, WorkParamsLastAction action);
        ProductionModes CurrentProductionMode { get; }
        WorkParamsInfo CurrentWorkParamsInfo { get; }
        bool AllowFallbackForMaterialImageToIconsFolder { get; }
        bool ContainsValueFor(Material material, MaterialProperty materialProperty);
        TextualMaterialParameterValue GetMaterialParameterValue(Material material, MaterialProperty materialProperty);
        CustomWorkDefinition GetCustomDefinition(Practice practice, WorkType workType, Material material);
        void UpdateCustomDefinition(Practice practice, CustomWorkDefinition cwd);
    }
}
