/*
 * Gives every kind of part a tooth work can be built from (scans, markers, edit interfaces, merged
 * and production objects) a fixed integer. The values run from -1 to 377 without a gap, so each
 * integer in that range names exactly one member. The enum is Serializable and is not a flag set:
 * values are plain ordinals, so OR-ing two of them gives another ordinal or an unnamed number, not
 * a set. Several member names also occur in ReconstructionType, but with different numbers.
 */
using System;

namespace SylaNex.DentalObjects.DentalCAD.Model
{
    /// <summary>
    /// Serialization through the runtime's [Serializable] support stores the underlying integer, so
    /// persisted data depends on the explicit numbers below. Renumbering a member would change what
    /// earlier stored values decode to.
    /// </summary>
    [Serializable]
    public enum ToothPartType
    {
        /// <summary>
        /// Return value indicating an error - e.g., if a part type could not be determined.
        /// </summary>
        Invalid                                             = -1,
        /// <summary>
        /// Type for reconstruction task creation meaning any or unknown part.
        /// No other code uses this type - everything there should consider "undefined" to be equal to "undefined".
        /// </summary>
        Undefined                                           = 0,        
        /// <summary>
        /// An unassigned field or default(ToothPartType) is Undefined (0), not Invalid (-1). Code
        /// that needs to tell "not set" from "could not be determined" must check both values.
        /// </summary>
        CrownPreparation                                    = 1,
        CrownBottom                                         = 2,        
        BelowPreparation                                    = 3,
        InlayCavity                                         = 4,
        InlayBottom                                         = 5,
        Gingiva                                             = 6,        
        /// <summary>
        /// HealthyTooth is 7 here but 1 in ReconstructionType, and AnatomicCrown below is 12 here
        /// but 3 there. Casting one enum to the other by number therefore picks a different kind,
        /// so map between them by name.
        /// </summary>
        HealthyTooth                                        = 7,
        Antagonist                                          = 8,
        UnsegmentedJaw                                      = 9,        
        UnsegmentedTooth                                    = 10,        
        LibraryModel                                        = 11,        
        AnatomicCrown                                       = 12,        
        Connector                                           = 13,        
        AnatomicPontic                                      = 14,        
        ReducedPontic                                       = 15,        
        Coping                                              = 16,        
        GenericBridgeElement                                = 17,        
        /// <summary>
        /// MinThicknessMarker has no Marker_ prefix, and neither does
        /// ScrewChannelMinThicknessMarker at 226. A prefix test on the name does not catch every
        /// marker-like member.
        /// </summary>
        MinThicknessMarker                                  = 18,
        /// <summary>
        /// M, B and O take three consecutive values in that order. Marker_AxisSegmentedM/B/O (351
        /// to 353) and Marker_AxisOrthoPlannedToothM/B/O (362 to 364) keep the same order, so in
        /// each triple O is M + 2.
        /// </summary>
        Marker_AxisM                                        = 19,        
        Marker_AxisB                                        = 20,        
        Marker_AxisO                                        = 21,        
        /// <summary>
        /// Merged kinds do not form a range: besides 22 and 23 they sit at 51 to 55, 185, 195, 244,
        /// 248, 249 and 264. Test for them by listing members, not by comparing numbers.
        /// </summary>
        MergedTooth                                         = 22,        
        MergedBridge                                        = 23,        
        AnatomicInlay                                       = 24,        
        InlaySupport                                        = 25,        
        PrimaryTelescope                                    = 26,        
        WaxupScan                                           = 27,        
        AnatomicWaxup                                       = 28,        
        ReducedWaxup                                        = 29,        
        /// <summary>
        /// Implant and abutment members 30 to 39 form one block, but related members also sit at
        /// 68, 147 to 148, 182 to 184, 238 to 241, 267 and 326, so a range check on 30 to 39 misses
        /// them.
        /// </summary>
        Implant                                             = 30,        
        EmergenceProfile                                    = 31,        
        AbutmentScrewChannel                                = 32,        
        AbutmentScrew                                       = 33,        
        AbutmentBottom                                      = 34,        
        AbutmentTop                                         = 35,        
        Abutment                                            = 36,        
        AbutmentSupport                                     = 37,        
        AbutmentMinThickness                                = 38,        
        AbutmentInterface                                   = 39,        
        GenericConstructionObject                           = 40,        
        GenericVisualization                                = 41,        
        OverPressed                                         = 42,        
        Bar                                                 = 43,        
        SituScan                                            = 44,        
        ScanAbutmentScan                                    = 45,        
        ScanAbutmentGeometry                                = 46,        
        GingivaModelling                                    = 47,        
        GingivaModellingBottom                              = 48,        
        FaceScan                                            = 49,        
        /// <summary>
        /// Marker_ members are spread from 19 up to 375, so only the name prefix, not the number,
        /// groups them.
        /// </summary>
        Marker_PreparationDetection                         = 50,        
        MergedBridgeSLM                                     = 51,        
        MergedWaxup                                         = 52,        
        MergedWaxupSLM                                      = 53,        
        MergedBar                                           = 54,        
        MergedBarSLM                                        = 55,        
        Attachment                                          = 56,        
        /// <summary>
        /// EditInterface members sit at 57, 64, 68 to 74, 107, 141 and 153.
        /// Marker_SurgicalGuideSleeveEditInterface (220) and Marker_AngleEditInterface (233) carry
        /// both the suffix and the Marker_ prefix, so one member can fall into both name groups.
        /// </summary>
        EmergenceProfileEditInterface                       = 57,        
        PreManufacturedTooth                                = 58,        
        PreManufacturedBridge                               = 59,        
        /// <summary>
        /// These three members hold 60, 61 and 62 in a row. Renaming one keeps its number, so
        /// stored values still point at the same member.
        /// </summary>
        PreManufacturedTemp1                                = 60,        
        PreManufacturedTemp2                                = 61,        
        PreManufacturedTemp3                                = 62,        
        PreReducedTooth                                     = 63,        
        ConnectorEditInterface                              = 64,        
        Marker_ToothNumber                                  = 65,        
        Marker_AxisInsertion                                = 66,        
        ImplantReferenceObjectForRegistration               = 67,        
        AbutmentEditInterface                               = 68,        
        TelescopeEditInterface                              = 69,        
        InsertionDirectionEditInterface                     = 70,        
        ScrewHoleEditInterface                              = 71,        
        BarPillarEditInterface                              = 72,        
        CrownBorderSafetyEditInterface                      = 73,        
        BarEditInterface                                    = 74,        
        MeasuringPoints_Implants                            = 75,        
        BarAttachment                                       = 76,        
        BarBolt                                             = 77,        
        BarRider                                            = 78,        
        BarRetention                                        = 79,        
        /// <summary>
        /// Dicom_GenericHeadScan is spelled with "Dicom" while the DICOM_ members use capitals.
        /// Enum.Parse is case-sensitive unless ignoreCase is true, so "DICOM_GenericHeadScan" fails
        /// to parse by default.
        /// </summary>
        Dicom_GenericHeadScan                               = 80,        
        DICOM_Face                                          = 81,        
        ImportedMargin                                      = 82,        
        Marker_AxisImplant                                  = 83,        
        Marker_AxisInsertionPrimary                         = 84,        
        BiteRegister                                        = 85,        
        BiteRegisterCAD                                     = 86,
        DICOM_Gingiva                                       = 87,        
        DICOM_Teeth                                         = 88,        
        DICOM_Bone                                          = 89,        
        Marker_PreparationMargin                            = 90,        
        BiteRegisterCAD_DecorationUpper                     = 91,        
        BiteRegisterCAD_DecorationLower                     = 92,        
        Marker_AxisOverpress                                = 93,        
        Marker_AxisTelescope                                = 94,
        /// <summary>
        /// BiteSplint is 95 here and 46 in ReconstructionType. BiteSplintBottom and BiteSplintTop
        /// follow directly at 96 and 97.
        /// </summary>
        BiteSplint                                          = 95,        
        BiteSplintBottom                                    = 96,        
        BiteSplintTop                                       = 97,        
        Marker_BiteSplintBottomUndercutVisualizationHelper  = 98,        
        BiteRegisterCAD_Decoration                          = 99,        
        AestheticPlate                                      = 100,        
        ProstheticBase                                      = 101,        
        MandibularNerveLeft                                 = 102,        
        MandibularNerveRight                                = 103,        
        Marker_BiteSplintMinThickness                       = 104,        
        HybridCrownBottom                                   = 105,        
        Marker_AxisHybridCrownBottom                        = 106,
        HybridCrownEditInterface                            = 107,        
        ExtraMultiDieScan                                   = 108,        
        ScanAbutmentScanPreciseImplantReference             = 109,
        ExtraJawScan                                        = 110,
        NestingImportObject                                 = 111,
        /// <summary>
        /// ProvisionalPontic is 112 here and 50 in ReconstructionType, another shared name with a
        /// different number.
        /// </summary>
        ProvisionalPontic                                   = 112,        
        ProvisionalCrownTop                                 = 113,        
        ProvisionalCrownBottom                              = 114,
        ModelBasePlate                                      = 115,
        ModelBasePlatePins                                  = 116,
        ModelPlatelessBase                                  = 117,
        ModelPlatelessDie                                   = 118,
        ModelPlateTypeHealthy                               = 119,
        ModelPlateTypeStump                                 = 120,
        ModelPlateTypeGingiva                               = 121,
        Image2D                                             = 122,
        Marker_ArticulatorVerticalPlane                     = 123,
        Marker_ArticulatorAdditionalPlane                   = 124,
        Marker_ArticulatorFrontPlane                        = 125,
        Marker_AxisScrewChannel                             = 126,
        BiteRegister_ArticulatorPart                        = 127,        
        BiteRegister_ArticulatorPartCAD                     = 128,        
        ModelImplantLabAnalog                               = 129,        
        ModelImplantLabAnalogRetention                      = 130,        
        AdaptedProstheticBase                               = 131,        
        /// <summary>
        /// ProstheticTooth is 132 here and 48 in ReconstructionType.
        /// </summary>
        ProstheticTooth                                     = 132,        
        WaxupBottom                                         = 133,        
        WaxupPreparation                                    = 134,        
        /// <summary>
        /// 135 stays assigned to this member, so a new member must not reuse it, and a stored 135
        /// still converts to this name.
        /// </summary>
        TEMPORARY_OLD_NOT_USED_ANY_MORE_Marker_ArticulatorRemovedIntersections = 135,
        ExtraWaxupScan                                      = 136,
        ImplantDrillingChannel                              = 137,
        ModelSegmentedTooth                                 = 138,        
        DicomRegistrationObject                             = 139,
        ImplantPlanningGenericCollisionObject               = 140,
        ToothModelAxisEditInterface                         = 141,        
        Marker_ProstheticToothWithRotationLockPin           = 142,        
        BridgeSplitter                                      = 143,        
        VirtualTooth                                        = 144,        
        ProstheticBaseBottom                                = 145,        
        Marker_ProstheticBaseBottomUndercutVisualizationHelper = 146,
        AbutmentImplantTransitionCollider                   = 147,
        AbutmentPremillCollider                             = 148,
        EndoCrownPreparation                                = 149,
        EndoCrownPostCavity                                 = 150,
        PostBottom                                          = 151,
        PostAndCore                                         = 152,
        EndoCrownCoreEditInterface                          = 153,
        ModelStudyBase                                      = 154,
        OrthoSegmentedTooth                                 = 155,
        VirtualGingivaDesignBottom                          = 156,        
        VirtualGingivaDesignBase                            = 157,        
        BiteRegister_JawMovement                            = 158,        
        PostSpace                                           = 159,
        OrthoBracket                                        = 160,
        ProductionBlank                                     = 161,
        ProductionBlankDecoration                           = 162,
        VirtualGingivaStump                                 = 163,
        Marker_AxisEstimatedMAndCenterFromScanData          = 164,        
        ExtraBiteRegister                                   = 165,        
        ImplantForImplantPlanning                           = 166,        
        ImplantScrew                                        = 167,        
        SleeveSupport                                       = 168,        
        StockAbutment                                       = 169,        
        StockAbutmentSupport                                = 170,        
        Sleeve                                              = 171,        
        ExtraSituScan                                       = 172,        
        ModelPlateTypeMixed                                 = 173,
        ImplantDummyObject                                  = 174,        
        SmileDesignHelper                                   = 175,        
        /// <summary>
        /// Fixation, FixationSupport and FixationSleeve take 176 to 178. The related FixationPillar
        /// members are far away at 254 to 256.
        /// </summary>
        Fixation                                            = 176,
        FixationSupport                                     = 177,
        FixationSleeve                                      = 178,
        ScanAbutmentComplete                                = 179,        
        StockAbutmentCap                                    = 180,
        VirtualGingivaDesignBaseReduced                     = 181,
        AbutmentScrewChannelManual                          = 182,
        AbutmentScrewChannelManualPreparation               = 183,
        AbutmentScrewChannelManualBottom                    = 184,
        MergedPontic                                        = 185,
        Marker_AxisScrewChannelRelativeToAbutmentTop        = 186,
        Marker_AxisImplantReferencePointForAbutmentLimits   = 187,
        ModelPlatelessGingiva                               = 188,
        Marker_ToothModelInitialOBox3                       = 189,
        ModelSpatialBounds                                  = 190,
        SurgicalDrill                                       = 191,
        /// <summary>
        /// The SurgicalGuide bottom and top pair is adjacent at 192 and 193. SurgicalGuideTopCap is
        /// at 361, so parts of one device are not always grouped.
        /// </summary>
        SurgicalGuideBottom                                 = 192,
        SurgicalGuideTop                                    = 193,
        SurgicalGuideSleevePillar                           = 194,
        MergedSurgicalGuide                                 = 195,        
        Marker_AxisImplantOrientation                       = 196,
        Marker_ProductionBlankAllowedArea                   = 197,
        Marker_AxisImplantSecondaryOrientation              = 198,
        Marker_AxisImplantSecondary                         = 199,
        Marker_AxisImplantSecondaryReferencePoint           = 200,
        Marker_AxisStockAbutment                            = 201,        
        Marker_AxisStockAbutmentOrientation                 = 202,
        Marker_AxisStockAbutmentReferencePoint              = 203,
        Marker_AxisAbutmentInterface                        = 204,
        Marker_AxisAbutmentInterfaceOrientation             = 205,
        Marker_AxisAbutmentInterfaceReferencePoint          = 206,
        Marker_AxisImplantReferencePoint                    = 207,
        SurgicalGuideSleevePillarTopClearance               = 208,
        Marker_ApproximalBlockout_Mesial                    = 209,
        Marker_ApproximalBlockout_Distal                    = 210,
        ImplantPlanningImplantSafetyDistance                = 211,
        ProductionBlankSupport                              = 212,
        ImplantForImplantPlanningPreview                    = 213,
        Marker_AdaptApproximalMTBorderProtectionMarker      = 214,
        ProstheticMonoblock                                 = 215,
        
