/*
 * Base for selectable text-parameter values. Subclasses supply the names, description, visibility
 * and category, while this class derives the tooltip from the selection state. Setting IsSelected
 * raises a ToolTip change so that bindings refresh the hint.
 */
using System.Diagnostics;
using GalaSoft.MvvmLight;
using DentalConfig;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    [DebuggerDisplay("{ParameterID}")]
    public abstract class AbstractTextParamValue : ViewModelBase
    {
        public abstract string LogicalShortName { get; }
        public abstract string DisplayShortName { get; }
        public abstract string Description { get; }
        public abstract string SpecificToolTip { get; }
        public abstract bool IsVisible { get; }
        public abstract string Category { get; }
        public virtual bool IsRestricted => false;
        /// <summary>
        /// A subclass tooltip takes precedence. Otherwise the "click again to deselect" hint shows
        /// only while the value is selected and CanDeselect is true, and null is returned in every
        /// other case.
        /// </summary>
        public string ToolTip => SpecificToolTip ?? (IsSelected && CanDeselect ? ConfigBase.Translation["ClickAgainToDeselect.ToolTip"] : null);
        public bool HasToolTip => ToolTip != null;

        public abstract string ParameterID { get; }

        bool _isSelected;
        internal bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => ToolTip);
            }
        }

        internal bool CanDeselect { get; set; }

    }
}
