/*
 * Three entry points feed one private Builder: from a work definition's defaults, from the values
 * stored on a tooth work, or for a single textual parameter. Each one builds a map of
 * dependent-parameter defaults keyed by unique id, adds textual, then enum, then numeric
 * parameters, and ends with Finish, which returns the list. The Builder keeps every presenter in
 * insertion order, plus a separate list of the textual ones. Finish reorders a copy of the full
 * list, and uses the textual list both to find the parameters to wrap and to send their values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects.Model;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.ToothWorkSelection.Controllers;
using SylaNex.ToothWorkSelection.Helpers;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    /// <summary>
    /// Builds the presenters of the tooth-work parameter editor from a work definition: a root
    /// text presenter per textual parameter with one dependent presenter per value group of its
    /// dependent parameters (active while every ancestor has the value of its group), enum and
    /// numeric presenters, and the wrappers and groups the view configuration asks for. The list
    /// holds the dependants too, each after its parent, as the editor places every presenter of
    /// the list. The current values are sent once at the end, so each dependent starts with the
    /// visibility its parents' values give it.
    /// </summary>
    public static class InputToViewModelTransformer
    {
        public static IList<IParameterPresenter> CreateParameterPresentersFromWorkDefinition(WorkDefinition wd, IParameterValueCategoryProvider categoryProvider,
            bool excludeMultidie, IMaterialConfigurationHelper configurationHelper, IColorResolverProvider colorResolverProvider,
            IDependencyParameterDefaultValueProvider dependentDefaultValueProvider, Practice practice, IParamValueListener listener)
        {
            // A provider that returns null is treated as giving no defaults.
            var dependentDefaults = dependentDefaultValueProvider.GetDefaultValuesForDepParam(wd.WorkType, wd.Material, practice) ?? new Dictionary<string, string>();
            var builder = new Builder(wd, categoryProvider, configurationHelper, listener, dependentDefaults);

            foreach (var textParam in wd.GetTextualParams(excludeMultidie))
            {
                var defaultValue = textParam.Value;
                // For text and enum parameters the returned resolver is discarded; the call only
                // matters for the value it may set through ref.
                colorResolverProvider.GetColorResolver(textParam, wd, practice, ref defaultValue);
                builder.AddTextual(textParam, defaultValue);
            }

            foreach (var enumParam in wd.GetNumericEnumParams(excludeMultidie))
            {
                // A missing enum value becomes NaN, which equals no option, so no option starts
                // selected.
                var defaultValue = enumParam.Value == null ? double.NaN : enumParam.Value.Value;
                colorResolverProvider.GetColorResolver(enumParam, wd, practice, ref defaultValue);
                builder.AddEnum(enumParam, defaultValue);
            }

            foreach (var numParam in wd.GetNumericParams(excludeMultidie))
            {
                var value = numParam.Value;
                // For numeric parameters the resolver is kept and handed to the presenter.
                var colorResolver = colorResolverProvider.GetColorResolver(numParam, wd, practice, ref value);
                builder.AddNumeric(numParam, colorResolver, value);
            }

            return builder.Finish();
        }

        /// <summary>
        /// Starts from the parameters stored on the tooth work, with their values; parameters of
        /// the definition that the work does not hold are left out (the editor warns of them).
        /// </summary>
        public static IList<IParameterPresenter> CreateParameterPresentersFromToothWork(ToothWork tw, WorkDefinition wd, IParameterValueCategoryProvider categoryProvider,
            IMaterialConfigurationHelper configurationHelper, IToothWorkSelectionController controller, Practice practice, IParamValueListener listener)
        {
            var dependentDefaults = new Dictionary<string, string>();
            // Collects the stored dependent values of both textual and numeric parameters.
            // AddDependent matches these keys against each dependent's UniqueId, and when a key
            // repeats, the last value wins.
            foreach (var stored in tw.TextualParameters.Concat<SylaNex.DataAccess.Model.Treatment.Parameters.AToothWorkParameter>(tw.NumericParameters))
            {
                foreach (var dependent in stored.DependentParameterList ?? Enumerable.Empty<SylaNex.DataAccess.Model.Treatment.Parameters.TextualDependentToothWorkParameter>())
                {
                    dependentDefaults[dependent.DependentParameterString] = dependent.DependentParamValueString;
                }
            }
            var builder = new Builder(wd, categoryProvider, configurationHelper, listener, dependentDefaults);

            foreach (var textParam in wd.GetTextualParams())
            {
                // Definition parameters that the work does not store get no presenter.
                var stored = tw.GetTextualParameter(textParam.ShortName);
                if (stored == null)
                    continue;
                // A stored value that is not a ParamTextValue falls back to the definition's
                // value.
                var value = (stored.Value as ParamTextValue) ?? textParam.Value;
                controller.GetColorResolver(stored, wd, practice, ref value);
                builder.AddTextual(textParam, value);
            }

            foreach (var enumParam in wd.GetNumericEnumParams())
            {
                var stored = tw.GetNumericParameter(enumParam.ShortName);
                if (stored == null)
                    continue;
                var value = (double)stored.Value;
                controller.GetColorResolver(stored, wd, practice, ref value);
                builder.AddEnum(enumParam, value);
            }

            foreach (var numParam in wd.GetNumericParams())
            {
                var stored = tw.GetNumericParameter(numParam.ShortName);
                if (stored == null)
                    continue;
                var value = (double)stored.Value;
                builder.AddNumeric(numParam, controller.GetColorResolver(stored, wd, practice, ref value), value);
            }

            return builder.Finish();
        }

        /// <summary>
        /// Presenters of one textual parameter and its dependants, built without a window (see
        /// Helper.ConvertTextualWorkTypeParameter).
        /// </summary>
        public static IList<IParameterPresenter> CreateParameterPresentersFromTextualParam(TextualWorkTypeParameter textParam, WorkDefinition wd, ParamTextValue defaultValue,
            IDictionary<string, string> dependentDefaults, IParamValueListener listener, WorkParamsInfo workParamsInfo)
        {
            // Builds its own category provider and material helper from workParamsInfo, with each
            // value's own Category as the fallback for the provider.
            var categoryProvider = new DelegatedFallbackParameterValueCategoryProvider(
                new ParameterValueCategoryProvider(DAOFactory.CreateFromWorkParams(workParamsInfo).MaterialDAO.GetItems()), x => x.Category);
            var builder = new Builder(wd, categoryProvider, MaterialConfigurationHelper.Create(workParamsInfo), listener, dependentDefaults);
            // A null default takes the parameter's own value.
            builder.AddTextual(textParam, defaultValue ?? textParam.Value);
            return builder.Finish();
        }

        private class ViewOptions : IParameterViewOptions
        {
            public ParameterDisplayMode DisplayType { get; set; }
        }

        /// <summary>
        /// Each entry point creates a fresh Builder, adds parameters to it and calls Finish last.
        /// </summary>
        private class Builder
        {
            private readonly WorkDefinition _wd;
            private readonly IParameterValueCategoryProvider _categoryProvider;
            private readonly IMaterialConfigurationHelper _helper;
            private readonly IParamValueListener _listener;
            private readonly IDictionary<string, string> _dependentDefaults;
            /// <summary>
            /// Holds every presenter in insertion order, with dependants right after their parent,
            /// depth first.
            /// </summary>
            private readonly List<IParameterPresenter> _presenters = new List<IParameterPresenter>();
            /// <summary>
            /// Holds the textual subset in the same order; Finish relies on parents coming before
            /// their dependants here.
            /// </summary>
            private readonly List<TextParamViewModel> _textPresenters = new List<TextParamViewModel>();

            public Builder(WorkDefinition wd, IParameterValueCategoryProvider categoryProvider, IMaterialConfigurationHelper helper,
                IParamValueListener listener, IDictionary<string, string> dependentDefaults)
            {
                _wd = wd;
                _categoryProvider = categoryProvider;
                _helper = helper;
                _listener = listener;
                // Null is replaced so that lookups in AddDependent need no null check.
                _dependentDefaults = dependentDefaults ?? new Dictionary<string, string>();
            }

            public void AddTextual(TextualWorkTypeParameter param, ParamTextValue value)
            {
                var material = _wd.Material?.ShortName;
                // A value is available when it has no material restriction, its restriction has no
                // material list, or that list contains the definition's material.
                var values = param.ParameterList.Select(v => (AbstractTextParamValue)new SimpleTextParamValueViewModel(v,
                    v.MaterialRestriction == null || v.MaterialRestriction.MaterialList == null || v.MaterialRestriction.MaterialList.Contains(material),
                    param.ShortName, _helper)).ToList();
                // Matches by logical short name; no match, or a null value, leaves nothing
                // selected.
                var initial = values.FirstOrDefault(v => value != null && v.LogicalShortName == value.ShortName);

                var root = new RootTextParamViewModel(param, values, initial, _listener, _helper);
                // Hidden parameters still get a presenter, only flagged, so they still take part
                // in dependencies and in the values sent by Finish.
                if (param.IsHidden(_wd))
                    root.IsHiddenFromUser = true;
                ApplyViewOptions(root);
                Add(root);

                var conditions = new List<VisibleWhen>();
                // Top-level dependants start with no ancestor conditions and refer to the root's
                // ParameterID.
                foreach (var dependent in param.Parameter.DependentParameterList)
                {
                    AddDependent(root, root.ParameterID, dependent, conditions);
                }
            }

            public void AddEnum(NumericEnumWorkTypeParameter param, double value)
            {
                var options = param.Values.Select(v => new ParameterValueOption<double>(param.Parameter, v.Value)
                {
                    Name = _helper.Translate(v),
                    ToolTip = _helper.TranslateToolTip(v),
                    ValueMetadata = v.Metadata,
                    RestrictionInfo = _helper.Translate((object)(param.ShortName + "." + v.Value + ".restricted")),
                }).ToList();
                // Uses exact double comparison against the option values.
                var selected = options.FirstOrDefault(o => o.Value == value);
                var hide = param.IsHidden(_wd);

                var configuration = _helper.GetParameterViewConfiguration(param.ShortName);
                EnumParamViewModel presenter;
                // Only a BooleanParam configuration changes the presenter type; any other mode
                // goes through ApplyViewOptions.
                if (configuration != null && configuration.DisplayAs == ParameterDisplayMode.BooleanParam)
                {
                    var asBool = new EnumParamAsBoolViewModel(param, options, selected, hide, _helper, _listener, configuration.TrueValue, configuration.FalseValue);
                    // Gets a wrapper unless the configuration says NoWrapper. Either way the
                    // Boolean display is set directly, not through ApplyViewOptions.
                    presenter = configuration.NoWrapper ? asBool : new WrapperEnumParamAsBoolViewModel(asBool, hide, _helper);
                    presenter.ApplyViewOptions(new ViewOptions { DisplayType = ParameterDisplayMode.BooleanParam });
                }
                else
                {
                    presenter = new EnumParamViewModel(param, options, selected, hide, _helper, _listener);
                    ApplyViewOptions(presenter);
                }
                Add(presenter);

                // Dependants attach to the inner Boolean presenter, not to the wrapper, and their
                // condition names the enum's ShortName.
                var parent = (presenter as WrapperEnumParamAsBoolViewModel)?.OriginalParam ?? presenter;
                foreach (var dependent in param.Parameter.DependentParameters ?? new List<DependentTextualParameter>())
                {
                    AddDependent(parent, param.ShortName, dependent, new List<VisibleWhen>());
                }
            }

            public void AddNumeric(NumericWorkTypeParameter param, SylaNex.ToothWorkSelection.Views.ParamValueHighlightColorResolver colorResolver, double value)
            {
                // Each change is forwarded to the listener under the parameter's ShortName.
                Add(new NumericParamViewModel(param, colorResolver, value, v => _listener.OnNumericValueChanged(param.ShortName, v), param.IsHidden(_wd), _helper));
            }

            /// <summary>
            /// One presenter per value group; it is active while its parent has the group's value
            /// and every ancestor group is active too.
            /// </summary>
            private void AddDependent(IDependentTextParamParent parent, string parentId, DependentTextualParameter dependent, List<VisibleWhen> ancestorConditions)
            {
                foreach (var group in dependent.DependentValues ?? new List<DependentTextualParameterValueGroup>())
                {
                    var values = (group.ValueList ?? new List<DependentParamTextValue>())
                        .Select(v => (AbstractTextParamValue)new SimpleTextParamValueViewModel(v, true, dependent.ShortName, _categoryProvider.GetCategory(v), _helper)).ToList();
                    // A missing key leaves defaultValue null.
                    _dependentDefaults.TryGetValue(dependent.UniqueId, out var defaultValue);
                    // Tries the default value first, then the first visible unrestricted value; if
                    // neither exists, nothing is selected.
                    var initial = values.FirstOrDefault(v => v.LogicalShortName == defaultValue) ?? values.FirstOrDefault(v => v.IsVisible && !v.IsRestricted);

                    // Conditions grow with depth. A group with reference "x" under root A, with a
                    // group "y" under dependant D below it, gives the inner presenter the
                    // conditions [A is x, D is y].
                    var conditions = ancestorConditions.Concat(new[] { new VisibleWhen { ParameterShortName = parentId, Values = new List<string> { group.ValueReference } } }).ToList();
                    var configuration = _helper.GetParameterViewConfiguration(dependent.ShortName);
                    var presenter = new DependentTextParamViewModel(dependent, _helper.Translate(dependent), _helper.TranslateToolTip(dependent), values, initial,
                        _listener, conditions, group, configuration?.DisplayAs ?? ParameterDisplayMode.ShowAllBlocks);
                    // Registered with its parent and also listed flat, right after the parent.
                    parent.AddDependant(presenter);
                    Add(presenter);

                    foreach (var child in group.DependentTextualParameterList ?? new List<DependentTextualParameter>())
                    {
                        // Nested dependants of this group hang under this presenter, so they need
                        // this group to be active too.
                        AddDependent(presenter, presenter.ParameterID, child, conditions);
                    }
                }
            }

            private void ApplyViewOptions(IParameterPresenter presenter)
            {
                var configuration = _helper.GetParameterViewConfiguration(presenter.ParameterID);
                // Configurations that wrap another parameter are skipped here; Finish turns them
                // into wrappers.
                if (configuration != null && configuration.WrappedParameterShortName == null)
                {
                    presenter.ApplyViewOptions(new ViewOptions { DisplayType = configuration.DisplayAs });
                }
            }

            private void Add(IParameterPresenter presenter)
            {
                _presenters.Add(presenter);
                if (presenter is TextParamViewModel text)
                    _textPresenters.Add(text);
            }

            /// <summary>
            /// Wraps and groups as configured, then sends each text presenter's value, parents
            /// first, so that the dependants take the visibility that goes with it.
            /// </summary>
            public IList<IParameterPresenter> Finish()
            {
                // Works on a copy, so _presenters keeps the original order for the messages below.
                var result = new List<IParameterPresenter>(_presenters);

                // Takes wrapper configurations both at top level and inside parameter groups.
                foreach (var configuration in _helper.WorkTypeViewConfigurationItems.OfType<Parameter>().Concat(
                    _helper.WorkTypeViewConfigurationItems.OfType<ParameterGroup>().SelectMany(g => g.Parameters)))
                {
                    if (configuration.WrappedParameterShortName == null)
                        continue;
                    // Takes the first text presenter with that id that is active or is a root;
                    // inactive dependants with the same id are passed over.
                    var original = _textPresenters.FirstOrDefault(p => p.ParameterID == configuration.WrappedParameterShortName && (p.IsActive || p.Parent == null));
                    if (original == null)
                        continue;
                    var wrapper = CreateWrapper(configuration, original);
                    // The wrapper takes the original's place. If an earlier configuration has
                    // already replaced that original, IndexOf finds nothing and the wrapper is
                    // appended instead.
                    var index = result.IndexOf(original);
                    if (index >= 0)
                        result[index] = wrapper;
                    else
                        result.Add(wrapper);
                }

                foreach (var group in _helper.WorkTypeViewConfigurationItems.OfType<ParameterGroup>())
                {
                    // Members are looked up by ParameterID in the current list; names not found
                    // are dropped, and a group with no members found is skipped.
                    var children = group.Parameters.Select(p => result.FirstOrDefault(r => r.ParameterID == p.ShortName)).Where(p => p != null).ToList();
                    if (children.Count == 0)
                        continue;
                    // The group goes where its first listed member stood; Min keeps that index in
                    // range after members before it are removed.
                    var index = result.IndexOf(children[0]);
                    result.RemoveAll(children.Contains);
                    result.Insert(Math.Min(index, result.Count), new ParamGroupViewModel(group.ShortName, children, _helper));
                }

                // Enum values are all sent before any text value.
                foreach (var presenter in _presenters.OfType<EnumParamViewModel>())
                {
                    Messenger.Default.Send(new ParamValueChanged(presenter.Parameter.Parameter.ShortName, presenter.SelectedOption?.Value.ToString(), null, true));
                }

                // Parents come before their dependants in this list, which gives the parents-first
                // order.
                foreach (var presenter in _textPresenters.ToList())
                {
                    // Dependants also send their group's reference value and a key made of the
                    // root's ShortName and their UniqueId, joined by a dot; roots send null for
                    // both.
                    Messenger.Default.Send(new ParamValueChanged(presenter.ParameterID, presenter.ValueAsString,
                        (presenter as DependentTextParamViewModel)?.ValueGroup.ValueReference, presenter.IsActive,
                        presenter is DependentTextParamViewModel dependent ? dependent.RootParameter.ShortName + "." + dependent.UniqueId : null));
                }

                return result;
            }

            /// <summary>
            /// A presenter under the configured name for the wrapped parameter: its configured
            /// values (mapped values and value sets included), or else the wrapped parameter's own.
            /// A value with conditions (VisibleWhen, each ActiveWhen) is shown as a value set of its
            /// own, while they hold; a selected value set passes its new value on to the wrapped parameter.
            /// </summary>
            private WrapperTextParamViewModel CreateWrapper(Parameter configuration, TextParamViewModel original)
            {
                // Re-creates simple values under the wrapper's ShortName, keeping their visibility
                // and, for dependent values, their category; other kinds of value are reused as
                // they are.
                AbstractTextParamValue Copy(AbstractTextParamValue value)
                {
                    var simple = value as SimpleTextParamValueViewModel;
                    if (simple?.InnerValue is ParamTextValue ptv)
                        return new SimpleTextParamValueViewModel(ptv, simple.IsVisible, configuration.ShortName, _helper);
                    if (simple?.InnerValue is DependentParamTextValue dptv)
                        return new SimpleTextParamValueViewModel(dptv, simple.IsVisible, configuration.ShortName, simple.Category, _helper);
                    return value;
                }

                AbstractTextParamValue FromConfiguration(ParameterValue value)
                {
                    // A mapped value is created new; otherwise the wrapped parameter's value of
                    // the same name is copied, or null is returned when there is none.
                    if (value.MappedValue != null)
                        return new MappedValueViewModel(value.ShortName, value.MappedValue, configuration.ShortName, _helper);
                    var originalValue = original.Values.FirstOrDefault(v => v.LogicalShortName == value.ShortName);
                    return originalValue == null ? null : Copy(originalValue);
                }

                // VisibilityCondition comes first, then one single-value condition per ActiveWhen;
                // a null VisibilityCondition drops out.
                List<VisibleWhen> Conditions(ParameterValue value) => (value.ActiveConditions ?? new List<ActiveWhen>())
                    .Select(a => new VisibleWhen { ParameterShortName = a.ParameterShortName, Values = new List<string> { a.ValueString } })
                    .Prepend(value.VisibilityCondition).Where(c => c != null).ToList();

                // Declared before the sets so that their callbacks can reach the wrapper, which is
                // only assigned at the return below.
                WrapperTextParamViewModel wrapper = null;
                ValueSetViewModel ValueSet(string shortName, List<Tuple<AbstractTextParamValue, VisibleWhen>> setValues)
                {
                    ValueSetViewModel set = null;
                    // set is declared first so the callback can compare against it. When this set
                    // is the wrapper's current value and gets a new inner value, assigning it
                    // again passes the change to the wrapper.
                    set = new ValueSetViewModel(shortName, null, setValues, configuration.ShortName, (oldValue, newValue) =>
                    {
                        if (newValue != null && wrapper.Value == set)
                            wrapper.Value = set;
                    });
                    return set;
                }

                var values = new List<AbstractTextParamValue>();
                foreach (var value in configuration.Values ?? new List<ParameterValueBase>())
                {
                    if (value is ParameterValue single)
                    {
                        var model = FromConfiguration(single);
                        var valueConditions = Conditions(single);
                        // A value with two conditions becomes a set of two entries, the same model
                        // paired with each condition; a value without conditions is added as it
                        // is.
                        if (model != null)
                            values.Add(valueConditions.Count == 0 ? model : ValueSet(single.ShortName, valueConditions.Select(c => Tuple.Create(model, c)).ToList()));
                    }
                    else if (value is ParameterValueSet set)
                    {
                        // Each member is paired with each of its conditions, so a member without
                        // conditions adds no entry, and members with no model are dropped.
                        values.Add(ValueSet(set.ShortName, set.ParameterValues.Select(v => Tuple.Create(FromConfiguration(v), Conditions(v))).Where(t => t.Item1 != null)
                            .SelectMany(t => t.Item2.Select(c => Tuple.Create(t.Item1, c))).ToList()));
                    }
                }
                // With no configured values, the wrapper offers copies of the wrapped parameter's
                // values.
                if (values.Count == 0)
                    values.AddRange(original.Values.Select(Copy));

                // Starts on the value that represents the wrapped parameter's current text, if
                // there is one.
                var initial = values.FirstOrDefault(v => original.ValueAsString != null && v.Represents(original.ValueAsString));
                var deselect = values.FirstOrDefault(v => configuration.DeselectValue != null && v.LogicalShortName == configuration.DeselectValue);
                var conditions = configuration.VisibilityCondition == null ? new List<VisibleWhen>() : new List<VisibleWhen> { configuration.VisibilityCondition };
                // The title is the translation of ShortName + ".Parameter", or the wrapped
                // parameter's description when that translation is missing.
                return wrapper = new WrapperTextParamViewModel(original, configuration.ShortName, _helper.TranslateOrNull(configuration.ShortName + ".Parameter") ?? original.Description,
                    _helper.TranslateOrNull(configuration.ShortName + ".Parameter.ToolTip"), values, initial, conditions, deselect, configuration.DisplayAs);
            }
        }
    }
}
