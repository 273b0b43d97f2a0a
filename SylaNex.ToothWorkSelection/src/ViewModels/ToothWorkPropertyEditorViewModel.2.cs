/*
 * Builds the parameter editor for one tooth work. The main constructor merges the supplied
 * presenters with stored legacy textual and numeric parameters, which are wrapped as read-only
 * text presenters. It then flattens them for lookups and reports work-definition parameters that
 * have no presenter. Top-level presenters are split into ordered, visible normal and advanced
 * collections, and later visibility changes insert presenters next to their nearest shown
 * predecessor. NumericItems and TextualItems turn the edited presenters back into tooth-work
 * parameters, and a second, private constructor builds the editor from stored items alone.
 */
#pragma warning disable
#nullable disable
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using System.Collections.ObjectModel;
using SylaNex.ToothWorkSelection.Helpers;
using EnumerableExtensions;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using DentalConfig;

#endregion

namespace SylaNex.ToothWorkSelection.ViewModels
{
    public class ToothWorkPropertyEditorViewModel : ViewModelBase
    {
        private readonly TothWorkParamSortOrder _sortOrder;
        private readonly IMaterialConfigurationHelper _configurationHelper;
        /// <summary>
        /// Flattened presenters that the warnings, NumericItems, TextualItems,
        /// HasRestrictedSelection and Cleanup read; it stays empty when built by the private
        /// constructor.
        /// </summary>
        private readonly List<IParameterPresenter> _allParameterPresenters = new List<IParameterPresenter>();
        /// <summary>
        /// Top-level presenters in their original order (new ones first, then legacy textual, then
        /// legacy numeric); FindInsertionPoint walks this order to place presenters that become
        /// visible.
        /// </summary>
        private readonly List<IParameterPresenter> _allTopLevelPresenters = new List<IParameterPresenter>();

        public ToothWorkPropertyEditorViewModel(IList<IParameterPresenter> parameterContainers, IList<TextualToothWorkParameter> legacyTextualParameters, IList<NumericToothWorkParameter> legacyNumericParameters, WorkDefinition wd, bool readOnly, TothWorkParamSortOrder sortOrder, IMaterialConfigurationHelper configurationHelper, out string paramWarnings)
        {
            this.ReadOnly = readOnly;
            _sortOrder = sortOrder;
            _configurationHelper = configurationHelper;

            _allTopLevelPresenters = parameterContainers.Concat(TransformLegacyTextualParameters(legacyTextualParameters)).Concat(TransformLegacyNumericParameters(legacyNumericParameters)).ToList();
            _allParameterPresenters = _allTopLevelPresenters.Flatten(false).ToList();

            // paramWarnings is an empty string when every visible work-definition parameter
            // already has a presenter.
            paramWarnings = GetWarningForNewParameters(_allParameterPresenters.ToList(), wd);

            SortIntoCollections(_allTopLevelPresenters);
            // Computed once from the visible advanced presenters at this point; advanced
            // presenters that become visible later do not update it.
            IsAdvancedParameterExpanderVisible = !Config.ApplicationSettings.UseForScanningOnly && AdvancedParams.Any();

            this.ResetNumericParameterValuesCommand = new RelayCommand(ResetNumericParameterValuesToDefault);

            // The translation key is the work type's short name followed by
            // ".OptionsAndParametersDescription".
            DentalConfig.ConfigBase.Translation.TryTranslate(wd.WorkType.ShortName + ".OptionsAndParametersDescription", ref _description);
        }

        public override void Cleanup()
        {
            base.Cleanup();
            _allParameterPresenters.Flatten(false).ForEach(p=>p.Cleanup());
        }

