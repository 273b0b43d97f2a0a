/*
 * Finds and loads the scan files of one dental project by name. The constructor lists the
 * directory once, preferred extensions first. GetPart then builds file-name regexes in a fixed
 * order: names with tooth numbers, jaw names and tag-only names, each combined with registered,
 * preregistered and unregistered suffixes. After those come configured short standard names and
 * preparation or antagonist names, all tested against that list. The first matching file goes to
 * GetPartByName, which caches loaded parts by file name. It also records missing files and
 * ambiguous jaw assignments. Compiled regexes are kept in a static cache shared by all instances.
 */
using DentalConfig;
using SylaNex.DentalObjects.DentalCAD.Model;
using solverenScanManager;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace SylaNex.DentalObjects.DentalCAD.ToothPartServices
{

    public class  ToothPartProvider  {

        /// <summary>
        /// The matching between filename and path will be independent of what type of partis loaded.
        /// This avoids doubleloading with different partsTypes
        /// </summary>
        // string ist der Filename (Key of PathDictAllParts )
        private Dictionary<string, ToothPart> m_Parts = null;


        /// <summary>
        /// filename of every file in the directory.
        /// filenames would be either the whole path or without the path, depending on what was provided by the caller.
        /// </summary>
        private string[] m_Filenames = null;


        /// <summary>
        /// the name of the Project. We use only files starting with this name
        /// </summary>
        private string m_Projectname = null;

        /// <summary>
        /// Added to allow dynamic collecting of projects with problems.
        /// </summary>
        private List<string> m_ErrorFiles = null;

        /// <summary>
        /// Holds the reference to the settings.
        /// </summary>
        private IToothPartProiderSettings _Settings;

        /// <summary>
        /// Both extension patterns are built once in the constructor. The Force variant also
        /// accepts point-cloud extensions without the point-cloud module, and GetPart uses it for
        /// part types that can be used as point clouds without triangulation.
        /// </summary>
        private readonly string _SupportedMeshFileOrPointCloudModuleExtensionsRegExp;
        private readonly string _SupportedMeshFileOrPointCloudForceExtensionsRegExp;

        /// <summary>
        /// When set, GetPartByName returns null before any lookup, so every GetPart call ends in
        /// null.
        /// </summary>
        public bool m_forScanWizard;

        /// <summary>
        /// Provide access to the loaded parts. Read only
        /// </summary>
        public Dictionary<string, ToothPart> LoadedPartsByFileName
        {

            // Returns the internal dictionary itself, so it reflects parts loaded later.
            get { return m_Parts; }

        }

        /// <summary>
        /// Provide access to the loaded parts. Read only
        /// </summary>
        public List<ToothPart> LoadedParts
        {

            get
            {
                if (m_Parts == null)
                {
                    return new List<ToothPart>();
                }
                // Each call builds a new list, so the caller gets a snapshot of the parts loaded
                // so far.
                return new List<ToothPart>(m_Parts.Values);
            }

        }

        /// <summary>
        /// Once a file name is recorded here, GetPartByName returns null for it at once and does
        /// not check the disk again.
        /// </summary>
        private Dictionary<string, Exception> m_FailedToLoadParts = new Dictionary<string, Exception>();

        #region regex

        private string SupportedMeshFileExtensionsRegExp(bool forceToAllowLoadPoinCloudsEvenWithoutPointCloudModule)
        {
            // Point-cloud extensions are included when either the settings enable point clouds or
            // the caller forces them.
            return DentalConfig.ExtensionManager.GetSupportedMeshFileExtensionsRegExp(_Settings.LoadPointClouds || forceToAllowLoadPoinCloudsEvenWithoutPointCloudModule);
        }


        /// <summary>
        /// The number of rounds, currently six; valid round indices run from 0 to this value minus
        /// one.
        /// </summary>
        public static int ShortStandardFileNamesRelaxedNamingRounds => _ShortStandardFileNamesRelaxedNamingRounds.Length;

        /// <summary>
        /// Full configured names are tried before shortest names within each form. Exact matches
        /// come before beginning tags, and beginning tags before end tags.
        /// </summary>
        static readonly (bool useShortestName, ShortStandardFileNameForm form)[] _ShortStandardFileNamesRelaxedNamingRounds = new[] {
                    // strict scheme first:
                     (false, ShortStandardFileNameForm.Exact),
                     (true, ShortStandardFileNameForm.Exact),
                     (false, ShortStandardFileNameForm.BeginTag),
                     (false, ShortStandardFileNameForm.EndTag),
                     (true, ShortStandardFileNameForm.BeginTag),
                     (true, ShortStandardFileNameForm.EndTag)
                };


        /// <summary>
        /// Returns null when the round is a tag form and tag detection is off, or when the
        /// configured name for that jaw is empty. Callers skip such rounds.
        /// </summary>
        public static Regex GetShortStandardFileNamesRegEx(bool isUpper, string supportedMeshFileExtensionsRegExp, int relaxedNamingRound)
        {
            // Indices outside 0 to 5 throw ArgumentOutOfRangeException.
            ArgumentOutOfRangeException.ThrowIfNegative(relaxedNamingRound);
            ArgumentOutOfRangeException.ThrowIfGreaterThanOrEqual(relaxedNamingRound, ShortStandardFileNamesRelaxedNamingRounds);
            var settings = Config.ApplicationSettings;

            (bool useShortestName, ShortStandardFileNameForm form) = _ShortStandardFileNamesRelaxedNamingRounds[relaxedNamingRound];
            if (form != ShortStandardFileNameForm.Exact && !settings.AIDesignProjectDetectShortStandardFileNamesAlsoAsBeginningTagOrEndTag)
            {
                return null;
            }

            string exactShortStandardConfiguredNameEscapedWithoutPath, str;
            if (useShortestName)
            {
                str = isUpper ? settings.AIDesignProjectDetectShortStandardFileNamesShortestUpperJaw : settings.AIDesignProjectDetectShortStandardFileNamesShortestLowerJaw;
                if (string.IsNullOrEmpty(str))
                {
                    return null;
                }
                // Shortest names are escaped, so their characters match literally.
                exactShortStandardConfiguredNameEscapedWithoutPath = Regex.Escape(str);
            }
            else
            {
                // The full configured name is inserted without escaping, so its text acts as regex
                // syntax.
                exactShortStandardConfiguredNameEscapedWithoutPath = isUpper ? settings.AIDesignProjectDetectShortStandardFileNamesUpperJaw: settings.AIDesignProjectDetectShortStandardFileNamesLowerJaw;
                if (string.IsNullOrEmpty(exactShortStandardConfiguredNameEscapedWithoutPath))
                {
                    return null;
                }
            }

            // With a name N, Exact matches "N" plus an extension. BeginTag matches names like
            // "N_scan" and EndTag names like "scan-N", each with an extension. One of -, _ or
            // space must separate N from the rest.
            str = form switch
            {
                ShortStandardFileNameForm.Exact => $"^({exactShortStandardConfiguredNameEscapedWithoutPath}){supportedMeshFileExtensionsRegExp}",
                ShortStandardFileNameForm.BeginTag => $"^({exactShortStandardConfiguredNameEscapedWithoutPath}){_ShortStandardFileNamesSeparatorRegExp}.*{supportedMeshFileExtensionsRegExp}",
                _ => $"^.*{_ShortStandardFileNamesSeparatorRegExp}({exactShortStandardConfiguredNameEscapedWithoutPath}){supportedMeshFileExtensionsRegExp}",
            };

            try
            {
                return FileNameRegex(str);
            }
            catch (Exception ex) when (!useShortestName)
            {
                var settingName = isUpper ? nameof(settings.AIDesignProjectDetectShortStandardFileNamesUpperJaw) : nameof(settings.AIDesignProjectDetectShortStandardFileNamesLowerJaw);
                if (isUpper) // Upperjaw
                {
                    settings.AIDesignProjectDetectShortStandardFileNamesUpperJaw= null;
                }
                else // LowerJaw
                {
                    settings.AIDesignProjectDetectShortStandardFileNamesLowerJaw= null;
                }
                ErrorReporting.HandleException(new Exception($"Error creating regex for pattern: \"{str}\" from setting " + settingName, ex));
            }
            return null;
        }

        #region FileNameRegexCache
        /// <summary>
        /// Regexes are cached by pattern text and never removed. Lazy with ExecutionAndPublication
        /// compiles each pattern only once even when threads race in GetOrAdd.
        /// </summary>
        static Regex FileNameRegex(string patternWithoutProjectName)
        {
            return _FileNameRegexCache.GetOrAdd(patternWithoutProjectName, pattern =>
                new Lazy<Regex>(() => new Regex(pattern, _FileNameRegexOptions), LazyThreadSafetyMode.ExecutionAndPublication)).Value;
        }

        private static readonly ConcurrentDictionary<string, Lazy<Regex>> _FileNameRegexCache = new ConcurrentDictionary<string, Lazy<Regex>>();
        #endregion

        /// <summary>
        /// search all files in this directory for filenames that match the provided regex and return the first match
        /// Note: this function does not check if the requested filename is already loaded
        /// </summary>
        /// <param name="regex"></param>
        /// <param name="requireProjectNameAsPrefix"></param>
        /// <returns></returns>
        private string FindFileName(Regex regex, bool requireProjectNameAsPrefix = true)
        {
            // Files are scanned in constructor order, so the first hit has the preferred
            // extension. The stored entry is returned, which may include its path.
            foreach (string file in m_Filenames)
            {
                string fileName = Path.GetFileName(file);
                if (!requireProjectNameAsPrefix || fileName.StartsWith(m_Projectname, StringComparison.OrdinalIgnoreCase))
                {
                    // With the prefix required, the project name is matched case-insensitively and
                    // the regex sees only the rest. For example, project "P1" and file "P1-11.stl"
                    // give "-11.stl". Without the prefix, the regex sees the whole file name.
                    if (regex.IsMatch(fileName.AsSpan(requireProjectNameAsPrefix ? m_Projectname.Length : 0))) return file;
                }
            }

            return null;
        }


        private const string _ShortStandardFileNamesSeparatorRegExp = "[-_ ]";
        /// <summary>
        /// ExplicitCapture keeps plain parentheses from capturing. Matching ignores case
        /// independent of the current culture.
        /// </summary>
        private const RegexOptions _FileNameRegexOptions = RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture
            | RegexOptions.CultureInvariant;

        private enum ShortStandardFileNameForm {
                Exact,
            BeginTag,
                EndTag,
            }

        #endregion


        /// <summary>
        /// Raw preparation scans are preferred over pre-preparation scans, and those over any other
        /// preparation name, with antagonists last. Each entry is tried only when the caller passes
        /// its flag.
        /// </summary>
        static readonly (FileNameMatchingFlags flags, string regex)[] _PreparationAndAntagonistScanRounds = [
            (FileNameMatchingFlags.AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName_AllowPreparationScan, "Raw.*Preparation"),
            (FileNameMatchingFlags.AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName_AllowPreparationScan, "Pre.*Preparation"),
            (FileNameMatchingFlags.AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName_AllowPreparationScan, "Preparation"),
            (FileNameMatchingFlags.AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName_AllowAntagonist, "Antagonist"),
            ];

        /// <summary>
        /// Combinable options that narrow or widen which file names GetPart tries.
        /// </summary>
        [Flags]
        public enum FileNameMatchingFlags
        {
            None = 0,
            ExcludeFileNamesWithToothNumbers = 1,
            RestrictToFileNamesWithToothNumbers = 2,
            RestrictToFileNamesWithExactlyOneToothNumber = 4,
            AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName = 8,
            AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName_AllowAntagonist = 16,
            AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName_AllowPreparationScan = 32,
        }

        #region Constructors

        /// <summary>
        /// CTor used for other projects than the current one
        /// </summary>
        /// <param name="directory"></param>
        public ToothPartProvider(string directory, string projectname, List<string> errorfiles, IToothPartProiderSettings settings)
        {
            // Only null throws. An empty project name makes every file match the prefix test.
            if (projectname == null) throw new ArgumentNullException("projectname");
            m_Parts = new Dictionary<string, ToothPart>();
            m_Projectname = projectname;
            _Settings = settings;
            m_ErrorFiles = errorfiles; // keeps track of projects with problems.

            // Sorted descending by list position, so .ply comes before .obj, .stl and .off.
            // Extensions not in the list get -1 and come last. For example, "P-11.stl" and
            // "P-11.ply" both match, but the .ply file is found first.
            var prefer = new List<string>() { "*", ".off", ".stl", ".obj", ".ply" }; // if there are multiple files with the same name but different file types, we only want to consider one of them.
            var filePattern = "*.*";
            // Short standard names lack the project name, so the prefix filter on the directory
            // listing is applied only when that fallback is off.
            if (!settings.AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName && !string.IsNullOrEmpty(m_Projectname))
            {
                filePattern = m_Projectname + "*.*"; // reduce number of files to check for performance reasons
            }
            // The directory is listed only here, so files added later are not seen by this
            // instance.
            m_Filenames = Directory.GetFiles(directory, filePattern).OrderByDescending(f => prefer.IndexOf(Path.GetExtension(f).ToLowerInvariant())).ToArray(); // all files in this directory.

            _SupportedMeshFileOrPointCloudModuleExtensionsRegExp = SupportedMeshFileExtensionsRegExp(false);
            _SupportedMeshFileOrPointCloudForceExtensionsRegExp = SupportedMeshFileExtensionsRegExp(true);
        }

        /// <summary>
        /// returns the ToothPart from a filename by loading it if not allready done or null at failure
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public ToothPart GetPartByName(string filename, ToothPartType type, int toothNumber, bool setAsUnregistered, bool forbidAsync = false)
        {
            if (m_forScanWizard) return null; // Everywhere a null will be returned, it will try to fallback with a different stratgy. Therofore this will never happen.


            if (m_FailedToLoadParts.ContainsKey(filename))
            {
                return null;
            }

            // Parts are cached by the exact file name string, whatever the part type or tooth
            // number of the later request.
            if (m_Parts.ContainsKey(filename)) // part allready loaded
            {
                var loadedPart = m_Parts[filename];
                foreach (Tooth tt in loadedPart.Teeth)
                {
                    bool? cachedToothIsInUpperJaw = tt.IsUpper;
                    bool? curPartIsInUpperJaw = ToothServices.TOOTH_NUMBER_IS_UPPER_JAW(toothNumber);
                    if (curPartIsInUpperJaw.HasValue && cachedToothIsInUpperJaw.HasValue && cachedToothIsInUpperJaw != curPartIsInUpperJaw &&
                        type != ToothPartType.BiteRegister && type != ToothPartType.AestheticPlate && type != ToothPartType.ExtraBiteRegister)  // The "BiteRegister"  can contain the teeth of both jaws and matches therefore in more cases than it should be. All other parts get sure if the jaw matches.
                    {
                        // For example, a cached file holding an upper-jaw tooth, requested for a
                        // lower-jaw tooth number, is rejected as ambiguous.
                        m_ErrorFiles.Add("AmbiguousJawAssignment " + filename);
                        return null; // ambigous Data
                    }
                }

                return loadedPart;
            }

            #region fileExistPLausibility
            if (filename == null || !File.Exists(filename))
            {
                // Recording the miss makes the next request for this name return at the
                // failed-parts check.
                m_FailedToLoadParts[filename] = new FileNotFoundException(filename);
                m_ErrorFiles.Add("ErrorLoadingFile " + filename);
                return null;
            }
            #endregion

            ToothPart part = null;


            forbidAsync = true;
            if (!_Settings.DentalProjectLoadToothPartsAsync || forbidAsync)
            {
                part = new ToothPart(type, filename);
                if (part == null)
                {
                    throw new Exception("ToothPart null for unknown reason");
                }
            }

            // GetPart passes true for matches from the preregistered and unregistered rounds.
            if (setAsUnregistered)
            {
                part.IsUnregistered = true;
            }
            else if (File.Exists(Path.GetDirectoryName(filename) + "\\" + Path.GetFileNameWithoutExtension(filename) + "-unregistered" + Path.GetExtension(filename)) ||
                File.Exists(Path.GetDirectoryName(filename) + "\\" + Path.GetFileNameWithoutExtension(filename) + "-preregistered" + Path.GetExtension(filename)))
            {
                part.IsUnregistered = false;
            }

            // The name was not in the cache, as checked above, so Add cannot meet a duplicate key.
            m_Parts.Add(filename, part);
            return part;
        }

        #endregion


        /// <summary>
        /// Uses the same part type whether the match is a single-tooth or a multi-tooth file.
        /// </summary>
        public ToothPart GetPart(int toothNumber, string tag, ToothPartType partType, bool excludeScansWithToothNumbers, bool forbidAsync = false) =>
            GetPart(toothNumber, tag, partType, partType, excludeScansWithToothNumbers, forbidAsync);

        public ToothPart GetPart(int toothNumber, string tag, ToothPartType partType) => GetPart(toothNumber, tag, partType, partType, false, false);

        public ToothPart GetPart(int toothNumber, string tag, ToothPartType partTypeIfSingleToothFile, ToothPartType partTypeIfMultipleToothFile) => GetPart(toothNumber, tag, partTypeIfSingleToothFile, partTypeIfMultipleToothFile, false, false);


        /// <summary>
        /// Maps the boolean exclusion to the ExcludeFileNamesWithToothNumbers flag before
        /// delegating to the main overload.
        /// </summary>
        public ToothPart GetPart(int toothNumber, string tag, ToothPartType partTypeIfSingleToothFile, ToothPartType partTypeIfMultipleToothFile, bool excludeScansWithToothNumbers, bool forbidAsync = false) => GetPart(toothNumber, tag, partTypeIfSingleToothFile, partTypeIfMultipleToothFile, excludeScansWithToothNumbers ? FileNameMatchingFlags.ExcludeFileNamesWithToothNumbers : FileNameMatchingFlags.None, forbidAsync);


        /// <summary>
        /// Returns the first file that matches in this order: tooth-number names, jaw names,
        /// tag-only names, then the flagged fallbacks. Returns null when none matches or the
        /// matched file fails to load.
        /// </summary>
        public ToothPart GetPart(int toothNumber, string tag, ToothPartType partTypeIfSingleToothFile, ToothPartType partTypeIfMultipleToothFile, FileNameMatchingFlags flags, bool forbidAsync = false)
        {

            bool excludeFileNamesWithToothNumbers = flags.HasFlag(FileNameMatchingFlags.ExcludeFileNamesWithToothNumbers);
            // The choice of extension pattern depends only on the single-tooth part type, even for
            // matches of multi-tooth files.
            var SupportedMeshFileOrPointCloudModuleExtensionsRegExp = ToothPartTypeCollection.ToothPartsThatCanBeUsedAsPointCloudWithoutTriangulation.Contains(partTypeIfSingleToothFile) ?
                _SupportedMeshFileOrPointCloudForceExtensionsRegExp :
                _SupportedMeshFileOrPointCloudModuleExtensionsRegExp;
            string tooth = toothNumber.ToString();

            if (!excludeFileNamesWithToothNumbers)
            {

                // Four rounds add no suffix, then "-registered", "-preregistered" and
                // "-unregistered" after the tag. An empty tag adds no dash of its own.
                for (int i = 0; i <= 3; i++)
                {
                    string tagExt = tag == "" ? "" : "-" + tag;
                    if (i == 1)
                    { tagExt += "-registered"; }
                    else if (i == 2)
                    { tagExt += "-preregistered"; }
                    else if (i == 3)
                    { tagExt += "-unregistered"; }

                    #region determined by filename: FileSeperatedForTeeth


                    //Try to find a singleTooth File
                    string filteredfilename = FindFileName(FileNameRegex("^-" + tooth + tagExt + SupportedMeshFileOrPointCloudModuleExtensionsRegExp), true);

                    // The single-tooth pattern matches the project name followed by "-11-prep" and
                    // an extension, here for tooth 11 with tag "prep" in the first round.
                    if (filteredfilename != null)
                    {
                        return GetPartByName(filteredfilename, partTypeIfSingleToothFile, toothNumber, i >= 2, forbidAsync);
                    }
                    else if (!flags.HasFlag(FileNameMatchingFlags.RestrictToFileNamesWithExactlyOneToothNumber))
                    // find a file with multiple teeth (and maybe a dash "-" at the peginning, and multiple dashes between the teeth
                    {
                        // Optional groups of other tooth numbers may come before and after the
                        // tooth. For example, "P-11-12-13-prep.stl" matches for tooth 12. Teeth
                        // above 99 use three-digit groups.
                        string leadingZeros = (toothNumber > 99) ? "(-[0-9]{3})*" : "(-[0-9]{2})*";
                        string filteredfilename2 = FindFileName(FileNameRegex("^" + leadingZeros + "-" + tooth + leadingZeros + tagExt + SupportedMeshFileOrPointCloudModuleExtensionsRegExp), true);

                        if (filteredfilename2 != null)
                        {
                            return GetPartByName(filteredfilename2, partTypeIfMultipleToothFile, toothNumber, i >= 2, forbidAsync);
                        }
                    }

                    #endregion
                }
            }


            // This loop also runs when names with tooth numbers are excluded, so jaw and tag-only
            // files remain reachable.
            for (int i = 0; i <= 3; i++)
            {
                string tagExt = tag == "" ? "" : "-" + tag;
                if (i == 1)
                { tagExt += "-registered"; }
                else if (i == 2)
                { tagExt += "-preregistered"; }
                else if (i == 3)
                { tagExt += "-unregistered"; }


                #region determined by upper and lower Jaw; multiple teeth in one file

                if (!flags.HasFlag(FileNameMatchingFlags.RestrictToFileNamesWithToothNumbers)
                    && !flags.HasFlag(FileNameMatchingFlags.RestrictToFileNamesWithExactlyOneToothNumber)
                )
                {
                    bool? curPartIsInUpperJaw = ToothServices.TOOTH_NUMBER_IS_UPPER_JAW(toothNumber);
                    // A tooth number not assigned to either jaw skips the jaw file and goes
                    // straight to the tag-only name.
                    if (curPartIsInUpperJaw.HasValue)
                    {
                        string jawName = curPartIsInUpperJaw.Value ? "upperjaw" : "lowerjaw";
                        // Matches the project name followed by "-upperjaw" or "-lowerjaw", then
                        // the tag suffix and an extension.
                        string str = FindFileName(FileNameRegex("^-" + jawName + tagExt + SupportedMeshFileOrPointCloudModuleExtensionsRegExp), true);
                        if (str != null)
                        {
                            return GetPartByName(str, partTypeIfMultipleToothFile, toothNumber, i >= 2, forbidAsync);
                        }
                    }

                    // Matches the project name followed only by the tag suffix. With an empty tag
                    // in the first round, this is the bare project name plus an extension.
                    string str2 = FindFileName(FileNameRegex("^" + tagExt + SupportedMeshFileOrPointCloudModuleExtensionsRegExp), true);
                    if (str2 != null)
                    {
                        return GetPartByName(str2, partTypeIfMultipleToothFile, toothNumber, i >= 2, forbidAsync);
                    }
                }
                
                #endregion
            }

            // nothing found? now try to find preparations etc. some non standard file with other names

            if (flags.HasFlag(FileNameMatchingFlags.AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName))
            {
                // The constructor lists only files with the project prefix unless the settings
                // allow the fallback, so the flag alone cannot find short names.
                Trace.Assert(_Settings.AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName, "ToothPartProvider.GetPart: AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName must be true in _Settings to use FileNameMatchingFlags.AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName");
            }

            // Short-name and preparation fallbacks apply only to antagonist, unsegmented-jaw and
            // healthy-tooth parts. They also require an empty or jaw-related tag.
            if (flags.HasFlag(FileNameMatchingFlags.AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName) &&
                (partTypeIfMultipleToothFile == ToothPartType.Antagonist || partTypeIfMultipleToothFile == ToothPartType.UnsegmentedJaw || partTypeIfMultipleToothFile == ToothPartType.HealthyTooth))
            {
                if (tag == "" || tag == "lowerjaw" || tag == "upperjaw" || tag == "antagonist"
                    )
                {
                    bool? curPartIsInUpperJaw = ToothServices.TOOTH_NUMBER_IS_UPPER_JAW(toothNumber);
                    if (curPartIsInUpperJaw.HasValue)
                    {
                        // Rounds whose configuration is off or empty produce a null regex and are
                        // skipped.
                        for (int rn = 0; rn < ShortStandardFileNamesRelaxedNamingRounds; rn++) // perfer exact first and from left, then exact and from right, then others.
                        {
                            var filenameOnlyRegex = GetShortStandardFileNamesRegEx(curPartIsInUpperJaw.Value, SupportedMeshFileOrPointCloudModuleExtensionsRegExp, rn);
                            if (filenameOnlyRegex == null)
                            {
                                continue;
                            }

                            // Short standard names have no project prefix, so the regex is tested
                            // against the whole file name.
                            string filteredfilename = FindFileName(regex: filenameOnlyRegex, requireProjectNameAsPrefix: false);
                            if (filteredfilename != null)
                            {
                                // Fallback matches are never forced to unregistered; only the
                                // sibling-file check in GetPartByName can change that flag.
                                return GetPartByName(filteredfilename, partTypeIfMultipleToothFile, toothNumber, false, forbidAsync);
                            }
                        }

                        foreach ((var included, string regex) in _PreparationAndAntagonistScanRounds)
                        {
                            if (flags.HasFlag(included))
                            {
                                // For example, "Raw.*Preparation" matches names like
                                // "rawscan_preparation.stl", since matching ignores case.
                                var finalRegEx = FileNameRegex("^.*" + regex + ".*" + SupportedMeshFileOrPointCloudModuleExtensionsRegExp);
                                if (finalRegEx != null)
                                {
                                    string str = FindFileName(finalRegEx, requireProjectNameAsPrefix: false);
                                    if (str != null)
                                    {
                                        return GetPartByName(str, partTypeIfMultipleToothFile, toothNumber, false, forbidAsync);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Every strategy failed or was excluded by the flags.
            return null;
        }

    }
}
