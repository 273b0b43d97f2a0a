/*
 * Fills the static part-type sets and lookup maps of ToothPartTypeCollection once, before the type
 * is first used. It builds the set of every enum value and a fixed list of axis marker types. It
 * builds the set of part types for which a minimum-thickness marker never applies. It builds
 * two-way maps between ortho-planned part types and their initial part types, and maps from the
 * four virtual preparation types to their related parts. Several cached sets are set to null
 * instead of built, and later sets are read from earlier maps' keys and values, so statement order
 * matters.
 */
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.DentalObjects.DentalCAD.Model;

public partial class ToothPartTypeCollection : List<ToothPartType>
{
    /// <summary>
    /// C# runs this exactly once, before the first instance is made or any static member is
    /// touched. If any statement throws, such as an Add with a key already present, the type
    /// becomes unusable and every later access raises TypeInitializationException, so a duplicate
    /// in the maps below fails the whole class rather than one lookup.
    /// </summary>
    static ToothPartTypeCollection()
    {
        // These six reconstruction and constructed-part sets are set to null explicitly; this
        // constructor builds none of them.
        _Reconstructions = null;

        _ReconstructionsIncludingMergedParts = null;

        _ConstructedParts = null;

        _ConstructedPartsAndImplantParts = null;

        _ConstructedPartsAndImplantPartsAndSegmentedParts = null;

        _ConstructedPartsOrPartsThatAreLoadedFromImplantOrAttachedToImplants = null;

        #region AnyPartTypesThat...

        #region _All

        // Holds every ToothPartType value returned by GetEnumValues, so a new enum member joins
        // this set without any edit here, unlike the hand-written lists below.
        _All = new ToothPartTypeCollection(DentalConfig.ListUtils.GetEnumValues<ToothPartType>());

        #endregion _All

        // _AllOrderIndexDictonary and _markerCache are also left null; only _All is filled in this
        // region.
        _AllOrderIndexDictonary = null;

        _markerCache = null;

        // An explicit list, not a name filter: its 38 marker types include
        // Marker_OcclusalScanOrientation, whose name lacks Axis, so a new axis marker is only part
        // of this set once it is added here.
        _MarkerPartsAxisVisualization = new()
        {
            ToothPartType.Marker_AxisB,
            ToothPartType.Marker_AxisM,
            ToothPartType.Marker_AxisO,
            ToothPartType.Marker_AxisInsertion,
            ToothPartType.Marker_AxisImplant,
            ToothPartType.Marker_AxisInsertionPrimary,
            ToothPartType.Marker_AxisOverpress,
            ToothPartType.Marker_AxisTelescope,
            ToothPartType.Marker_AxisHybridCrownBottom,
            ToothPartType.Marker_AxisScrewChannel,
            ToothPartType.Marker_AxisEstimatedMAndCenterFromScanData,
            ToothPartType.Marker_AxisScrewChannelRelativeToAbutmentTop,
            ToothPartType.Marker_AxisImplantOrientation,
            ToothPartType.Marker_AxisImplantReferencePoint,
            ToothPartType.Marker_AxisImplantReferencePointForAbutmentLimits,
            ToothPartType.Marker_AxisImplantSecondary,
            ToothPartType.Marker_AxisImplantSecondaryOrientation,
            ToothPartType.Marker_AxisImplantSecondaryReferencePoint,
            ToothPartType.Marker_AxisStockAbutment,
            ToothPartType.Marker_AxisStockAbutmentOrientation,
            ToothPartType.Marker_AxisStockAbutmentReferencePoint,
            ToothPartType.Marker_AxisAbutmentInterface,
            ToothPartType.Marker_AxisAbutmentInterfaceOrientation,
            ToothPartType.Marker_AxisAbutmentInterfaceReferencePoint,
            ToothPartType.Marker_OcclusalScanOrientation,
            ToothPartType.Marker_AxisAverageBridgeInsertion,
            ToothPartType.Marker_AxisInsertionProstheticBaseBottom,
            ToothPartType.Marker_AxisInsertionVirtualPreparationForCrown,
            ToothPartType.Marker_AxisInsertionVirtualPreparationForVeneer,
            ToothPartType.Marker_AxisInsertionVirtualPreparationForOrthoPlanCrown,
            ToothPartType.Marker_AxisInsertionVirtualPreparationForOrthoPlanVeneer,
            ToothPartType.Marker_AxisSegmentedB,
            ToothPartType.Marker_AxisSegmentedO,
            ToothPartType.Marker_AxisSegmentedM,
            ToothPartType.Marker_AxisOrthoPlannedToothB,
            ToothPartType.Marker_AxisOrthoPlannedToothO,
            ToothPartType.Marker_AxisOrthoPlannedToothM,
            ToothPartType.Marker_AxisBarTop,
        };

        #region MinthicknessVisualization

        // Chains group after group with Join, mixing existing sets (Pontics, ScanDataAll, Bottoms,
        // the two surgical-guide groups, ModelBuilderResults) with inline lists, and leaves
        // overlap between the groups to the closing CreateListWithDuplicatesRemoved call. Each
        // existing set is read at this point, so if one of them were a static field assigned later
        // in this constructor it would still be null here; keep their setup ahead of this
        // statement.
        _MinThicknessMarkerNeverApplicableParts =
            Pontics
            .Join(new ToothPartTypeCollection() { ToothPartType.MergedPontic, ToothPartType.ProstheticTooth, ToothPartType.ProstheticToothLibraryModel } )
            .Join(ScanDataAll)
            .Join(Bottoms)
            .Join(SurgicalGuideMergedParts)
            .Join(SurgicalGuideSleevePartsGroupParts)
            .Join(new ToothPartTypeCollection() { ToothPartType.BiteSplintBottom, ToothPartType.BiteSplintTop, ToothPartType.BiteSplint } )
            .Join(ModelBuilderResults)
            .Join(new ToothPartTypeCollection() 
            {
                ToothPartType.ProstheticBaseBottom,
                ToothPartType.ProstheticBase,
                ToothPartType.AdaptedProstheticBase,
                ToothPartType.GingivaModelling,
                ToothPartType.GingivaModellingBottom,
                ToothPartType.VirtualGingivaDesignBaseForOrthoPlan,
                ToothPartType.VirtualGingivaDesignBase,
                ToothPartType.VirtualGingivaDesignBaseReduced,
                ToothPartType.VirtualGingivaDesignBottom,
                ToothPartType.VirtualGingivaDesignBottomUndercutVisualizer
            })
            .Join(new ToothPartTypeCollection() { ToothPartType.PartialFramework })
            .Join(new ToothPartTypeCollection() { ToothPartType.FaceScan })
            .CreateListWithDuplicatesRemoved();

        #endregion MinthicknessVisualization

        #region All Model Builder Inputs

        // Left null here; this constructor builds neither this model-builder set nor
        // _allowedInPanoramics below.
        _ModelBuilderResultsOfReallyAllTypesIncludingStudyModelAndDigitalWaxupEtc = null;

        #endregion All Model Builder Inputs

        #region All AllowedInPanoramics

        _allowedInPanoramics = null;

        #endregion All AllowedInPanoramics
             
        #endregion AnyPartTypesThat...

        #region Ortho Restorative Plan related

        // The four ortho-plan visualization and ignore sets are likewise set to null rather than
        // built.
        _OrthoPartsForAnOrthoRestorativePlanIncludingEstimatedToothMassLossOrthoParts = null;

        _ToothMassLossVisualizationHelperParts = null;

        _ToothMassLossVisualizationHelperPartsForOrthoPlan = null;

        _ReconstructionPartsToIgnoreWhenFullyFocussingOnOrthoPlan = null;

        // Forward map from an ortho-planned part type to the initial part types it corresponds to;
        // OrthoPlannedPartsByCorrespondingInitial below is its reverse. Every pair written here
        // appears reversed there, so adding a pair to one map means adding it to the other. Add
        // throws on a repeated key, which would abort the static constructor.
        var orthoPlannedToCorrespondingInitials = new Dictionary<ToothPartType, ToothPartTypeCollection>();
        // OrthoPlannedTooth has both segmented tooth kinds as its initials.
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.OrthoPlannedTooth, new() 
        { 
            ToothPartType.SegmentedTooth,
            ToothPartType.OrthoSegmentedTooth
        });
        // Four initial kinds feed one planned gingiva base; in the reverse map each of the four
        // points back to VirtualGingivaDesignBaseForOrthoPlan.
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.VirtualGingivaDesignBaseForOrthoPlan, new() 
        { 
            ToothPartType.GingivaSegmented, 
            ToothPartType.Gingiva, 
            ToothPartType.VirtualGingivaDesignBase,
            ToothPartType.UnsegmentedJaw
        });
        // The value is a single ToothPartType, which compiles only because ToothPartTypeCollection
        // has an implicit conversion from ToothPartType; the same conversion serves the
        // single-value entries of the reverse map.
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.OrthoPlannedToothVirtualPulpaProtectionZone, ToothPartType.VirtualPulpaProtectionZone);
        // Each planned crown or veneer type lists both initial kinds, its own kind first: the
        // planned crown maps to crown then veneer, the planned veneer to veneer then crown, so a
        // crown-based initial part also relates to the planned veneer.
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown, new() 
        { 
            ToothPartType.AdaptedToothOnVirtualPreparationForCrown,
            ToothPartType.AdaptedToothOnVirtualPreparationForVeneer
        });
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer, new() 
        {
            ToothPartType.AdaptedToothOnVirtualPreparationForVeneer,
            ToothPartType.AdaptedToothOnVirtualPreparationForCrown
        });

        // Library and pontic models cross over the same way: each planned model lists both initial
        // models, its own kind first.
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.LibraryModelForOrthoPlan, new()
        { 
            ToothPartType.LibraryModel,
            ToothPartType.AnatomicPontic
        });
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.PonticModelForOrthoPlan, new()
        { 
            ToothPartType.AnatomicPontic,
            ToothPartType.LibraryModel
        });

        // The own-kind-first crown and veneer pairing repeats for base segmentation, preparation,
        // cut-away, reduced-tooth and minimum-thickness parts, ten entries in all.
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown, new()
        { 
            ToothPartType.VirtualPreparationBaseSegmentationForCrown,
            ToothPartType.VirtualPreparationBaseSegmentationForVeneer
        });
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer, new()
        { 
            ToothPartType.VirtualPreparationBaseSegmentationForVeneer,
            ToothPartType.VirtualPreparationBaseSegmentationForCrown
        });
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.VirtualPreparationForOrthoPlanCrown, new()
        { 
            ToothPartType.VirtualPreparationForCrown,
            ToothPartType.VirtualPreparationForVeneer
        });         
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.VirtualPreparationForOrthoPlanVeneer, new()
        { 
            ToothPartType.VirtualPreparationForVeneer,
            ToothPartType.VirtualPreparationForCrown
        });
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanCrown, new()
        { 
            ToothPartType.VirtualPreparationCutAwayPartForCrown,
            ToothPartType.VirtualPreparationCutAwayPartForVeneer
        });
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanVeneer, new()
        { 
            ToothPartType.VirtualPreparationCutAwayPartForVeneer,
            ToothPartType.VirtualPreparationCutAwayPartForCrown
        });
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.VirtualPreparationReducedToothForOrthoPlanCrown, new()
        { 
            ToothPartType.VirtualPreparationReducedToothForCrown,
            ToothPartType.VirtualPreparationReducedToothForVeneer
        });
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.VirtualPreparationReducedToothForOrthoPlanVeneer, new()
        { 
            ToothPartType.VirtualPreparationReducedToothForVeneer,
            ToothPartType.VirtualPreparationReducedToothForCrown
        });
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown, new()
        {
            ToothPartType.MinThicknessVirtualPreparationForCrown,
            ToothPartType.MinThicknessVirtualPreparationForVeneer
        });
        orthoPlannedToCorrespondingInitials.Add(ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer, new()
        {
            ToothPartType.MinThicknessVirtualPreparationForVeneer,
            ToothPartType.MinThicknessVirtualPreparationForCrown
        });
        OrthoPlannedToCorrespondingInitialParts = orthoPlannedToCorrespondingInitials;

        // Reverse map, keyed by initial part type; one key may lead to several planned types. For
        // example VirtualPreparationForVeneer yields VirtualPreparationForOrthoPlanVeneer first
        // and VirtualPreparationForOrthoPlanCrown second, mirroring the two forward entries that
        // list it.
        var orthoPlannedPartsByCorrespondingInitial = new Dictionary<ToothPartType, ToothPartTypeCollection>();
        // Both segmented tooth kinds lead back to the one OrthoPlannedTooth, mirroring its forward
        // entry.
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.SegmentedTooth, ToothPartType.OrthoPlannedTooth);                                                                                                   
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.OrthoSegmentedTooth, ToothPartType.OrthoPlannedTooth);

        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.Gingiva, ToothPartType.VirtualGingivaDesignBaseForOrthoPlan);      
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.GingivaSegmented, ToothPartType.VirtualGingivaDesignBaseForOrthoPlan);
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.UnsegmentedJaw, ToothPartType.VirtualGingivaDesignBaseForOrthoPlan);
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.VirtualGingivaDesignBase, ToothPartType.VirtualGingivaDesignBaseForOrthoPlan);

        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.VirtualPulpaProtectionZone, ToothPartType.OrthoPlannedToothVirtualPulpaProtectionZone);

        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.AdaptedToothOnVirtualPreparationForCrown, new()
        {
            ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown,
            ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer
        });
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.AdaptedToothOnVirtualPreparationForVeneer, new()
        {
            ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer,
            ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown
        });

        // LibraryModel and AnatomicPontic each reach both planned models, the one of their own
        // kind first.
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.LibraryModel, new() 
        {
            ToothPartType.LibraryModelForOrthoPlan,
            ToothPartType.PonticModelForOrthoPlan
        });
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.AnatomicPontic, new() 
        {
            ToothPartType.PonticModelForOrthoPlan,
            ToothPartType.LibraryModelForOrthoPlan
        });

        // Each crown or veneer initial reaches both planned kinds, own kind first, across the five
        // preparation-related families that follow.
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.VirtualPreparationBaseSegmentationForCrown, new()                                  
        {
            ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown,
            ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer
        });
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.VirtualPreparationBaseSegmentationForVeneer, new()
        {
            ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer,
            ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown
        });
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.VirtualPreparationForCrown, new()                                   
        {
            ToothPartType.VirtualPreparationForOrthoPlanCrown,
            ToothPartType.VirtualPreparationForOrthoPlanVeneer
        });         
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.VirtualPreparationForVeneer, new()
        {
            ToothPartType.VirtualPreparationForOrthoPlanVeneer,
            ToothPartType.VirtualPreparationForOrthoPlanCrown
        });
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.VirtualPreparationCutAwayPartForCrown, new()
        {
            ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanCrown,
            ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanVeneer
        });
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.VirtualPreparationCutAwayPartForVeneer, new()
        {
            ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanVeneer,
            ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanCrown
        });
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.VirtualPreparationReducedToothForCrown, new()
        {
            ToothPartType.VirtualPreparationReducedToothForOrthoPlanCrown,
            ToothPartType.VirtualPreparationReducedToothForOrthoPlanVeneer
        });
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.VirtualPreparationReducedToothForVeneer, new()
        {
            ToothPartType.VirtualPreparationReducedToothForOrthoPlanVeneer,
            ToothPartType.VirtualPreparationReducedToothForOrthoPlanCrown
        });
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.MinThicknessVirtualPreparationForCrown, new()
        {
            ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown,
            ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer
        });
        orthoPlannedPartsByCorrespondingInitial.Add(ToothPartType.MinThicknessVirtualPreparationForVeneer, new()
        {
            ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer,
            ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown
        });
        OrthoPlannedPartsByCorrespondingInitial = orthoPlannedPartsByCorrespondingInitial;

        // Maps each of the four base-segmentation types to its preparation type; the next map is
        // its exact inverse, so VirtualPreparationForCrown goes to
        // VirtualPreparationBaseSegmentationForCrown and back. Change both together or the round
        // trip breaks.
        MapVirtualPreparationBaseSegmentationPartsToPreparation = new Dictionary<ToothPartType, ToothPartType>
        {
            { ToothPartType.VirtualPreparationBaseSegmentationForCrown, ToothPartType.VirtualPreparationForCrown },
            { ToothPartType.VirtualPreparationBaseSegmentationForVeneer, ToothPartType.VirtualPreparationForVeneer },
            { ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown, ToothPartType.VirtualPreparationForOrthoPlanCrown },
            { ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer, ToothPartType.VirtualPreparationForOrthoPlanVeneer },
        };

        // Inverse of the map above; both must name the same four pairs.
        MapVirtualPreparationToBaseSegmentationParts = new Dictionary<ToothPartType, ToothPartType>
        {
            { ToothPartType.VirtualPreparationForCrown, ToothPartType.VirtualPreparationBaseSegmentationForCrown },
            { ToothPartType.VirtualPreparationForVeneer, ToothPartType.VirtualPreparationBaseSegmentationForVeneer },
            { ToothPartType.VirtualPreparationForOrthoPlanCrown, ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown },
            { ToothPartType.VirtualPreparationForOrthoPlanVeneer, ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer },
        };

        // The four preparation types here are also the keys of the reduced-tooth,
        // minimum-thickness and adapted-tooth maps below, each pairing a crown or veneer
        // preparation, plain or ortho-plan, with one related part.
        MapVirtualPreparationToCutAwayPart = new Dictionary<ToothPartType, ToothPartType>
        {
            { ToothPartType.VirtualPreparationForCrown, ToothPartType.VirtualPreparationCutAwayPartForCrown },
            { ToothPartType.VirtualPreparationForVeneer, ToothPartType.VirtualPreparationCutAwayPartForVeneer },
            { ToothPartType.VirtualPreparationForOrthoPlanCrown, ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanCrown },
            { ToothPartType.VirtualPreparationForOrthoPlanVeneer, ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanVeneer },
        };

        // Derived from the map's values, so the cut-away set grows only by adding a pair to
        // MapVirtualPreparationToCutAwayPart, which must therefore be filled first.
        VirtualPreparationCutAwayParts = new ToothPartTypeCollection(MapVirtualPreparationToCutAwayPart.Values);

        MapVirtualPreparationToReducedToothPart = new Dictionary<ToothPartType, ToothPartType>
        {
            { ToothPartType.VirtualPreparationForCrown, ToothPartType.VirtualPreparationReducedToothForCrown },
            { ToothPartType.VirtualPreparationForVeneer, ToothPartType.VirtualPreparationReducedToothForVeneer },
            { ToothPartType.VirtualPreparationForOrthoPlanCrown, ToothPartType.VirtualPreparationReducedToothForOrthoPlanCrown },
            { ToothPartType.VirtualPreparationForOrthoPlanVeneer, ToothPartType.VirtualPreparationReducedToothForOrthoPlanVeneer },
        };

        // The preparation types are taken from this map's keys, so a new preparation type is in
        // VirtualPreparationParts only once it has a reduced-tooth entry.
        VirtualPreparationParts = new ToothPartTypeCollection(MapVirtualPreparationToReducedToothPart.Keys);

        VirtualPreparationReducedParts = new ToothPartTypeCollection(MapVirtualPreparationToReducedToothPart.Values);

        MapVirtualPreparationToMinThicknessPart = new Dictionary<ToothPartType, ToothPartType>
        {
            { ToothPartType.VirtualPreparationForCrown, ToothPartType.MinThicknessVirtualPreparationForCrown },
            { ToothPartType.VirtualPreparationForVeneer, ToothPartType.MinThicknessVirtualPreparationForVeneer },
            { ToothPartType.VirtualPreparationForOrthoPlanCrown, ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown },
            { ToothPartType.VirtualPreparationForOrthoPlanVeneer, ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer },
        };

        // As with the cut-away set, this set is only as complete as the map above it.
        VirtualPreparationMinThicknessParts = new ToothPartTypeCollection(MapVirtualPreparationToMinThicknessPart.Values);

        MapVirtualPreparationToAdaptedToothModel = new Dictionary<ToothPartType, ToothPartType>
        {
            { ToothPartType.VirtualPreparationForCrown, ToothPartType.AdaptedToothOnVirtualPreparationForCrown },
            { ToothPartType.VirtualPreparationForVeneer, ToothPartType.AdaptedToothOnVirtualPreparationForVeneer },
            { ToothPartType.VirtualPreparationForOrthoPlanCrown, ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown },
            { ToothPartType.VirtualPreparationForOrthoPlanVeneer, ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer },
        };

        VirtualPreparationAdaptedToothModelParts = new ToothPartTypeCollection(MapVirtualPreparationToAdaptedToothModel.Values);

        // Reverse of MapVirtualPreparationToAdaptedToothModel: each adapted-tooth type leads back
        // to the preparation it was paired with.
        MapVirtualPreparationAdaptedToothModelToPreparation = new Dictionary<ToothPartType, ToothPartType>()
        {
            { ToothPartType.AdaptedToothOnVirtualPreparationForCrown, ToothPartType.VirtualPreparationForCrown },
            { ToothPartType.AdaptedToothOnVirtualPreparationForVeneer, ToothPartType.VirtualPreparationForVeneer },
            { ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown, ToothPartType.VirtualPreparationForOrthoPlanCrown },
            { ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer, ToothPartType.VirtualPreparationForOrthoPlanVeneer }
        };

        // Keyed by adapted-tooth type, not preparation type, so it is not among
        // MapVirtualPreparationDictionaries and its waxup types never reach
        // VirtualPreparationsAndAllRelatedBaseAndTopParts.
        MapVirtualPreparationAdaptedToothModelToDigitalWaxupModel = new Dictionary<ToothPartType, ToothPartType>()
        {
            { ToothPartType.AdaptedToothOnVirtualPreparationForCrown, ToothPartType.ModelDigitalWaxupAdaptedToothOnVirtualPreparationForCrown },
            { ToothPartType.AdaptedToothOnVirtualPreparationForVeneer, ToothPartType.ModelDigitalWaxupAdaptedToothOnVirtualPreparationForVeneer },
            { ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown, ToothPartType.ModelDigitalWaxupAdaptedToothOnVirtualPreparationForOrthoPlanCrown },
            { ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer, ToothPartType.ModelDigitalWaxupAdaptedToothOnVirtualPreparationForOrthoPlanVeneer }
        };

        // Gathers the four maps keyed by preparation type so their values can be read in one pass.
        // The base-segmentation map is left out because it runs the other way, with preparations
        // as values; its keys are joined separately below.
        MapVirtualPreparationDictionaries = new List<IReadOnlyDictionary<ToothPartType, ToothPartType>>
        {
            MapVirtualPreparationToReducedToothPart,
            MapVirtualPreparationToCutAwayPart,
            MapVirtualPreparationToMinThicknessPart,
            MapVirtualPreparationToAdaptedToothModel
        };

        // Joins VirtualPreparations with the sixteen values of the four grouped maps and the four
        // base-segmentation keys, then calls CreateListWithDuplicatesRemoved on the result. It
        // reads the maps built above, so it must stay after them.
        VirtualPreparationsAndAllRelatedBaseAndTopParts = VirtualPreparations
            .Join(MapVirtualPreparationDictionaries.SelectMany(dict => dict.Values))
            .Join(MapVirtualPreparationBaseSegmentationPartsToPreparation.Keys)
            .CreateListWithDuplicatesRemoved();
        #endregion Ortho Restorative Plan related

        #region Anything to do with Crown and Veneer

        // These two crown and veneer sets are set to null here as well, not built.
        _AnyPartTypesThatContain_Crown = null;

        _AnyPartTypesThatContain_Veneer = null;
        #endregion Anything to do with Crown and Veneer
    }
}
