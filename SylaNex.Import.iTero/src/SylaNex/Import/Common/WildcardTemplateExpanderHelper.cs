using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SylaNex.Import.Common
{
    /// <summary>
    /// Expands a wildcard template such as "*itero_export*_v%{si01:supportedVersion}.xml" with the
    /// values of a substitute list "Name|Value|Name|Value..." into one wildcard per value, and
    /// tells whether a file name matches any of them.
    /// </summary>
    public class WildcardTemplateExpanderHelper
    {
        public const string KEY_PROCEDURE_RX_ONLY = "ProcedureRX|50";
        public const string KEY_CASE_TYPE_ONLY = "CaseTypeRX";

        /// <summary>
        /// The helper for all supported versions; set by the plug-in start.
        /// </summary>
        public static WildcardTemplateExpanderHelper Default { get; set; }

        private static readonly Regex _variable = new Regex(@"%\{[^}]*\}");
        private readonly List<Regex> _patterns;

        public WildcardTemplateExpanderHelper(string template, string substitute)
        {
            var parts = (substitute ?? "").Split('|');
            // odd positions hold the values, even positions their names
            Wildcards = Enumerable.Range(0, parts.Length / 2)
                .Select(i => _variable.Replace(template, parts[2 * i + 1].Trim()))
                .Distinct()
                .ToList();
            _patterns = Wildcards
                .Select(w => new Regex("^" + Regex.Escape(w).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase))
                .ToList();
        }

        public IList<string> Wildcards { get; private set; }

        public bool IsFileMatching(string fileName)
        {
            return fileName != null && _patterns.Any(p => p.IsMatch(fileName));
        }
    }
}