        /// <summary>
        /// Marked [Obsolete], so any reference gives a compiler warning, while
        /// ReconstructionType.PreManufacturedDenture (58) is not obsolete. 216 stays taken for data
        /// that already holds it.
        /// </summary>
        [Obsolete] PreManufacturedDenture                   = 216,
        SurgicalDrillHandle                                 = 217,
        ImplantPlanningOutputMeshDicom                      = 218,
        ImplantPlanningOutputMeshScan                       = 219,
        Marker_SurgicalGuideSleeveEditInterface             = 220,
        SurgicalGuideImplantRotationMarker                  = 221,
        Marker_MesialSegmented                              = 222,
        Marker_DistalSegmented                              = 223,
        /// <summary>
        /// PartialFramework is 224 here and 55 in ReconstructionType.
        /// </summary>
        PartialFramework                                    = 224,
        ExtractedDICOMSinusSegmentationObject               = 225,
        ScrewChannelMinThicknessMarker                      = 226,
        Marker_ArticulatorOcclusionPlane                    = 227,
        MinThicknessMarkerForAnatomicSplitCrown             = 228,
        SavedAdditionalEnlargedPart                         = 229,
        SurgicalGuideCustomImplantRotationMarker            = 230,
        ModelBaseShape                                      = 231,
        ProstheticToothLibraryModel                         = 232,

