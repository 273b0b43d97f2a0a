/*
 * Numbered set of part kinds, with zero kept for Undefined.
 */
namespace SylaNex.DentalObjects.InterOp.ExoFormats
{
    public enum PartType
    {
        Undefined = 0,
        /// <summary>
        /// Only this member has an explicit number, and each later one counts up by one:
        /// ModelPlatelessDie is 2 and MergedOffsetSubstructure is 23. Inserting or reordering
        /// members shifts the numbers of every member after the change.
        /// </summary>
        ModelPlatelessBase = 1,
        ModelPlatelessDie,
        ModelPlatelessGingiva,
        ModelPlateTypeHealthy,
        ModelPlateTypeMixed,
        ModelPlateTypeStump,
        ModelPlateTypeGingiva,
        PartialFramework,
        BiteSplint,
        MergedPontic,
        MergedTooth,
        MergedBridge,
        MergedBridgeSLM,
        MergedWaxup,
        MergedWaxupSLM,
        MergedBar,
        MergedBarSLM,
        Abutment,
        MergedSurgicalGuide,
        ProstheticMonoblock,
        AdaptedProstheticBase,
        ProstheticTooth,
        MergedOffsetSubstructure,
    }
}
