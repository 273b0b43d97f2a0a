using System.Text.RegularExpressions;

namespace DentalConfig
{
    /// <summary>
    /// Reads the build-system string of a build ("..., Build System, ..., BranchName: release3.2, ...").
    /// </summary>
    public static class AppHelper
    {
        private static string BranchName(string buildSystemString)
        {
            var m = Regex.Match(buildSystemString ?? "", @"BranchName:\s*([^,\s]+)");
            return m.Success ? m.Groups[1].Value.ToLowerInvariant() : null;
        }

        public static bool _BuildInfo_CheckIfBuildsystemWasUsed(string buildSystemString)
        {
            return (buildSystemString ?? "").Contains("Build System") && BranchName(buildSystemString) != null;
        }

        /// <summary> A release branch (release3.2), or with testBranch a release-test branch (release3.2-test). </summary>
        public static bool _BuildInfo_CheckForReleaseBranch(bool testBranch, string buildSystemString)
        {
            string branch = BranchName(buildSystemString);
            return branch != null && branch.StartsWith("release") && branch.Contains("test") == testBranch;
        }

        /// <summary> A review branch (review...), or with testBranch a review-test branch. </summary>
        public static bool _BuildInfo_CheckForReviewBranch(bool testBranch, string buildSystemString)
        {
            string branch = BranchName(buildSystemString);
            return branch != null && branch.StartsWith("review") && branch.Contains("test") == testBranch;
        }
    }
}
