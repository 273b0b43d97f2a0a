/*
 * Defines named sets of tooth part types as static getters on ToothPartTypeCollection, covering
 * implant planning, surgical and fixation guides, gingiva, orthodontic planning and virtual
 * preparations. Most sets are composed from other sets through Join, Minus, Add or AddRange, so a
 * change to a base set reaches every set built from it. Six getters build their set once into a
 * static field and afterwards hand out a new collection made from that field on each call. One
 * method maps each type on one side of the initial/ortho toggle to its counterparts on the other
 * side. Another maps the two initial restorative model types to their ortho-plan versions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using log4net;
using System;

namespace SylaNex.DentalObjects.DentalCAD.Model
{
    public partial class ToothPartTypeCollection : List<ToothPartType>
    {
        #region properties

        /// <summary>
        /// Set used by the delete-constructed-parts processor: the dual-scan protocol parts widened
        /// by the three guide bottom types, minus the extracted prosthesis mesh.
        /// </summary>
        public static ToothPartTypeCollection DualScanProtocolPartsDeleteableByDeleteConstructedPartsProcessor
        {
            get
            {
                // The Add and Remove calls below act on the very instance DualScanProtocolParts
                // returns, so that getter has to return a collection of its own on each call;
                // otherwise these edits would build up in it from one call to the next.
                ToothPartTypeCollection all = DualScanProtocolParts;
                // Add does not check for duplicates, so a guide bottom type that the dual-scan set
                // already holds ends up listed twice.
                all.Add(ToothPartType.SurgicalGuideBottom);
                all.Add(ToothPartType.BoneReductionGuideBottom);
                all.Add(ToothPartType.FixationGuideBottom);
                // List.Remove drops only the first match and returns false without error when the
                // type is absent, so the mesh is gone from the result whether the base set held it
                // once or not at all.
                all.Remove(ToothPartType.DualScanExtractedProsthesisMesh); // never delete
                return all;
            }
        }
        public static ToothPartTypeCollection VirtualToothExtractionResultObjectsInImplantPlanning
        {
            get
            {
                // Builds a new four-element collection on every access, so a caller may add to or
                // remove from it without affecting the next caller.
                return new ToothPartTypeCollection { ToothPartType.UnsegmentedJaw, ToothPartType.SituScan, ToothPartType.LibraryModel, ToothPartType.AnatomicPontic };
            }
        }

        public static ToothPartTypeCollection AddRemoveToothPartTypesInOpenImplanPlanningViewsForImplantPlanning
        {
            get
            {
                // Like the getter above, this mutates whatever
                // LoadableInAddRemoveMeshProcessorForImplantPlanning returns, so that getter must
                // hand out a separate instance per call.
                // PartsToAddForNewToothInChangeImplantTypeControlForImplantPlanning also starts
                // from the same set.
                ToothPartTypeCollection all = LoadableInAddRemoveMeshProcessorForImplantPlanning;
                // The two restorative models added here are also the last two members of
                // VirtualToothExtractionResultObjectsInImplantPlanning above.
                all.Add(ToothPartType.LibraryModel);
                all.Add(ToothPartType.AnatomicPontic);
                all.Add(ToothPartType.Invalid);// odd, but for some specific implant views, eventually the implant visualization model for miniscrews has this model
                return all;
            }
        }

        /// <summary>
        /// Chains Join from the surgical guide sleeve group through the preview implant, drilling
        /// channel, abutment, stock abutment and general reference types to the tooth-model part
        /// types. No duplicate removal is applied, so a type shared by two of the joined groups is
        /// passed on however Join treats it.
        /// </summary>
        public static ToothPartTypeCollection ToothPartTypesToCloneInSecondaryViews => SurgicalGuideSleevePartsGroupParts.Join(
                                                                                                                                ToothPartType.ImplantForImplantPlanningPreview).Join(
                                                                                                                                ToothPartType.ImplantDrillingChannel).Join(
                                                                                                                                ImplantPlanningAbutments).Join(
                                                                                                                                ToothPartType.AbutmentSupport).Join(
                                                                                                                                ToothPartType.AbutmentInterface).Join(
                                                                                                                                ToothPartType.StockAbutmentCap).Join(
                                                                                                                                ToothPartType.StockAbutmentSupport).Join(
                                                                                                                                ToothPartType.ImplantPlanningGeneralReferenceDirection).Join(
                                                                                                                                ToothPartType.ImplantPlanningGeneralReferencePlane).Join(
                                                                                                                                ToothModelToothPartTypes);

        /// <summary>
        /// Starts from the set used as registration targets by the DICOM registration step and
        /// widens it by the antagonist, the extracted prosthesis bottom, meshes extracted from
        /// DICOM data, both merged guides, generic visualization and the collision object.
        /// </summary>
        public static ToothPartTypeCollection EditableInEditMeshForImplantPlanningProcessor => // ONLY UNMATRIXED PARTS !!
                                                                                                                   RegisterOntoTheseInRegisterDicomProcessor.Join(
                                                                                                                   ToothPartType.Antagonist).Join(
                                                                                                                   ToothPartType.DualScanExtractedProsthesisBottom).Join(
                                                                                                                   MeshesExtractedFromDicomData).Join(
                                                                                                                   ToothPartType.MergedSurgicalGuide).Join(
                                                                                                                   ToothPartType.MergedFixationGuide).Join(
                                                                                                                   ToothPartType.GenericVisualization).Join(
                                                                                                                   ToothPartType.ImplantPlanningGenericCollisionObject);

        /// <summary>
        /// Widest of the implant planning sets: the loadable set plus fixation parts, merged guide
        /// parts, the bone-supported guide bases and each guide top, bottom and cap type, ending
        /// with the sinus segmentation and the attachment. These groups can overlap, and nothing
        /// here removes repeats.
        /// </summary>
        public static ToothPartTypeCollection PartsToAddForNewToothInChangeImplantTypeControlForImplantPlanning =>
                                                                                                                            LoadableInAddRemoveMeshProcessorForImplantPlanning.Join(
                                                                                                                            FixationParts).Join(
                                                                                                                            SurgicalGuideMergedParts).Join(
                                                                                                                            BaseMeshPartTypesForBoneSupportedSurgicalGuides).Join(
                                                                                                                            ToothPartType.DualScanExtractedProsthesisMesh).Join(
                                                                                                                            ToothPartType.DualScanExtractedProsthesisBottom).Join(
                                                                                                                            ToothPartType.SurgicalGuideTop).Join(
                                                                                                                            ToothPartType.SurgicalGuideBottom).Join(
                                                                                                                            ToothPartType.BoneReductionGuideBottom).Join(
                                                                                                                            ToothPartType.FixationGuideTop).Join(
                                                                                                                            ToothPartType.FixationGuideBottom).Join(
                                                                                                                            ToothPartType.MasterGuideTop).Join(
                                                                                                                            ToothPartType.SurgicalGuideTopCap).Join(
                                                                                                                            ToothPartType.ExtractedDICOMSinusSegmentationObject).Join(
                                                                                                                            ToothPartType.Attachment);

        /// <summary>
        /// The full and reduced DICOM jaw bone segmentations serve as bases for bone-supported
        /// guides; this set is also joined into the change-implant-type set above.
        /// </summary>
        public static ToothPartTypeCollection BaseMeshPartTypesForBoneSupportedSurgicalGuides => new ToothPartTypeCollection { ToothPartType.ExtractedDICOMJawBoneSegmentationObject,
                                                                                                               ToothPartType.ExtractedDICOMJawBoneSegmentationObjectReduced };

        /// <summary>
        /// Collects the surgical guide top and bottom parts, the fixation guide top and bottom
        /// parts and the merged surgical guide parts into one set.
        /// </summary>
        public static ToothPartTypeCollection DeleteSurgicalGuideToothPartsAfterBottomExtraction
        {
            get
            {
                // Starts empty and copies the three groups in with AddRange, so the source groups
                // are only read; a type present in more than one group appears more than once.
                ToothPartTypeCollection pts = new ToothPartTypeCollection();
                pts.AddRange(SurgicalGuideTopBottom);
                pts.AddRange(FixationGuideTopBottom);
                pts.AddRange(SurgicalGuideMergedParts);
                return pts;
            }
        }

        /// <summary>
        /// The sinus segmentation and both mandibular nerves; the trailing comma inside the
        /// initializer is allowed by C# and adds no element.
        /// </summary>
        public static ToothPartTypeCollection BlockingPartsForBoneReduction => new ToothPartTypeCollection { ToothPartType.ExtractedDICOMSinusSegmentationObject,
                                                                                                     ToothPartType.MandibularNerveLeft,
                                                                                                     ToothPartType.MandibularNerveRight,};
        
        
        /// <summary>
        /// Gingiva-supported guide bases: the unsegmented set plus the dual-scan prosthesis mesh
        /// and bottom and the gingiva, where bone-supported guides use the DICOM bone segmentations
        /// above instead.
        /// </summary>
        public static ToothPartTypeCollection BaseMeshPartTypesForGingivaSupportedSurgicalGuides => Unsegmented.Join(ToothPartType.DualScanExtractedProsthesisMesh).Join(ToothPartType.DualScanExtractedProsthesisBottom).Join(ToothPartType.Gingiva);

        

        /// <summary>
        /// The two part types that surgical guide bottom extraction yields; both are also joined
        /// into the gingiva-supported base set above.
        /// </summary>
        public static ToothPartTypeCollection ExtractSurgicalGuideBottomOutputTypes => new ToothPartTypeCollection { ToothPartType.DualScanExtractedProsthesisBottom,
                                                                                                                     ToothPartType.Gingiva,};

        /// <summary>
        /// The three virtual gingiva design bases; VirtualGingivaFreeformableDesignParts below is
        /// this set plus GingivaSegmented.
        /// </summary>
        public static ToothPartTypeCollection VirtualGingivaDesigns => new ToothPartTypeCollection { ToothPartType.VirtualGingivaDesignBase,
                                                                                                     ToothPartType.VirtualGingivaDesignBaseReduced,
                                                                                                     ToothPartType.VirtualGingivaDesignBaseForOrthoPlan};

        public static ToothPartTypeCollection VirtualGingivaFreeformableDesignParts => new ToothPartTypeCollection { ToothPartType.VirtualGingivaDesignBase,
                                                                                                                     ToothPartType.VirtualGingivaDesignBaseReduced,
                                                                                                                     ToothPartType.VirtualGingivaDesignBaseForOrthoPlan,
                                                                                                                     ToothPartType.GingivaSegmented,};

        /// <summary>
        /// Broadest gingiva set, with nine types: it holds every member of the two design sets
        /// above plus plain gingiva, emergence profile, virtual stump and both gingiva modelling
        /// types.
        /// </summary>
        public static ToothPartTypeCollection Gingivas => new ToothPartTypeCollection { ToothPartType.Gingiva,
                                                                                        ToothPartType.EmergenceProfile,
                                                                                        ToothPartType.VirtualGingivaDesignBase,
                                                                                        ToothPartType.GingivaSegmented,
                                                                                        ToothPartType.VirtualGingivaDesignBaseForOrthoPlan,
                                                                                        ToothPartType.VirtualGingivaDesignBaseReduced,
                                                                                        ToothPartType.VirtualGingivaStump,
                                                                                        ToothPartType.GingivaModelling,
                                                                                        ToothPartType.GingivaModellingBottom,
        };

        /// <summary>
        /// Same four members as VirtualGingivaFreeformableDesignParts, listed in a different order.
        /// </summary>
        public static ToothPartTypeCollection GingivasSegmentedOrOrthoPlanSegmentedOrGingivaDesign => new ToothPartTypeCollection { ToothPartType.GingivaSegmented,
                                                                                                                                    ToothPartType.VirtualGingivaDesignBase,
                                                                                                                                    ToothPartType.VirtualGingivaDesignBaseForOrthoPlan,
                                                                                                                                    ToothPartType.VirtualGingivaDesignBaseReduced};

        /// <summary>
        /// typically the one part that is used for visualization
        /// </summary>
        public static ToothPartTypeCollection OrthoArchiverResults => new ToothPartTypeCollection(ToothPartType.ModelStudyBase);

        /// <summary>
        /// The four ortho part types, passed as constructor arguments rather than a collection
        /// initializer; ReconstructionPartsToIgnoreWhenFullyFocussingOnOrthoPlan subtracts this
        /// set.
        /// </summary>
        public static ToothPartTypeCollection OrthoParts => new ToothPartTypeCollection(ToothPartType.OrthoSegmentedTooth,
                                                                                        ToothPartType.OrthoPlannedTooth,
                                                                                        ToothPartType.OrthoReducedTooth,
                                                                                        ToothPartType.OrthoBracket
       );

        /// <summary>
        /// Can be separately toggled with an eye symbol. LibraryModelForOrthoPlanis also separately toggled (hide /show) when on an ortho view)
        /// </summary>
        public static ToothPartTypeCollection OrthoPlanRestorativeToothModels => new ToothPartTypeCollection(ToothPartType.LibraryModelForOrthoPlan,
                                                                                                       ToothPartType.PonticModelForOrthoPlan);

        /// <summary>
        /// Maps an initial restorative model type to its ortho-plan counterpart: AnatomicPontic
        /// gives PonticModelForOrthoPlan and LibraryModel gives LibraryModelForOrthoPlan. Any other
        /// value, the ortho-plan types included, comes back unchanged, so calling it twice gives
        /// the same result as once; for example Gingiva returns Gingiva and
        /// LibraryModelForOrthoPlan returns itself.
        /// </summary>
        public static ToothPartType GetOrthoPlanRestorativeToothModelTypeFromInitialModelType(ToothPartType initialPartType)
        {
            if (initialPartType == ToothPartType.AnatomicPontic) return ToothPartType.PonticModelForOrthoPlan;
            if (initialPartType == ToothPartType.LibraryModel) return ToothPartType.LibraryModelForOrthoPlan;
            return initialPartType;
        }

        /// <summary>
        /// Seventeen part types belonging to an ortho restorative plan: OrthoPlannedTooth, the
        /// ortho-plan virtual preparation families for crown and veneer, the ortho pulpa protection
        /// zone, both ortho restorative models and the ortho gingiva design.
        /// </summary>
        public static ToothPartTypeCollection OrthoPartsForAnOrthoRestorativePlan => new ToothPartTypeCollection(ToothPartType.OrthoPlannedTooth,
                                                                                                      ToothPartType.VirtualPreparationForOrthoPlanCrown,
                                                                                                      ToothPartType.VirtualPreparationForOrthoPlanVeneer,
                                                                                                      ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown,
                                                                                                      ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer,
                                                                                                      ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanCrown,
                                                                                                      ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanVeneer,
                                                                                                      ToothPartType.VirtualPreparationReducedToothForOrthoPlanCrown,
                                                                                                      ToothPartType.VirtualPreparationReducedToothForOrthoPlanVeneer,
                                                                                                      ToothPartType.OrthoPlannedToothVirtualPulpaProtectionZone,
                                                                                                      ToothPartType.LibraryModelForOrthoPlan,
                                                                                                      ToothPartType.PonticModelForOrthoPlan,
                                                                                                      ToothPartType.VirtualGingivaDesignBaseForOrthoPlan,
                                                                                                      ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown,
                                                                                                      ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer,
                                                                                                      ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown,
                                                                                                      ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer);

        /// <summary>
        /// Ortho restorative plan parts together with the ortho tooth mass loss helper parts, built
        /// once and stored in a static field.
        /// </summary>
        public static ToothPartTypeCollection OrthoPartsForAnOrthoRestorativePlanIncludingEstimatedToothMassLossOrthoParts
        {
            get
            {
                // The field is assigned only while it is still null; the first call also fills the
                // caches of ToothMassLossVisualizationHelperPartsForOrthoPlan and
                // ToothMassLossVisualizationHelperParts, which this value reads.
                if (_OrthoPartsForAnOrthoRestorativePlanIncludingEstimatedToothMassLossOrthoParts == null)
                {
                    // The four MinThickness and AdaptedTooth types added here are already in
                    // OrthoPartsForAnOrthoRestorativePlan, as is
                    // OrthoPlannedToothVirtualPulpaProtectionZone, which the ortho helper parts
                    // bring in again; CreateListWithDuplicatesRemoved keeps such repeats out of
                    // the stored set.
                    _OrthoPartsForAnOrthoRestorativePlanIncludingEstimatedToothMassLossOrthoParts = OrthoPartsForAnOrthoRestorativePlan
                        .Join(ToothMassLossVisualizationHelperPartsForOrthoPlan
                            .Join(new ToothPartTypeCollection {ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown,
                                                         ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer,
                                                         ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown,
                                                         ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer, }))
                                .CreateListWithDuplicatesRemoved();
                }
                // Returns a new collection built from the stored one rather than the field itself,
                // so adding to or removing from the result leaves the cached set as it was.
                return new ToothPartTypeCollection(_OrthoPartsForAnOrthoRestorativePlanIncludingEstimatedToothMassLossOrthoParts);
            }
        }

        /// <summary>
        /// OrthoReducedTooth plus every value of MapVirtualPreparationToReducedToothPart, rebuilt
        /// on each access, so it follows whatever that map holds.
        /// </summary>
        public static ToothPartTypeCollection OrthoReducedParts => new ToothPartTypeCollection(ToothPartType.OrthoReducedTooth)
                                                                                  .Join(MapVirtualPreparationToReducedToothPart.Values);

        /// <summary>
        /// OrthoReducedParts with the map's keys joined as well, so the virtual preparation types
        /// sit alongside the reduced tooth parts they map to.
        /// </summary>
        public static ToothPartTypeCollection OrthoReducedPartsIncludingVirtualPreparations => new ToothPartTypeCollection(ToothPartType.OrthoReducedTooth)
                                                                                  .Join(MapVirtualPreparationToReducedToothPart.Values)
                                                                                  .Join(MapVirtualPreparationToReducedToothPart.Keys);

        /// <summary>
        /// OrthoReducedToothCutAwayPart plus the values of MapVirtualPreparationToCutAwayPart, the
        /// cut-away counterpart of OrthoReducedParts.
        /// </summary>
        public static ToothPartTypeCollection OrthoReducedCutAwayParts => new ToothPartTypeCollection(ToothPartType.OrthoReducedToothCutAwayPart)
                                                                                   .Join(MapVirtualPreparationToCutAwayPart.Values);

        /// <summary>
        /// Reduced, cut-away and pulpa protection zone types, plain and ortho, plus the values of
        /// both preparation maps, built once and stored;
        /// ToothMassLossVisualizationHelperPartsForOrthoPlan narrows it further.
        /// </summary>
        public static ToothPartTypeCollection ToothMassLossVisualizationHelperParts
        {
            get
            {
                if (_ToothMassLossVisualizationHelperParts == null)
                {
                    // Duplicates are removed once, before storing, so a map value that repeats a
                    // fixed member or a value from the other map is listed only once.
                    _ToothMassLossVisualizationHelperParts = new ToothPartTypeCollection(
                                                                    ToothPartType.OrthoReducedTooth,
                                                                    ToothPartType.OrthoReducedToothCutAwayPart,
                                                                    ToothPartType.OrthoPlannedToothVirtualPulpaProtectionZone,
                                                                    ToothPartType.VirtualPulpaProtectionZone)
                                                                            .Join(MapVirtualPreparationToReducedToothPart.Values)
                                                                            .Join(MapVirtualPreparationToCutAwayPart.Values)
                                                                            .CreateListWithDuplicatesRemoved();
                }
                // Hands out a new collection built from the cached field, so edits by a caller do
                // not reach the stored set.
                return new ToothPartTypeCollection(_ToothMassLossVisualizationHelperParts);
            }
        }
        /// <summary>
        /// Ortho subset of ToothMassLossVisualizationHelperParts, chosen by the enum member's name
        /// rather than by a fixed list.
        /// </summary>
        public static ToothPartTypeCollection ToothMassLossVisualizationHelperPartsForOrthoPlan
        {
            get
            {
                if (_ToothMassLossVisualizationHelperPartsForOrthoPlan == null)
                {
                    // Keeps only types whose enum name contains "Ortho", matched case-sensitively
                    // as string.Contains does. Of the four fixed members, OrthoReducedTooth,
                    // OrthoReducedToothCutAwayPart and OrthoPlannedToothVirtualPulpaProtectionZone
                    // stay while VirtualPulpaProtectionZone drops out; renaming an enum member can
                    // therefore move it into or out of this set.
                    _ToothMassLossVisualizationHelperPartsForOrthoPlan = new ToothPartTypeCollection(ToothMassLossVisualizationHelperParts.Where(t => t.ToString().Contains("Ortho")));
                }
                // The name filter runs only on the first call; later calls copy the stored result
                // into a new collection.
                return new ToothPartTypeCollection(_ToothMassLossVisualizationHelperPartsForOrthoPlan);
            }
        }

        /// <summary>
        /// Restorative types to leave aside when the view focuses fully on the ortho plan, built
        /// once and stored.
        /// </summary>
        public static ToothPartTypeCollection ReconstructionPartsToIgnoreWhenFullyFocussingOnOrthoPlan
        {
            get
            {
                if (_ReconstructionPartsToIgnoreWhenFullyFocussingOnOrthoPlan == null)
                {
                    // Unites adapted, anatomic, reconstruction, virtual preparation and ortho
                    // restorative plan types, then subtracts the ortho parts and
                    // VirtualGingivaDesignBaseForOrthoPlan before removing duplicates. For example
                    // VirtualPreparationForOrthoPlanCrown comes in through two groups, is not
                    // subtracted and ends up listed once, while OrthoPlannedTooth comes in through
                    // the ortho plan parts but is taken out again by the subtraction.
                    _ReconstructionPartsToIgnoreWhenFullyFocussingOnOrthoPlan =
                        Adapted.Join(AnatomicParts)
                        .Join(Reconstructions)
                        .Join(VirtualPreparations)
                        .Join(OrthoPartsForAnOrthoRestorativePlan)
                        .Minus(OrthoParts.Join(ToothPartType.VirtualGingivaDesignBaseForOrthoPlan))
                        .CreateListWithDuplicatesRemoved();
                }
                // Returns a new collection made from the stored field, so callers can change their
                // copy without touching the cache.
                return new ToothPartTypeCollection(_ReconstructionPartsToIgnoreWhenFullyFocussingOnOrthoPlan);
            }
        }


        /// <summary>
        /// if you change this method also update ToothInitialOrthoToggleControl.xaml.cs
        /// </summary>
        /// <param name="tpt"></param>
        /// <returns></returns>
        public static ToothPartTypeCollection GetOrthoVsInitialCorrespondigPartsForTogglePurposes(ToothPartType tpt)
        {
            // Maps a part type on one side of the initial/ortho toggle to the types on the other
            // side. Single targets are returned as a bare ToothPartType, which compiles only
            // through an implicit conversion to ToothPartTypeCollection. Where a list is returned,
            // its first element is the direct counterpart and the second its crown/veneer or
            // library/pontic sibling; for example VirtualPreparationForVeneer gives
            // VirtualPreparationForOrthoPlanVeneer first, then
            // VirtualPreparationForOrthoPlanCrown.
            switch (tpt)
            {
                // Both segmented tooth kinds toggle to the single ortho planned tooth, while the
                // reverse case below returns both, ortho segmented first.
                case ToothPartType.OrthoSegmentedTooth:
                case ToothPartType.SegmentedTooth:
                    return ToothPartType.OrthoPlannedTooth;
                case ToothPartType.OrthoPlannedTooth:
                    return new ToothPartTypeCollection { ToothPartType.OrthoSegmentedTooth, ToothPartType.SegmentedTooth };
                // Four initial gingiva kinds collapse onto the one ortho gingiva design; the
                // reverse case lists all four, GingivaSegmented first, so the mapping is
                // many-to-one one way and one-to-many the other.
                case ToothPartType.Gingiva:
                case ToothPartType.UnsegmentedJaw: // a fake gingiva
                case ToothPartType.VirtualGingivaDesignBase:
                case ToothPartType.GingivaSegmented:
                    return ToothPartType.VirtualGingivaDesignBaseForOrthoPlan;
                case ToothPartType.VirtualGingivaDesignBaseForOrthoPlan:
                    return new ToothPartTypeCollection { ToothPartType.GingivaSegmented, ToothPartType.Gingiva, ToothPartType.VirtualGingivaDesignBase,ToothPartType.UnsegmentedJaw };
                // The two pulpa protection zones are the only pair that map one-to-one in both
                // directions.
                case ToothPartType.VirtualPulpaProtectionZone:
                    return ToothPartType.OrthoPlannedToothVirtualPulpaProtectionZone;
                case ToothPartType.OrthoPlannedToothVirtualPulpaProtectionZone:
                    return ToothPartType.VirtualPulpaProtectionZone;
                // From here to the end of the switch each case returns two types, counterpart
                // first; the adapted, virtual preparation, base segmentation, cut-away, reduced
                // tooth and min-thickness families each use the same four-case pattern, crown and
                // veneer in both directions.
                case ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown:
                    return new ToothPartTypeCollection { ToothPartType.AdaptedToothOnVirtualPreparationForCrown, ToothPartType.AdaptedToothOnVirtualPreparationForVeneer };
                case ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer:
                    return new ToothPartTypeCollection { ToothPartType.AdaptedToothOnVirtualPreparationForVeneer, ToothPartType.AdaptedToothOnVirtualPreparationForCrown };
                case ToothPartType.AdaptedToothOnVirtualPreparationForCrown:
                    return new ToothPartTypeCollection { ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown, ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer };
                case ToothPartType.AdaptedToothOnVirtualPreparationForVeneer:
                    return new ToothPartTypeCollection { ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer, ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown };
                // LibraryModel and AnatomicPontic are paired like crown and veneer: each lists its
                // own ortho-plan model first and the other one's second, and the reverse cases
                // mirror this.
                case ToothPartType.LibraryModel:
                    return new ToothPartTypeCollection { ToothPartType.LibraryModelForOrthoPlan, ToothPartType.PonticModelForOrthoPlan };
                case ToothPartType.AnatomicPontic:
                    return new ToothPartTypeCollection { ToothPartType.PonticModelForOrthoPlan, ToothPartType.LibraryModelForOrthoPlan };
                case ToothPartType.LibraryModelForOrthoPlan:
                    return new ToothPartTypeCollection { ToothPartType.LibraryModel, ToothPartType.AnatomicPontic };
                case ToothPartType.PonticModelForOrthoPlan:
                    return new ToothPartTypeCollection { ToothPartType.AnatomicPontic, ToothPartType.LibraryModel };
                case ToothPartType.VirtualPreparationBaseSegmentationForCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown, ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer };
                case ToothPartType.VirtualPreparationBaseSegmentationForVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer, ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown };
                case ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationBaseSegmentationForCrown, ToothPartType.VirtualPreparationBaseSegmentationForVeneer };
                case ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationBaseSegmentationForVeneer, ToothPartType.VirtualPreparationBaseSegmentationForCrown };
                case ToothPartType.VirtualPreparationForCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationForOrthoPlanCrown, ToothPartType.VirtualPreparationForOrthoPlanVeneer };
                case ToothPartType.VirtualPreparationForVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationForOrthoPlanVeneer, ToothPartType.VirtualPreparationForOrthoPlanCrown };
                case ToothPartType.VirtualPreparationForOrthoPlanCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationForCrown, ToothPartType.VirtualPreparationForVeneer };
                case ToothPartType.VirtualPreparationForOrthoPlanVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationForVeneer, ToothPartType.VirtualPreparationForCrown };
                case ToothPartType.VirtualPreparationCutAwayPartForCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanCrown, ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanVeneer };
                case ToothPartType.VirtualPreparationCutAwayPartForVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanVeneer, ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanCrown };
                case ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationCutAwayPartForCrown, ToothPartType.VirtualPreparationCutAwayPartForVeneer };
                case ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationCutAwayPartForVeneer, ToothPartType.VirtualPreparationCutAwayPartForCrown };
                case ToothPartType.VirtualPreparationReducedToothForCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationReducedToothForOrthoPlanCrown, ToothPartType.VirtualPreparationReducedToothForOrthoPlanVeneer };
                case ToothPartType.VirtualPreparationReducedToothForVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationReducedToothForOrthoPlanVeneer, ToothPartType.VirtualPreparationReducedToothForOrthoPlanCrown };
                case ToothPartType.VirtualPreparationReducedToothForOrthoPlanCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationReducedToothForCrown, ToothPartType.VirtualPreparationReducedToothForVeneer };
                case ToothPartType.VirtualPreparationReducedToothForOrthoPlanVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationReducedToothForVeneer, ToothPartType.VirtualPreparationReducedToothForCrown };
                case ToothPartType.MinThicknessVirtualPreparationForCrown:
                    return new ToothPartTypeCollection { ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown, ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer };
                case ToothPartType.MinThicknessVirtualPreparationForVeneer:
                    return new ToothPartTypeCollection { ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer, ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown };
                case ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown:
                    return new ToothPartTypeCollection { ToothPartType.MinThicknessVirtualPreparationForCrown, ToothPartType.MinThicknessVirtualPreparationForVeneer };
                case ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer:
                    return new ToothPartTypeCollection { ToothPartType.MinThicknessVirtualPreparationForVeneer, ToothPartType.MinThicknessVirtualPreparationForCrown };
            }
            // Any type without a case, such as OrthoBracket or ImplantDrillingChannel, gives null
            // rather than an empty collection, so callers have to check for null before using the
            // result.
            return null;
        }

        /// <summary>
        /// The three segmented tooth types; most variants below build on this set through Join, so
        /// a type added here reaches them as well.
        /// </summary>
        public static ToothPartTypeCollection SegmentedToothPartTypes => new ToothPartTypeCollection(ToothPartType.SegmentedTooth, ToothPartType.DentureSegmentedTooth, ToothPartType.OrthoSegmentedTooth);


        /// <summary>
        /// Adds the extracted segmented tooth to the three segmented types.
        /// </summary>
        public static ToothPartTypeCollection SegmentedToothPartTypesIncludingExtracted => SegmentedToothPartTypes.Join(ToothPartType.SegmentedToothExtracted);


        public static ToothPartTypeCollection SegmentedToothPartTypesIncludingOrthoPlannedTooth => SegmentedToothPartTypes.Join(ToothPartType.OrthoPlannedTooth);

        /// <summary>
        /// Built from SegmentedToothPartTypesIncludingExtracted, so it holds the three segmented
        /// types, the extracted segmented tooth and the ortho planned tooth.
        /// </summary>
        public static ToothPartTypeCollection SegmentedToothPartTypesIncludingExtractedIncludingOrthoPlannedTooth => SegmentedToothPartTypesIncludingExtracted.Join(ToothPartType.OrthoPlannedTooth);

        /// <summary>
        /// Spells out its five members instead of joining SegmentedToothPartTypes, so a type added
        /// to that set is not added here.
        /// </summary>
        public static ToothPartTypeCollection SegmentedToothPartTypesIncludingOrthoPlannedToothAndSegmentedGingiva => new ToothPartTypeCollection(ToothPartType.SegmentedTooth,
                                                                                                       ToothPartType.DentureSegmentedTooth,
                                                                                                       ToothPartType.OrthoSegmentedTooth,
                                                                                                       ToothPartType.OrthoPlannedTooth,
                                                                                                       ToothPartType.GingivaSegmented);
    

        /// <summary>
        /// Segmented tooth types plus segmented gingiva and the top and bottom denture segmentation
        /// preparations.
        /// </summary>
        public static ToothPartTypeCollection SegmentedToothPartTypesIncludingSegmentedGingivaAndSegmentedDentureScanParts => SegmentedToothPartTypes.Join(
                                                                                                                                        ToothPartType.GingivaSegmented).Join(
                                                                                                                                        ToothPartType.DentureSegmentationTopPreparation).Join(
                                                                                                                                        ToothPartType.DentureSegmentationBottomPreparation);

        /// <summary>
        /// The three gothic arch tracer parts: bite rim support, registration plate and
        /// registration mesh.
        /// </summary>
        public static ToothPartTypeCollection ProstheticGothicArchTracerParts => new ToothPartTypeCollection { ToothPartType.ProstheticGothicArchTracerBiteRimSupport,
                                                                                                         ToothPartType.ProstheticGothicArchTracerRegistrationPlate,
                                                                                                         ToothPartType.ProstheticGothicArchTracerRegistrationMesh,
        };

        /// <summary>
        /// All four virtual preparation types; the two sets below split them into the plain pair
        /// and the ortho-plan pair.
        /// </summary>
        public static ToothPartTypeCollection VirtualPreparations => new ToothPartTypeCollection(ToothPartType.VirtualPreparationForCrown, ToothPartType.VirtualPreparationForVeneer, ToothPartType.VirtualPreparationForOrthoPlanCrown, ToothPartType.VirtualPreparationForOrthoPlanVeneer);
        public static ToothPartTypeCollection VirtualPreparationsWithoutOrtho => new ToothPartTypeCollection(ToothPartType.VirtualPreparationForCrown, ToothPartType.VirtualPreparationForVeneer);
        public static ToothPartTypeCollection VirtualPreparationsOnlyOrtho => new ToothPartTypeCollection(ToothPartType.VirtualPreparationForOrthoPlanCrown, ToothPartType.VirtualPreparationForOrthoPlanVeneer);
        /// <summary>
        /// The four base segmentation types, plain and ortho-plan, for crown and veneer.
        /// </summary>
        public static ToothPartTypeCollection VirtualPreparationBaseSegmentationParts => new ToothPartTypeCollection(ToothPartType.VirtualPreparationBaseSegmentationForCrown, ToothPartType.VirtualPreparationBaseSegmentationForVeneer, ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown, ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer);
        /// <summary>
        /// Crown-side virtual preparations and base segmentations, plain and ortho-plan; the next
        /// set is the same for veneers.
        /// </summary>
        public static ToothPartTypeCollection VirtualPreparationOrBasePartsForCrowns => new ToothPartTypeCollection(ToothPartType.VirtualPreparationForCrown, ToothPartType.VirtualPreparationForOrthoPlanCrown, ToothPartType.VirtualPreparationBaseSegmentationForCrown, ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown);
        public static ToothPartTypeCollection VirtualPreparationOrBasePartsForVeneers => new ToothPartTypeCollection(ToothPartType.VirtualPreparationForVeneer, ToothPartType.VirtualPreparationForOrthoPlanVeneer, ToothPartType.VirtualPreparationBaseSegmentationForVeneer, ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer);

        /// <summary>
        /// Takes the adapted tooth types from the values of
        /// MapVirtualPreparationToAdaptedToothModel, so the set follows that map rather than a
        /// fixed list.
        /// </summary>
        public static ToothPartTypeCollection AdaptedToothOnVirtualPreparations => new ToothPartTypeCollection(MapVirtualPreparationToAdaptedToothModel.Values);
        /// <summary>
        /// Both pulpa protection zones, the plain one and the ortho planned tooth one.
        /// </summary>
        public static ToothPartTypeCollection VirtualPulpaProtectionZones => new ToothPartTypeCollection(ToothPartType.VirtualPulpaProtectionZone, ToothPartType.OrthoPlannedToothVirtualPulpaProtectionZone);


        /// <summary>
        /// Every part type whose enum name mentions Crown, built once from All and stored.
        /// </summary>
        public static ToothPartTypeCollection AnyPartTypesThatContain_Crown
        {
            get
            {
                if (_AnyPartTypesThatContain_Crown == null)
                {
                    // Scans All once and keeps each type whose enum name contains "Crown",
                    // case-sensitively; VirtualPreparationForOrthoPlanCrown and
                    // MinThicknessVirtualPreparationForCrown qualify, VirtualPreparationForVeneer
                    // does not. The filter sees whatever All holds on the first call only.
                    _AnyPartTypesThatContain_Crown = new ToothPartTypeCollection(All.Where(tpt => tpt.ToString().Contains("Crown")));
                }
                // Returns a new collection built from the stored one, leaving the cached field
                // unchanged by caller edits.
                return new ToothPartTypeCollection(_AnyPartTypesThatContain_Crown);
            }
        }

        /// <summary>
        /// Veneer counterpart of AnyPartTypesThatContain_Crown, cached the same way.
        /// </summary>
        public static ToothPartTypeCollection AnyPartTypesThatContain_Veneer
        {
            get
            {
                if (_AnyPartTypesThatContain_Veneer == null)
                {
                    // Keeps each type whose enum name contains "Veneer", case-sensitively; for
                    // example AdaptedToothOnVirtualPreparationForOrthoPlanVeneer qualifies and
                    // AdaptedToothOnVirtualPreparationForCrown does not.
                    _AnyPartTypesThatContain_Veneer = new ToothPartTypeCollection(All.Where(tpt => tpt.ToString().Contains("Veneer")));
                }
                return new ToothPartTypeCollection(_AnyPartTypesThatContain_Veneer);
            }
        }
        #endregion
    }
}
