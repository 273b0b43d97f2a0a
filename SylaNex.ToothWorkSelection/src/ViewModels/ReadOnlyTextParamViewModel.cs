/*
 * Builds a read-only text row from either a textual or a numeric tooth-work parameter. Each
 * constructor computes every shown value once, so nothing updates after construction. Only the
 * textual form carries dependent description and value pairs, each wrapped in a nested view model.
 * The row has no parent and no dependants, and it ignores view options.
 */
using SylaNex.DentalObjects.Utils;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.ToothWorkSelection.Helpers;
using System.Collections.Generic;
using System.Linq;
using SylaNex.DentalObjects.Model;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    [System.Diagnostics.DebuggerDisplay("{ParameterID}")]
    public class ReadOnlyTextParamViewModel : GalaSoft.MvvmLight.ViewModelBase, IParameterPresenter
    {
        public ReadOnlyTextParamViewModel(TextualToothWorkParameter param, IList<System.Tuple<string, string>> dependentParams, IMaterialConfigurationHelper configurationHelper)
        {
            Description = configurationHelper.Translate(param.TreatmentParameter);
            Value = param.ValueString;
            ParameterID = param.ShortName;
            IsAdvancedParameter = param.IsAdvancedParameter();
            // dependentParams must be non-null. Each tuple's first item becomes the description
            // and its second the value, kept in list order.
            DependentParams = dependentParams.Select(dp => new DependentReadOnlyTextParamViewModel(dp.Item1, dp.Item2)).ToList();
            IsHiddenFromUser = param.IsHiddenFromUser();
        }

        public ReadOnlyTextParamViewModel(NumericToothWorkParameter param, IMaterialConfigurationHelper configurationHelper) 
        {
            Description = configurationHelper.Translate(param.TreatmentParameter);
            // A value of 0.5 with unit "mm" gives "0.5 mm". The number is formatted with the
            // current culture, so the decimal separator can differ.
            Value = string.Format("{0} {1}", param.Value, param.Unit);
            ParameterID = param.ShortName;
            IsAdvancedParameter = param.IsAdvancedParameter();
            DependentParams = new List<DependentReadOnlyTextParamViewModel>();
            // Unlike in the textual constructor, the parameter's hidden flag applies only when the
            // scanning-only setting is off. In scanning-only mode this row is always shown.
            IsHiddenFromUser = !Config.ApplicationSettings.UseForScanningOnly && param.IsHiddenFromUser(); //if the param is to be hidden, then there is a some reason for it (only for scanning etc.)
        }

        public string Description { get; private set; }
        public string Value { get; private set; }
        public List<DependentReadOnlyTextParamViewModel> DependentParams { get; private set; }
        public string ParameterID { get; private set; }
        public bool IsAdvancedParameter { get; private set; }
        public bool IsVisible { get { return !IsHiddenFromUser; } }
        public bool IsHiddenFromUser { get; private set; }
        public IParameterPresenter Parent { get { return null; } }

        public System.Collections.Generic.IEnumerable<IParameterPresenter> Dependants { get { return System.Linq.Enumerable.Empty<IParameterPresenter>(); } }

        void IParameterPresenter.ApplyViewOptions(IParameterViewOptions options)
        {
        }

        public class DependentReadOnlyTextParamViewModel
        {
            public DependentReadOnlyTextParamViewModel(string description, string value)
            {
                Description = description;
                Value = value;
            }

            public string Description { get; private set; }
            public string Value { get; private set; }
        }
    }
}