        /// <summary>
        /// Collects the work definition's numeric and textual parameters that are not hidden from
        /// the user and whose ShortName matches no presenter ParameterID, ignoring case. Each
        /// non-empty group fills the {0} of its template once. For example, two missing numeric
        /// parameters give one numeric block that lists both descriptions, one per line, and no
        /// textual block.
        /// </summary>
        private string GetWarningForNewParameters(IList<IParameterPresenter> parameters, WorkDefinition wd)
        {
            var sb = new StringBuilder();

            string addedNumericParametersWarning = "Since last update of this tooth work one or more new numeric parameters were added." + System.Environment.NewLine +
                                                   "They are not added to other numeric parameters." + System.Environment.NewLine +
                                                   "In order to add this numeric parameter(s) you have to recreate tooth work." + System.Environment.NewLine +
                                                   "List of parameters:" + System.Environment.NewLine +
                                                   "{0}";
            // A translated template replaces the English text and must keep the {0} placeholder
            // that String.Format fills below.
            DentalConfig.ConfigBase.Translation.TryTranslate("Warning.NewNumericParameterForToothWork", ref addedNumericParametersWarning);

            string missingNumericParameterNames = "";
            foreach (var numParam in wd.GetNumericParams(false))
            {
                if (!WorkTypeParameterHelperClass.IsHiddenFromUser(numParam) && !parameters.Any(p => p.ParameterID.Equals(numParam.ShortName, StringComparison.InvariantCultureIgnoreCase)))
                    missingNumericParameterNames += numParam.Description + System.Environment.NewLine;
            }

            if (missingNumericParameterNames.Length > 0)
                sb.AppendLine(String.Format(addedNumericParametersWarning, missingNumericParameterNames));


            string addedTextualParameterWarning = "Since last update of this tooth work one or more new textual parameters were added." + System.Environment.NewLine +
                                                  "They are not added to other textual parameters." + System.Environment.NewLine +
                                                  "In order to add this textual parameter(s) you have to recreate tooth work." + System.Environment.NewLine +
                                                  "List of parameters:" + System.Environment.NewLine +
                                                  "{0}";
            DentalConfig.ConfigBase.Translation.TryTranslate("Warning.NewTextualParameterForToothWork", ref addedTextualParameterWarning);

            string missingTextualParameterNames = "";
            foreach (var textParam in wd.GetTextualParams(false))
            {
                if (!WorkTypeParameterHelperClass.IsHiddenFromUser(textParam) && !parameters.Any(p => p.ParameterID.Equals(textParam.ShortName, StringComparison.InvariantCultureIgnoreCase)))
                    missingTextualParameterNames += textParam.Description + System.Environment.NewLine;
            }

            if (missingTextualParameterNames.Length > 0)
                sb.AppendLine(String.Format(addedTextualParameterWarning, missingTextualParameterNames));

            return sb.ToString();
        }

        /// <summary>
        /// Entry point for a tooth work whose material or work type is missing; it uses only the
        /// parameters stored on the tooth work.
        /// </summary>
        public static ToothWorkPropertyEditorViewModel CreateFromToothWorkWithMissingMaterialOrWorkType(ToothWork tw, IMaterialConfigurationHelper configurationHelper)
        {
            return new ToothWorkPropertyEditorViewModel(tw, configurationHelper);
        }

        /// <summary>
        /// ReadOnly stays false, and the reset command, description and warnings are not set.
        /// Numeric items come before textual ones here. Both presenter lists stay empty, so
        /// NumericItems and TextualItems return empty lists.
        /// </summary>
        private ToothWorkPropertyEditorViewModel(ToothWork tw, IMaterialConfigurationHelper configurationHelper)
        {
            _configurationHelper = configurationHelper;

            var numericToothWorkParameters = tw.Items.OfType<NumericToothWorkParameter>().ToList();
            var textualToothWorkParameters = tw.Items.OfType<TextualToothWorkParameter>().ToList();

            var paramPresenters = TransformLegacyNumericParameters(numericToothWorkParameters)
                                                  .Concat(TransformLegacyTextualParameters(textualToothWorkParameters))
                                                  .ToList();
            SortIntoCollections(paramPresenters);
            IsAdvancedParameterExpanderVisible = !Config.ApplicationSettings.UseForScanningOnly && AdvancedParams.Any();
        }

        public ObservableCollection<IParameterPresenter> Params { get; private set; }

        public ObservableCollection<IParameterPresenter> AdvancedParams { get; private set; }

        public bool IsAdvancedParameterExpanderVisible { get; private set; }

        public bool AdvancedParametersExpanded { get; set; }

        public bool ReadOnly { get; private set; }

        private string _description;
        public string Description { get { return _description; } }

        public RelayCommand ResetNumericParameterValuesCommand { get; private set; }

        /// <summary>
        /// Reaches only numeric presenters that sit directly in Params or AdvancedParams and are
        /// visible, and writes the default into the associated control's slider rather than into
        /// Value.
        /// </summary>
        internal void ResetNumericParameterValuesToDefault()
        {
            Params.OfType<NumericParamViewModel>()
                .Concat(AdvancedParams.OfType<NumericParamViewModel>())
                .Where(p => p.IsVisible)
                .ForEach(np => np.AssociatedControl.ValueSlider.Value = np.DefaultValue);
        }

