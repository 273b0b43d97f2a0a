/*
 * Carries three boolean loading options, each false by default since none has an initializer.
 */
namespace SylaNex.DentalObjects.DentalCAD.ToothPartServices;

public class IToothPartProiderSettings
{
    public bool LoadPointClouds { get; set; }
    public bool DentalProjectLoadToothPartsAsync { get; set; }
    public bool AllowFallbackToShortStandardFileNamesForUpperAndLowerWithoutProjectName { get; set; }
}
