/*
 * Tests the loading of ApplicationSettingsDB from XML files: the shipped defaults, and a default
 * file that a user file overrides element by element. It also tests the helpers for the connection
 * string (environment variables, SQLite busy timeout, data source path), the listing of
 * work-params variants, and ADA-to-FDI tooth numbers. xUnit makes a new instance for each test, so
 * each test writes its files to a temp folder of its own, which Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using DentalConfig;
using SylaNex.DentalObjects.Utils;
using Xunit;

namespace SylaNex.Tests;

public class SettingsTests : IDisposable
{
    private readonly string _dir = Directory.CreateTempSubdirectory("settings").FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary>
    /// Wraps the given elements in the ApplicationSettingsDB root and returns the path of the
    /// written file.
    /// </summary>
    private string Write(string name, string elements)
    {
        var file = Path.Combine(_dir, name);
        File.WriteAllText(file, "<ApplicationSettingsDB>" + elements + "</ApplicationSettingsDB>");
        return file;
    }

    [Fact]
    public void ShippedDefaultsLoadFromTheConfigFolderWithTheDatabaseUnderTheDataStoragePath()
    {
        var defaults = new ApplicationSettingsDB();
        // A null user file loads the defaults alone.
        var settings = ApplicationSettingsProviderBase.Load<ApplicationSettingsDB>(Path.Combine(defaults.ConfigDir, defaults.DefaultSettingsFileName), null);

        Assert.True(settings.SQLSettings.IsValidSettings());
        // The database file and the watch folder of the shipped defaults both resolve under
        // DataStoragePath.
        Assert.StartsWith(settings.DataStoragePath + Path.DirectorySeparatorChar, settings.SQLSettings.DataSourceString);
        Assert.StartsWith(settings.DataStoragePath + Path.DirectorySeparatorChar, settings.ScanImport01WatchDir);
        Assert.Equal(Path.Combine(defaults.ConfigDir, "WorkParamsDB.xml"), settings.WorkParamsDB);
    }

    [Fact]
    public void UserFileOverridesOnlyTheElementsItGives()
    {
        var defaultFile = Write("defaultsettings-db.xml",
            "<WorkParamsDB>a.xml</WorkParamsDB><ScanImport01WatchDirImportMode>Default</ScanImport01WatchDirImportMode>");
        var userFile = Write("usersettings-db.xml", "<ScanImport01WatchDirImportMode>Direct</ScanImport01WatchDirImportMode>");

        var settings = ApplicationSettingsProviderBase.Load<ApplicationSettingsDB>(defaultFile, userFile);

        // Only the import mode comes from the user file, and WorkParamsDB keeps the value from the
        // default file.
        Assert.Equal(ScanImport01ImportMode.Direct, settings.ScanImport01WatchDirImportMode);
        Assert.Equal("a.xml", Path.GetFileName(settings.WorkParamsDB));
        // A user file that does not exist is skipped, and the default value stays.
        Assert.Equal(ScanImport01ImportMode.Default,
            ApplicationSettingsProviderBase.Load<ApplicationSettingsDB>(defaultFile, Path.Combine(_dir, "missing.xml")).ScanImport01WatchDirImportMode);
    }

    [Fact]
    public void ConnectionStringSubstitutesKnownVariablesAndKeepsUnknownOnes()
    {
        // This sets a process-wide environment variable, so its name is one that no other test
        // uses.
        Environment.SetEnvironmentVariable("SYLANEX_SETTINGSTEST_DIR", _dir);
        var file = Write("defaultsettings-db.xml",
            "<SQLSettings><ConnectionString>Data Source=%SYLANEX_SETTINGSTEST_DIR%/x.sqlite;Password=%SYLANEX_SETTINGSTEST_UNSET%</ConnectionString></SQLSettings>");

        var sql = ApplicationSettingsProviderBase.Load<ApplicationSettingsDB>(file, null).SQLSettings;

        // An unset variable is left in the text with its percent signs.
        Assert.Equal("Data Source=" + _dir + "/x.sqlite;Password=%SYLANEX_SETTINGSTEST_UNSET%", sql.ConnectionString);
    }

    [Fact]
    public void SqliteBusyTimeoutReplacesAnExistingOneAndLeavesOtherDialectsAlone()
    {
        // The expected timeout is read from the current settings, not fixed in the test.
        long ms = (long)Config.ApplicationSettings.SqliteBusyTimeout.Value.TotalMilliseconds;

        // For the SQLite dialect, the existing BusyTimeout=500 is dropped and the configured value
        // is appended. The remaining pairs are joined without the spaces after semicolons: "Data
        // Source=a.db; BusyTimeout=500;Version=3" becomes "Data
        // Source=a.db;Version=3;BusyTimeout=" followed by the timeout.
        Assert.Equal("Data Source=a.db;Version=3;BusyTimeout=" + ms,
            SQLSettings.ApplySqliteBusyTimeout("Data Source=a.db; BusyTimeout=500;Version=3", "NHibernate.Dialect.SQLiteDialect"));
        // For any other dialect the string comes back unchanged, including its old BusyTimeout.
        Assert.Equal("Server=x; BusyTimeout=500",
            SQLSettings.ApplySqliteBusyTimeout("Server=x; BusyTimeout=500", "NHibernate.Dialect.MySQLDialect"));
    }

    [Fact]
    public void DataSourcePathIsFoundOnlyWhenTheConnectionStringNamesOne()
    {
        // The key "data source" is matched regardless of case, and the path is whatever follows
        // the equals sign.
        Assert.True(SQLSettings.TryGetDataSourcePath("version=3;data source=/d/SylaNex_V3.sqlite", out var path));
        Assert.Equal("/d/SylaNex_V3.sqlite", path);
        Assert.False(SQLSettings.TryGetDataSourcePath("Version=3", out _));
        // A key with no equals sign and no value does not count as a data source.
        Assert.False(SQLSettings.TryGetDataSourcePath("Data Source", out _));
    }

    [Fact]
    public void WorkParamsVariantsBesideTheFileAreOfferedByName()
    {
        var file = Path.Combine(_dir, "WorkParamsDB.xml");
        File.WriteAllText(file, "<WorkParameterDB />");
        File.WriteAllText(Path.Combine(_dir, "WorkParamsDB-lab.xml"), "<WorkParameterDB />");

        // WorkParamsDB-lab.xml beside the file is offered as "lab", and the file itself as
        // "default". When the middle argument is false, only "default" is listed.
        Assert.Equal(new[] { "default", "lab", "?" }, WorkParamsHelper.GetAvailWorkParams(file, true, true).Select(c => c.Key));
        Assert.Equal(new[] { "default" }, WorkParamsHelper.GetAvailWorkParams(file, false, true).Select(c => c.Key));
    }

    [Fact]
    public void AdaToothNumbersMapToFdiQuadrants()
    {
        // ADA 1 to 8 map to FDI 18 down to 11, 9 to 16 map to 21 up to 28, 17 to 24 map to 38 down
        // to 31, and 25 to 32 map to 41 up to 48. For example, ADA 1 gives 18 and ADA 32 gives 48.
        // ADA 33 is out of range and gives 0.
        Assert.Equal(new[] { 18, 11, 21, 28, 38, 31, 41, 48, 0 },
            new[] { 1, 8, 9, 16, 17, 24, 25, 32, 33 }.Select(I18nProvider.GetToothNumberFDI));
    }
}
