namespace SylaNex.DentalObjects.Converters
{
    /// <summary>
    /// Matching strategy used when filtering materials by a typed search string.
    /// </summary>
    public interface MaterialFilterMatcher
    {
        /// <summary>
        /// Checks if this filter matches the given string.
        /// </summary>
        /// <param name="mf"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        bool IsFirstMatch(MaterialFilter mf, string search);
    }
}
