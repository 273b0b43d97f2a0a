using System;
using SylaNex;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.DataAccess.Model;
using DentalConfig.Utils;
using SylaNex.DentalObjects.Utils;

namespace SylaNexStart;

public static partial class Program
{
    /// <summary>
    /// Loads the work-parameter definitions (setting WorkParamsDB) as the program's default work parameters and
    /// prints how many work types and materials they define, or why they could not be read.
    /// </summary>
    private static bool LoadWorkParams()
    {
        string file = Config.ApplicationSettings.WorkParamsDB;
        try
        {
            WorkParamsInfo.Default = WorkParamsInfoHelper.FromFile(file, false, false);
            var daoFactory = DAOFactory.CreateFromWorkParams(WorkParamsInfo.Default);
            Console.WriteLine("Work parameters: " + file);
            Console.WriteLine("  work types: " + daoFactory.WorkTypeDAO.GetItems().Count + ", materials: " + daoFactory.MaterialDAO.GetItems().Count);
            return true;
        }
        catch (Exception ex)
        {
            Console.WriteLine("Work parameters could not be read from " + file + ": " + ex.GetExceptionMessageIncludingInnerExceptions());
            return false;
        }
    }
}
