/*
 * Gathers tooth work parameter presenters, plus read-only wrappers for stored textual and numeric
 * parameters, into two ordered collections of visible presenters: normal and advanced. It also
 * turns the edited values back into tooth work parameter lists. The main constructor concatenates
 * the inputs and flattens them for lookups. It then builds a warning for definition parameters
 * that have no presenter, sorts the two collections and subscribes to visibility changes. A
 * presenter that becomes visible later is inserted after the closest earlier top-level presenter
 * already shown. NumericItems and TextualItems read the flattened list rather than the shown
 * collections, so presenters that are not visible still supply values.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using System.Text;
using System;
using System.Collections;
using System.ComponentModel;
using SylaNex.ToothWorkSelection.Helpers;
using EnumerableExtensions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using log4net;
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using TextualToothWorkParameter = SylaNex.DataAccess.Model.Treatment.Parameters.TextualToothWorkParameter;
using NumericToothWorkParameter = SylaNex.DataAccess.Model.Treatment.Parameters.NumericToothWorkParameter;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    public class ToothWorkPropertyEditorViewModel : ViewModelBase
    {
        private readonly TothWorkParamSortOrder _sortOrder;
        /// <summary>
        /// Supplies the root sort order in Order and the ordinals used when ranking insertion
        /// points, and is handed to every read-only presenter built here.
        /// </summary>
        private readonly IMaterialConfigurationHelper _configurationHelper;
        private readonly string _description;
        /// <summary>
        /// Flattened form of the top-level list; used for the missing-parameter check, cleanup, the
        /// item properties and HasRestrictedSelection.
        /// </summary>
        private readonly List<IParameterPresenter> _allParameterPresenters = new List<IParameterPresenter>();
        /// <summary>
        /// Top-level presenters in input order: the given containers, then legacy textual, then
        /// legacy numeric. FindInsertionPoint walks this order backwards to find predecessors.
        /// </summary>
        private readonly List<IParameterPresenter> _allTopLevelPresenters = new List<IParameterPresenter>();

        /// <summary>
        /// paramWarnings comes back as an empty string when the work definition has no visible
        /// parameter missing from the presenters.
        /// </summary>
        public ToothWorkPropertyEditorViewModel(IList<IParameterPresenter> parameterContainers,
            IList<TextualToothWorkParameter> legacyTextualParameters, IList<NumericToothWorkParameter> legacyNumericParameters,
            WorkDefinition wd, bool readOnly, TothWorkParamSortOrder sortOrder, 
            IMaterialConfigurationHelper configurationHelper, out string paramWarnings)
        {
            ReadOnly = readOnly;
            _sortOrder = sortOrder;
            _configurationHelper = configurationHelper;

            // The legacy transforms are lazy iterators, so ToList runs them once. Each wrapper
            // therefore keeps one identity, which the IndexOf and Contains lookups below depend
            // on.
            _allTopLevelPresenters = parameterContainers.Concat(TransformLegacyTextualParameters(legacyTextualParameters))
                .Concat(TransformLegacyNumericParameters(legacyNumericParameters)).ToList();
            _allParameterPresenters = _allTopLevelPresenters.Flatten(false).ToList();

            paramWarnings = GetWarningForNewParameters(_allParameterPresenters.ToList(), wd);

            // Must run before the expander flag is computed, because AdvancedParams stays null
            // until SortIntoCollections assigns it.
            SortIntoCollections(_allTopLevelPresenters);

            IsAdvancedParameterExpanderVisible = !SylaNex.Config.ApplicationSettings.UseForScanningOnly &&
                                                 AdvancedParams.Any();

            ResetNumericParameterValuesCommand = new RelayCommand(ResetNumericParameterValuesToDefault);

            // The translation key is the work type short name plus a fixed suffix; the result is
            // written straight into the readonly field by ref.
            ConfigBase.Translation.TryTranslate(wd.WorkType.ShortName + ".OptionsAndParametersDescription", ref _description);
        }

        public override void Cleanup()
        {
            base.Cleanup();
            // Flattens again on top of the already flattened list, so nested presenters get
            // Cleanup as well.
            _allParameterPresenters.Flatten(false).ForEach(p => p.Cleanup());
        }

        /// <summary>
        /// Builds up to two sections, numeric then textual. Each section lists the description of
        /// every definition parameter that is not hidden and has no presenter with the same ID,
        /// ignoring case. Example: the definition has numeric X and Y and a presenter has ID "x",
        /// so only Y is listed. Returns an empty string when both lists are empty.
        /// </summary>
        private string GetWarningForNewParameters(IList<IParameterPresenter> parameters, WorkDefinition wd)
        {
            var warningMessage = new StringBuilder();

            // English fallback template whose {0} receives the newline-separated descriptions;
            // TryTranslate may replace it by ref.
            string warningNumeric = "Since last update of this tooth work one or more new numeric parameters were added." + Environment.NewLine +
            		"They are not added to other numeric parameters." + Environment.NewLine +
            		"In order to add this numeric parameter(s) you have to recreate tooth work." + Environment.NewLine +
            		"List of parameters:" + Environment.NewLine +
            		"{0}";
            ConfigBase.Translation.TryTranslate("Warning.NewNumericParameterForToothWork", ref warningNumeric);
            string missingParameterText = "";
            foreach (var numParam in wd.GetNumericParams(false))
            {
                if (WorkTypeParameterHelperClass.IsHiddenFromUser(numParam))
                {
                    continue;
                }
                if (!parameters.Any(p => p.ParameterID.Equals(numParam.ShortName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    missingParameterText += numParam.Description + Environment.NewLine;
                }
            }
            if (missingParameterText.Length > 0)
            {
                warningMessage.AppendLine(string.Format(warningNumeric, missingParameterText));
            }
            string warningTextual = "Since last update of this tooth work one or more new textual parameters were added." + Environment.NewLine +
            		"They are not added to other textual parameters." + Environment.NewLine +
            		"In order to add this textual parameter(s) you have to recreate tooth work." + Environment.NewLine +
            		"List of parameters:" + Environment.NewLine +
            		"{0}";
            ConfigBase.Translation.TryTranslate("Warning.NewTextualParameterForToothWork", ref warningTextual);
            string missingTextualParameterText = "";
            foreach (var textParam in wd.GetTextualParams(false))
            {
                if (WorkTypeParameterHelperClass.IsHiddenFromUser(textParam))
                {
                    continue;
                }
                if (
                    !parameters.Any(
                        p => p.ParameterID.Equals(textParam.ShortName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    missingTextualParameterText += textParam.Description + Environment.NewLine;
                }
            }
            if (missingTextualParameterText.Length > 0)
            {
                warningMessage.AppendLine(string.Format(warningTextual, missingTextualParameterText));
            }
            return warningMessage.ToString();
        }

        /// <summary>
        /// Entry point for a tooth work whose material or work type cannot be resolved; the view
        /// model is built only from the parameters stored on the tooth work itself.
        /// </summary>
        public static ToothWorkPropertyEditorViewModel CreateFromToothWorkWithMissingMaterialOrWorkType(ToothWork tw,
            IMaterialConfigurationHelper configurationHelper)
        {
            return new ToothWorkPropertyEditorViewModel(tw, configurationHelper);
        }

        /// <summary>
        /// Has no work definition, so no warning is built. ResetNumericParameterValuesCommand stays
        /// null, ReadOnly stays false and Description stays null. Both presenter lists stay empty,
        /// so the item properties and HasRestrictedSelection see no presenters. Numeric wrappers
        /// come before textual ones here.
        /// </summary>
        private ToothWorkPropertyEditorViewModel(ToothWork tw, IMaterialConfigurationHelper configurationHelper)
        {
            _configurationHelper = configurationHelper;

            var numericToothWorkParameters = tw.Items.OfType<NumericToothWorkParameter>().ToList();
            var textualToothWorkParameters = tw.Items.OfType<TextualToothWorkParameter>().ToList();

            var paramList = (TransformLegacyNumericParameters(numericToothWorkParameters)
                .Concat(TransformLegacyTextualParameters(textualToothWorkParameters))).ToList();

            SortIntoCollections(paramList);

            IsAdvancedParameterExpanderVisible = !SylaNex.Config.ApplicationSettings.UseForScanningOnly &&
                                                 AdvancedParams.Any();
        }

        public ObservableCollection<IParameterPresenter> Params { get; private set; }

        public ObservableCollection<IParameterPresenter> AdvancedParams { get; private set; }

        public bool IsAdvancedParameterExpanderVisible { get; private set; }

        public bool AdvancedParametersExpanded { get; set; }

        public bool ReadOnly { get; private set; }

        public string Description
        {
            get
            {
                return _description;
            }
        }

        public RelayCommand ResetNumericParameterValuesCommand { get; private set; }

        /// <summary>
        /// Only touches top-level, visible numeric presenters in the two shown collections. It
        /// writes the default through each presenter's slider control rather than setting Value.
        /// </summary>
        internal void ResetNumericParameterValuesToDefault() =>
            Params
                .OfType<NumericParamViewModel>()
                .Concat(AdvancedParams.OfType<NumericParamViewModel>())
                .Where(p => p.IsVisible)
                .ForEach(np => np.AssociatedControl.ValueSlider.Value = np.DefaultValue);

        /// <summary>
        /// Splits presenters by IsAdvancedParameter, orders each part with Order, and keeps only
        /// the visible ones.
        /// </summary>
        private void SortIntoCollections(IList<IParameterPresenter> paramsList)
        {
            Params = new ObservableCollection<IParameterPresenter>
                (Order(paramsList.Where(x => !x.IsAdvancedParameter)).Where(x => x.IsVisible));

            AdvancedParams = new ObservableCollection<IParameterPresenter>
                (Order(paramsList.Where(x => x.IsAdvancedParameter)).Where(x => x.IsVisible));

            //Watch for changes on visiblity of the parameters
            paramsList.OfType<ViewModelBase>().ForEach(p =>
            {
                // The handler only adds presenters; a presenter that turns invisible is not
                // removed here.
                p.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == "IsVisible")
                    {
                        InsertParamIfVisible(p);
                    }
                };
                // Presenters already placed by the filtering above are skipped by the Contains
                // guard, so only those not yet shown can be inserted.
                InsertParamIfVisible(p); //For first time refresh if setter is not used (see constructor)
            });
        }

        private void InsertParamIfVisible(ViewModelBase vm)
        {
            IParameterPresenter paramPresenter = vm as IParameterPresenter;
            // Does nothing for an object that is not a presenter, a hidden presenter, or one
            // already shown in either collection, so repeated IsVisible notifications never
            // duplicate an entry.
            if (paramPresenter == null || !paramPresenter.IsVisible || Params.Contains(paramPresenter) || AdvancedParams.Contains(paramPresenter))
            {
                return;
            }

            Tuple<ObservableCollection<IParameterPresenter>, int> insertionPoint = FindInsertionPoint(paramPresenter);
            // Inserts right after the chosen predecessor. The fallback index -1 puts the presenter
            // at the head of Params.
            insertionPoint.Item1.Insert(insertionPoint.Item2 + 1, paramPresenter);
        }

        /// <summary>
        /// Candidates are the earlier top-level presenters, nearest first. The sort is stable:
        /// predecessors that list this presenter as a dependant come first, then higher ordinals.
        /// Example: for D in [A, B, C, D], with only B listing D, the order is B, then C and A
        /// ranked by ordinal. Each candidate is looked up in the collection matching the
        /// presenter's advanced flag. A candidate nested in a shown group maps to that group's
        /// index. The first hit wins; with none, the result is (Params, -1).
        /// </summary>
        private Tuple<ObservableCollection<IParameterPresenter>, int> FindInsertionPoint(IParameterPresenter presenter)
        {
            int topLevelIndex = _allTopLevelPresenters.IndexOf(presenter);

            return Enumerable.Range(0, topLevelIndex).Reverse() //Reverse so that we first test the predecessors positioned closest
                .Select(i => _allTopLevelPresenters[i])
                .OrderByDescending(predecessor => predecessor.Dependants.Any(dependent => dependent.ParameterID == presenter.ParameterID))
                .ThenByDescending(GetSortOrdinalFromConfigurationHelper)
                .Select(predecessor =>
                {
                    if (!presenter.IsAdvancedParameter)
                    {
                        int index = Params.IndexOf(predecessor);
                        if (index < 0)
                        {
                            var rootContainer = Params.OfType<ParamGroupViewModel>().FirstOrDefault(group => group.Children.Flatten(false).Contains(predecessor));
                            index = Params.IndexOf(rootContainer);
                        }
                        return index != -1 ? Tuple.Create(Params, index) : null;
                    }
                    int advancedIndex = AdvancedParams.IndexOf(predecessor);
                    if (advancedIndex < 0)
                    {
                        var rootContainer = AdvancedParams.OfType<ParamGroupViewModel>().FirstOrDefault(group => group.Children.Flatten(false).Contains(predecessor));
                        advancedIndex = AdvancedParams.IndexOf(rootContainer);
                    }
                    return advancedIndex != -1 ? Tuple.Create(AdvancedParams, advancedIndex) : null;

                }).FirstOrDefault(result => result != null) ?? Tuple.Create(Params, -1);
        }

        /// <summary>
        /// Matches a configuration item by its ShortName or, for a Parameter, its wrapped short
        /// name. An unconfigured presenter gets int.MaxValue, which ranks it first under the
        /// descending ordinal sort.
        /// </summary>
        private int GetSortOrdinalFromConfigurationHelper(IParameterPresenter presenter)
        {
            ParameterBase parameter = _configurationHelper.WorkTypeViewConfigurationItems
                .FirstOrDefault(config => config.ShortName == presenter.ParameterID || 
                    (config is Parameter && ((Parameter) config).WrappedParameterShortName == presenter.ParameterID));
            return parameter != null ? parameter.Ordinal : int.MaxValue;
        }

        /// <summary>
        /// Depth-first walk from the roots in the helper's sorted order. Dependants are pushed in
        /// reverse so they pop in their listed order, and dependants of a group's nested children
        /// are pushed too. Example: roots R1 and R2, where R1 has dependants a and b, gives R1, a,
        /// b, R2. Non-root presenters the walk never reaches are put in front, ordered by
        /// ParameterID.
        /// </summary>
        private IEnumerable<IParameterPresenter> Order(IEnumerable<IParameterPresenter> parameters)
        {
            var rootsSorted = _configurationHelper.Sort(parameters.Where(x => x.Parent == null));
            var stack = new Stack<IParameterPresenter>();
            var nonRootParams = parameters.Where(x => x.Parent != null).ToList();
            var sortedParameters = new List<IParameterPresenter>();

            foreach (var item in rootsSorted)
            {
                stack.Push(item);

                while (stack.Any())
                {
                    var presenter = stack.Pop();
                    if (presenter.Parent == null)
                    {
                        sortedParameters.Add(presenter);
                    }
                    else
                    {
                        int index = nonRootParams.IndexOf(presenter);
                        // For a grouped parameter the list holds a wrapper whose
                        // OriginalParamPresenter is the popped presenter. The wrapper is removed,
                        // and the popped presenter is what gets added.
                        if (index < 0) //Try to find it by the original presenter if its a grouped parameter
                        {
                            index = nonRootParams.FindIndex(nonRoot =>
                            {
                                var original = nonRoot as IGroupableParameter;
                                return original != null && ReferenceEquals(original.OriginalParamPresenter, presenter);
                            });
                        }
                        // A presenter that was reached but is not in this partition is left out of
                        // the result; its dependants are still walked.
                        if (index != -1)
                        {
                            nonRootParams.RemoveAt(index);
                            sortedParameters.Add(presenter);
                        }
                    }

                    foreach (var child in presenter.Dependants.Reverse())
                        stack.Push(child);

                    if (presenter is ParamGroupViewModel)
                    {
                        foreach (var child in ((ParamGroupViewModel)presenter).Children.Flatten(false))
                        {
                            foreach (var dependant in child.Dependants)
                                stack.Push(dependant);
                        }
                    }
                }
            }

            return nonRootParams.OrderBy(x => x.ParameterID).Concat(sortedParameters);
        }

        /// <summary>
        /// Each read-only presenter receives pairs of dependent short name and dependent value
        /// string taken from the stored parameter.
        /// </summary>
        private IEnumerable<IParameterPresenter> TransformLegacyTextualParameters(IList<TextualToothWorkParameter> legacyTextualParameters)
        {
            foreach (var param in legacyTextualParameters)
            {
                yield return new ReadOnlyTextParamViewModel(param, param.DependentParameterList
                    .Select(dp => Tuple.Create(dp.ShortName, dp.DependentParamValueString)).ToList(),
                    _configurationHelper);
            }
        }

        /// <summary>
        /// Stored numeric parameters are also shown through the read-only text presenter, without
        /// dependency pairs.
        /// </summary>
        private IEnumerable<IParameterPresenter> TransformLegacyNumericParameters(IList<NumericToothWorkParameter> legacyNumericParameters)
        {
            foreach (var param in legacyNumericParameters)
            {
                yield return new ReadOnlyTextParamViewModel(param, _configurationHelper);
            }
        }

        public IList<NumericToothWorkParameter> NumericItems
        {
            get
            {
                // Each numeric presenter yields a parameter holding its wrapped treatment
                // parameter and current value. Enum presenters with a selected option are
                // converted by the transformer and appended.
                var resultItems = _allParameterPresenters.OfType<NumericParamViewModel>().Select(np => new NumericToothWorkParameter { TreatmentParameter = np.Parameter.Parameter, Value = np.Value });
                //Calling ToList because ViewModelToToothWorkTransformer.ConvertToToothWorkParameters() needs the collection to have a HashCode
                return resultItems.Concat(ViewModelToToothWorkTransformer.ConvertToToothWorkParameters(
                    _allParameterPresenters.OfType<EnumParamViewModel>().Where(x => x.SelectedOption != null).ToList())).ToList();
            }
        }

        public IList<TextualToothWorkParameter> TextualItems
        {
            get
            {
                // Text presenters whose Value is null produce no parameter.
                return ViewModelToToothWorkTransformer.ConvertToToothWorkParameters(
                    _allParameterPresenters.OfType<TextParamViewModel>().Where(x => x.Value != null).ToList());
            }
        }

        public bool HasRestrictedSelection
        {
            // Checks the whole flattened list, so presenters that are not visible also count.
            get { return _allParameterPresenters.AnyRestricted(); }
        }

        /// <summary>
        /// Unlike the reset command, this flattens the shown collections, so numeric presenters
        /// inside groups are compared too. It uses exact inequality against the default.
        /// </summary>
        public bool AnyNumericValueDiffersFromDefault() =>
            Params
                .Concat(AdvancedParams)
                .Flatten(false)
                .OfType<NumericParamViewModel>()
                .Any(np => np.Value != np.DefaultValue);
    }

    /// <summary>
    /// Treats two presenters as equal when their ParameterIDs match, case-sensitively. The hash
    /// uses the same ID, so it stays consistent with Equals.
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
