/*
 * Maps tooth part types to related sets of part types. A static lookup pairs each veneer
 * preparation type with its crown counterparts, and the reverse. A predicate uses that lookup,
 * after an ortho lookup, to decide whether two types correspond. A group of static properties
 * builds the part type lists that surgical and fixation guide steps use for collision checks,
 * required inputs, visibility, critical parts and image overviews. No member keeps state: most
 * properties build a new list when read, often by combining other properties, and editing a
 * returned list never changes the next read of those properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.DentalObjects.DentalCAD.Model
{
    public partial class ToothPartTypeCollection : List<ToothPartType>
    {
        /// <summary>
        /// Return the corresponding parts of the provided (but not included) part
        /// </summary>
        public static ToothPartTypeCollection GetCrownVsVeneerCorrespondigPartsForTogglePurposes(SylaNex.DentalObjects.DentalCAD.Model.ToothPartType tpt)
        {
            // Each supported type belongs to one family: adapted tooth, virtual preparation, base
            // segmentation, cut-away part, reduced tooth or minimum thickness. Each family has
            // four variants: veneer or crown, each plain or OrthoPlan. A veneer variant maps to
            // the two crown variants of its family, and a crown variant maps to the two veneer
            // variants. The first element keeps the input's plain or OrthoPlan variant and the
            // second is the other one. Example: VirtualPreparationReducedToothForCrown yields
            // ReducedToothForVeneer, then ReducedToothForOrthoPlanVeneer. The input is never in
            // its own result.
            switch (tpt)
            {
                // These library and pontic types have no counterpart and return null, the same as
                // any unlisted type at the default branch, so callers must test for null before
                // using the collection.
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.LibraryModel:
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.AnatomicPontic:
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.LibraryModelForOrthoPlan:
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.PonticModelForOrthoPlan:
                    return null;

                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer:
                    return new ToothPartTypeCollection { ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown, ToothPartType.AdaptedToothOnVirtualPreparationForCrown };
                // AnatomicInlay gets the plain veneer's result and AnatomicCrown gets the plain
                // crown's. Neither type appears in any returned set, so for them the mapping runs
                // only one way. AnatomicInlay finds AdaptedToothOnVirtualPreparationForCrown, but
                // that type leads back to the veneer types, not to AnatomicInlay.
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.AnatomicInlay:
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.AdaptedToothOnVirtualPreparationForVeneer:
                    return new ToothPartTypeCollection { ToothPartType.AdaptedToothOnVirtualPreparationForCrown, ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanCrown:
                    return new ToothPartTypeCollection { ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer, ToothPartType.AdaptedToothOnVirtualPreparationForVeneer };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.AnatomicCrown:
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.AdaptedToothOnVirtualPreparationForCrown:
                    return new ToothPartTypeCollection { ToothPartType.AdaptedToothOnVirtualPreparationForVeneer, ToothPartType.AdaptedToothOnVirtualPreparationForOrthoPlanVeneer };

                // The remaining families repeat the same four-case pattern. A new family needs all
                // four cases so that each veneer and crown variant points at the opposite pair.
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationForOrthoPlanVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationForOrthoPlanCrown, ToothPartType.VirtualPreparationForCrown };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationForVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationForCrown, ToothPartType.VirtualPreparationForOrthoPlanCrown };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationForOrthoPlanCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationForOrthoPlanVeneer, ToothPartType.VirtualPreparationForVeneer };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationForCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationForVeneer, ToothPartType.VirtualPreparationForOrthoPlanVeneer };

                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown, ToothPartType.VirtualPreparationBaseSegmentationForCrown };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationBaseSegmentationForVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationBaseSegmentationForCrown, ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer, ToothPartType.VirtualPreparationBaseSegmentationForVeneer };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationBaseSegmentationForCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationBaseSegmentationForVeneer, ToothPartType.VirtualPreparationBaseSegmentationForOrthoPlanVeneer };

                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanCrown, ToothPartType.VirtualPreparationCutAwayPartForCrown };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationCutAwayPartForVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationCutAwayPartForCrown, ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanCrown };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanVeneer, ToothPartType.VirtualPreparationCutAwayPartForVeneer };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationCutAwayPartForCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationCutAwayPartForVeneer, ToothPartType.VirtualPreparationCutAwayPartForOrthoPlanVeneer };

                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationReducedToothForOrthoPlanVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationReducedToothForOrthoPlanCrown, ToothPartType.VirtualPreparationReducedToothForCrown };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationReducedToothForVeneer:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationReducedToothForCrown, ToothPartType.VirtualPreparationReducedToothForOrthoPlanCrown };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationReducedToothForOrthoPlanCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationReducedToothForOrthoPlanVeneer, ToothPartType.VirtualPreparationReducedToothForVeneer };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.VirtualPreparationReducedToothForCrown:
                    return new ToothPartTypeCollection { ToothPartType.VirtualPreparationReducedToothForVeneer, ToothPartType.VirtualPreparationReducedToothForOrthoPlanVeneer };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer:
                    return new ToothPartTypeCollection { ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown, ToothPartType.MinThicknessVirtualPreparationForCrown };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.MinThicknessVirtualPreparationForVeneer:
                    return new ToothPartTypeCollection { ToothPartType.MinThicknessVirtualPreparationForCrown, ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown:
                    return new ToothPartTypeCollection { ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer, ToothPartType.MinThicknessVirtualPreparationForVeneer };
                case SylaNex.DentalObjects.DentalCAD.Model.ToothPartType.MinThicknessVirtualPreparationForCrown:
                    return new ToothPartTypeCollection { ToothPartType.MinThicknessVirtualPreparationForVeneer, ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer };

                // Any unlisted type, including enum members added later, ends here with null.
                // IsOrthoVsAlignmentOrCrownVsVeneerCorrespondigPartsForTogglePurposes reads that
                // as having no crown/veneer mapping.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns true or false as soon as a mapping for part1Type is found, and null when none is
        /// found. The checks run in this order: identity, the ortho lookup, the crown/veneer
        /// lookup, then the optional swapped call. The ortho lookup wins whenever it returns a
        /// collection, so the crown/veneer set is never checked for a part1Type that the ortho
        /// lookup knows, even if part2Type would match there.
        /// </summary>
        public static bool? IsOrthoVsAlignmentOrCrownVsVeneerCorrespondigPartsForTogglePurposes(SylaNex.DentalObjects.DentalCAD.Model.ToothPartType part1Type, SylaNex.DentalObjects.DentalCAD.Model.ToothPartType part2Type,
            bool bidirectionalCheck = false)
        {
            // Identical types count as corresponding before any lookup runs, so a type that no
            // table lists still gives true against itself rather than null.
            if (part1Type == part2Type)
            {
                return true;
            }

            // A non-null ortho result settles the answer on its own: true if it contains
            // part2Type, false otherwise.
            var ortho = GetOrthoVsInitialCorrespondigPartsForTogglePurposes(part1Type);
            if (ortho != null)
            {
                return ortho.Contains(part2Type);
            }

            // Example: part1Type VirtualPreparationForVeneer with part2Type
            // VirtualPreparationForOrthoPlanCrown, if the ortho lookup gave null, finds
            // {VirtualPreparationForCrown, VirtualPreparationForOrthoPlanCrown} and returns true.
            var crown = GetCrownVsVeneerCorrespondigPartsForTogglePurposes(part1Type);
            if (crown != null)
            {
                return crown.Contains(part2Type);
            }

            // Reached only when neither table knows part1Type. The swapped call omits
            // bidirectionalCheck, so it defaults to false and the recursion stops after one level.
            // That call's true, false or null is returned unchanged.
            if (bidirectionalCheck)
            {
                return IsOrthoVsAlignmentOrCrownVsVeneerCorrespondigPartsForTogglePurposes(part2Type, part1Type);
            }



            // Error
            return null;
        }



        #region Surgical Guides


        /// <summary>
        /// Collects the types that the add/remove-structures step tests for collisions: seven fixed
        /// types plus whatever ImplantPlanningNerveToothParts supplies. A new list is built on
        /// every read.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideAddRemoveStructuresProcessorToothPartsForCollisionDetection
        {
            get
            {
                ToothPartTypeCollection ret = new ToothPartTypeCollection
                {
                    ToothPartType.ImplantForImplantPlanning,
                    ToothPartType.Fixation,
                    ToothPartType.SurgicalGuideSleevePillarTopClearance,
                    ToothPartType.FixationPillarTopClearance,
                    ToothPartType.ExtractedDICOMSinusSegmentationObject,
                    ToothPartType.ImplantPlanningGenericCollisionObject,
                    ToothPartType.MasterGuideClearance,                    
                };

                // The nerve parts are added before the removals, so those removals can act on
                // entries that came from ImplantPlanningNerveToothParts.
                ret.AddRange(ImplantPlanningNerveToothParts);

                // None of the four removed types is in the seed list, so only entries from
                // ImplantPlanningNerveToothParts can be dropped. List<T>.Remove drops only the
                // first match and does nothing when the type is absent, so a type present twice
                // keeps one copy.
                ret.Remove(ToothPartType.Sleeve);
                ret.Remove(ToothPartType.SleeveSupport);
                ret.Remove(ToothPartType.SurgicalDrillHandle);
                ret.Remove(ToothPartType.SurgicalDrill);

                return ret;
            }
        }

        /// <summary>
        /// Only the fixation and its pillar top clearance are collision targets here. A fresh
        /// two-item list is returned on each read.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideAttachmentsForFixationGuideProcessorToothPartsForCollisionDetection
        {
            get
            {
                ToothPartTypeCollection ret = new ToothPartTypeCollection
                {
                    ToothPartType.FixationPillarTopClearance,
                    ToothPartType.Fixation
                };

                return ret;
            }
        }

        /// <summary>
        /// Parts the merge step requires for a guide: bottom, top, sleeve pillar and sleeve
        /// support, plus master guide top and top cap.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideMergePartsProcessorRequiredToothParts
        {
            get
            {
                return new ToothPartTypeCollection
                           {
                               ToothPartType.SurgicalGuideBottom,
                               ToothPartType.SurgicalGuideTop,
                               ToothPartType.SurgicalGuideSleevePillar,
                               ToothPartType.SleeveSupport,
                               ToothPartType.MasterGuideTop,
                               ToothPartType.SurgicalGuideTopCap
                           };
            }
        }


        /// <summary>
        /// Denture workflow variant: the extracted prosthesis mesh and bottom replace the guide
        /// bottom and top, while the sleeve pillar and support stay. Master guide top and top cap
        /// are not in this list.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideMergePartsProcessorRequiredToothPartsWhenUsingDentureWorkflow
        {
            get
            {
                return new ToothPartTypeCollection
                           {
                               ToothPartType.DualScanExtractedProsthesisMesh,
                               ToothPartType.DualScanExtractedProsthesisBottom,
                               ToothPartType.SurgicalGuideSleevePillar,
                               ToothPartType.SleeveSupport,
                           };
            }
        }

        /// <summary>
        /// Fixation guide design requires both the fixation pillar and its support.
        /// </summary>
        public static ToothPartTypeCollection RequiredToothPartsForFixationGuideDesign
        {
            get
            {
                return new ToothPartTypeCollection()
                {
                    ToothPartType.FixationPillar, 
                    ToothPartType.FixationSupport,                    
                };
            }
        }

        /// <summary>
        /// Guide body parts for grouping: surgical, bone reduction, fixation and master guide tops
        /// and bottoms, plus the top cap and master guide clearance. Sleeves and their instruments
        /// are grouped separately by SurgicalGuideSleevePartsGroupParts.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuidePartsGroupParts
        {
            get
            {
                return new ToothPartTypeCollection()
                           {
                               ToothPartType.SurgicalGuideBottom,
                               ToothPartType.BoneReductionGuideBottom,
                               ToothPartType.SurgicalGuideTop,
                               ToothPartType.FixationGuideBottom,
                               ToothPartType.FixationGuideTop,
                               ToothPartType.BoneReductionGuideTop,
                               ToothPartType.MasterGuideTop,
                               ToothPartType.SurgicalGuideTopCap,
                               ToothPartType.MasterGuideClearance
                           };
            }
        }

        /// <summary>
        /// Sleeve group: the sleeve with its pillar, pillar top clearance and support, both
        /// rotation markers, and the drill, drill handle, implant driver and tissue punch.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideSleevePartsGroupParts
        {
            get
            {
                return new ToothPartTypeCollection()
                           {
                               ToothPartType.Sleeve,
                               ToothPartType.SurgicalGuideSleevePillar,
                               ToothPartType.SurgicalGuideSleevePillarTopClearance,
                               ToothPartType.SleeveSupport,
                               ToothPartType.SurgicalGuideImplantRotationMarker,
                               ToothPartType.SurgicalGuideCustomImplantRotationMarker,
                               ToothPartType.SurgicalDrill,
                               ToothPartType.SurgicalDrillHandle,
                               ToothPartType.SurgicalImplantDriver,
                               ToothPartType.SurgicalTissuePunch
                           };
            }
        }
        /// <summary>
        /// A four-type subset of the sleeve group: pillar, pillar top clearance and both rotation
        /// markers, without the sleeve, support or instruments.
        /// CriticalPartsInSurgicalGuideSelectBaseMeshProcessor adds this set to its own.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideSleeveChildObjects
        {
            get
            {
                return new ToothPartTypeCollection()
                           {
                               ToothPartType.SurgicalGuideSleevePillar,
                               ToothPartType.SurgicalGuideSleevePillarTopClearance,
                               ToothPartType.SurgicalGuideImplantRotationMarker,                               
                               ToothPartType.SurgicalGuideCustomImplantRotationMarker
                           };
            }
        }
        /// <summary>
        /// The two merged guide outputs. SurgicalGuideReportOverviewTransparentImageParts returns
        /// this set, CriticalPartsInSurgicalGuideSelectBaseMeshProcessor adds it, and
        /// SelectableToothPartTypesForSurgicalGuideLayerComposition and
        /// DesignedPartsForProstheticGuides subtract it, so a type added here changes all four.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideMergedParts
        {
            get
            {
                return new ToothPartTypeCollection()
                           {
                               ToothPartType.MergedSurgicalGuide,
                               ToothPartType.MergedFixationGuide
                           };
            }
        }

        /// <summary>
        /// Built with the single-type constructor from MergedSurgicalGuide. The fixation variant
        /// below does the same with MergedFixationGuide.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideFreeformMergedProcessorRequiredToothParts
        {
            get
            {
                return new ToothPartTypeCollection(ToothPartType.MergedSurgicalGuide);
            }
        }

        public static ToothPartTypeCollection SurgicalGuideFreeformMergedFixationGuideProcessorRequiredToothParts
        {
            get
            {
                return new ToothPartTypeCollection(ToothPartType.MergedFixationGuide);
            }
        }


        /// <summary>
        /// Tooth model types plus abutment related types, used for the first guess at the guide
        /// bottom's insertion direction.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideBottomProcessorInitialInsertionDirectionGuessToothParts
        {
            get
            {
                // The additions below go straight into the collection that the
                // ToothModelToothPartTypes getter returned; this property creates no new list of
                // its own.
                ToothPartTypeCollection toothParts = ToothModelToothPartTypes;
                toothParts.AddRange(ImplantPlanningAbutments);                            
                toothParts.Add(ToothPartType.AbutmentSupport);
                toothParts.Add(ToothPartType.AbutmentInterface);
                toothParts.Add(ToothPartType.StockAbutmentCap);
                toothParts.Add(ToothPartType.StockAbutmentSupport);
                return toothParts;
            }
        }

        /// <summary>
        /// Returns NonInvasiveImplantPlanningParts as it stands, so this overview shows exactly the
        /// types of that set.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideOverviewImageAdditionalToothParts
        {
            get           
            {
                return NonInvasiveImplantPlanningParts;
            }
        }

        /// <summary>
        /// Fixation guide overviews add only the fixation sleeve.
        /// </summary>
        public static ToothPartTypeCollection FixationGuideOverviewImageAdditionalToothParts
        {
            get
            {
                return new ToothPartTypeCollection(ToothPartType.FixationSleeve);
            }
        }

        /// <summary>
        /// Delegates to SurgicalGuideMergedParts, which builds a new list on each read, so editing
        /// the result does not affect later reads.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideReportOverviewTransparentImageParts
        {
            get
            {                
                return SurgicalGuideMergedParts;
            }
        }


        /// <summary>
        /// Both kinds of pillar, sleeve and fixation.
        /// CriticalPartsInSurgicalGuideSelectBaseMeshProcessor adds this set to its list.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuidePillars
        {
            get
            {
                return new ToothPartTypeCollection
                           {
                               ToothPartType.SurgicalGuideSleevePillar,
                               ToothPartType.FixationPillar
                           };
            }
        }

        /// <summary>
        /// Candidate base meshes: the unsegmented jaw, the dual scan prosthesis mesh and bottom,
        /// the DICOM registration object and the gingiva, extended with
        /// BaseMeshPartTypesForBoneSupportedSurgicalGuides.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideBasePartTypes
        {
            get
            {
                ToothPartTypeCollection ret = new ToothPartTypeCollection
                                                  {
                                                      ToothPartType.UnsegmentedJaw,
                                                      ToothPartType.DualScanExtractedProsthesisMesh,
                                                      ToothPartType.DicomRegistrationObject,
                                                      ToothPartType.DualScanExtractedProsthesisBottom,                                                      
                                                      ToothPartType.Gingiva
                                                  };
                                ret.AddRange(BaseMeshPartTypesForBoneSupportedSurgicalGuides);
                                return ret;
            }
        }

        /// <summary>
        /// Invasive planning parts come first, then non-invasive ones, then the fixation pillar.
        /// Entries are added one by one with no check, so a type present in both planning sets
        /// appears twice.
        /// </summary>
        public static ToothPartTypeCollection VisibleInSurgicalGuideSelectBaseMeshProcessor
        {
            get
            {
                ToothPartTypeCollection retVal = new ToothPartTypeCollection();

                // Display Invasive planning objs
                foreach (ToothPartType partType in InvasiveImplantPlanningParts)
                {
                    retVal.Add(partType);
                }

                // Display Non Invasive planning objs
                foreach (ToothPartType partType in NonInvasiveImplantPlanningParts)
                {
                    retVal.Add(partType);
                }
                retVal.Add(ToothPartType.FixationPillar);
                return retVal;
            }
        }

        /// <summary>
        /// The fixation guide variant shows only the fixation, its pillar and its sleeve, and no
        /// implant planning parts.
        /// </summary>
        public static ToothPartTypeCollection VisibleInFixationGuideSelectBaseMeshProcessor
        {
            get
            {
                ToothPartTypeCollection retVal = new ToothPartTypeCollection { 
                    ToothPartType.Fixation,
                    ToothPartType.FixationPillar,
                    ToothPartType.FixationSleeve
                };
                return retVal;
            }
        }

        /// <summary>
        /// Hidden during surgical guide base mesh selection: tooth model, DICOM, nerve, bridge,
        /// anatomic, gingiva and reference types, plus guide parts already designed. List&lt;T&gt;
        /// keeps repeats, and the tooth model types enter twice: once as the starting list and once
        /// through the later AddRange.
        /// </summary>
        public static ToothPartTypeCollection InvisibleInSurgicalGuideSelectBaseMeshProcessor
        {
            get
            {
                ToothPartTypeCollection retVal = ToothModelToothPartTypes;               
                retVal.AddRange(MeshesExtractedFromDicomData);
                retVal.AddRange(DicomSegmentationParts);                
                // The parts that move with implants pass through Minus with Sleeve before being
                // added. The fixation guide version adds the same set without that call.
                retVal.AddRange(ImplantPositioningProcessorPartsMovedWithImplants.Minus(ToothPartType.Sleeve));
                retVal.AddRange(ImplantPlanningNerveToothParts);
                retVal.AddRange(ToothModelToothPartTypes);
                retVal.AddRange(MergedBridgesOrWaxups);
                retVal.AddRange(AnatomicParts);
                retVal.AddRange(VirtualGingivaFreeformableDesignParts);
                retVal.AddRange(ImplantPlanningReferenceObjectPartTypes);
                retVal.Add(ToothPartType.GenericVisualization);
                retVal.Add(ToothPartType.ImplantPlanningGenericCollisionObject);
                retVal.Add(ToothPartType.FixationSafetyDistance);
                retVal.Add(ToothPartType.FixationSupport);      
                retVal.Add(ToothPartType.Antagonist);
                retVal.Add(ToothPartType.WaxupScan);
                retVal.Add(ToothPartType.SituScan);
                retVal.Add(ToothPartType.SurgicalGuideBottom);
                retVal.Add(ToothPartType.SurgicalGuideTop);
                retVal.Add(ToothPartType.MasterGuideTop);                
                retVal.Add(ToothPartType.SurgicalGuideTopCap);
                retVal.Add(ToothPartType.FixationGuideBottom);
                retVal.Add(ToothPartType.FixationGuideTop);
                retVal.Add(ToothPartType.FixationPillarTopClearance);                
                retVal.Add(ToothPartType.SurgicalGuideSleevePillar);
                retVal.Add(ToothPartType.SurgicalGuideSleevePillarTopClearance);
                retVal.Add(ToothPartType.SurgicalGuideImplantRotationMarker);
                retVal.Add(ToothPartType.SurgicalGuideCustomImplantRotationMarker);                
                retVal.Add(ToothPartType.BoneReductionGuideTop);
                retVal.Add(ToothPartType.BoneReductionGuideBottom);
                retVal.Add(ToothPartType.Image2D);
                // MasterGuideClearance is hidden here but not in the fixation guide list below.
                retVal.Add(ToothPartType.MasterGuideClearance);
                return retVal;
            }
        }

        /// <summary>
        /// Mirrors the surgical guide list with three differences. It also hides
        /// ImplantPartsToLoadFromLibrary, it adds all parts moved with implants without the Minus
        /// call, and it leaves out MasterGuideClearance.
        /// </summary>
        public static ToothPartTypeCollection InvisibleInFixationGuideSelectBaseMeshProcessor
        {
            get
            {
                ToothPartTypeCollection retVal = ToothModelToothPartTypes;
                retVal.AddRange(ImplantPartsToLoadFromLibrary);
                retVal.AddRange(DicomSegmentationParts);
                retVal.AddRange(MeshesExtractedFromDicomData);
                retVal.AddRange(ImplantPositioningProcessorPartsMovedWithImplants);
                retVal.AddRange(ImplantPlanningNerveToothParts);
                retVal.AddRange(ToothModelToothPartTypes);
                retVal.AddRange(MergedBridgesOrWaxups);
                retVal.AddRange(AnatomicParts);
                retVal.AddRange(VirtualGingivaFreeformableDesignParts);
                retVal.AddRange(ImplantPlanningReferenceObjectPartTypes);
                retVal.Add(ToothPartType.GenericVisualization);
                retVal.Add(ToothPartType.ImplantPlanningGenericCollisionObject);
                retVal.Add(ToothPartType.FixationSafetyDistance);
                retVal.Add(ToothPartType.FixationSupport);
                retVal.Add(ToothPartType.Antagonist);
                retVal.Add(ToothPartType.WaxupScan);
                retVal.Add(ToothPartType.SituScan);
                retVal.Add(ToothPartType.SurgicalGuideBottom);
                retVal.Add(ToothPartType.SurgicalGuideTop);
                retVal.Add(ToothPartType.MasterGuideTop);
                retVal.Add(ToothPartType.SurgicalGuideTopCap);
                retVal.Add(ToothPartType.FixationGuideBottom);
                retVal.Add(ToothPartType.FixationGuideTop);
                retVal.Add(ToothPartType.SurgicalGuideSleevePillar);
                retVal.Add(ToothPartType.SurgicalGuideSleevePillarTopClearance);
                retVal.Add(ToothPartType.SurgicalGuideImplantRotationMarker);
                retVal.Add(ToothPartType.SurgicalGuideCustomImplantRotationMarker);
                retVal.Add(ToothPartType.BoneReductionGuideTop);
                retVal.Add(ToothPartType.BoneReductionGuideBottom);
                retVal.Add(ToothPartType.FixationPillarTopClearance);
                retVal.Add(ToothPartType.Image2D);
                return retVal;
            }
        }

        /// <summary>
        /// Types this selection step treats as critical: guide tops, bottoms and cap, the
        /// attachment, clearances, pillars, sleeve child objects and merged guides.
        /// </summary>
        public static ToothPartTypeCollection CriticalPartsInSurgicalGuideSelectBaseMeshProcessor
        {
            get
            {

                ToothPartTypeCollection retVal = new ToothPartTypeCollection { 
                    ToothPartType.DualScanExtractedProsthesisBottom, 
                    ToothPartType.SurgicalGuideTop, 
                    ToothPartType.SurgicalGuideBottom, 
                    ToothPartType.FixationGuideTop,
                    ToothPartType.FixationGuideBottom,
                    ToothPartType.MasterGuideTop,
                    ToothPartType.SurgicalGuideTopCap,
                    ToothPartType.Attachment,
                    ToothPartType.FixationPillarTopClearance,
                    ToothPartType.BoneReductionGuideBottom,
                    ToothPartType.BoneReductionGuideTop,
                    ToothPartType.MasterGuideClearance,
                };

                // After these three calls the list holds 20 entries: 12 seeded plus 2, 4 and 2.
                // SurgicalGuideSleevePillar appears twice, once from SurgicalGuidePillars and once
                // from SurgicalGuideSleeveChildObjects, before the RemoveDuplictates call runs.
                retVal.AddRange(SurgicalGuidePillars);
                retVal.AddRange(SurgicalGuideSleeveChildObjects);
                retVal.AddRange(SurgicalGuideMergedParts);
                retVal.RemoveDuplictates();
                return retVal;
            }
        }

        /// <summary>
        /// Types offered when composing surgical guide layers: both pillars, the guide tops and
        /// cap, the dual scan prosthesis mesh, the anatomic waxup and the designed prosthetic
        /// parts.
        /// </summary>
        public static ToothPartTypeCollection SelectableToothPartTypesForSurgicalGuideLayerComposition
        {
            get
            {
                ToothPartTypeCollection result = new ToothPartTypeCollection
                {
                    ToothPartType.SurgicalGuideSleevePillar, 
                    ToothPartType.FixationPillar, 
                    ToothPartType.SurgicalGuideTop, 
                    ToothPartType.BoneReductionGuideTop, 
                    ToothPartType.DualScanExtractedProsthesisMesh, 
                    ToothPartType.AnatomicWaxup,
                    ToothPartType.FixationGuideTop,
                    ToothPartType.MasterGuideTop,
                    ToothPartType.SurgicalGuideTopCap,
                };

                result.AddRange(DesignedPartsForProstheticGuides);

                // Minus with SurgicalGuideMergedParts applies to the whole result, including
                // entries from DesignedPartsForProstheticGuides, which already ran
                // RemoveCollection with the same set.
                return result.Minus(SurgicalGuideMergedParts);                               
            }
        }

        /// <summary>
        /// Only four types are critical for fixation guide base mesh selection. Unlike the surgical
        /// guide list, the merged fixation guide is listed directly, and no pillars or sleeve
        /// objects are included.
        /// </summary>
        public static ToothPartTypeCollection CriticalPartsInFixationGuideSelectBaseMeshProcessor
        {
            get
            {

                ToothPartTypeCollection retVal = new ToothPartTypeCollection { 
                    ToothPartType.DualScanExtractedProsthesisBottom,
                    ToothPartType.FixationGuideTop,
                    ToothPartType.FixationGuideBottom,
                    ToothPartType.MergedFixationGuide};
               
                return retVal;
            }
        }


        /// <summary>
        /// Seven guide body types: surgical, bone reduction and master guide parts plus the top cap
        /// and master guide clearance. FixationGuideTopBottom holds the two fixation counterparts.
        /// </summary>
        public static ToothPartTypeCollection SurgicalGuideTopBottom
        {
            get
            {
                ToothPartTypeCollection tpc = new ToothPartTypeCollection();
                tpc.Add(ToothPartType.SurgicalGuideTop);
                tpc.Add(ToothPartType.SurgicalGuideBottom);
                tpc.Add(ToothPartType.BoneReductionGuideTop);
                tpc.Add(ToothPartType.BoneReductionGuideBottom);
                tpc.Add(ToothPartType.MasterGuideTop);
                tpc.Add(ToothPartType.SurgicalGuideTopCap);
                tpc.Add(ToothPartType.MasterGuideClearance);                
                return tpc;
            }
        }

        public static ToothPartTypeCollection FixationGuideTopBottom
        {
            get
            {
                ToothPartTypeCollection tpc = new ToothPartTypeCollection();
                tpc.Add(ToothPartType.FixationGuideTop);
                tpc.Add(ToothPartType.FixationGuideBottom);
                return tpc;
            }
        }

        /// <summary>
        /// The waxup scan plus MergedBridgesOrWaxups, then RemoveCollection with
        /// SurgicalGuideMergedParts, whose two merged guide types
        /// SelectableToothPartTypesForSurgicalGuideLayerComposition also subtracts.
        /// </summary>
        public static ToothPartTypeCollection DesignedPartsForProstheticGuides
        {
            get
            {
                ToothPartTypeCollection tpc = new ToothPartTypeCollection();
                tpc.Add(ToothPartType.WaxupScan);
                tpc.AddRange(MergedBridgesOrWaxups);
                tpc.RemoveCollection(SurgicalGuideMergedParts);                
                return tpc;
            }
        }


        /// <summary>
        /// The guide tops, top cap, master guide clearance and merged surgical guide are critical
        /// for the surgical guide bottom step. No bottom type is in the list.
        /// </summary>
        public static ToothPartTypeCollection CriticalPartsInSurgicalGuideBottomProcessor
        {
            get
            {
                return new ToothPartTypeCollection { 
                    ToothPartType.SurgicalGuideTop, 
                    ToothPartType.BoneReductionGuideTop, 
                    ToothPartType.MergedSurgicalGuide,
                    ToothPartType.MasterGuideTop,
                    ToothPartType.SurgicalGuideTopCap,                    
                    ToothPartType.MasterGuideClearance
                };
            }
        }

        /// <summary>
        /// Fixation counterpart of the list above: the fixation guide top and the merged fixation
        /// guide.
        /// </summary>
        public static ToothPartTypeCollection CriticalPartsInFixationGuideBottomProcessor
        {
            get
            {
                return new ToothPartTypeCollection 
                { 
                    ToothPartType.FixationGuideTop, 
                    ToothPartType.MergedFixationGuide
                };
            }
        }

        /// <summary>
        /// Three top types: bone reduction guide top, master guide top and surgical guide top. The
        /// top cap is not among them, unlike in SurgicalGuideTopBottom.
        /// </summary>
        public static ToothPartTypeCollection MasterGuideTopParts
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.BoneReductionGuideTop,
                    ToothPartType.MasterGuideTop,                    
                    ToothPartType.SurgicalGuideTop
                };
            }
        }

        #endregion
    }
}