        Marker_AngleEditInterface                           = 233,
        Marker_ShrinkTelescopeResultVisualizationHelper     = 234,
        ModelDigitalWaxup                                   = 235,
        Marker_SceneRegistration                            = 236,
        Marker_CutOutMouthPart                              = 237,
        AbutmentProductionBlank                             = 238,
        Marker_AbutmentProductionBlankAllowedArea           = 239,
        AbutmentProductionBlankSupport                      = 240,
        AbutmentProductionBlankDecoration                   = 241,
        Marker_UnsegmentedJawBlockOut                       = 242,
        /// <summary>
        /// OffsetSubstructure is 243 here and 59 in ReconstructionType, and
        /// MergedOffsetSubstructure follows at 244.
        /// </summary>
        OffsetSubstructure                                  = 243,
        MergedOffsetSubstructure                            = 244,
        ThimbleCrownPreparation                             = 245,
        ThimbleCrownBottom                                  = 246,
        ThimbleCrown                                        = 247,
        MergedThimbleCrown                                  = 248,
        MergedThimbleSubstructure                           = 249,
        MinThicknessMarkerForSubstructure                   = 250,
        DualScanExtractedProsthesisMesh                     = 251,
        ExtractedDICOMTeethSegmentationObject               = 252,
        DualScanExtractedProsthesisBottom                   = 253,
        FixationPillar                                      = 254,
        FixationPillarTopClearance                          = 255,
        FixationSafetyDistance                              = 256,
        Marker_ThimbleCrownEstimatedSubstructureSurface     = 257,
        ScanOfSubstructureDesign                            = 258,
        Marker_Legend                                       = 259,
        Marker_OcclusalScanOrientation                      = 260,
        Marker_AxisAverageBridgeInsertion                   = 261,
        /// <summary>
        /// The Excluding and Including variants take 262 and 263, one after the other.
        /// </summary>
        Marker_BottomMillingCompensationOfAreaBetweenBridgeTeethExcludingConnector = 262,
        Marker_BottomMillingCompensationOfAreaBetweenBridgeTeethIncludingConnector = 263,
        MergedFixationGuide                                 = 264,
        Marker_AbutmentMillingDiameterConsiderInCrownBottom = 265,
        
