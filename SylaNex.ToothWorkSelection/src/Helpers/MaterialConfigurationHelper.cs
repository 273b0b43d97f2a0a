/*
 * Builds, from a work-parameter database document, the configuration that decides how material and
 * work-type parameters are shown and ordered. Create checks the input and keeps the WorkParamsInfo
 * as translator. It then reads the view configuration, from the document and from a default XML
 * file in the config directory, and the parameter ordering rules; the private constructor leaves
 * Create as the only way in. Afterwards the helper answers display-mode queries, exposes the
 * merged view items, forwards translations and sorts parameter presenters by group and then by a
 * configured ID sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using SylaNex.DataAccess.Model;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Utils;

using static ParameterViewConfigurationXML;

namespace SylaNex.ToothWorkSelection.Helpers
{
    internal class MaterialConfigurationHelper : IMaterialConfigurationHelper, ITranslator
    {
        /// <summary>
        /// Receives every TranslateOrNull call; it is the WorkParamsInfo given to Create.
        /// </summary>
        private ITranslator _innerTranslator;
        /// <summary>
        /// Material part of the document's view configuration; stays null when the document has no
        /// ParameterViewConfiguration.
        /// </summary>
        private MaterialParameterViewConfigurationLocalType _materialParameterViewConfiguration;

        /// <summary>
        /// Merged work-type view items, unique by ShortName: the document's entries come first,
        /// followed by default-file entries whose ShortName isn't already present.
        /// </summary>
        private List<ParameterBase> _workTypeItemViewConfigurationItems;

        private IComparer<ParameterSortGroup> _parameterSortGroupComparer;
        /// <summary>
        /// Comparers for parameter IDs, one per sort group; a group without an entry keeps its
        /// incoming order in Sort.
        /// </summary>
        private Dictionary<ParameterSortGroup, IComparer<string>> _parameterComparers;

        public static IMaterialConfigurationHelper Create(WorkParamsInfo workParamsInfo)
        {
            if (workParamsInfo == null)
            {
                throw new ArgumentNullException(nameof(workParamsInfo));
            }

            // Both initialization steps below read from the WorkParameterDB root, so it must exist
            // before either runs.
            if (workParamsInfo.XmlDocument == null || workParamsInfo.XmlDocument.WorkParameterDB == null)
            {
                throw new ArgumentException("Invalid WorkParamsInfo: XmlDocument.WorkParameterDB is null", nameof(workParamsInfo));
            }

            var result = new MaterialConfigurationHelper
            {
                _innerTranslator = workParamsInfo,
                _workTypeItemViewConfigurationItems = new List<ParameterBase>()
            };

            InitializeViewConfiguration(result, workParamsInfo.XmlDocument.WorkParameterDB);
            InitializeParameterOrdering(result, workParamsInfo.XmlDocument.WorkParameterDB);

            return result;
        }

        private MaterialConfigurationHelper()
        {
        }

        public IReadOnlyCollection<ParameterBase> WorkTypeViewConfigurationItems
        {
            get
            {
                return _workTypeItemViewConfigurationItems;
            }
        }

        /// <summary>
        /// Maps the text returned by the shared utility to a display mode; the match is
        /// case-sensitive, and any other text, null included, yields Default.
        /// </summary>
        public ParameterDisplayMode GetMaterialParameterDisplayType(string parameterName, string materialName, IEnumerable<string> parameterValues)
        {
            switch (SylaNex.DentalObjects.Utils.Utils.GetMaterialParameterDisplayType(parameterName, materialName, parameterValues, _materialParameterViewConfiguration))
            {
                case "Dropdown":
                    return ParameterDisplayMode.Dropdown;
                case "ColorTiles":
                    return ParameterDisplayMode.ColorTiles;
                case "ColorTileDropdown":
                    return ParameterDisplayMode.ColorTileDropdown;
                case "ColorDropdown":
                    return ParameterDisplayMode.ColorDropdown;
                default:
                    return ParameterDisplayMode.Default;
            }
        }

        public string TranslateOrNull(string s)
        {
            return this._innerTranslator.TranslateOrNull(s);
        }

        public IEnumerable<IParameterPresenter> Sort(IEnumerable<IParameterPresenter> presenters)
        {
            if (presenters == null)
            {
                throw new ArgumentNullException(nameof(presenters));
            }

            // Presenters are grouped by kind, with GroupBy keeping the order in which groups first
            // appear. Groups are ordered by the configured group sequence, and within a group, IDs
            // follow that group's sequence when one exists. OrderBy is stable, so unlisted groups
            // and IDs keep their relative order after the listed ones. The query is deferred, so
            // an unknown presenter type throws only when the result is enumerated.
            return presenters.GroupBy(ExtractParameterSortGroup)
                .OrderBy(x => x.Key, _parameterSortGroupComparer)
                .SelectMany(x => _parameterComparers.TryGetValue(x.Key, out var comparer) ? x.OrderBy(p => p.ParameterID, comparer) : x.AsEnumerable());
        }

        private static void InitializeViewConfiguration(MaterialConfigurationHelper helper, global::WorkParameterDB materialConfiguration)
        {
            // Without a ParameterViewConfiguration element, only the default file supplies items
            // and the material configuration stays null.
            if (materialConfiguration.ParameterViewConfiguration != null)
            {
                helper._materialParameterViewConfiguration = materialConfiguration.ParameterViewConfiguration.MaterialParameterViewConfiguration;
                var workTypeParameterViewConfiguration = materialConfiguration.ParameterViewConfiguration.WorkTypeParameterViewConfiguration;
                if (workTypeParameterViewConfiguration != null)
                {
                    helper.AddConfigurationItems(ToParameterViewConfiguration(workTypeParameterViewConfiguration));
                }
            }

            // The default file is read even when the document supplies items; a missing file makes
            // File.OpenRead throw, so Create fails.
            var defaultMaterialParameterViewConfiguration = LoadDefaultParameterViewConfiguration();
            helper.AddConfigurationItems(ToParameterViewConfiguration(defaultMaterialParameterViewConfiguration));
        }

        private void AddConfigurationItems(IEnumerable<ParameterBase> configurationItems)
        {
            foreach (var item in configurationItems)
            {
                // Each item is checked against all items added so far, so the first item seen with
                // a given ShortName wins and later ones are dropped.
                if (!_workTypeItemViewConfigurationItems.Any(x => x.ShortName == item.ShortName))
                {
                    _workTypeItemViewConfigurationItems.Add(item);
                }
            }
        }

        private static WorkTypeParameterViewConfigurationLocalType LoadDefaultParameterViewConfiguration()
        {
            var filename = Path.Combine(Config.ApplicationSettings.ConfigDir, "worktypeParamViewConfig.xml");

            // The explicit root name lets the file use WorkTypeParameterViewConfiguration as its
            // root element instead of the type's own name.
            var ser = new XmlSerializer(typeof(WorkTypeParameterViewConfigurationLocalType), new XmlRootAttribute("WorkTypeParameterViewConfiguration"));
            using var fs = File.OpenRead(filename);
            return (WorkTypeParameterViewConfigurationLocalType)ser.Deserialize(fs);
        }

        private static IEnumerable<ParameterBase> ToParameterViewConfiguration(WorkTypeParameterViewConfigurationLocalType configuration)
        {
            var result = new List<ParameterBase>();

            result.AddRange(configuration.Parameter.Select(ConvertParameterViewConfiguration));
            result.AddRange(configuration.ParameterGroup.Select(ConvertParameterGroupViewConfiguration));

            // Parameters and groups are interleaved by Ordinal. List.Sort isn't stable, so entries
            // with equal Ordinal may come out in either order.
            result.Sort((x, y) => x.Ordinal.CompareTo(y.Ordinal));

            return result;
        }

        private static Parameter ConvertParameterViewConfiguration(ParameterViewConfiguration parameter)
        {
            // Scalar settings are copied one to one. Values and WrappedParameterValueSets start as
            // empty lists, so they are never null even when the source omits them.
            var result = new Parameter
            {
                Ordinal = parameter.Ordinal,
                ShortName = parameter.Name,

                DeselectValue = parameter.DeselectValue,
                DisplayAs = ParseDisplayAs(parameter.DisplayAs),
                NoWrapper = parameter.NoWrapper,
                TrueValue = parameter.TrueValue,
                FalseValue = parameter.FalseValue,

                VisibilityCondition = ConvertVisibility(parameter.VisibleWhen),
                Values = new List<ParameterValueBase>(),

                WrappedParameterShortName = parameter.WrappedParameterShortName,
                WrappedParameterValueSets = new List<List<string>>(),
            };

            if (parameter.Values != null)
            {
                // Single values and value sets share one list ordered by Ordinal; for example, a
                // Value at 2 and a ValueSet at 1 put the set first.
                result.Values.AddRange(parameter.Values.Value.Select(ConvertParameterValue));
                result.Values.AddRange(parameter.Values.ValueSet.Select(ConvertParameterValueSet));

                result.Values.Sort((x, y) => x.Ordinal.CompareTo(y.Ordinal));
            }

            if (parameter.WrappedParameterValueSets != null)
            {
                foreach (var valueSet in parameter.WrappedParameterValueSets.ValueSet)
                {
                    result.WrappedParameterValueSets.Add(valueSet.Value.ToList());
                }
            }

            return result;
        }

        private static ParameterGroup ConvertParameterGroupViewConfiguration(ParameterGroupViewConfiguration group)
        {
            // A group's parameters keep document order; unlike the top level, they aren't sorted
            // by Ordinal.
            return new ParameterGroup
            {
                Ordinal = group.Ordinal,
                ShortName = group.Name,
                Parameters = group.Parameter.Select(ConvertParameterViewConfiguration).ToList(),
            };
        }

        private static ParameterValue ConvertParameterValue(ParameterValueViewConfiguration value)
        {
            return new ParameterValue
            {
                Ordinal = value.Ordinal,
                ShortName = value.Name,

                MappedValue = value.MappedValue,

                VisibilityCondition = ConvertVisibility(value.VisibleWhen),
                ActiveConditions = value.ActiveWhen.Select(x => new ActiveWhen
                {
                    ParameterShortName = x.Parameter,
                    ValueString = x.ValueString
                }).ToList()
            };
        }

        private static ParameterValueSet ConvertParameterValueSet(ParameterValueSetViewConfiguration valueSet)
        {
            return new ParameterValueSet
            {
                Ordinal = valueSet.Ordinal,
                ShortName = valueSet.Name,
                ParameterValues = valueSet.Value.Select(ConvertParameterValue).ToList(),
                VisibilityCondition = ConvertVisibility(valueSet.VisibleWhen),
            };
        }

        private static VisibleWhen ConvertVisibility(WorkTypeItemViewConfiguration.VisibleWhenLocalType visibleWhen)
        {
            if (visibleWhen == null)
            {
                return null;
            }

            // Null entries in PossibleValues become empty strings; a missing PossibleValues leaves
            // Values null rather than empty.
            return new VisibleWhen
            {
                ParameterShortName = visibleWhen.Parameter,
                CheckValueGroup = visibleWhen.CheckValueGroup,
                Values = visibleWhen.PossibleValues != null ? visibleWhen.PossibleValues.Value.Select(x => x ?? "").ToList() : null,
            };
        }

        private static ParameterDisplayMode ParseDisplayAs(string displayAs)
        {
            // Null, empty or unrecognised text falls back to Default; this overload of
            // Enum.TryParse matches case-sensitively.
            if (!Enum.TryParse<ParameterDisplayMode>(displayAs, out var result))
            {
                return ParameterDisplayMode.Default;
            }

            return result;
        }

        private static void InitializeParameterOrdering(MaterialConfigurationHelper helper, global::WorkParameterDB materialConfiguration)
        {
            ParameterSortGroup[] groupSequence = null;
            helper._parameterComparers = new Dictionary<ParameterSortGroup, IComparer<string>>();

            var parameterOrder = materialConfiguration.WorkTypes.ParameterSortOrder;
            if (parameterOrder != null)
            {
                if (!string.IsNullOrEmpty(parameterOrder.GroupOrder))
                {
                    // Names are split on spaces, commas and semicolons. An unknown name makes
                    // Enum.Parse throw, and a repeated name makes the comparer's dictionary throw.
                    // For example, "Numeric,Textual" puts Numeric first, Textual second and the
                    // unlisted NumericEnumerative last.
                    groupSequence = parameterOrder.GroupOrder.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => (ParameterSortGroup)Enum.Parse(typeof(ParameterSortGroup), x)).ToArray();
                }

                var setupParameterComparer = new Action<ParameterSortGroup, string>((sortGroup, rawSequence) =>
                {
                    if (!string.IsNullOrEmpty(rawSequence))
                    {
                        // Split() with no separators splits on whitespace, and blank tokens are
                        // removed. A group with an empty or missing sequence gets no comparer, and
                        // an ID repeated in a sequence throws.
                        helper._parameterComparers.Add(sortGroup, new SequenceBasedComparer<string>(rawSequence.Split().Where(x => !string.IsNullOrWhiteSpace(x))));
                    }

                    return;
                });

                setupParameterComparer(ParameterSortGroup.Textual, parameterOrder.Textual);
                setupParameterComparer(ParameterSortGroup.Numeric, parameterOrder.Numeric);
                setupParameterComparer(ParameterSortGroup.NumericEnumerative, parameterOrder.NumericEnumerative);
            }

            // Without a GroupOrder, including when ParameterSortOrder is absent, the order is
            // Textual, then NumericEnumerative, then Numeric, the same order ParamTypeComparer
            // uses.
            helper._parameterSortGroupComparer = new SequenceBasedComparer<ParameterSortGroup>(
                groupSequence ?? new[]
            {
                ParameterSortGroup.Textual,
                ParameterSortGroup.NumericEnumerative,
                ParameterSortGroup.Numeric,
            });
        }

        private static ParameterSortGroup ExtractParameterSortGroup(IParameterPresenter presenter)
        {
            // Presenters map to sort groups by runtime type; is-checks also match subclasses, and
            // the first matching branch decides.
            if (presenter is ViewModels.TextParamViewModel || presenter is ViewModels.ParamGroupViewModel || presenter is ViewModels.ReadOnlyTextParamViewModel)
            {
                return ParameterSortGroup.Textual;
            }
            else if (presenter is ViewModels.EnumParamViewModel)
            {
                return ParameterSortGroup.NumericEnumerative;
            }
            else if (presenter is ViewModels.NumericParamViewModel)
            {
                return ParameterSortGroup.Numeric;
            }
            else
            {
                // Any other presenter kind throws, which surfaces while Sort's result is being
                // enumerated.
                throw new InvalidOperationException($"Unknown implementation of {nameof(IParameterPresenter)}: {presenter.GetType().Name}");
            }
        }

        private class SequenceBasedComparer<T> : IComparer<T>
        {
            private readonly Dictionary<T, int> _keyIndexMap;

            public SequenceBasedComparer(IEnumerable<T> keys)
            {
                if (keys == null)
                {
                    throw new ArgumentNullException(nameof(keys));
                }

                _keyIndexMap = new Dictionary<T, int>();
                var index = 0;
                foreach (var k in keys)
                {
                    // Positions count from 0 in sequence order; a key repeated in the sequence
                    // makes Dictionary.Add throw ArgumentException.
                    _keyIndexMap.Add(k, index++);
                }
            }

            public int Compare(T x, T y)
            {
                // Null and unlisted keys take int.MaxValue, so they sort after every listed key
                // and compare equal to each other. For example, with the sequence [Textual,
                // NumericEnumerative, Numeric], Compare(Numeric, Textual) gives 2 - 0 = 2, which
                // puts Numeric after Textual.
                var xIndex = x != null && _keyIndexMap.TryGetValue(x, out var ix) ? ix : int.MaxValue;
                var yIndex = y != null && _keyIndexMap.TryGetValue(y, out var iy) ? iy : int.MaxValue;

                return xIndex - yIndex;
            }
        }

        /// <summary>
        /// GroupOrder text must match these names exactly for Enum.Parse to accept it.
        /// </summary>
        private enum ParameterSortGroup
        {
            Textual,
            Numeric,
            NumericEnumerative,
        }
    }
}
