/*
 * Static catalogs of ToothPartType values, grouped for model building, smile design, production
 * blanks, bite templates and implant planning collision checks, which other code can test types
 * against. Getters whose entries are written out here build a new collection on every call, so a
 * caller may change the result without affecting the next caller.
 * ModelBuilderResultsOfReallyAllTypesIncludingStudyModelAndDigitalWaxupEtc is the exception: it
 * stores its combined collection in a static field and hands back that same instance. Many sets
 * are built from others through Join, Minus, Add and AddRange, so editing a base set such as
 * InvasiveImplantPlanningParts or TruSmileSmileDesignParts also changes every set built from it.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

#pragma warning disable 1591

#endregion

namespace SylaNex.DentalObjects.DentalCAD.Model
{
    public partial class ToothPartTypeCollection : List<ToothPartType>
    {
        /// <summary>
        /// Holds one marker type for the split drawing surface, followed by four waxup-related
        /// input types: anatomic waxup, reduced waxup and two waxup scan types. The existing note
        /// explains why AnatomicWaxup is kept at its source size. Because each get builds a new
        /// instance, a caller that adds or removes entries does not change what later callers
        /// receive.
        /// </summary>
        public static ToothPartTypeCollection SplitDentureInputPartsForCurve
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           // Marker
                           ToothPartType.Marker_BarSplitDrawSurface,

                           // Input should not be scaled to target size for picking surface BUT
                           // AnatomicWaxup should still use the source size for visible bar edge so that
                           // ToothPartType.Marker_BarSplitStretch and ToothPartType.Marker_AllowedSplittingAreaCenter
                           // are positioned correctly
                           ToothPartType.AnatomicWaxup,
                           ToothPartType.ReducedWaxup,
                           ToothPartType.WaxupScanForAdaptationOnWaxupBottom,
                           ToothPartType.WaxupScan
                       };
            }
        }

        /// <summary>
        /// Seven types that take part in secondary insertion axis handling: the abutment top, the
        /// primary telescope, the bar, and the telescope, abutment, bar and bar pillar edit
        /// interfaces. All seven are also listed in CADObjectsWithFlatShading, except AbutmentTop
        /// and AbutmentEditInterface.
        /// </summary>
        public static ToothPartTypeCollection PartsWithSecondaryInsertionAxis
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.AbutmentTop,
                           ToothPartType.PrimaryTelescope,
                           ToothPartType.TelescopeEditInterface,
                           ToothPartType.AbutmentEditInterface,
                           ToothPartType.Bar,
                           ToothPartType.BarEditInterface,
                           ToothPartType.BarPillarEditInterface
                       };
            }
        }

        /// <summary>
        /// Holds visualization-only meshes, DICOM-derived bone, face and gingiva meshes, the face
        /// scan and the alternative tooth model. DICOM_Gingiva appears twice in the initializer.
        /// List&lt;T&gt;.Contains gives the same answer either way, but Count and enumeration see
        /// seven entries. DICOM_Teeth from MeshesExtractedFromDicomData is not part of this set.
        /// </summary>
        public static ToothPartTypeCollection GenericVisualizerWithoutInfluence
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.GenericVisualization,
                           ToothPartType.DICOM_Bone,
                           ToothPartType.DICOM_Face,
                           ToothPartType.DICOM_Gingiva,
                           ToothPartType.DICOM_Gingiva,
                           ToothPartType.FaceScan,
                           ToothPartType.ToothModelAlternative
                       };
            }
        }

        /// <summary>
        /// Starts from a written-out list of abutment, implant, bar, telescope, bite register and
        /// lab analog types. It then extends that list through a Join chain with BarAttachedParts,
        /// the surgical guide and fixation pillar types, the prosthetic occlusal rim and bite
        /// template types, MasterGuideClearance and ProstheticGothicArchTracerParts. Join is called
        /// here with whole collections and with single ToothPartType values alike, so one more type
        /// can be chained on in the same way. BarEditInterface is written twice in the initializer;
        /// a membership test is unaffected.
        /// </summary>
        public static ToothPartTypeCollection CADObjectsWithFlatShading
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.AbutmentSupport,
                           ToothPartType.AbutmentSupportWithoutScrewChannelHole,
                           ToothPartType.Implant,
                           ToothPartType.ImplantForImplantPlanning,
                           ToothPartType.BarEditInterface,
                           ToothPartType.Bar,
                           ToothPartType.MergedBar,
                           ToothPartType.MergedBarSLM,
                           ToothPartType.BarEditInterface,
                           ToothPartType.Attachment,
                           ToothPartType.AbutmentBottom,
                           ToothPartType.BarPillarEditInterface,
                           ToothPartType.TelescopeEditInterface,
                           ToothPartType.PrimaryTelescope,
                           ToothPartType.Abutment,
                           ToothPartType.AbutmentInterface,
                           ToothPartType.BiteRegisterCAD,
                           ToothPartType.BiteRegisterCAD_Decoration,
                           ToothPartType.BiteRegisterCAD_DecorationLower,
                           ToothPartType.BiteRegisterCAD_DecorationUpper,
                           ToothPartType.BiteRegister_ArticulatorPartCAD,
                           ToothPartType.BiteRegister_ArticulatorPart,
                           ToothPartType.ModelImplantLabAnalog,
                           ToothPartType.ModelImplantLabAnalogRetention
                       }
                           .Join(BarAttachedParts)
                           .Join(ToothPartType.SurgicalGuideSleevePillar)
                           .Join(ToothPartType.MergedSurgicalGuide)
                           .Join(ToothPartType.MergedFixationGuide)
                           .Join(ToothPartType.SurgicalGuideSleevePillarTopClearance)
                           .Join(ToothPartType.SurgicalGuideImplantRotationMarker)
                           .Join(ToothPartType.SurgicalGuideCustomImplantRotationMarker)
                           .Join(ToothPartType.FixationPillar)
                           .Join(ToothPartType.FixationPillarTopClearance)
                           .Join(ToothPartType.Fixation)
                           .Join(ToothPartType.ProstheticOcclusalRim)
                           .Join(ToothPartType.ProstheticBiteTemplateTop)
                           .Join(ToothPartType.ProstheticBiteTemplate)
                           .Join(ToothPartType.MasterGuideClearance)
                           .Join(ProstheticGothicArchTracerParts);
            }
        }

        /// <summary>
        /// Fourteen types in two groups, marked by the existing labels. The first group has ten
        /// merged restoration types plus BiteSplint, BiteSplintTop, Abutment and OverPressed. The
        /// second group has the three virtual gingiva design base types and AdaptedProstheticBase.
        /// Order inside the list does not matter to a Contains check.
        /// </summary>
        public static ToothPartTypeCollection SpaceRulerThicknessSpecialCalculationParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           // ok
                           ToothPartType.MergedTooth,
                           ToothPartType.MergedBridge,
                           ToothPartType.MergedBridgeSLM,
                           ToothPartType.MergedWaxup,
                           ToothPartType.MergedWaxupSLM,
                           ToothPartType.MergedThimbleSubstructure,
                           ToothPartType.BiteSplint,
                           ToothPartType.BiteSplintTop,
                           ToothPartType.Abutment,
                           ToothPartType.OverPressed,
                           // follow
                           ToothPartType.VirtualGingivaDesignBaseForOrthoPlan,
                           ToothPartType.VirtualGingivaDesignBase,
                           ToothPartType.VirtualGingivaDesignBaseReduced,
                           ToothPartType.AdaptedProstheticBase
                       };
            }
        }

        /// <summary>
        /// Holds the planned implant, its sleeve and the fixation. Implant and fixation are also
        /// the whole of InvasiveImplantPlanningParts, while Sleeve belongs to
        /// NonInvasiveImplantPlanningParts. Changing one of those sets does not update this one,
        /// because this list is written out separately.
        /// </summary>
        public static ToothPartTypeCollection ImplantPlanningSpaceRulerDisableFreeformingWhileMovingMeasurementPoint
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ImplantForImplantPlanning,
                           ToothPartType.Sleeve,
                           ToothPartType.Fixation
                       };
            }
        }

        /// <summary>
        /// The three scan inputs for the model builder: the unsegmented jaw, the unsegmented tooth
        /// and the antagonist. The first two also open the lists in
        /// AccumulatedInRegisterDicomProcessor and MayReceiveClicksForPlacingImplants, where they
        /// are written out again rather than taken from here.
        /// </summary>
        public static ToothPartTypeCollection ModelBuilderInputParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.UnsegmentedJaw,
                           ToothPartType.UnsegmentedTooth,
                           ToothPartType.Antagonist
                       };
            }
        }

        /// <summary>
        /// Four helper types for building the model: the base plate, its pins, the base shape and
        /// the spatial bounds. ModelBasePlate and ModelBasePlatePins also appear in
        /// IgnoredByMeshEditor, so the mesh editor leaves those two out.
        /// </summary>
        public static ToothPartTypeCollection ModelBuilderHelperParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ModelBasePlate,
                           ToothPartType.ModelBasePlatePins,
                           ToothPartType.ModelBaseShape,
                           ToothPartType.ModelSpatialBounds
                       };
            }
        }

        /// <summary>
        /// Seven model builder outputs: three plateless types (base, die, gingiva) and four plate
        /// types (healthy, mixed, stump, gingiva). This is the root of
        /// ModelBuilderAndStudyModelResults and, through it, of the cached all-types collection
        /// below.
        /// </summary>
        public static ToothPartTypeCollection ModelBuilderResults
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ModelPlatelessBase,
                           ToothPartType.ModelPlatelessDie,
                           ToothPartType.ModelPlatelessGingiva,
                           ToothPartType.ModelPlateTypeHealthy,
                           ToothPartType.ModelPlateTypeMixed,
                           ToothPartType.ModelPlateTypeStump,
                           ToothPartType.ModelPlateTypeGingiva
                       };
            }
        }

        /// <summary>
        /// Combines the study model results, the digital waxup results and the model builder
        /// gingivas. It builds that combination only while the static backing field is null. Once
        /// the field is set, every call returns that stored instance rather than a new one. So a
        /// caller that adds to or removes from the returned list changes it for all later callers.
        /// Edits to the source getters are also not seen after the first call, while the field
        /// stays set.
        /// </summary>
        public static ToothPartTypeCollection ModelBuilderResultsOfReallyAllTypesIncludingStudyModelAndDigitalWaxupEtc
        {
            get
            {
                if (_ModelBuilderResultsOfReallyAllTypesIncludingStudyModelAndDigitalWaxupEtc == null)
                {
                    // ModelBuilderGingivas holds two types that ModelBuilderResults already
                    // contains. Whether the cached list holds them once or twice depends on how
                    // Join treats values that are already present.
                    _ModelBuilderResultsOfReallyAllTypesIncludingStudyModelAndDigitalWaxupEtc = ModelBuilderAndStudyModelResults
                        .Join(ModelBuilderDigitalWaxupResults)
                        .Join(ModelBuilderGingivas);
                }
                return _ModelBuilderResultsOfReallyAllTypesIncludingStudyModelAndDigitalWaxupEtc;
            }
        }

        /// <summary>
        /// Takes a new ModelBuilderResults on each call and joins ModelStudyBase onto it. This
        /// keeps the study base out of the plain results set but inside the cached all-types
        /// collection.
        /// </summary>
        public static ToothPartTypeCollection ModelBuilderAndStudyModelResults
        {
            get { return ModelBuilderResults.Join(ToothPartType.ModelStudyBase); }
        }

        /// <summary>
        /// Only the plateless and the plate-type gingiva outputs. Both are already members of
        /// ModelBuilderResults, so this set mainly names the gingiva subset for callers that need
        /// it alone.
        /// </summary>
        public static ToothPartTypeCollection ModelBuilderGingivas
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ModelPlatelessGingiva,
                           ToothPartType.ModelPlateTypeGingiva
                       };
            }
        }

        /// <summary>
        /// Twenty-five restoration and design types that the model builder can take as digital
        /// waxup input. They range over anatomic, provisional, prosthetic, reduced and merged
        /// parts, plus the open and closed waxup decomposition types. Every entry of
        /// ModelBuilderDigitalWaxupPartsDefault is also listed here.
        /// </summary>
        public static ToothPartTypeCollection ModelBuilderDigitalWaxupParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.AnatomicPontic,
                           ToothPartType.AnatomicCrown,
                           ToothPartType.AnatomicInlay,
                           ToothPartType.LibraryModel,
                           ToothPartType.AnatomicWaxup,
                           ToothPartType.VirtualGingivaDesignBase,
                           ToothPartType.VirtualGingivaDesignBaseReduced,
                           ToothPartType.BiteSplintTop,
                           ToothPartType.ProvisionalPontic,
                           ToothPartType.ProvisionalCrownTop,
                           ToothPartType.ProstheticTooth,
                           ToothPartType.ProstheticBase,
                           ToothPartType.PartialFramework,
                           ToothPartType.ThimbleCrown,
                           ToothPartType.PrimaryTelescope,
                           ToothPartType.Coping,
                           ToothPartType.ReducedPontic,
                           ToothPartType.ReducedWaxup,
                           ToothPartType.MergedTooth,
                           ToothPartType.MergedPontic,
                           ToothPartType.MergedBridgeSLM,
                           ToothPartType.MergedWaxupSLM,
                           ToothPartType.InlaySupport,
                           ToothPartType.ModelCreatorWaxupDecompositionOpen,
                           ToothPartType.ModelCreatorWaxupDecompositionClosed
                       };
            }
        }

        /// <summary>
        /// Returns rule text instead of a collection. The entries are separated by commas, and each
        /// pairs a part-type name, or a name pattern containing '*', with a colon and a
        /// bottom-removal mode: ByFeatureLabel, ByCAMTriangleLabel or None. Patterns overlap: a
        /// name such as ReducedWaxup fits both '*' and '*Waxup'. Which mode it receives therefore
        /// depends on how the consumer resolves overlapping entries.
        /// </summary>
        public static string ModelBuilderDigitalWaxupPartsRemoveBottomOperation
        {
            // NO SPACES MAY BE INSERTED, THIS STRING IS USED IN PROZESS MANAGER TO SPLIT THE STRING!!!!
            get
            {
                return @"
            *:ByFeatureLabel,
            MergedParts:ByCAMTriangleLabel,
            *Pontic:None,
            *Waxup:None,
            ModelCreatorWaxupDecompositionOpen:None,
            BiteSplintTop:None,
            VirtualGingivaDesignBase:None";
            }
        }

        /// <summary>
        /// Uses the same entry format as ModelBuilderDigitalWaxupPartsRemoveBottomOperation, but
        /// maps parts to a hole-closing mode. AdvancingFront is given for the bare '*' entry, for
        /// '*Waxup' and for the open decomposition. SingleTooth is given for 'Anatomic*' and
        /// LibraryModel. AnatomicWaxup fits '*', 'Anatomic*' and '*Waxup', so the two modes compete
        /// for it.
        /// </summary>
        public static string ModelBuilderDigitalWaxupPartsCloseHoleOperation
        {
            // NO SPACES MAY BE INSERTED, THIS STRING IS USED IN PROZESS MANAGER TO SPLIT THE STRING!!!!
            get
            {
                return @"
            *:AdvancingFront,
            Anatomic*:SingleTooth,
            LibraryModel:SingleTooth,
            *Waxup:AdvancingFront,
            ModelCreatorWaxupDecompositionOpen:AdvancingFront";
            }
        }

        /// <summary>
        /// A seven-type default pick from ModelBuilderDigitalWaxupParts. It holds the anatomic
        /// pontic and crown, the library model, the anatomic waxup, the virtual gingiva design base
        /// and both waxup decomposition types. Inlays, provisional, prosthetic, reduced and merged
        /// parts are left out.
        /// </summary>
        public static ToothPartTypeCollection ModelBuilderDigitalWaxupPartsDefault
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.AnatomicPontic,
                           ToothPartType.AnatomicCrown,
                           ToothPartType.LibraryModel,
                           ToothPartType.AnatomicWaxup,
                           ToothPartType.VirtualGingivaDesignBase,
                           ToothPartType.ModelCreatorWaxupDecompositionOpen,
                           ToothPartType.ModelCreatorWaxupDecompositionClosed
                       };
            }
        }

        /// <summary>
        /// Five digital waxup outputs: the plain one, and variants with virtual adapted or virtual
        /// prepared teeth, each also in an ortho-plan form. They are joined into the cached
        /// all-types collection.
        /// </summary>
        public static ToothPartTypeCollection ModelBuilderDigitalWaxupResults
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ModelDigitalWaxup,
                           ToothPartType.ModelDigitalWaxupWithVirtualAdaptedTeeth,
                           ToothPartType.ModelDigitalWaxupWithVirtualPreparedTeeth,
                           ToothPartType.ModelDigitalWaxupWithVirtualAdaptedTeethForOrthoPlan,
                           ToothPartType.ModelDigitalWaxupWithVirtualPreparedTeethForOrthoPlan
                       };
            }
        }

        /// <summary>
        /// Holds only ImplantPlanningImplantSafetyDistance. A new single-entry list is built per
        /// call, so adding a type here is the only change needed to give it the same treatment.
        /// </summary>
        public static ToothPartTypeCollection ToothPartsToHideOnMouseClickEvenWithMouseColliderNeverAndZeroTriangles
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ImplantPlanningImplantSafetyDistance
                       };
            }
        }

        /// <summary>
        /// If one part of the collection is active, only one part of this collection shall be visible.
        /// If user clicks teeth and holds ctrl, only one of the collection may be switched off (i.e. shown)
        /// </summary>
        public static List<ToothPartTypeCollection>
            ToothPartCollectionsWhereOnlyOnePerToothShouldBeShownWhenUserClicksItInGroupSelectorAndHoldsCtrl
        {
            // Builds a new outer list holding exactly one group. The group has four tooth model
            // types: the anatomic crown, the library model, the anatomic pontic and the
            // alternative tooth model. Each group in the outer list stands for its own set of
            // mutually exclusive types. Another exclusive set would be one more Add call before
            // the return.
            get
            {
                List<ToothPartTypeCollection> collectionsToReturn =
                    new List<ToothPartTypeCollection>();
                collectionsToReturn.Add(
                    new ToothPartTypeCollection
                    {
                        ToothPartType.AnatomicCrown,
                        ToothPartType.LibraryModel,
                        ToothPartType.AnatomicPontic,
                        ToothPartType.ToothModelAlternative
                    });
                return collectionsToReturn;
            }
        }

        /// <summary>
        /// Six types allowed as point clouds without triangulation. Four are bite register types
        /// that BiteRegisterParts also lists; the other two are the implant reference object for
        /// registration and GenericVisualization.
        /// </summary>
        public static ToothPartTypeCollection ToothPartsThatCanBeUsedAsPointCloudWithoutTriangulation
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.BiteRegister,
                           ToothPartType.BiteRegister_ArticulatorPart,
                           ToothPartType.BiteRegisterCAD,
                           ToothPartType.BiteRegister_ArticulatorPartCAD,
                           ToothPartType.ImplantReferenceObjectForRegistration,
                           ToothPartType.GenericVisualization
                       };
            }
        }

        /// <summary>
        /// Ten bite register related types. They cover the scan and CAD registers, three CAD
        /// decoration types, the articulator parts, jaw movement, the prosthetic plane register and
        /// the articulator bitefork register scan.
        /// </summary>
        public static ToothPartTypeCollection BiteRegisterParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.BiteRegister,
                           ToothPartType.BiteRegisterCAD,
                           ToothPartType.BiteRegisterCAD_Decoration,
                           ToothPartType.BiteRegisterCAD_DecorationLower,
                           ToothPartType.BiteRegisterCAD_DecorationUpper,
                           ToothPartType.BiteRegister_ArticulatorPart,
                           ToothPartType.BiteRegister_ArticulatorPartCAD,
                           ToothPartType.BiteRegister_JawMovement,
                           ToothPartType.ProstheticPlaneRegister,
                           ToothPartType.ArticulatorBiteforkRegisterScan
                       };
            }
        }

        /// <summary>
        /// Starts from the collection AbutmentParts returns and changes that instance in place. It
        /// adds the automatic and manual screw channel types and everything in
        /// ImplantPartsToLoadFromLibrary. RemoveDuplictates is then called before the list is
        /// returned.
        /// </summary>
        public static ToothPartTypeCollection AttachedToImplants
        {
            get
            {
                var attachedToImplants = AbutmentParts;
                attachedToImplants.Add(ToothPartType.AbutmentScrewChannel);
                attachedToImplants.Add(ToothPartType.AbutmentScrewChannelManual);
                attachedToImplants.AddRange(ImplantPartsToLoadFromLibrary);
                attachedToImplants.RemoveDuplictates();
                return attachedToImplants;
            }
        }

        /// <summary>
        /// Takes All and removes Invalid, Undefined, every member of Marker and the imported margin
        /// types; what is left is the set of surface mesh types. List.Remove deletes only the first
        /// matching element, while RemoveAll deletes every match.
        /// </summary>
        public static ToothPartTypeCollection AllSurfaceMeshes
        {
            get
            {
                var scanForRelevantMeshes = All;
                scanForRelevantMeshes.Remove(ToothPartType.Invalid);
                scanForRelevantMeshes.Remove(ToothPartType.Undefined);
                scanForRelevantMeshes.RemoveAll(t => Marker.Contains(t));
                // ImportedMarginsOfAllTypes builds a new three-entry collection on each get, and
                // the lambda reads it once per element tested. So this step allocates one small
                // list for every entry of the working collection.
                scanForRelevantMeshes.RemoveAll(t => ImportedMarginsOfAllTypes.Contains(t));
                return scanForRelevantMeshes;
            }
        }

        /// <summary>
        /// Three imported margin types: the plain margin, the margin from AI and the inner margin.
        /// Both AllSurfaceMeshes and IgnoredByMeshEditor draw on this set.
        /// </summary>
        public static ToothPartTypeCollection ImportedMarginsOfAllTypes
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ImportedMargin,
                           ToothPartType.ImportedMarginFromAI,
                           ToothPartType.ImportedMarginInner,
                       };
            }
        }

        /// <summary>
        /// Seven parts loaded above a stock abutment. Every one of them is also in
        /// ImplantPartLoadedAboveAngulatedImplant.
        /// </summary>
        public static ToothPartTypeCollection ImplantPartLoadedAboveStockAbutment
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.AbutmentSupport,
                           ToothPartType.AbutmentSupportWithoutScrewChannelHole,
                           ToothPartType.AbutmentInterface,
                           ToothPartType.StockAbutmentSupport,
                           ToothPartType.StockAbutmentCap,
                           ToothPartType.AbutmentScrew,
                           ToothPartType.AbutmentMinThickness,
                       };
            }
        }

        /// <summary>
        /// Ten parts loaded above an angulated implant. These are the seven of
        /// ImplantPartLoadedAboveStockAbutment plus AbutmentPremillCollider, ImplantScrew and
        /// StockAbutment.
        /// </summary>
        public static ToothPartTypeCollection ImplantPartLoadedAboveAngulatedImplant
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.AbutmentPremillCollider,
                           ToothPartType.AbutmentInterface,
                           ToothPartType.AbutmentSupport,
                           ToothPartType.AbutmentSupportWithoutScrewChannelHole,
                           ToothPartType.AbutmentScrew,
                           ToothPartType.AbutmentMinThickness,
                           ToothPartType.ImplantScrew,
                           ToothPartType.StockAbutment,
                           ToothPartType.StockAbutmentSupport,
                           ToothPartType.StockAbutmentCap,
                       };
            }
        }

        /// <summary>
        /// Five types visible while bite splint models load: the unsegmented jaw and tooth, the
        /// extra jaw scan, the anatomic pontic and the library model.
        /// </summary>
        public static ToothPartTypeCollection VisibleToothPartsInLoadBiteSplintModelsProcessor
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.UnsegmentedJaw,
                           ToothPartType.UnsegmentedTooth,
                           ToothPartType.ExtraJawScan,
                           ToothPartType.AnatomicPontic,
                           ToothPartType.LibraryModel,
                       };
            }
        }

        /// <summary>
        ///     Do not add something to this collection, this should be empty and be
        ///     ignored when creating new CAD files.
        /// </summary>
        public static ToothPartTypeCollection LegacyPartsThatDontNeedMaintenance
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.GingivaModelling,
                           ToothPartType.GingivaModellingBottom,
                           ToothPartType.HybridCrownBottom,
                           ToothPartType.TEMPORARY_OLD_NOT_USED_ANY_MORE_Marker_ArticulatorRemovedIntersections
                       };
            }
        }

        /// <summary>
        /// Six reserved types: the pre-manufactured bridge and denture, three temporary
        /// pre-manufactured slots, and HybridCrownEditInterface.
        /// </summary>
        public static ToothPartTypeCollection TypesForFutureUseThatCannotAppearInSoftwareYet
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.PreManufacturedBridge,
                           ToothPartType.PreManufacturedTemp1,
                           ToothPartType.PreManufacturedTemp2,
                           ToothPartType.PreManufacturedTemp3,
                           ToothPartType.HybridCrownEditInterface, // see ViewModel.MouseClicked()
                           ToothPartType.PreManufacturedDenture,
                       };
            }
        }

        /// <summary>
        /// Starts from an empty collection joined with ImplantPartsToLoadFromLibrary. It then adds
        /// the screw channel, screw hole, abutment, emergence profile and bar edit types, the model
        /// base plate and pins, and the lab analog types. Every imported margin type follows, then
        /// the implant measuring points, then the whole
        /// IgnoredByMeshEditorEvenWithSettingMeshEditorCanEditAnything set. Because that last set
        /// is appended here, each of its types is also ignored in the normal case. A type that
        /// should stay ignored in both cases therefore only needs adding there.
        /// </summary>
        public static ToothPartTypeCollection IgnoredByMeshEditor
        {
            get
            {
                var collection = new ToothPartTypeCollection();
                var result =
                    collection
                        .Join(ImplantPartsToLoadFromLibrary);
                result.Add(ToothPartType.AbutmentScrewChannel);
                result.Add(ToothPartType.AbutmentScrewChannelManual);
                result.Add(ToothPartType.ScrewHoleEditInterface);
                result.Add(ToothPartType.AbutmentEditInterface);
                result.Add(ToothPartType.EmergenceProfileEditInterface);
                result.Add(ToothPartType.BarEditInterface);
                result.Add(ToothPartType.ModelBasePlate);
                result.Add(ToothPartType.ModelBasePlatePins);
                result.Add(ToothPartType.ModelImplantLabAnalog);
                result.Add(ToothPartType.ModelImplantLabAnalogRetention);
                result.Add(ToothPartType.EmergenceProfile);
                result.AddRange(ImportedMarginsOfAllTypes);
                result.Add(ToothPartType.MeasuringPoints_Implants);
                result.AddRange(IgnoredByMeshEditorEvenWithSettingMeshEditorCanEditAnything);

                return result;
            }
        }

        /// <summary>
        /// Five types: SmileDesignHelper and Marker_CutOutMouthPart, the same pair as
        /// SmileDesignHelperRelatedParts, plus the three prosthetic production blank alignment
        /// types. All five are carried into IgnoredByMeshEditor as well.
        /// </summary>
        public static ToothPartTypeCollection IgnoredByMeshEditorEvenWithSettingMeshEditorCanEditAnything
        {
            get
            {
                var result =
                    new ToothPartTypeCollection
                    {
                        ToothPartType.SmileDesignHelper,
                        ToothPartType.Marker_CutOutMouthPart
                    };

                result.AddRange(ProstheticProductionBlankAlignmentParts);


                return result;
            }
        }

        /// <summary>
        /// Library implant parts plus four abutment types. Those four are exactly the entries of
        /// LoadAbutmentSupportForPlannedImplantsModifiedPartsBeforeAccept, so the pre-accept set
        /// differs from this one only by lacking the library implant parts.
        /// </summary>
        public static ToothPartTypeCollection LoadAbutmentSupportForPlannedImplantsModifiedParts
        {
            get
            {
                var collection = new ToothPartTypeCollection();
                var result =
                    collection
                        .Join(ImplantPartsToLoadFromLibrary);
                result.Add(ToothPartType.AbutmentSupport);
                result.Add(ToothPartType.StockAbutment);
                result.Add(ToothPartType.StockAbutmentSupport);
                result.Add(ToothPartType.AbutmentInterface);

                return result;
            }
        }

        /// <summary>
        /// The four abutment types are written out here and again in
        /// LoadAbutmentSupportForPlannedImplantsModifiedParts. A type added to one list is not
        /// picked up by the other.
        /// </summary>
        public static ToothPartTypeCollection LoadAbutmentSupportForPlannedImplantsModifiedPartsBeforeAccept
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.AbutmentSupport,
                           ToothPartType.StockAbutment,
                           ToothPartType.StockAbutmentSupport,
                           ToothPartType.AbutmentInterface
                       };
            }
        }

        /// <summary>
        /// Combines Reconstructions with ScanDataOfJaw and then trims the result according to
        /// Config.ApplicationSettings.ImplantPlanningMode. That setting is read on every call, so
        /// the same property can return different sets once it changes.
        /// </summary>
        public static ToothPartTypeCollection TruSmileAllPlasterModeParts
        {
            get
            {
                var parts = Reconstructions;
                parts.AddRange(ScanDataOfJaw);

                // In implant planning mode, the two dual scan prosthesis types are added. The
                // surgical guide, fixation guide, master guide, pillar, clearance, bone reduction
                // and attachment types are removed. The list is returned through
                // CreateListWithDuplicatesRemoved instead of as is.
                if (Config.ApplicationSettings.ImplantPlanningMode)
                {
                    // in implant planning
                    parts.Add(ToothPartType.DualScanExtractedProsthesisMesh);
                    parts.Add(ToothPartType.DualScanExtractedProsthesisBottom);
                    // Each Remove call deletes only the first entry equal to its argument. It does
                    // nothing if the type is absent.
                    parts.Remove(ToothPartType.SurgicalGuideSleevePillar);
                    parts.Remove(ToothPartType.FixationPillar);
                    parts.Remove(ToothPartType.SurgicalGuideTop);
                    parts.Remove(ToothPartType.SurgicalGuideBottom);
                    parts.Remove(ToothPartType.MasterGuideTop);
                    parts.Remove(ToothPartType.SurgicalGuideTopCap);
                    parts.Remove(ToothPartType.FixationGuideTop);
                    parts.Remove(ToothPartType.FixationGuideBottom);
                    parts.Remove(ToothPartType.Attachment);

                    parts.Remove(ToothPartType.FixationPillarTopClearance);
                    parts.Remove(ToothPartType.SurgicalGuideSleevePillarTopClearance);
                    parts.Remove(ToothPartType.BoneReductionGuideBottom);
                    parts.Remove(ToothPartType.MasterGuideClearance);

                    return parts.CreateListWithDuplicatesRemoved();
                }
                else // in restorative
                {
                    // In restorative mode, the virtual tooth, the 2D image and the face scan are
                    // removed. Remove deletes only the first match of each type; these calls
                    // follow the RemoveDuplictates pass on the same list.
                    parts.RemoveDuplictates();
                    parts.Remove(ToothPartType.VirtualTooth);
                    parts.Remove(ToothPartType.Image2D);
                    parts.Remove(ToothPartType.FaceScan);
                    return parts;
                }
            }
        }

        /// <summary>
        /// Reconstructions with MergedParts added. Unlike the plaster mode set, this getter neither
        /// checks the planning mode setting nor removes anything.
        /// </summary>
        public static ToothPartTypeCollection TruSmileAllCeramicModeParts
        {
            get
            {
                var collection = Reconstructions;
                collection.AddRange(MergedParts);
                return collection;
            }
        }


        /// <summary>
        ///     Searching for an object in case of more than 3 points.
        ///     SmileDesign supports landmarks algorithms.
        ///     Therefore gingiva is not really required.
        /// </summary>
        public static ToothPartTypeCollection TruSmileSmileDesignParts
        {
            // Ten written-out tooth types, from library models to segmented teeth, joined with
            // OrthoPlanRestorativeToothModels and with the values of
            // MapVirtualPreparationToAdaptedToothModel. Both
            // TruSmileSmileDesignPartsWithMouthShading and OutlineEffectUsesCervicalBorderParts
            // are built from this getter, so adding a type here changes all three.
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.LibraryModel,
                           ToothPartType.ProvisionalPontic,
                           ToothPartType.ProvisionalCrownTop,
                           ToothPartType.AnatomicCrown,
                           ToothPartType.AnatomicInlay,
                           ToothPartType.AnatomicPontic,
                           ToothPartType.ProstheticTooth,
                           ToothPartType.OrthoPlannedTooth,
                           ToothPartType.OrthoSegmentedTooth,
                           ToothPartType.SegmentedTooth
                       }
                           .Join(OrthoPlanRestorativeToothModels)
                           .Join(MapVirtualPreparationToAdaptedToothModel.Values);
            }
        }

        /// <summary>
        /// Four gingiva types joined with TruSmileSmileDesignParts. Each of the four also appears
        /// in SmileDesignGingivas.
        /// </summary>
        public static ToothPartTypeCollection TruSmileSmileDesignPartsWithMouthShading
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.Gingiva,
                           ToothPartType.GingivaSegmented,
                           ToothPartType.VirtualGingivaDesignBase,
                           ToothPartType.VirtualGingivaDesignBaseForOrthoPlan
                       }
                           .Join(TruSmileSmileDesignParts);
            }
        }

        /// <summary>
        /// Returns whatever TruSmileSmileDesignParts returns and keeps no list of its own.
        /// </summary>
        public static ToothPartTypeCollection OutlineEffectUsesCervicalBorderParts
        {
            get
            {
                return TruSmileSmileDesignParts;
            }
        }

        /// <summary>
        /// Holds only VirtualTooth. The restorative branch of TruSmileAllPlasterModeParts removes
        /// the same type.
        /// </summary>
        public static ToothPartTypeCollection AllNaturalAlwaysIgnoredParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.VirtualTooth
                       };
            }
        }

        /// <summary>
        /// Only one of the gingivas may be visible and ignored at the same time
        /// </summary>
        public static ToothPartTypeCollection SmileDesignGingivas
        {
            // Six types: the four gingiva types used for mouth shading plus AdaptedProstheticBase
            // and ProstheticBase. ProstheticBase also appears in ModelBuilderDigitalWaxupParts.
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.VirtualGingivaDesignBaseForOrthoPlan,
                           ToothPartType.VirtualGingivaDesignBase,
                           ToothPartType.AdaptedProstheticBase,
                           ToothPartType.ProstheticBase,
                           ToothPartType.GingivaSegmented,
                           ToothPartType.Gingiva
                       };
            }
        }

        /// <summary>
        /// The same two types that open
        /// IgnoredByMeshEditorEvenWithSettingMeshEditorCanEditAnything. They are written out again
        /// there, not taken from this getter.
        /// </summary>
        public static ToothPartTypeCollection SmileDesignHelperRelatedParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           // Main
                           ToothPartType.SmileDesignHelper,
                           ToothPartType.Marker_CutOutMouthPart
                       };
            }
        }

        /// <summary>
        /// Two segmented tooth types. Both are also among the written-out entries of
        /// TruSmileSmileDesignParts.
        /// </summary>
        public static ToothPartTypeCollection SmileDesignGingivaPatientInitialSegmentedTeeth
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.OrthoSegmentedTooth,
                           ToothPartType.SegmentedTooth
                       };
            }
        }

        /// <summary>
        /// Holds only OrthoPlannedTooth, which TruSmileSmileDesignParts also lists.
        /// </summary>
        public static ToothPartTypeCollection SmileDesignGingivaPatientOrthoPlannedTeeth
        {
            get { return new ToothPartTypeCollection {ToothPartType.OrthoPlannedTooth}; }
        }

        /// <summary>
        /// Four preview types: the 2D image, the mouth cut-out marker, the face scan and the
        /// unsegmented jaw.
        /// </summary>
        public static ToothPartTypeCollection
            SmileDesignPreviewPartTypesWhereClipPlaneShallNOTBeApplied
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.Image2D,
                           ToothPartType.Marker_CutOutMouthPart,
                           ToothPartType.FaceScan,
                           ToothPartType.UnsegmentedJaw
                       };
            }
        }

        /// <summary>
        /// Three tooth model types. The single group in
        /// ToothPartCollectionsWhereOnlyOnePerToothShouldBeShownWhenUserClicksItInGroupSelectorAndHoldsCtrl
        /// holds these three plus ToothModelAlternative.
        /// </summary>
        public static ToothPartTypeCollection ToothModelToothPartTypes
        {
            get
            {
                return new ToothPartTypeCollection {ToothPartType.AnatomicPontic, ToothPartType.LibraryModel, ToothPartType.AnatomicCrown};
            }
        }

        /// <summary>
        /// Four DICOM-derived meshes. Bone, face and gingiva are also in
        /// GenericVisualizerWithoutInfluence; teeth are not.
        /// </summary>
        public static ToothPartTypeCollection MeshesExtractedFromDicomData
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.DICOM_Bone,
                           ToothPartType.DICOM_Face,
                           ToothPartType.DICOM_Gingiva,
                           ToothPartType.DICOM_Teeth
                       };
            }
        }

        /// <summary>
        /// The two blank types. Both are also in ProductionBlankRelatedTypes.
        /// </summary>
        public static ToothPartTypeCollection ProductionBlankTypes
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ProductionBlank,
                           ToothPartType.AbutmentProductionBlank
                       };
            }
        }

        /// <summary>
        /// The two blank support types. Both are also in ProductionBlankRelatedTypes.
        /// </summary>
        public static ToothPartTypeCollection ProductionBlankSupportTypes
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ProductionBlankSupport,
                           ToothPartType.AbutmentProductionBlankSupport
                       };
            }
        }

        /// <summary>
        /// Six types: the blank, decoration and support types, for both the regular and the
        /// abutment production blank. This equals ProductionBlankTypes and
        /// ProductionBlankSupportTypes together, plus the two decoration types.
        /// </summary>
        public static ToothPartTypeCollection ProductionBlankRelatedTypes
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ProductionBlank,
                           ToothPartType.ProductionBlankDecoration,
                           ToothPartType.ProductionBlankSupport,

                           ToothPartType.AbutmentProductionBlank,
                           ToothPartType.AbutmentProductionBlankDecoration,
                           ToothPartType.AbutmentProductionBlankSupport
                       };
            }
        }

        /// <summary>
        /// The allowed-area markers for the regular and the abutment production blank. They are
        /// kept apart from ProductionBlankRelatedTypes.
        /// </summary>
        public static ToothPartTypeCollection ProductionBlankMarkerTypes
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.Marker_ProductionBlankAllowedArea,
                           ToothPartType.Marker_AbutmentProductionBlankAllowedArea
                       };
            }
        }

        /// <summary>
        /// Three alignment types: the alignment object, its visualization and the
        /// transition-and-limit marker. IgnoredByMeshEditorEvenWithSettingMeshEditorCanEditAnything
        /// appends this whole set.
        /// </summary>
        public static ToothPartTypeCollection ProstheticProductionBlankAlignmentParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ProstheticProductionBlankAlignmentObject,
                           ToothPartType.ProstheticProductionBlankVisualization,
                           ToothPartType.Marker_ProstheticProductionBlankTransitionAndLimit
                       };
            }
        }

        public static ToothPartTypeCollection AdaptToGingivaForbiddenParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           // If ToothPartType.ProvisonalPontic should be adapted to virtual gingiva design base,
                           // the corresponding virtual gingiva design base must first be subtracted in order
                           // to obtain the actual pontic split. This in turn impairs the quality of the internal mesh
                           ToothPartType.ProvisionalPontic
                       };
            }
        }

        /// <summary>
        /// Five denture scan and segmentation types. GingivaSegmented is shared with
        /// SmileDesignGingivas and TruSmileSmileDesignPartsWithMouthShading.
        /// </summary>
        public static ToothPartTypeCollection DentureScanPartsToBeHiddenDuringDentureDesign
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.DentureScan,
                           ToothPartType.DentureSegmentationBottomPreparation,
                           ToothPartType.DentureSegmentationTopPreparation,
                           ToothPartType.DentureSegmentedTooth,
                           ToothPartType.GingivaSegmented,
                       };
            }
        }

        /// <summary>
        /// Minus is given the same ProstheticBasePlateParts that ProstheticBiteTemplateParts starts
        /// from. What stays is the gothic arch tracer parts plus the occlusal rim and the two bite
        /// template types.
        /// </summary>
        public static ToothPartTypeCollection ProstheticBiteTemplatePartsMinusBasePlates
        {
            get
            {
                return ProstheticBiteTemplateParts.Minus(ProstheticBasePlateParts);
            }
        }

        /// <summary>
        /// Starts from ProstheticBasePlateParts and joins ProstheticGothicArchTracerParts onto it.
        /// It then joins the occlusal rim, the bite template top and the bite template.
        /// </summary>
        public static ToothPartTypeCollection ProstheticBiteTemplateParts
        {
            get
            {
                return
                    ProstheticBasePlateParts
                        .Join(ProstheticGothicArchTracerParts)
                        .Join(new ToothPartTypeCollection
                              {
                                  ToothPartType.ProstheticOcclusalRim,
                                  ToothPartType.ProstheticBiteTemplateTop,
                                  ToothPartType.ProstheticBiteTemplate
                              });
            }
        }

        /// <summary>
        /// Bottom and top base plates plus the bottom undercut visualization marker. Both bite
        /// template sets start from this set.
        /// </summary>
        public static ToothPartTypeCollection ProstheticBasePlateParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ProstheticBasePlateBottom,
                           ToothPartType.Marker_ProstheticBasePlateBottomUndercutVisualizationHelper,
                           ToothPartType.ProstheticBasePlateTop
                       };
            }
        }

        /// <summary>
        /// InvasiveImplantPlanningParts builds a new list on every get, so these Add calls extend a
        /// private copy. The result is six types: the implant, the fixation, the left and right
        /// mandibular nerves, the generic collision object and the sinus segmentation object.
        /// </summary>
        public static ToothPartTypeCollection TestForCollisionsInImplantPlanning
        {
            get
            {
                var collection = InvasiveImplantPlanningParts;
                collection.Add(ToothPartType.MandibularNerveLeft);
                collection.Add(ToothPartType.MandibularNerveRight);
                collection.Add(ToothPartType.ImplantPlanningGenericCollisionObject);
                collection.Add(ToothPartType.ExtractedDICOMSinusSegmentationObject);
                return collection;
            }
        }

        /// <summary>
        /// The implant and fixation, plus ImplantPlanningNerveToothParts and the sinus segmentation
        /// object. It differs from CollisionsCanBeAcceptedForImplantPlanningOutputGeneration only
        /// by the nerve tooth parts.
        /// </summary>
        public static ToothPartTypeCollection CollisionsCanBeAcceptedOrPostponedBeforeImplantPlanningOutputGeneration
        {
            get
            {
                var collection = InvasiveImplantPlanningParts;
                collection.AddRange(ImplantPlanningNerveToothParts);
                collection.Add(ToothPartType.ExtractedDICOMSinusSegmentationObject);
                return collection;
            }
        }

        /// <summary>
        /// Only the implant, the fixation and the sinus segmentation object. These are three types
        /// on a new list built from InvasiveImplantPlanningParts.
        /// </summary>
        public static ToothPartTypeCollection CollisionsCanBeAcceptedForImplantPlanningOutputGeneration
        {
            get
            {
                var collection = InvasiveImplantPlanningParts;
                collection.Add(ToothPartType.ExtractedDICOMSinusSegmentationObject);
                return collection;
            }
        }

        /// <summary>
        /// Passes the sinus segmentation type to Minus on TestForCollisionsInImplantPlanning. The
        /// other five types of that set are the implant, the fixation, both mandibular nerves and
        /// the generic collision object.
        /// </summary>
        public static ToothPartTypeCollection TestForMandatoryCollisionsInImplantPlanning
        {
            get
            {
                return TestForCollisionsInImplantPlanning.Minus(ToothPartType.ExtractedDICOMSinusSegmentationObject);
            }
        }

        /// <summary>
        /// The implant and the fixation. Five getters below start from this set, so adding a type
        /// here widens every collision set built on it.
        /// </summary>
        public static ToothPartTypeCollection InvasiveImplantPlanningParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.ImplantForImplantPlanning,
                           ToothPartType.Fixation
                       };
            }
        }

        /// <summary>
        /// Sleeve and FixationSleeve, the starting point for
        /// ImplantPlanningNonInvasivePartCollision.
        /// </summary>
        public static ToothPartTypeCollection NonInvasiveImplantPlanningParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.Sleeve,
                           ToothPartType.FixationSleeve
                       };
            }
        }

        /// <summary>
        /// should be a subset of CADObjectsForWhichTriangleTestingIsEnough
        /// </summary>
        public static ToothPartTypeCollection ImplantPlanningCollisionDetectionPartsWithClosedMeshes
        {
            // Four types: the implant and fixation plus both mandibular nerves. These are
            // TestForCollisionsInImplantPlanning without the generic collision object and the
            // sinus segmentation.
            get
            {
                var collection = InvasiveImplantPlanningParts;
                collection.Add(ToothPartType.MandibularNerveLeft);
                collection.Add(ToothPartType.MandibularNerveRight);
                return collection;
            }
        }

        /// <summary>
        /// The two non-invasive parts plus every type from
        /// ImplantPlanningNonInvasivePartCollisionPossibleBaseMeshCollision. Both lists are built
        /// new on each get, so AddRange changes neither source.
        /// </summary>
        public static ToothPartTypeCollection ImplantPlanningNonInvasivePartCollision
        {
            get
            {
                var collisionParts = NonInvasiveImplantPlanningParts;
                collisionParts.AddRange(ImplantPlanningNonInvasivePartCollisionPossibleBaseMeshCollision);

                return collisionParts;
            }
        }

        /// <summary>
        /// DualScanExtractedProsthesisBottom and Gingiva, plus Unsegmented and
        /// BaseMeshPartTypesForBoneSupportedSurgicalGuides. These base mesh types also recur in
        /// MayReceiveClicksForPlacingImplants.
        /// </summary>
        public static ToothPartTypeCollection ImplantPlanningNonInvasivePartCollisionPossibleBaseMeshCollision
        {
            get
            {
                var collisionParts =
                    new ToothPartTypeCollection
                    {
                        ToothPartType.DualScanExtractedProsthesisBottom,
                        ToothPartType.Gingiva
                    };
                collisionParts.AddRange(Unsegmented);
                collisionParts.AddRange(BaseMeshPartTypesForBoneSupportedSurgicalGuides);

                return collisionParts;
            }
        }

        /// <summary>
        /// Ten written-out scan, model and registration types, plus
        /// BaseMeshPartTypesForBoneSupportedSurgicalGuides. All seven types of
        /// RegisterOntoTheseInRegisterDicomProcessor are among the ten.
        /// </summary>
        public static ToothPartTypeCollection MayReceiveClicksForPlacingImplants
        {
            get
            {
                var result =
                    new ToothPartTypeCollection
                    {
                        ToothPartType.UnsegmentedJaw,
                        ToothPartType.UnsegmentedTooth,
                        ToothPartType.ExtraJawScan,
                        ToothPartType.LibraryModel,
                        ToothPartType.WaxupScan,
                        ToothPartType.DualScanExtractedProsthesisMesh,
                        ToothPartType.SituScan,
                        ToothPartType.DicomRegistrationObject,
                        ToothPartType.Gingiva,
                        ToothPartType.DualScanExtractedProsthesisBottom
                    };
                result.AddRange(BaseMeshPartTypesForBoneSupportedSurgicalGuides);
                return result;
            }
        }

        /// <summary>
        /// The unsegmented jaw, the unsegmented tooth and the extra jaw scan. This set is the start
        /// of RegisterOntoTheseInRegisterDicomProcessor.
        /// </summary>
        public static ToothPartTypeCollection AccumulatedInRegisterDicomProcessor
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.UnsegmentedJaw,
                           ToothPartType.UnsegmentedTooth,
                           ToothPartType.ExtraJawScan,
                       };
            }
        }

        /// <summary>
        /// Takes a new AccumulatedInRegisterDicomProcessor list and adds the DICOM registration
        /// object, the situ scan, the waxup scan and the dual scan prosthesis mesh. That gives
        /// seven types, while the accumulated set itself keeps its three.
        /// </summary>
        public static ToothPartTypeCollection RegisterOntoTheseInRegisterDicomProcessor
        {
            get
            {
                var collection = AccumulatedInRegisterDicomProcessor;

                collection.Add(ToothPartType.DicomRegistrationObject);
                collection.Add(ToothPartType.SituScan);
                collection.Add(ToothPartType.WaxupScan);
                collection.Add(ToothPartType.DualScanExtractedProsthesisMesh);

                return collection;
            }
        }

        /// <summary>
        /// Unsegmented extended in place with the dual scan prosthesis mesh and its bottom. These
        /// two types are also added by the implant planning branch of TruSmileAllPlasterModeParts.
        /// </summary>
        public static ToothPartTypeCollection EditMeshForImplantPlanningProcessorCriticalMeshTypesForOutputData
        {
            get
            {
                var collection = Unsegmented;
                collection.Add(ToothPartType.DualScanExtractedProsthesisMesh);
                collection.Add(ToothPartType.DualScanExtractedProsthesisBottom);

                return collection;
            }
        }
    }
}
