/*
 * Helpers over trees of parameter presenters: flattening groups and wrappers, searching by ID,
 * checking restrictions, walking parents and dumping the tree. Groups are entered through their
 * Children. DeepSearch, AnyRestricted and Dump descend through Dependants instead.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SylaNex.ToothWorkSelection.ViewModels
{
    public static class ParameterListExtensions
    {
        public static IEnumerable<IParameterPresenter> Flatten(this IEnumerable<IParameterPresenter> list, bool groupsOnly = false)
        {
            // Distinct drops presenters that are reached more than once, such as a wrapped
            // original that is also listed on its own. It compares presenters with their own
            // Equals.
            return list.FlattenWithDuplicates(groupsOnly).Distinct();
        }

        private static IEnumerable<IParameterPresenter> FlattenWithDuplicates(this IEnumerable<IParameterPresenter> list, bool groupsOnly = false)
        {
            foreach (var item in list)
            {
                // A group yields its flattened children before itself, so groups appear after
                // their contents. With groupsOnly set, a wrapper yields only itself and not its
                // original.
                if (item is ParamGroupViewModel asGroup)
                {
                    foreach (var child in asGroup.Children.Flatten(groupsOnly))
                        yield return child;
                }
                else
                if (item is IGroupableParameter asWrapper && ! groupsOnly)
                    yield return asWrapper.OriginalParamPresenter;

                yield return item;
            }
        }

        public static IEnumerable<IParameterPresenter> DeepSearch(this IEnumerable<IParameterPresenter> presenters, string parameterId)
        {
            var result = new List<IParameterPresenter>();
            foreach (var presenter in presenters)
            {
                if (presenter.ParameterID == parameterId)
                {
                    result.Add(presenter);
                }
                // Matches are collected depth-first, parent before dependants. The search
                // continues below a match, so nested presenters with the same ID are all returned.
                result.AddRange(presenter.Dependants.DeepSearch(parameterId));
            }
            return result;
        }

        /// <summary>
        ///    The parameter is considered restricted if all of its values are restricted.
        /// </summary>
        public static bool IsRestricted(this IParameterPresenter parameter)
        {
            // Only enum and text presenters can be restricted here. An empty value list counts as
            // restricted because All returns true on empty input.
            return
                    (
                        parameter is EnumParamViewModel enumParameter &&
                        enumParameter.ValueOptions.All(x => x.IsRestricted)
                    )
                ||
                    (
                        parameter is TextParamViewModel textParameter &&
                        textParameter.Values.All(x => x.IsRestricted)
                );
        }
        
        public static bool AnyRestricted(this IEnumerable<IParameterPresenter> presenters)
        {
            foreach (var presenter in presenters)
            {
                if (presenter is TextParamViewModel asText)
                {
                    // A visible presenter counts when the parameter as a whole is restricted or
                    // when its current selection is. Hidden presenters are skipped, but their
                    // dependants are still checked below.
                    if (asText.IsVisible && (asText.IsRestricted || asText.Value?.IsRestricted == true))
                        return true;
                }
                else
                if (presenter is EnumParamViewModel asEnum)
                {
                    if (asEnum.IsVisible)
                        if (asEnum.IsRestricted || asEnum.SelectedOption?.IsRestricted == true)
                            return true;
                }

                if (presenter.Dependants.AnyRestricted())
                    return true;
            }
            return false;
        }

        public static bool IsDescendantOf(this IParameterPresenter presenter, IParameterPresenter parent)
        {
            var current = presenter.Parent;
            // Follows Parent links upward until a null parent is reached. A presenter is not
            // treated as its own descendant.
            while (current != null)
            {
                if (current == parent)
                    return true;
                current = current.Parent;
            }
            return false;
        }

        /// <summary>
        /// Calls are dropped unless DEBUG is defined. The recursive call passes no caller, so
        /// nested lines are labelled "Dump".
        /// </summary>
        [Conditional("DEBUG")]
        public static void Dump(this IEnumerable<IParameterPresenter> presenters, [CallerMemberName] string caller = null)
        {
            foreach (var presenter in presenters)
            {
                Debug.WriteLine(@$"{caller} - {presenter.GetType().Name} {presenter.ParameterID} {(presenter.IsHiddenFromUser ? "[hidden]" : "[visible]")} ({(presenter.IsAdvancedParameter ? "[advanced]" : "[not advanced]")})");
                Dump(presenter.Dependants);
            }
        }
    }
}
