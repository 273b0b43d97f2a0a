/*
 * Chooses a display color for a model file. It takes the first configured mapping whose regex
 * matches the file name and, where required, finds another file that matches a second regex. That
 * other file must also contain every tooth number found in the file's name. The mapping's keyword
 * is then resolved through the color provider.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SylaNex.WebView
{
    public class _3DPreviewConfigurationHelper
    {
        private _3DPreviewConfiguration _config;
        private DentalConfig.IColorProvider _colorProvider;

        public _3DPreviewConfigurationHelper(_3DPreviewConfiguration config, DentalConfig.IColorProvider colorProvider)
        {
            this._config = config;
            _colorProvider = colorProvider;
        }
        /// <summary>
        /// The regexes are unanchored, so they match anywhere in the name without its extension.
        /// Mapping order decides between candidates. The method returns null for a null
        /// configuration, when nothing matches, or when the matching mapping has an empty keyword.
        /// </summary>
        public DentalConfig.ColorDefinition GetData(string fileName, List<string> otherFilenames)
        {
            var mapping = _config?.ColorMappings?.FirstOrDefault(cm =>
                cm.FileNameRegex is not null
                && Regex.IsMatch(Path.GetFileNameWithoutExtension(fileName), cm.FileNameRegex)
                && (string.IsNullOrEmpty(cm.RequiresAnotherFileNameWithAtLeastTheSameTeethRegex) 
                    || (otherFilenames is not null
                        && otherFilenames.Any(otherFileName =>
                            Regex.IsMatch(Path.GetFileNameWithoutExtension(otherFileName), cm.RequiresAnotherFileNameWithAtLeastTheSameTeethRegex)
                                && OtherFilenameHasAllTeethFromFileName(filename: fileName, otherFilename: otherFileName))))
                );

            var colorKeyword = mapping?.ColorKeyword;
            if (string.IsNullOrEmpty(colorKeyword))
                return null;
            return _colorProvider.GetColorDefinition(colorKeyword);
        }
        /// <summary>
        /// A file with no tooth numbers passes against any other file, because All is true on an
        /// empty list.
        /// </summary>
        internal static bool OtherFilenameHasAllTeethFromFileName(string filename, string otherFilename)
        {
            var toothNumbersInOtherFilename = ExtractToothNumbersFromFilename(otherFilename);
            return ExtractToothNumbersFromFilename(filename).All(tn =>
                toothNumbersInOtherFilename.Contains(tn));
        }
        /// <summary>
        /// Finds two-digit numbers whose first digit is 1–4 and second is 1–8, each standing
        /// between hyphens. The lookarounds do not use up the hyphens, so "scan-11-12-up" gives
        /// ["11", "12"], while "scan-19-up" gives nothing.
        /// </summary>
        internal static List<string> ExtractToothNumbersFromFilename(string filename)
        {
            return Regex.Matches(Path.GetFileNameWithoutExtension(filename), @"(?<=-)([1-4][1-8])(?=-)").Select(m => m.Value).ToList();
        }
    }
}