        /// <summary>
        /// Presenters are split by IsAdvancedParameter, ordered, and only the visible ones are
        /// kept. Every presenter in the list that is a ViewModelBase still gets a handler, so one
        /// hidden now can be inserted once its IsVisible turns true. Hiding a presenter never
        /// removes it from either collection.
        /// </summary>
        private void SortIntoCollections(IList<IParameterPresenter> paramsList)
        {
            Params = new ObservableCollection<IParameterPresenter>(Order(paramsList.Where(x => !x.IsAdvancedParameter)).Where(x => x.IsVisible));
            AdvancedParams = new ObservableCollection<IParameterPresenter>(Order(paramsList.Where(x => x.IsAdvancedParameter)).Where(x => x.IsVisible));

            paramsList.OfType<ViewModelBase>().ForEach(p => p.PropertyChanged += (sender, args) =>
                                                                                 {
                                                                                     if (args.PropertyName == "IsVisible")
                                                                                     {
                                                                                         var paramPresenter = (IParameterPresenter)p;
                                                                                         // The Contains checks keep a presenter from being
                                                                                         // added twice if IsVisible is raised again.
                                                                                         if (paramPresenter.IsVisible && !Params.Contains(paramPresenter) && !AdvancedParams.Contains(paramPresenter))
                                                                                         {
                                                                                             var insertionPoint = FindInsertionPoint(paramPresenter);
                                                                                             // Inserts right after the predecessor found; the
                                                                                             // fallback index -1 becomes position 0 of Params.
                                                                                             insertionPoint.Item1.Insert(insertionPoint.Item2 + 1, paramPresenter);
                                                                                         }
                                                                                     }
                                                                                 });
        }

        /// <summary>
        /// Walks the top-level presenters that precede this one, nearest first, and returns the
        /// collection and index of the first one shown in Params, or else in AdvancedParams. A
        /// predecessor nested in a shown group maps to that group's index. For example, with
        /// top-level [A, B, C, D] where B and C are hidden and A sits at Params index 2, D gets
        /// (Params, 2). The result follows the predecessor's collection, not the presenter's own
        /// IsAdvancedParameter.
        /// </summary>
        private Tuple<ObservableCollection<IParameterPresenter>, int> FindInsertionPoint(IParameterPresenter presenter)
        {
            // If the presenter is not top-level, IndexOf gives -1 and no predecessor is searched.
            var originalPosition = Math.Max(0, _allTopLevelPresenters.IndexOf(presenter));

            return Enumerable.Range(0, originalPosition).Reverse().Select(i => _allTopLevelPresenters[i])
                             .Select(predecessor =>
                                     {
                                         var pos = Params.IndexOf(predecessor);
                                         if (pos < 0)
                                         {
                                             // When no group contains the predecessor, groupParent
                                             // is null and IndexOf returns -1, so the search moves
                                             // on.
                                             var groupParent = Params.OfType<ParamGroupViewModel>().Where(group => group.Children.Flatten(false).Contains(predecessor)).FirstOrDefault();
                                             pos = Params.IndexOf(groupParent);
                                         }

                                         if (pos != -1) return Tuple.Create(Params, pos);

                                         var advPos = AdvancedParams.IndexOf(predecessor);
                                         if (advPos < 0)
                                         {
                                             var groupParent = AdvancedParams.OfType<ParamGroupViewModel>().Where(group => group.Children.Flatten(false).Contains(predecessor)).FirstOrDefault();
                                             advPos = AdvancedParams.IndexOf(groupParent);
                                         }
                                         if (advPos != -1) return Tuple.Create(AdvancedParams, advPos);

                                         return null;
                                     })
                             .Where(result => result != null)
                             .FirstOrDefault() ?? Tuple.Create(this.Params, -1);
        }

