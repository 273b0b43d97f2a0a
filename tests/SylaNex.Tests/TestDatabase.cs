using SylaNex.DataAccess;
using SylaNex.DataAccess.Model;
using Xunit;

namespace SylaNex.Tests;

/// <summary>
/// Points the settings at a fresh SQLite file in a temp folder and opens it with HibernateUtil.
/// HibernateUtil starts once per process, so all tests of a run share this one database: a test
/// that needs its own numbering takes a laboratory of its own (NewLaboratory). Tests that use the
/// database join the collection <see cref="Collection"/>, so they run one after another.
/// </summary>
public static class TestDatabase
{
    public const string Collection = "Database";

    private static readonly object _lock = new();
    private static string _file;
    private static int _labCount;

    /// <summary>
    /// The database file; opens (creates) it on first use.
    /// </summary>
    public static string File
    {
        get
        {
            lock (_lock)
            {
                if (_file == null)
                {
                    _file = Open();
                }
                return _file;
            }
        }
    }

    private static string Open()
    {
        string dir = Path.Combine(Path.GetTempPath(), "SylaNexTests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, SQLSettings.DefaultDBFileName);
        var settings = Config.ApplicationSettings;
        settings.UnitTestMode = true;
        settings.DataStoragePath = dir;
        settings.SQLSettings = new SQLSettings
        {
            ConnectionString = SQLSettings.GetConnectionString(file),
            SQLDialect = "NHibernate.Dialect.SQLiteDialect",
            DriverClass = "NHibernate.Driver.SQLite20Driver"
        };
        HibernateUtil util = HibernateUtil.InitializeAsync().GetAwaiter().GetResult();
        if (!util.IsInitialized)
        {
            throw new InvalidOperationException(util.LastError);
        }
        // The default laboratory, as the start creates it.
        DAOFactory.LaboratoryDAO.Save(new Laboratory { LaboratoryId = 0, LaboratoryName = "Default", LaboratoryLanguage = "de" });
        return file;
    }

    /// <summary>
    /// Saves a new laboratory with the next free id.
    /// </summary>
    public static Laboratory NewLaboratory()
    {
        _ = File;
        var lab = new Laboratory { LaboratoryName = "Test lab " + Interlocked.Increment(ref _labCount), LaboratoryLanguage = "de" };
        DAOFactory.LaboratoryDAO.Save(lab);
        return lab;
    }
}

[CollectionDefinition(TestDatabase.Collection, DisableParallelization = true)]
public class TestDatabaseCollection
{
}
