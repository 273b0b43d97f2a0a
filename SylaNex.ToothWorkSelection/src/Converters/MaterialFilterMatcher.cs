/*
 * Declares a yes/no test of a material filter against a search string.
 */
using SylaNex.DentalObjects;

namespace SylaNex.ToothWorkSelection.Converters
{
    public interface MaterialFilterMatcher
    {
        bool IsFirstMatch(MaterialFilter mf, string search);
    }
}
