/*
 * Declares the controller contract for tooth work selection. Callers report numeric, textual and
 * dependent textual parameter edits for a practice, work type and material. They also request
 * material suggestions, material parameter values and custom work definitions, and signal when a
 * tooth's work is selected, cleared, canceled or its form closed. The default-value and
 * color-resolver contracts of the two base interfaces come with it, so one object serves all three
 * roles.
 */
namespace SylaNex.ToothWorkSelection.Controllers
{
    using System.Collections.Generic;
    using Base.WorkParameters.Model;
    using Base.WorkParameters.Model.Materials;
    using Base.WorkParameters.Model.Treatment.Parameters;
    using SylaNex.DentalObjects;
    using DataAccess.Model;
    using DataAccess.Model.Treatment;
    using Views;


    /// <summary>
    /// This interface provides the necessary service for dealing with the <i>Dependent textual params</i> module,
    /// so that the Controller doesn't has to negociate all the default values for each dependent parameter.
    /// </summary>
    public interface IToothWorkSelectionController
        : IDependencyParameterDefaultValueProvider
        , IColorResolverProvider
    {
        void NotifyTextualParameterValueChanged(Practice practice, WorkType workType, Material material, TextualParameter textParam, ParamTextValue newValue);

        void NotifyDependentTextualParameterValueChanged(Practice practice, WorkType workType, Material material, string dependentParamUniqueId, string newValue);

        void NotifyNumericParameterValueChanged(Practice practice, WorkType workType, Material material, string numParamShortName, double newValue);

        Material GetMaterialSuggestion(WorkType workType, string toothId);

        /// <summary>
        /// The three uncommitted-change lookups split by value type the same way the three notify
        /// methods do: double for numeric, ParamTextValue for textual, string for dependent
        /// textual.
        /// </summary>
        IDictionary<string, double> GetUncommittedDefaultClientChanges(Practice practice);

        IDictionary<string, ParamTextValue> GetUncommittedDefaultClientChangesTextual(Practice practice);

        IDictionary<string, string> GetUncommittedDefaultClientChangesDependentTextual(Practice client);

        bool TreatmentContainsWorkForTooth(string ToothId);

        void ClearToothWork(string toothId);

        void ToothWorkSelected(ToothWork tw);

		void NotifyChangesCanceled(Practice practiceId);

        /// <summary>
        /// The WorkParamsLastAction argument reports whether the form closed after an add, a
        /// delete, or neither.
        /// </summary>
        void CloseToothWorkForm(string ToothId, WorkParamsLastAction action);

        ProductionModes CurrentProductionMode { get; }

        WorkParamsInfo CurrentWorkParamsInfo { get; }

        bool AllowFallbackForMaterialImageToIconsFolder { get; }

        bool ContainsValueFor(Material material, MaterialProperty materialProperty);

        TextualMaterialParameterValue GetMaterialParameterValue(Material material, MaterialProperty materialProperty);

        /// <summary>
        /// The lookup is keyed by practice, work type and material, while UpdateCustomDefinition
        /// takes only the practice and the definition itself.
        /// </summary>
        CustomWorkDefinition GetCustomDefinition(Practice practice, WorkType workType, Material material);

        void UpdateCustomDefinition(Practice practice, CustomWorkDefinition cwd);
    }
}
