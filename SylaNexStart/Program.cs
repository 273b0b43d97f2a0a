namespace SylaNexStart;

/// <summary>The program's start: loads the settings, opens the database and starts the parts.</summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("SylaNex");
        return 0;
    }
}
