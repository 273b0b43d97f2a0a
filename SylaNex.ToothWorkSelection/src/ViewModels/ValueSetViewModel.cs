/*
 * Represents a text parameter value that shows one of several candidate values, chosen at runtime
 * from messages about other parameters' value changes. The constructor groups the candidates by
 * the parameter their VisibleWhen condition watches and registers for ParamValueChanged on the
 * default messenger. Each relevant message picks a new current value, raises property changes,
 * broadcasts ParamValueVisibilityChanged when the set appears or disappears, and calls the
 * supplied callback with the old and new values. The display properties forward to the current
 * value and fall back to empty or hidden when there is none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    public class ValueSetViewModel : AbstractTextParamValue
    {
        readonly string _logicalShortName;
        readonly Action<AbstractTextParamValue, AbstractTextParamValue> _currentSetValueChanged;
        /// <summary>
        /// The key is the watched parameter's short name, and each list keeps constructor order,
        /// which sets first-match priority.
        /// </summary>
        readonly Dictionary<string, List<Tuple<VisibleWhen, AbstractTextParamValue>>> _visibleConditions;
        AbstractTextParamValue _currentValue;
        readonly string _category;
        readonly string _parameterID;

        public ValueSetViewModel(string logicalShortName, 
            string categoryName, 
            IReadOnlyCollection<Tuple<AbstractTextParamValue, VisibleWhen>> setValues,
            string parameterID,
            Action<AbstractTextParamValue, AbstractTextParamValue> currentSetValueChanged)
        {
            _logicalShortName = logicalShortName;
            _category = categoryName;
            _currentSetValueChanged = currentSetValueChanged;

            Values = setValues.Select(v => v.Item1).ToList();
            _parameterID = parameterID;
            _currentValue = null;
            // For example, two candidates watching "A" and one watching "B" give key A with two
            // entries in input order and key B with one.
            _visibleConditions = setValues.Select(x => Tuple.Create(x.Item2.ParameterShortName, Tuple.Create(x.Item2, x.Item1)))
                .GroupBy(x => x.Item1, x => x.Item2)
                .ToDictionary(x => x.Key, x => x.ToList());
            // Messages for parameters that are not keys in the dictionary are ignored.
            Messenger.Default.Register<ParamValueChanged>(this, OnParamValueChanged);
        }        

        void OnParamValueChanged(ParamValueChanged obj)
        {
            var applicableValueGroups = Values.Select(v => v.LogicalShortName);
            // A condition with CheckValueGroup set applies only when the message's ValueGroupName
            // equals the LogicalShortName of one of the candidates.
            var currentMatchConditions = _visibleConditions.TryGetValue(obj.ParameterID, out var conditions) 
                ? conditions.Where(c => !c.Item1.CheckValueGroup || applicableValueGroups.Any(vg => vg == obj.ValueGroupName)).ToList() 
                : new List<Tuple<VisibleWhen, AbstractTextParamValue>>();

            // When no condition applies, the current value is left as it is, whereas applicable
            // conditions with no matching value clear it.
            if (currentMatchConditions.Count > 0)
            {
                var previousValue = _currentValue;
                // Searches only the conditions that passed the value-group filter; the first
                // listed match wins, and no match clears the current value.
                var match = currentMatchConditions.FirstOrDefault(c => c.Item1.Values.Any(value => value == obj.Value));
                _currentValue = match == null ? null : match.Item2;
                // The comparison is by reference, so choosing the same candidate again raises
                // nothing.
                if (!ReferenceEquals(_currentValue, previousValue))
                {
                    RaisePropertyChanged(() => DisplayShortName);
                    RaisePropertyChanged(() => Description);
                    // IsVisible is raised only when moving between no value and some value.
                    if (_currentValue == null || previousValue == null)
                    {
                        RaisePropertyChanged(() => IsVisible);
                        Messenger.Default.Send(new ParamValueVisibilityChanged(this));
                    }
                    // Either argument may be null.
                    _currentSetValueChanged(previousValue, _currentValue);
                }
            }
        }

        public override string LogicalShortName => _logicalShortName;
        public override string DisplayShortName => _currentValue == null ? "" : _currentValue.DisplayShortName;
        public override string Description => _currentValue == null ? "" : _currentValue.Description;
        public override string SpecificToolTip => _currentValue?.SpecificToolTip;
        /// <summary>
        /// The set is visible only when it has a current value that is itself visible.
        /// </summary>
        public override bool IsVisible => _currentValue != null && _currentValue.IsVisible;
        public override string Category => _category;
        public List<AbstractTextParamValue> Values { get; private set; }
        public override string ParameterID => _parameterID;
    }
}
