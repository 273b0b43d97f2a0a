using System;
using System.Text.RegularExpressions;

namespace DentalConfig.Lookup
{
    /// <summary>
    /// Replaces %NAME% in a text with the value that its lookup finds for NAME; names without a value stay as they are.
    /// </summary>
    public class VariableSubstitutor
    {
        private static readonly Regex _variable = new Regex("%([^%;=\\s]+)%");

        /// <summary> Environment variables of the process (the settings set SITEDATASTORAGEPATH on loading). </summary>
        public static readonly VariableSubstitutor Environment = new VariableSubstitutor(System.Environment.GetEnvironmentVariable);

        /// <summary>
        /// A name that is a registry path (HKEY_...\key\value) is read from the registry on Windows, any other name from the
        /// environment.
        /// </summary>
        public static readonly VariableSubstitutor RegistryOrEnvironment = new VariableSubstitutor(ReadRegistryOrEnvironment);

        private readonly Func<string, string> _lookup;

        public VariableSubstitutor(Func<string, string> lookup)
        {
            _lookup = lookup;
        }

        public string Replace(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return _variable.Replace(text, m => _lookup(m.Groups[1].Value) ?? m.Value);
        }

        private static string ReadRegistryOrEnvironment(string name)
        {
            int lastSeparator = name.LastIndexOf('\\');
            if (OperatingSystem.IsWindows() && name.StartsWith("HKEY_", StringComparison.OrdinalIgnoreCase) && lastSeparator > 0)
            {
                return Microsoft.Win32.Registry.GetValue(name.Substring(0, lastSeparator), name.Substring(lastSeparator + 1), null)?.ToString();
            }
            return System.Environment.GetEnvironmentVariable(name);
        }
    }
}
