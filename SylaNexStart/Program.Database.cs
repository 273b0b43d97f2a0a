using SylaNex;
using SylaNex.DataAccess;
using SylaNex.DataAccess.Model;

namespace SylaNexStart;

public static partial class Program
{
    /// <summary>
    /// Opens the database named by the settings (a missing SQLite file is created with the schema)
    /// and makes sure the default laboratory (id 0) exists. Says where the database is and that it
    /// is ready, or why it is not.
    /// </summary>
    private static bool OpenDatabase()
    {
        var settings = Config.ApplicationSettings;
        if (settings.SQLSettings == null)
        {
            settings.SQLSettings = SQLSettings.CreateDefaultSettings(settings.DataStoragePath);
        }
        string dbFile = settings.SQLSettings.DataSourceString;
        if (dbFile != null)
        {
            bool exists = File.Exists(dbFile);
            Console.WriteLine("Database: " + Path.GetFullPath(dbFile) + (exists ? "" : " (new, creating the schema)"));
            if (!exists)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dbFile)));
            }
        }
        else
        {
            Console.WriteLine("Database: " + settings.SQLSettings.ConnectionStringUnconfidentiallyFilteredForStatistics);
        }

        HibernateUtil util = HibernateUtil.InitializeAsync(new DatabaseProgressNotifier()).GetAwaiter().GetResult();
        if (!util.IsInitialized)
        {
            Console.Error.WriteLine("Database not ready: " + util.LastError);
            return false;
        }

        try
        {
            // As LabModel.CreateDefaultLab: practices and technicians without a laboratory belong to lab 0.
            if (DAOFactory.LaboratoryDAO.GetItem(0) == null)
            {
                DAOFactory.LaboratoryDAO.Save(new Laboratory
                {
                    LaboratoryId = 0,
                    LaboratoryName = "Default",
                    LaboratoryLanguage = "de",
                    LaboratoryAddress = new Address { Country = "de" }
                });
                Console.WriteLine("Database: default laboratory created");
            }
            Console.WriteLine("Database ready: {0} laboratories, {1} practices, {2} treatments",
                DAOFactory.LaboratoryDAO.GetItems().Count, DAOFactory.PracticeDAO.GetItems().Count, DAOFactory.TreatmentDAO.GetItems().Count);
            return true;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine("Database not ready: " + SylaNex.DentalObjects.Utils.Utils.ExpandExceptionMessage(ex));
            return false;
        }
    }

    /// <summary>
    /// Prints the progress of a long-running schema update.
    /// </summary>
    private sealed class DatabaseProgressNotifier : IDatabaseInitializationNotifier
    {
        public void OnLongRunningUpdateExpected() => Console.WriteLine("Database: a long-running update (index creation) is expected");
        public void OnLongRunningUpdateStarted() => Console.WriteLine("Database: updating the schema, please wait...");
        public void OnLongRunningUpdateFinished() => Console.WriteLine("Database: schema update finished");
    }
}
