/*
 * Serves as the base for single-choice text parameter view models that react to messenger
 * broadcasts of parameter changes. Each instance registers for ParamValueChanged at construction.
 * It uses these messages to switch itself active or inactive from visibility conditions on other
 * parameters, and to follow values broadcast for its own ParameterID. Selection goes through
 * Value, which keeps each choice's IsSelected flag in step, can refuse null, and calls the
 * subclass's OnValueChanged after an accepted change.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.ToothWorkSelection.Helpers;
using SylaNex.ToothWorkSelection.Views;
using EnumerableExtensions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    [System.Diagnostics.DebuggerDisplay("{ParameterID}")]
    public abstract class TextParamViewModel : ViewModelBase, IParameterPresenter
    {
        /// <summary>
        /// Holds one flag per condition, each starting false. A flag becomes true when the last
        /// message for its parameter matched one of its values.
        /// </summary>
        private readonly Dictionary<VisibleWhen, bool> _visibilityConditions;
        private readonly AbstractTextParamValue _deselectValue;
        private AbstractTextParamValue _value;
        private bool _preventNull;
        protected abstract void OnValueChanged();
        private bool _isActive = true;

        protected TextParamViewModel(string parameterID, bool isAdvancedParameter, bool isHiddenFromUser, string description, string toolTip, IList<AbstractTextParamValue> values, AbstractTextParamValue initialValue, List<VisibleWhen> visibilityConditions, AbstractTextParamValue deselectValue = null, ParameterDisplayMode displayAs = ParameterDisplayMode.ListView)
        {
            ParameterID = parameterID;
            IsAdvancedParameter = isAdvancedParameter;
            IsHiddenFromUser = isHiddenFromUser;
            Description = description;
            ToolTip = toolTip;
            Values = values;
            // Duplicate conditions, by VisibleWhen's equality, make ToDictionary throw.
            _visibilityConditions = visibilityConditions.Select(vc => Tuple.Create(vc, false)).ToDictionary(x => x.Item1, x => x.Item2); 
            _preventNull = true;
            _deselectValue = deselectValue;
            values.ForEach(v => v.CanDeselect = _deselectValue != null);
            // This is assigned to the field, not through Value. The initial choice therefore gets
            // no IsSelected flag, no notifications and no OnValueChanged call.
            _value = initialValue;
            TemplateSelectorHint = displayAs;
            Messenger.Default.Register<ParamValueChanged>(this, OnParamValueChanged); 
        }



        public override void Cleanup()
        {
           // MvvmLight's base cleanup unregisters this instance from the messenger, which ends the
           // subscription made in the constructor.
           base.Cleanup();
           this.Values.ForEach(v => v.Cleanup());
        }

        protected virtual bool AffectsVisibility(ParamValueChanged args)
        {
            return ParameterID != args.ParameterPath;
        }

        private void OnParamValueChanged(ParamValueChanged obj)
        {
            if (AffectsVisibility(obj) && _visibilityConditions.Count > 0)
            {
                var conditions = _visibilityConditions.Keys.Where(k => k.ParameterShortName == obj.ParameterID).ToList(); //change the IsActive state for conditions which can be influenced by the received message
                foreach (var c in conditions)
                {
                    bool matches = c.Values.Any(v => v == obj.Value);
                    _visibilityConditions[c] = matches;
                }

                // IsActive stays true until the first message that passes AffectsVisibility. After
                // that, every condition must be met, including conditions on parameters not yet
                // heard from. For example, with conditions on A and B, a matching message from A
                // alone leaves IsActive false.
                bool couldBeActive = IsActive;
                IsActive = _visibilityConditions.All(v => v.Value); //only if all visibility conditions are met, then this param is active
                if (IsActive && !couldBeActive && (Value == null)) //was activated on this move
                {
                    // On activation with nothing selected, the first visible, unrestricted choice
                    // is taken. Null is allowed for this one assignment because no such choice may
                    // exist.
                    _preventNull = false;
                    Value = Values.FirstOrDefault(v => v.IsVisible && !v.IsRestricted);
                    _preventNull = true;
                }
            }

            if (!IsHiddenFromUser && obj.IsActive && obj.ParameterID == ParameterID)
            {
                if (obj.Value != ValueAsString)
                {
                    // SingleOrDefault throws if two choices share the logical short name. An
                    // unknown name is ignored.
                    AbstractTextParamValue newval = Values.SingleOrDefault(v => v.LogicalShortName == obj.Value);
                    if (newval != null && Value != newval)
                    {
                        Value = newval;
                    }
                }
            }
        }

        public string ParameterID { get; private set; }
        public bool IsAdvancedParameter { get; private set; }
        public bool IsHiddenFromUser { get; internal set; }
        public string Description { get; private set; }
        public string ToolTip { get; private set; }
        public bool HasToolTip { get { return ToolTip != null; } }
        public bool IsVisible { get { return !IsHiddenFromUser && IsActive; } }

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
                RaisePropertyChanged(() => IsVisible);
            }
        }
        /// <summary>
        /// This is true when there are no choices; otherwise it is true only when every choice is
        /// restricted.
        /// </summary>
        public bool IsRestricted { get { return (Values != null && Values.Any()) ? Values.All(x => x.IsRestricted) : true; } }
        public virtual IParameterPresenter Parent { get { return null; } }

        public virtual IEnumerable<IParameterPresenter> Dependants { get { return Enumerable.Empty<IParameterPresenter>(); } }
        public IList<AbstractTextParamValue> Values { get; set; }

        public AbstractTextParamValue Value
        {
            get { return _value; }
            set
            {
                if (_value != null)
                {
                    _value.IsSelected = false;
                }

                // While null is prevented, a null request becomes the deselect value or, without
                // one, the current value. For example, with deselect value D, setting null yields
                // D.
                var newValue = _preventNull ? (value ?? _deselectValue ?? _value) : value;

                // A replaced null is stored at once without notifications, and the replacement is
                // queued on the current dispatcher. When the queued call runs, the setter is
                // re-entered with D, which now matches and takes the normal path with
                // notifications, OnValueChanged and IsSelected.
                if (newValue != value)
                {
                    // In a local function, so the setter itself runs without the WPF dispatcher
                    // type loaded.
                    void AssignLater() => Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        Value = newValue;
                    })); //prevent the null value
                    AssignLater();
                    _value = value;
                }
                else
                {
                    _value = value;
                    RaisePropertyChanged(() => Value);
                    RaisePropertyChanged(() => ValueAsString);
                    OnValueChanged();

                    if (_value != null)
                    {
                        _value.IsSelected = true;
                    }
                }
            }
        }

        public string ValueAsString
        {
            get
            {
                return _value == null ? null : _value.LogicalShortName;
            }
            set
            {
                // Single throws when no choice can represent the string, or when more than one
                // can. Each check receives the grid-view flag from the current display mode.
                Value = Values.Single(v => v.CanRepresent(value, TemplateSelectorHint == ParameterDisplayMode.GridView));
            }
        }

        public ParameterDisplayMode TemplateSelectorHint { get; private set; }

        internal IReadOnlyList<VisibleWhen> VisibilityConditions { get { return _visibilityConditions.Select(vc => vc.Key).ToList(); } }

        public void ApplyViewOptions(IParameterViewOptions options)
        {
            // Changing the display mode also changes how ValueAsString matches choices.
            TemplateSelectorHint = options.DisplayType;
        }
    }
}
