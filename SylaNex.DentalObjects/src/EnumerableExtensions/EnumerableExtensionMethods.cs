/*
 * Two sequence extensions: ForEach runs an action on every item at once, and IsNullOrEmpty tests
 * for null or no items.
 */
using System.Collections.Generic;
using System.Linq;

namespace EnumerableExtensions
{
    public static class EnumerableExtensionMethods
    {
        /// <summary>
        /// Runs the action on each item, in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, System.Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            // A null sequence counts as empty, and Any reads at most one item.
            return items == null || !items.Any();
        }
    }
}
