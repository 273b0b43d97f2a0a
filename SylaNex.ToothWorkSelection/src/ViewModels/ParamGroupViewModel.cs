/*
 * Groups a fixed list of parameter presenters under a translated title and derives the group's
 * visibility from its children. The constructor subscribes to each child that is a ViewModelBase
 * and re-raises IsVisible whenever that child reports its own IsVisible change, so a bound view
 * can show or hide the group as its children toggle. Children of other types still count toward
 * visibility but send no updates.
 */
using SylaNex.ToothWorkSelection.Helpers;
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    [System.Diagnostics.DebuggerDisplay("{ParameterID}")]
    public class ParamGroupViewModel : ViewModelBase, IParameterPresenter
    {
        public ParamGroupViewModel(string id, IReadOnlyList<IParameterPresenter> children, IMaterialConfigurationHelper configurationHelper)
        {
            ParameterID = id;
            Children = children;
            // For id "X" the title key is "X.ParameterGroup". Without a translation the raw key
            // becomes the title, but a missing tooltip stays null, so HasToolTip is false.
            Title = configurationHelper.TranslateOrNull(id + ".ParameterGroup") ?? (id + ".ParameterGroup");
            ToolTip = configurationHelper.TranslateOrNull(id + ".ParameterGroup.ToolTip");
            
            foreach (var child in children)
            {
                var c = child as ViewModelBase;
                if (c != null)
                {
                    c.PropertyChanged += (sender, args) =>
                    {
                        if (args.PropertyName == "IsVisible")
                        {
                            RaisePropertyChanged(() => IsVisible);
                        }
                    };
                }
            }
        }

        public string Title { get; private set; }
        public string ToolTip { get; private set; }
        public bool HasToolTip { get { return ToolTip != null; } }

        public IEnumerable<IParameterPresenter> Children { get; private set; }

        public string ParameterID { get; private set; }
        public bool IsAdvancedParameter { get { return false; } }
        /// <summary>
        /// An empty group is never visible, because Any over no children returns false.
        /// </summary>
        public bool IsVisible { get { return Children.Any(c => c.IsVisible); } }
        public bool IsHiddenFromUser { get { return false; } }
        public IParameterPresenter Parent { get { return null; } }

        public IEnumerable<IParameterPresenter> Dependants { get { return Enumerable.Empty<IParameterPresenter>(); } }

        public void ApplyViewOptions(IParameterViewOptions options)
        {
        }
    }

}