        /// <summary>
        /// Roots are sorted by the configuration helper and walked depth-first with a stack. Each
        /// root is appended, followed by those of its dependants, and dependants of its group
        /// children, that are among the given parameters. Non-roots that the walk never reaches are
        /// sorted by ParameterID and placed before all traversed ones.
        /// </summary>
        private IEnumerable<IParameterPresenter> Order(IEnumerable<IParameterPresenter> parameters)
        {
            var orderedRoots = _configurationHelper.Sort(parameters.Where(x => x.Parent == null));
            var nonRoots = parameters.Where(x => x.Parent != null).ToList();

            var result = new List<IParameterPresenter>();
            var stack = new Stack<IParameterPresenter>();

            foreach (var paramPresenter in orderedRoots)
            {
                stack.Push(paramPresenter);
                while (stack.Any())
                {
                    var presenter = stack.Pop();

                    // Roots are appended without checking membership, because the stack only
                    // receives roots from orderedRoots.
                    if (presenter.Parent == null)
                    {
                        result.Add(presenter);
                    }
                    else
                    {
                        var pos = nonRoots.IndexOf(presenter);
                        if (pos < 0)
                        {
                            //Necessary to find associated groupable parameters
                            pos = nonRoots.FindIndex(nonRoot => ((nonRoot as IGroupableParameter)!=null) && ((nonRoot as IGroupableParameter).OriginalParamPresenter == presenter));
                        }
                        if (pos != -1)
                        {
                            // Removing the match ensures a non-root is appended at most once and
                            // leaves only the unreached ones for the sorted prefix. When the match
                            // came through a groupable wrapper, the original presenter is
                            // appended, not the wrapper.
                            nonRoots.RemoveAt(pos);
                            result.Add(presenter);
                        }
                    }

                    //add all dependants bevore other parameters, to keep the visibility lookups working. 
                    foreach (var dependant in presenter.Dependants.Reverse())
                        stack.Push(dependant);

                    //Push all children and their dependants
                    var groupPresenter = presenter as ParamGroupViewModel;
                    if (groupPresenter != null)
                    {
                        // These dependants are pushed without reversing, so they pop in reverse
                        // order, and before the group's own dependants pushed above.
                        foreach (var child in groupPresenter.Children.Flatten(false))
                            foreach (var dependant in child.Dependants)
                                stack.Push(dependant);
                    }
                }
            }

            // Uses the default string comparer on ParameterID.
            var sortedNonRoot = nonRoots.OrderBy(x => x.ParameterID);

            return sortedNonRoot.Concat(result);
        }

        /// <summary>
        /// Deferred: nothing is created until the result is enumerated.
        /// </summary>
        private IEnumerable<IParameterPresenter> TransformLegacyTextualParameters(IList<TextualToothWorkParameter> legacyTextualParameters)
        {
            foreach (var tp in legacyTextualParameters)
            {
                // Dependencies are passed as pairs of each dependent parameter's short name and
                // its DependentParamValueString.
                yield return new ReadOnlyTextParamViewModel(tp, tp.DependentParameterList.Select(dp => Tuple.Create(dp.ShortName, dp.DependentParamValueString)).ToList(), _configurationHelper);
            }
        }

        private IEnumerable<IParameterPresenter> TransformLegacyNumericParameters(IList<NumericToothWorkParameter> legacyNumericParameters)
        {
            foreach (var tp in legacyNumericParameters)
            {
                yield return new ReadOnlyTextParamViewModel(tp, _configurationHelper);
            }
        }

        /// <summary>
        /// Each read builds new objects: one NumericToothWorkParameter per numeric presenter,
        /// holding its treatment parameter and current value, followed by the converted enum
        /// presenters that have a selected option.
        /// </summary>
        public IList<NumericToothWorkParameter> NumericItems
        {
            get
            {
                var numericParameters = _allParameterPresenters.OfType<NumericParamViewModel>()
                                                               .Select(np =>
                                                                       {
                                                                           var param = new NumericToothWorkParameter();
                                                                           param.TreatmentParameter = np.Parameter.Parameter;
                                                                           param.Value = np.Value;
                                                                           return param;
                                                                       });

                var enumNumericParameters = ViewModelToToothWorkTransformer.ConvertToToothWorkParameters(_allParameterPresenters.OfType<EnumParamViewModel>().Where(x => x.SelectedOption != null).ToList());

                return numericParameters.Concat(enumNumericParameters).ToList();
            }
        }

        public IList<TextualToothWorkParameter> TextualItems
        {
            // Only text presenters with a non-null Value are converted; like NumericItems, it
            // builds a new list on each read.
            get { return ViewModelToToothWorkTransformer.ConvertToToothWorkParameters(_allParameterPresenters.OfType<TextParamViewModel>().Where(x => x.Value != null).ToList()); }
        }

        public bool HasRestrictedSelection { get { return _allParameterPresenters.AnyRestricted(); } }

        internal bool AnyNumericValueDiffersFromDefault()
        {
            // Checks the flattened visible collections, so numeric presenters nested in groups
            // count as well.
            return Params.Concat(AdvancedParams).Flatten(false).OfType<NumericParamViewModel>().Any(np => !(np.Value == np.DefaultValue));
        }
    }

    /// <summary>
    /// Treats presenters as equal when their ParameterID strings match exactly, case-sensitively; a
    /// null ParameterID throws a NullReferenceException.
    /// </summary>
    internal class ParameterPresenterParamIDEqualityComparer : IEqualityComparer<IParameterPresenter>
    {
        public bool Equals(IParameterPresenter x, IParameterPresenter y)
        {
            return x.ParameterID.Equals(y.ParameterID);
        }

        public int GetHashCode(IParameterPresenter obj)
        {
            return obj.ParameterID.GetHashCode();
        }
    }
}
