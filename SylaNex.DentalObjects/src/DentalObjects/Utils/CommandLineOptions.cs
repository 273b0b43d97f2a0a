namespace SylaNex.DentalObjects.Utils;

/// <summary>
/// Debug and maintenance switches given on the program's command line.
/// </summary>
public static class CommandLineOptions
{
    /// <summary>
    /// Shows the translation keys of dependent parameters instead of their short names.
    /// </summary>
    public static bool DebugDependentParamName { get; set; }

    /// <summary>
    /// Shows dependent parameters that are hidden from the user.
    /// </summary>
    public static bool DebugHiddenDependentParams { get; set; }

    /// <summary>
    /// Drops and recreates the database schema at start-up.
    /// </summary>
    public static bool RecreateDatabase { get; set; }
}
