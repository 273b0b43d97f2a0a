using System.IO;
using DentalConfig;
using SylaNex;

namespace SylaNexStart;

public static partial class Program
{
    /// <summary>
    /// Loads the settings from the program's config folder (defaultsettings-db.xml, overridden by the user's
    /// usersettings-db.xml) and prints the values that the parts will use.
    /// </summary>
    private static void LoadSettings()
    {
        Config.ApplicationSettings = ApplicationSettingsProviderBase.Load<ApplicationSettingsDB>();
        var settings = Config.ApplicationSettings;
        Console.WriteLine("Settings: " + Path.Combine(settings.ConfigDir, settings.DefaultSettingsFileName)
                          + ", user settings: " + Path.Combine(settings.UserSettingsStorageDir, settings.UserSettingsFileName));
        Console.WriteLine("  data storage path:     " + settings.DataStoragePath);
        Console.WriteLine("  connection string:     " + settings.SQLSettings?.ConnectionString);
        Console.WriteLine("  work-parameters file:  " + settings.WorkParamsDB);
        Console.WriteLine("  iTero watch dir, mode: " + settings.ScanImport01WatchDir + ", " + settings.ScanImport01WatchDirImportMode);
    }
}
