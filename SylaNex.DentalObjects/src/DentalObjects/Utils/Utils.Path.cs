using System.IO;

namespace SylaNex.DentalObjects.Utils;

public static partial class Utils
{
    /// <summary>
    /// False when the path holds a character that is invalid in a path or a file name; null counts as valid (no path).
    /// </summary>
    public static bool IsValidPath(string path)
    {
        return path == null || (path.IndexOfAny(Path.GetInvalidPathChars()) < 0 && path.IndexOfAny(Path.GetInvalidFileNameChars()) < 0);
    }
}
