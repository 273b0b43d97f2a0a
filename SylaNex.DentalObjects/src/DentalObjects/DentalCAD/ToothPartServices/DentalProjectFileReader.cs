/*
 * Imports a jaw for a treatment: ImportJaw reads the project path, project id and reduced
 * tooth-work list off the treatment and passes them, with the fallback flag, to another ImportJaw
 * overload.
 */
using System;
using System.Collections.Generic;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects.DentalCAD.Model;
using SylaNex.DentalObjects.Utils;

namespace SylaNex.DentalObjects.DentalCAD.ToothPartServices;

public record JawImportResult(SylaNex.DentalObjects.DentalCAD.Model.Jaw Jaw, List<string> ErrorFiles)
{
}

public partial class DentalProjectFileReader
{
    public static JawImportResult ImportJaw(Treatment treatment, bool allowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName)
    {
        return ImportJaw(treatment.GetProjectAbsolutePath(),
                         treatment.GetProjectId(),
                         treatment.GetAsToothWorkReducedList(),
                         allowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName);
    }

    /// <summary>
    /// Two linear rules split at 109: 108 gives 31, while 109 gives 41.
    /// </summary>
    private static int GetFakeToothNumber(int dtNumber)
    {
        if (dtNumber < 109)
        {
            return 139 - dtNumber;
        }

        return dtNumber - 68;
    }


    private static ReconstructionType GetReconstructionType(ToothWorkReduced tw)
    {
        ReconstructionType retVal;
        // The TryParse result is ignored; on failure retVal is default, the enum's zero value.
        Enum.TryParse(tw.WorkTypeString, out retVal);
        return retVal;
    }
}
