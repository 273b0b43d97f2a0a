/*
 * Gives shared static access to the application settings, the translation, colour, icon and
 * culture providers, and file-system helpers. A derived class must assign the settings provider;
 * the other providers are created once, when the type is first used. The permission checks try the
 * real access and turn I/O, access, argument or not-supported exceptions into false, logging them
 * unless asked not to. The path helpers build on Path.GetRelativePath and count ".." segments to
 * decide whether a relative path is used.
 */
using System;
using System.IO;
using log4net;

namespace DentalConfig
{
    /// <summary>
    /// Shared configuration: the application settings, the translations and file-system helpers.
    /// </summary>
    public abstract class ConfigBase
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ConfigBase));

        /// <summary>
        /// Only derived classes assign this, so ApplicationSettings is null until one does;
        /// ColorProvider reads ConfigDir through it on its first lookup.
        /// </summary>
        protected static ApplicationSettingsProviderBase _ApplicationSettingsProviderBase;

        public static ApplicationSettingsProviderBase ApplicationSettings
        {
            get { return _ApplicationSettingsProviderBase; }
        }

        public static I18nProvider Translation { get; } = new I18nProvider();

        public static ColorProvider ColorParams { get; } = new ColorProvider();

        public static IconProvider Icon { get; } = new IconProvider();

        public static CultureProvider CultureProvider { get; } = new CultureProvider();

        public static bool Is64Bit
        {
            get { return Environment.Is64BitProcess; }
        }

        public static bool CheckDirectoryReadPermission(string dir, bool logErrorMessage = true)
        {
            return Check(() => Directory.GetFileSystemEntries(dir), dir, logErrorMessage);
        }

        /// <summary> Writes and deletes a probe file in the directory. </summary>
        public static bool CheckDirectoryWritePermissions(string dir, bool logErrorMessage = true)
        {
            // A GUID in the name keeps concurrent probes from clashing with each other or
            // overwriting an existing file.
            string probe = Path.Combine(dir, "~write-probe-" + Guid.NewGuid().ToString("N") + ".tmp");
            return Check(() => { File.WriteAllBytes(probe, new byte[0]); File.Delete(probe); }, dir, logErrorMessage);
        }

        public static bool CheckReadPermission(string file, bool logErrorMessage = true)
        {
            // FileMode.Open makes a missing file return false, since FileNotFoundException is an
            // IOException; FileShare.ReadWrite lets the check pass while another handle has the
            // file open.
            return Check(() => new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite).Dispose(), file, logErrorMessage);
        }

        public static bool CheckWritePermissions(string file, bool logErrorMessage = true)
        {
            return Check(() => new FileStream(file, FileMode.Open, FileAccess.Write, FileShare.ReadWrite).Dispose(), file, logErrorMessage);
        }

        private static bool Check(Action access, string path, bool logErrorMessage)
        {
            try
            {
                access();
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                if (logErrorMessage)
                {
                    _logger.Error("No access to " + path, ex);
                }
                return false;
            }
        }

        /// <summary>
        /// The path relative to dir when it lies below dir or at most maxLevelsUp folders above it, else the path unchanged.
        /// </summary>
        public static string MakePathRelativeToOrReturnOriginal(string path, string dir, int maxLevelsUp)
        {
            string relative = Path.GetRelativePath(dir, path);
            // For a path on another root, such as a different drive, GetRelativePath returns a
            // rooted path, so the path comes back unchanged.
            if (Path.IsPathRooted(relative))
            {
                return path;
            }
            int levelsUp = 0;
            // Example: path C:\a\x.txt and dir C:\a\b\c give "..\..\x.txt", so levelsUp is 2; with
            // maxLevelsUp 1 the original path is returned.
            foreach (var part in relative.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
            {
                if (part == "..") levelsUp++;
            }
            return levelsUp <= maxLevelsUp ? relative : path;
        }

        /// <summary> Makes the path relative to dir and returns true when it lies below dir; else leaves it unchanged. </summary>
        public static bool MakePathRelativeTo(ref string path, string dir)
        {
            string relative = MakePathRelativeToOrReturnOriginal(path, dir, 0);
            // "." means the path is dir itself, which does not count as lying below it.
            if (relative == path || relative == ".")
            {
                return false;
            }
            path = relative;
            return true;
        }

        /// <summary> A UNC path (\\server\share or //server/share). </summary>
        public static bool PathIsNetworkPath(string path)
        {
            return !string.IsNullOrEmpty(path) && (path.StartsWith(@"\\") || path.StartsWith("//"));
        }
    }
}
