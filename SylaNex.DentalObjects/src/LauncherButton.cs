/*
 * Describes a menu button that launches an external program, read from XML. Its ExecPath is turned
 * into a resolved command path and a parameter string, and regex checks on the sanitised
 * parameters tell whether launching needs a treatment file or implant planning info.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using SylaNex;
using DentalConfig.Utils;

namespace SylaNex
{
    public class LauncherButton : StartButton
    {
        public string Caption { get; set; }
        public string Icon { get; set; }
        
        /// <summary>
        /// Separate setting to preserve the possibility to
        /// show the default icon for plugin button
        /// instead using the program-icon
        /// when menu is combined with plugin menu.
        /// </summary>
        public bool? UseIconAsBackground { get; set; }
        public LauncherButtonSingletonOptions Singleton { get; set; }

        [XmlAttribute]
        public bool IsAlwaysActive { get; set; }
		
        public bool? UseShellExecute { get; set; }
        

        public ExecPath ExecPath { get; set; }


        /// <summary>
        /// Empty when no program path is set; otherwise registry and environment variables are
        /// substituted first, then a leading "%x" is tried against each ProgramFilesFolders entry.
        /// </summary>
        public string CommandText
        {
            get
            {
                if (ExecPath == null || ExecPath.ProgramPath == null)
                {
                    return "";
                }
                string tempPath = ExecPath.ProgramPath;

                tempPath = DentalConfig.Lookup.VariableSubstitutor.RegistryOrEnvironment.Replace(tempPath);

                if (tempPath.StartsWith("%x"))
                {
                    var candidatePaths = new System.Collections.Generic.List<string>();
                    foreach (var programFileFolder in Config.ApplicationSettings.ProgramFilesFolders)
                    {
                        // Replace swaps every "%x" in the path; "%x\Tool\t.exe" with folders A and
                        // B is tried as "A\Tool\t.exe" and then "B\Tool\t.exe".
                        candidatePaths.Add(tempPath.Replace("%x", programFileFolder));
                    }

                    foreach (var programFilesPath in candidatePaths)
                    {
                        if (System.IO.File.Exists(programFilesPath))
                        {
                            return programFilesPath;
                        }
                    }

                    // If no candidate exists the path is returned with "%x" still in it.
                    return tempPath;
                }
                else
                {
                    return tempPath;
                }
            }
        }

        /// <summary>Button is enabled only if this attribute's setting has the value 'true'</summary>
        public string HideIfSettingDisabled { get; set; }

        /// <summary>Button only exists if this specified file exists at moment of command execution!</summary>
        public string HideIfFileDoesntExist = null;

        public bool NeedTreatment
        {
            get
            {
                // Matches placeholders such as "%d", "%ci" or "%modelInfo" standing alone; the
                // word boundaries make "%dx" fail to match.
                return CheckNeedSpecificFile(@"%\b([dpims]|ci|partialInfo|modelInfo|scanInfo|surgicalGuideInfo)\b");
            }
        }

        public bool NeedImplantPlanningInfo
        {
            get
            {
                // Matches only the whole placeholder "%ipi".
                return CheckNeedSpecificFile(@"%\bipi\b");
            }
        }

        /// <summary>
        /// Missing ExecPath, missing Params or an empty sanitised string all give false without
        /// running the regex.
        /// </summary>
        private bool CheckNeedSpecificFile(string template)
        {
            var Expr = new Regex(template);

            if (ExecPath == null)
            {
                return false;
            }

            if (ExecPath.Params == null)
            {
                return false;
            }

            if (String.IsNullOrEmpty(ExecPath.Params.ParamStringSanitized))
            {
                return false;
            }

            return Expr.IsMatch(ExecPath.Params.ParamStringSanitized);
        }


        private string paramString = String.Empty;

        /// <summary>
        /// Returns the sanitised parameters, or "" instead of null when any part is missing.
        /// </summary>
        public string ParameterString
        {
            get
            {
                if (ExecPath == null)
                {
                    return "";
                }
                if (ExecPath.Params == null || ExecPath.Params.ParamStringSanitized == null)
                {
                    return "";
                }
                return ExecPath.Params.ParamStringSanitized;
            }
        }
    }
}