        ScanOfAbutmentDesign                                = 266,
        AbutmentTopPreparation                              = 267,
        Marker_AbutmentTopPreparationEstimatedSubstructureSurface = 268,
        VirtualGingivaDesignBottomUndercutVisualizer        = 269,

        Marker_AxisInsertionProstheticBaseBottom            = 270,
        SurgicalImplantDriver                               = 271,
        SurgicalTissuePunch                                 = 272,
        ProstheticProductionBlankAlignmentObject            = 273,
        ProstheticProductionBlankVisualization              = 274,
        SavedAdditionalFullDentureOversizeSurface           = 275,
        DentureSegmentedTooth                               = 276,
        DentureSegmentationTopPreparation                   = 277,
        Marker_ProstheticProductionBlankTransitionAndLimit  = 278,
        /// <summary>
        /// Segmented tooth members sit at 138, 155, 276, 279, 330 and 377, so they too need listing
        /// by name.
        /// </summary>
        SegmentedTooth                                      = 279,
        DentureSegmentationBottomPreparation                = 280,
        CustomLabeled                                       = 281,
        DentureScan                                         = 282,
        ProstheticBaseWithTeeth                             = 283,
        OrthoPlannedTooth                                   = 284,
        OrthoReducedTooth                                   = 285,
        /// <summary>
        /// From 286 to 300, each For-pair puts the Veneer member before the Crown member; for
        /// example, 290 is ForVeneer and 291 is ForCrown.
        /// </summary>
        VirtualPreparationBaseSegmentationForVeneer         = 286,
        VirtualPreparationBaseSegmentationForCrown          = 287,
        VirtualPulpaProtectionZone                          = 288,
        OrthoPlannedToothVirtualPulpaProtectionZone         = 289,
        VirtualPreparationForVeneer                         = 290,
        VirtualPreparationForCrown                          = 291,
        Marker_AxisInsertionVirtualPreparationForVeneer = 292,
        Marker_AxisInsertionVirtualPreparationForCrown = 293,
        OrthoReducedToothCutAwayPart = 294,
        VirtualPreparationBaseSegmentationForOrthoPlanVeneer = 295,
        VirtualPreparationBaseSegmentationForOrthoPlanCrown = 296,
        VirtualPreparationForOrthoPlanVeneer = 297,
        VirtualPreparationForOrthoPlanCrown = 298,
        Marker_AxisInsertionVirtualPreparationForOrthoPlanVeneer = 299,
        Marker_AxisInsertionVirtualPreparationForOrthoPlanCrown = 300,
        /// <summary>
        /// From 301 to 316 the order flips to Crown, Veneer, OrthoPlanCrown, OrthoPlanVeneer, so a
        /// group's base value is the Crown member and base + 3 is OrthoPlanVeneer (309 to 312). An
        /// index-by-offset rule from this block gives wrong members if applied to 286 to 300.
        /// </summary>
        VirtualPreparationReducedToothForCrown = 301,
        VirtualPreparationReducedToothForVeneer = 302,
        VirtualPreparationReducedToothForOrthoPlanCrown = 303,
        VirtualPreparationReducedToothForOrthoPlanVeneer = 304,
        VirtualPreparationCutAwayPartForCrown = 305,
        VirtualPreparationCutAwayPartForVeneer = 306,
        VirtualPreparationCutAwayPartForOrthoPlanCrown = 307,
        VirtualPreparationCutAwayPartForOrthoPlanVeneer = 308,
        MinThicknessVirtualPreparationForCrown = 309,
        MinThicknessVirtualPreparationForVeneer = 310,
        MinThicknessVirtualPreparationForOrthoPlanCrown = 311,
        MinThicknessVirtualPreparationForOrthoPlanVeneer = 312,
        /// <summary>
        /// The ModelDigitalWaxupAdaptedToothOn... members at 356 to 359 keep this same order, so
        /// each is its counterpart here plus 43 (313 + 43 = 356).
        /// </summary>
        AdaptedToothOnVirtualPreparationForCrown = 313,
        AdaptedToothOnVirtualPreparationForVeneer = 314,
        AdaptedToothOnVirtualPreparationForOrthoPlanCrown = 315,
        AdaptedToothOnVirtualPreparationForOrthoPlanVeneer = 316,
        LibraryModelForOrthoPlan = 317,
        PonticModelForOrthoPlan = 318,
        VirtualGingivaDesignBaseForOrthoPlan = 319,
        GingivaSegmented = 320,
        ModelDigitalWaxupWithVirtualPreparedTeeth = 321,
        ModelDigitalWaxupWithVirtualAdaptedTeeth = 322,
        ToothModelAlternative = 323,
        UnsegmentedToothBeforeRepairMesh = 324,
        ImportedMarginFromAI = 325,
        AbutmentSupportWithoutScrewChannelHole = 326,
        Artifact = 327,
        ExtractedDICOMJawBoneSegmentationObject = 328,
        ExtractedDICOMJawBoneSegmentationObjectReduced = 329,
        SegmentedPartialTooth = 330,
        ProstheticPlaneRegister = 331,
        ProstheticPlaneRegisterLibrary = 332,
        ProstheticPlaneRegisterLibraryDecoration = 333,
        ProstheticBasePlateBottom = 334,
        Marker_ProstheticBasePlateBottomUndercutVisualizationHelper = 335,
        ProstheticBasePlateTop = 336,
        ProstheticOcclusalRim = 337,
        ProstheticBiteTemplateTop = 338,
        /// <summary>
        /// ProstheticBiteTemplate is 339 here and 72 in ReconstructionType, while
        /// ProstheticBiteTemplateTop sits just before it at 338.
        /// </summary>
        ProstheticBiteTemplate = 339,
        BoneReductionGuideTop = 340,
        FixationGuideBottom = 341,
        FixationGuideTop = 342,
        /// <summary>
        /// The extra spaces before "=" do not affect the value.
        /// </summary>
        ImplantPlanningGeneralReferenceDirection  = 343,
        ImplantPlanningGeneralReferencePlane  = 344,
        ImportedMarginInner = 345,
        ProstheticGothicArchTracerBiteRimSupport  = 346,
        ProstheticGothicArchTracerRegistrationPlate  = 347,
        Marker_OldToothModel = 348,
        ProstheticGothicArchTracerRegistrationMesh  = 349,

