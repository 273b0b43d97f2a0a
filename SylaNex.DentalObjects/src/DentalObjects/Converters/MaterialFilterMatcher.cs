/*
 * Contract that decides whether a material filter is the first match for a search string.
 */
using SylaNex.DataAccess.Model;

namespace SylaNex.DentalObjects.Converters
{
    public interface MaterialFilterMatcher
    {
        bool IsFirstMatch(MaterialFilter mf, string search);
    }
}
