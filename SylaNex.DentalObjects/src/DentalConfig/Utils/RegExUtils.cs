using System.Text.RegularExpressions;

namespace DentalConfig.Utils
{
    public static class RegExUtils
    {
        /// <summary> Replaces every match with the replacement as it stands ($ is no substitution). </summary>
        public static string ReplaceWithLiteral(Regex regex, string input, string replacement)
        {
            return regex.Replace(input, m => replacement);
        }
    }
}
