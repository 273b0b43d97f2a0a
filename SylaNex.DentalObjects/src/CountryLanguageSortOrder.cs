namespace SylaNex
{
    /// <summary>
    /// The only group order defined is ListFileFirst.
    /// </summary>
    public enum CountryLanguageGroupOrder
    {
        ListFileFirst
    }

    /// <summary>
    /// Chooses whether a separator is drawn between groups.
    /// </summary>
    public enum CountryLanguageGroupOrderSeparator
    {
        Normal,
        None
    }

    /// <summary>
    /// Labels and values for the RadioButtons to choose a country/language sort
    /// order. Necessary for binding with enum-aware WPF-Widget "Radio"
    /// </summary>
    public enum CountryLanguageSortOrder
    {
        Name,
        Custom
    }
}
