namespace SylaNexStart;

/// <summary>
/// The program's start: loads the settings, opens the database, loads the work-parameter definitions and
/// starts the parts. Each part's start-up lives in a Program.&lt;Part&gt;.cs file of this partial class.
/// </summary>
public static partial class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("SylaNex");
        if (!LoadSettings() || !SylaNex.Config.VerifyAccessRightsCADDataDir() || !OpenDatabase() || !LoadWorkParams())
        {
            return 1;
        }
        if (args.Length > 0)
        {
            return ImportDentalProject(args[0]);
        }
        RunITeroImport();
        return 0;
    }
}
