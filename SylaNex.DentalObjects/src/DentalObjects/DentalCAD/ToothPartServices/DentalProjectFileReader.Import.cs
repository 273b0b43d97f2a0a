using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects.DentalCAD.Model;

namespace SylaNex.DentalObjects.DentalCAD.ToothPartServices;

public partial class DentalProjectFileReader
{
    /// <summary>
    /// Builds the jaw of a project folder: one tooth per tooth work (multi-die numbers from 101 on a strip position) with
    /// its scan (tooth, or else jaw file) and antagonist as found by the ToothPartProvider. A tooth without scan is listed
    /// as missing a mesh; files that could not be used are named in ErrorFiles.
    /// </summary>
    public static JawImportResult ImportJaw(string projectPath, string projectId, IList<ToothWorkReduced> toothWorks, bool allowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName)
    {
        var errorFiles = new List<string>();
        var settings = new IToothPartProiderSettings { AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName = allowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName };
        var provider = new ToothPartProvider(projectPath, projectId, errorFiles, settings);
        var flags = allowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName
            ? ToothPartProvider.FileNameMatchingFlags.AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName
            : ToothPartProvider.FileNameMatchingFlags.None;
        var jaw = new Jaw();
        foreach (var toothWork in toothWorks)
        {
            if (!int.TryParse(toothWork.ToothId, out int number))
            {
                errorFiles.Add("InvalidToothNumber " + toothWork.ToothId);
                continue;
            }
            var tooth = new Tooth(number > 100 ? GetFakeToothNumber(number) : number) { ReconstructionType = GetReconstructionType(toothWork) };
            if (number > 100)
            {
                tooth.MultidieDescription = "";
            }
            jaw.AddTooth(tooth);

            var scan = provider.GetPart(number, "", ToothPartType.UnsegmentedTooth, ToothPartType.UnsegmentedJaw, flags);
            if (scan == null)
            {
                jaw.AddMissingMesh(ToothPartType.UnsegmentedJaw, tooth);
            }
            foreach (var part in new[] { scan, provider.GetPart(number, "antagonist", ToothPartType.Antagonist, ToothPartType.Antagonist, flags) })
            {
                if (part != null && !tooth.Parts.Contains(part))
                {
                    tooth.AddPart(part);
                }
            }
        }
        return new JawImportResult(jaw, errorFiles);
    }
}