        /// <summary>
        /// BoneReductionGuideBottom (350) is ten values away from BoneReductionGuideTop (340),
        /// while FixationGuideBottom and FixationGuideTop are adjacent at 341 and 342. Code must
        /// not assume a bottom member sits next to its top member.
        /// </summary>
        BoneReductionGuideBottom  = 350,

        Marker_AxisSegmentedM = 351,
        Marker_AxisSegmentedB = 352,
        Marker_AxisSegmentedO = 353,
        
        ModelDigitalWaxupWithVirtualPreparedTeethForOrthoPlan  = 354,
        ModelDigitalWaxupWithVirtualAdaptedTeethForOrthoPlan  = 355,
        ModelDigitalWaxupAdaptedToothOnVirtualPreparationForCrown  = 356,
        ModelDigitalWaxupAdaptedToothOnVirtualPreparationForVeneer  = 357,
        ModelDigitalWaxupAdaptedToothOnVirtualPreparationForOrthoPlanCrown  = 358,
        ModelDigitalWaxupAdaptedToothOnVirtualPreparationForOrthoPlanVeneer  = 359,
        /// <summary>
        /// MasterGuideTop is 360 and MasterGuideClearance is 376, so even pairs with one prefix can
        /// be far apart.
        /// </summary>
        MasterGuideTop = 360,
        SurgicalGuideTopCap = 361,

