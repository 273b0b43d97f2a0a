/*
 * Fills a placeholder in a command line with a value fetched on demand, or deletes the whole
 * argument carrying it when the value is null or empty. One regex finds the placeholder, notes
 * whether quotes surround it, and is reused to remove a `/name=placeholder` argument.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace SylaNex.DentalObjects.Utils
{
    public static class CommandLineUtility
    {
        public static void SubstitutePlaceholderOrRemoveArgument(ref string commandLine, string placeholder, Func<string> valueProvider)
        {
            if(commandLine == null)
                throw new ArgumentNullException(nameof(commandLine));
            if(placeholder == null)
                throw new ArgumentNullException(nameof(placeholder));
            if(valueProvider == null)
                throw new ArgumentNullException(nameof(valueProvider));

            // Alternation tries the quoted form first, so group 1 succeeds only when the
            // placeholder sits inside single or double quotes.
            var pattern = @"[""']("+placeholder+ @")[""']|" + placeholder;

            var match = Regex.Match(commandLine, pattern);
            if (match is {Success: true})
            {
                // The provider runs only when the placeholder is actually present.
                var value = valueProvider();
                if (!string.IsNullOrEmpty(value))
                {
                    if (match.Groups[1].Success)
                    {
                        // Quotes around the placeholder make the value's own quotes redundant, so
                        // `/o="%P"` with `"a b"` becomes `/o="a b"`.
                        if (IsValueQuoted(value))
                        {
                            value = value.Trim('\'', '"');
                        }
                    }
                    else if (value.Any(char.IsWhiteSpace) && !IsValueQuoted(value))
                    {
                        // A bare placeholder whose value contains whitespace gets quoted so it
                        // stays one argument.
                        value = "\"" + value + "\"";
                    }

                    commandLine = commandLine.Replace(placeholder, value);
                }
                // remove the placeholder and argument from commandline
                else
                {
                    // Also eats the whitespace before a switch such as ` /Out = "%P"`, so no
                    // double space remains.
                    var argumentPattern = @"\s*/[A-Za-z_][A-Za-z0-9_]*\s*=\s*(" + pattern + ")";
                    commandLine = Regex.Replace(commandLine, argumentPattern, "");
                }
            }
            
            bool IsValueQuoted(string s)
            {
                return (s.StartsWith('"') && s.EndsWith('"')) || (s.StartsWith('\'') && s.EndsWith('\''));
            }
        }
    }
}
