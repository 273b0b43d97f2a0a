/*
 * Gives each kind of reconstruction a tooth can carry a fixed integer. The values are explicit, so
 * a stored number keeps its meaning when members are added. The enum is Serializable, uses -1 for
 * a value that failed to parse and 0 as the default. Some numbers are held by placeholder or
 * obsolete members, and one number has two names.
 */
using System;

namespace SylaNex.DentalObjects.DentalCAD.Model
{
    [Serializable]
    public enum ReconstructionType
    {
        /// <summary>
        /// This value is negative so it cannot collide with a real kind. A field that is never
        /// assigned holds 0 (Undefined), not this value.
        /// </summary>
        UnknownDueToParseError                              = -1,
        Undefined                                           = 0,
        /// <summary>
        /// HealthyTooth is 1 here but 7 in ToothPartType, so a numeric cast between the two enums
        /// mixes up kinds; convert by name.
        /// </summary>
        HealthyTooth                                        = 1,
        Antagonist                                          = 2,
        AnatomicCrown                                       = 3,
        Coping                                              = 4,
        OffsetCoping                                        = 5,
        AnatomicPontic                                      = 6,
        ReducedPontic                                       = 7,
        AnatomicInlay                                       = 8,
        ReducedInlay                                        = 9,
        PrimaryTelescope                                    = 10,
        MissingTooth                                        = 11,
        NestingOnly                                         = 12,
        LibraryTooth                                        = 13,
        AnatomicWaxup                                       = 14,
        ReducedWaxup                                        = 15,
        GenericConstructionObject                           = 16,
        CustomAbutmentOnly                                  = 17,
        Attachment                                          = 18,
        BarSegment                                          = 19,
        /// <summary>
        /// Bar shares 19 with BarSegment, so Enum.Parse of either name gives the same value and an
        /// equality check cannot tell them apart. Turning 19 back into a name may give either one,
        /// so code that writes names must not rely on which appears. BarPillar follows at 20.
        /// </summary>
        Bar                                                 = 19,
        BarPillar                                           = 20,
        OverpressCrown                                      = 21,
        OverpressPontic                                     = 22,
        OverpressInlay                                      = 23,
        OffsetInlay                                         = 24,
        PrettauBridge                                       = 25,
        ImplantGuide                                        = 26,
        PreManufacturedCrown                                = 27,
        PreManufacturedPontic                               = 28,
        PreManufacturedCrownFramework                       = 29,
        PreManufacturedPonticFramework                      = 30,
        PreManufacturedBridge                               = 31,
        /// <summary>
        /// Values 32 to 35 belong to these placeholder members. Renaming one keeps its number,
        /// while removing it would leave that stored integer without a name.
        /// </summary>
        PreManufactured_INTERNAL_PLACEHOLDER1               = 32,
        PreManufactured_INTERNAL_PLACEHOLDER2               = 33,
        PreManufactured_INTERNAL_PLACEHOLDER3               = 34,
        PreManufactured_INTERNAL_PLACEHOLDER4               = 35,
        HybridCrown                                         = 36,
        HybridPontic                                        = 37,
        HybridInlay                                         = 38,
        /// <summary>
        /// The same holds for 39 to 42, between HybridInlay at 38 and TorontoBridge at 43.
        /// </summary>
        Hybrid_INTERNAL_PLACEHOLDER1                        = 39,
        Hybrid_INTERNAL_PLACEHOLDER2                        = 40,
        Hybrid_INTERNAL_PLACEHOLDER3                        = 41,
        Hybrid_INTERNAL_PLACEHOLDER4                        = 42,
        TorontoBridge                                       = 43,
        WaxupPontic                                         = 44,
        Veneer                                              = 45,
        BiteSplint                                          = 46,
        BiteSplintGap                                       = 47,
        ProstheticTooth                                     = 48,
        ProvisionalCrown                                    = 49,
        ProvisionalPontic                                   = 50,
        /// <summary>
        /// No longer supported (does not exist in the official DentalCAD client)
        /// </summary>
        [Obsolete] ModelHealthy_Legacy                      = 51,
        /// <summary>
        /// With [Obsolete], any use of these members gives a compiler warning, while 51 to 53 stay
        /// taken so stored values still convert back to a named member.
        /// </summary>
        [Obsolete] ModelStump_Legacy                        = 52,
        [Obsolete] ModelMissing_Legacy                      = 53,
        WaxupSecondary                                      = 54,
        PartialFramework                                    = 55,
        BiteSplintTooth                                     = 56,
        ImplantPlanningTooth                                = 57,
        PreManufacturedDenture                              = 58,
        OffsetSubstructure                                  = 59,
        SecondaryTelescope                                  = 60,
        MockupTooth                                         = 61,
        OverlayCrown                                        = 62,
        Preparation                                         = 63,
        BrokenTooth                                         = 64,
        DecayedTooth                                        = 65,
        ProstheticToothDuplicateDenture                     = 66,
        DataLabelingOnlayPreparation                        = 67,
        DataLabelingOverlayPreparation                      = 68,
        DataLabelingInlayPreparation                        = 69,
        DataLabelingOnlay                                   = 70,
        DataLabelingVeneerPreparation                       = 71,
        ProstheticBiteTemplate                              = 72,
        SmilePlanningTooth                                  = 73,
        DataLabelingImplant                                 = 74,
        SmilePlanningPontic                                 = 75,
        PreviouslyReconstructedTooth                        = 76,
        /// <summary>
        /// This is the highest value, 77, so a new member takes 78 unless it is meant as an alias.
        /// An unnamed number such as 100 still casts to this enum without error, but Enum.IsDefined
        /// returns false for it.
        /// </summary>
        SmilePlanningExtractAsMissingTooth                  = 77
    }

}