        Marker_AxisOrthoPlannedToothM = 362,
        Marker_AxisOrthoPlannedToothB = 363,
        Marker_AxisOrthoPlannedToothO = 364,

        /// <summary>
        /// Marked [Obsolete], so use gives a compiler warning, yet 365 stays taken and still
        /// converts back to this name.
        /// </summary>
        [Obsolete] Marker_OnTheFlyDebugMeshThickness = 365,

        MinThicknessMarkerOnWaxupBottom = 366,
        Marker_SplitDentureBarCurveLevelSet = 367,

        Marker_EstimatedToothPosition = 368,

        /// <summary>
        /// The Open and Closed variants take 369 and 370.
        /// </summary>
        ModelCreatorWaxupDecompositionOpen = 369,
        ModelCreatorWaxupDecompositionClosed = 370,
        
        WaxupScanForAdaptationOnWaxupBottom = 371,

        Marker_BarSplitDrawSurface = 372,

        Marker_AxisBarTop = 373,

        ArticulatorBiteforkRegisterScan = 374,
        Marker_ArticulatorAdditionalPlaneFor2DImageBasedAlignment = 375,
        MasterGuideClearance = 376,
        /// <summary>
        /// This is the highest value, 377, so a new member takes 378. Numbers above it still cast
        /// without error, but Enum.IsDefined returns false for them.
        /// </summary>
        SegmentedToothExtracted = 377
    }
}
