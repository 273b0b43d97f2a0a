using System.IO;
using System.Xml;
using DentalConfig.Utils;
using DentalConfig;
using SylaNex;

namespace SylaNexStart;

public static partial class Program
{
    /// <summary>
    /// Loads the settings from the program's config folder (defaultsettings-db.xml, overridden by the user's
    /// usersettings-db.xml) and prints the values that the parts will use, or which file could not be read and why.
    /// </summary>
    private static bool LoadSettings()
    {
        try
        {
            Config.ApplicationSettings = ApplicationSettingsProviderBase.Load<ApplicationSettingsDB>();
        }
        catch (Exception ex)
        {
            // a file that is no XML names itself; other errors concern the two files merged
            var files = Config.ApplicationSettings;
            string file = ex is XmlException { SourceUri.Length: > 0 } xmlError ? new Uri(xmlError.SourceUri).LocalPath
                : Path.Combine(files.ConfigDir, files.DefaultSettingsFileName) + ", " + Path.Combine(files.UserSettingsStorageDir, files.UserSettingsFileName);
            Console.Error.WriteLine("Settings could not be read from " + file + ": " + ex.GetExceptionMessageIncludingInnerExceptions());
            return false;
        }
        var settings = Config.ApplicationSettings;
        Console.WriteLine("Settings: " + Path.Combine(settings.ConfigDir, settings.DefaultSettingsFileName)
                          + ", user settings: " + Path.Combine(settings.UserSettingsStorageDir, settings.UserSettingsFileName));
        Console.WriteLine("  data storage path:     " + settings.DataStoragePath);
        Console.WriteLine("  connection string:     " + settings.SQLSettings?.ConnectionString);
        Console.WriteLine("  work-parameters file:  " + settings.WorkParamsDB);
        Console.WriteLine("  iTero watch dir, mode: " + settings.ScanImport01WatchDir + ", " + settings.ScanImport01WatchDirImportMode);
        return true;
    }
}
