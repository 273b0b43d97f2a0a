/*
 * Defines named groupings of ToothPartType values as static getters on the partial
 * ToothPartTypeCollection list class. The groupings cover constructed parts, scan data, markers,
 * waxups, bars, preparations and similar sets. Most getters build a new collection from literal
 * members on every call. Others combine existing sets with Join, Minus or AddRange before
 * returning. ConstructedParts, the two getters layered on it and Marker are computed once into
 * static cache fields on first read; each later read gets a new collection made from that cache.
 * The layering has an order: ConstructedPartsOrPartsThatAreLoadedFromImplantOrAttachedToImplants
 * reads ConstructedPartsAndImplantParts, which reads ConstructedParts, so a first read of the
 * outer getter also fills any inner cache that is still empty. AllCount, AllOrderIndexDictonary
 * and the heuristic equality check read the shared _All list directly, and its order defines each
 * type's index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DentalConfig;



namespace SylaNex.DentalObjects.DentalCAD.Model
{
    public partial class ToothPartTypeCollection : List<ToothPartType>
    {
        /// <summary>
        /// Lazily built set of constructed part types. It takes the Reconstructions set and extends
        /// it with many single types and several other group getters. The finished set is stored in
        /// _ConstructedParts the first time it is read.
        /// </summary>
        public static ToothPartTypeCollection ConstructedParts
        {
            get
            {
                // Cache hit: the reader gets a new collection made from the cached list, not the
                // cache field itself. Other getters in this file call Add, AddRange or
                // RemoveCollection on what cached getters return, and handing out the field
                // directly would let those edits reach the cache.
                if(_ConstructedParts != null)
                {
                    return new ToothPartTypeCollection(_ConstructedParts);
                }

                // Reconstructions is the starting point and everything below is appended to it, so
                // its members lead cp before deduplication runs.
                var cp = ToothPartTypeCollection.Reconstructions;

                cp.Add(ToothPartType.CrownBottom);
                cp.Add(ToothPartType.CrownPreparation);
                cp.Add(ToothPartType.InlayBottom);
                cp.Add(ToothPartType.InlayCavity);
                cp.Add(ToothPartType.MinThicknessMarker);
                cp.Add(ToothPartType.MinThicknessMarkerForAnatomicSplitCrown);
                cp.Add(ToothPartType.MinThicknessMarkerForSubstructure);
                cp.Add(ToothPartType.MinThicknessMarkerOnWaxupBottom);

                cp.Add(ToothPartType.GingivaModelling);
                cp.Add(ToothPartType.GingivaModellingBottom);

                cp.Add(ToothPartType.AbutmentBottom);
                cp.Add(ToothPartType.AbutmentScrewChannel);


                cp.Add(ToothPartType.AbutmentScrewChannelManual);
                cp.Add(ToothPartType.AbutmentScrewChannelManualPreparation);
                cp.Add(ToothPartType.AbutmentScrewChannelManualBottom);

                cp.Add(ToothPartType.PreManufacturedTooth);
                cp.Add(ToothPartType.PreReducedTooth);

                cp.Add(ToothPartType.ScrewHoleEditInterface);
                cp.Add(ToothPartType.AbutmentEditInterface);
                cp.Add(ToothPartType.EmergenceProfileEditInterface);


                cp.Add(ToothPartType.WaxupBottom);
                cp.Add(ToothPartType.WaxupPreparation);
                // Group getters are spliced in with AddRange. A type they share with the single
                // Adds or with each other sits in cp more than once until
                // CreateListWithDuplicatesRemoved runs at the end.
                cp.AddRange(ThimbleCrownRelatedParts);
                cp.AddRange(MergedParts);

                cp.Add(ToothPartType.BiteSplintTop);
                cp.Add(ToothPartType.BiteSplintBottom);
                cp.Add(ToothPartType.BiteSplint);

                cp.Add(ToothPartType.ProstheticBase);
                cp.Add(ToothPartType.ProstheticBaseBottom);
                cp.Add(ToothPartType.ProstheticBasePlateBottom);
                cp.Add(ToothPartType.ProstheticBasePlateTop);
                cp.Add(ToothPartType.ProstheticOcclusalRim);

                cp.Add(ToothPartType.ProstheticBiteTemplateTop);
                // These two group getters are read fresh here. Later changes to what they contain
                // only show up in ConstructedParts if the cache has not been filled yet.
                cp.AddRange(ProstheticProductionBlankAlignmentParts);
                cp.AddRange(BarAttachedParts);


                cp.AddRange(ModelBuilderResults);
                cp.Add(ToothPartType.ModelSegmentedTooth);
                cp.Add(ToothPartType.ModelStudyBase);

                cp.AddRange(ModelBuilderDigitalWaxupResults);

                cp.AddRange(Bars);


                cp.Add(ToothPartType.EndoCrownPostCavity);
                cp.Add(ToothPartType.EndoCrownPreparation);

                cp.Add(ToothPartType.PostAndCore);
                cp.Add(ToothPartType.PostBottom);

                cp.Add(ToothPartType.VirtualGingivaDesignBaseReduced);
                cp.Add(ToothPartType.VirtualGingivaDesignBaseForOrthoPlan);


                cp.Add(ToothPartType.VirtualGingivaDesignBase);

                cp.Add(ToothPartType.VirtualGingivaDesignBottom);
                cp.Add(ToothPartType.VirtualGingivaStump);

                cp.Add(ToothPartType.SurgicalGuideBottom);
                cp.Add(ToothPartType.SurgicalGuideTop);
                cp.Add(ToothPartType.FixationGuideBottom);
                cp.Add(ToothPartType.FixationGuideTop);


                cp.Add(ToothPartType.MasterGuideTop);
                cp.Add(ToothPartType.SurgicalGuideTopCap);
                cp.Add(ToothPartType.SurgicalGuideSleevePillar);

                cp.Add(ToothPartType.SurgicalGuideSleevePillarTopClearance);
                cp.Add(ToothPartType.SurgicalGuideImplantRotationMarker);
                cp.Add(ToothPartType.SurgicalGuideCustomImplantRotationMarker);
                cp.Add(ToothPartType.BoneReductionGuideBottom);
                cp.Add(ToothPartType.MasterGuideClearance);

                cp.Add(ToothPartType.PartialFramework);

                cp.Add(ToothPartType.ScrewChannelMinThicknessMarker);

                // This is the only Marker_ prefixed type added individually. The prefix is what
                // the Marker getter filters on, so
                // ConstructedPartsOrPartsThatAreLoadedFromImplantOrAttachedToImplants takes it out
                // again through RemoveCollection(Marker).
                cp.Add(ToothPartType.Marker_UnsegmentedJawBlockOut);

                cp.Add(ToothPartType.OrthoBracket);
                cp.Add(ToothPartType.OrthoPlannedTooth);
                cp.Add(ToothPartType.OrthoReducedTooth);
                cp.Add(ToothPartType.OrthoReducedToothCutAwayPart);
                cp.AddRange(OrthoPlanRestorativeToothModels);

                cp.AddRange(VirtualPreparations);
                cp.AddRange(VirtualPreparationBaseSegmentationParts);
                // Only the Values of the two virtual preparation maps are added here, not their
                // keys.
                cp.AddRange(MapVirtualPreparationToReducedToothPart.Values);
                cp.AddRange(MapVirtualPreparationToCutAwayPart.Values);


                // Deduplication runs once, before the result is cached. Every later read of
                // ConstructedParts skips the whole build above and only makes a new collection
                // from this field.
                _ConstructedParts = cp.CreateListWithDuplicatesRemoved();
                return new ToothPartTypeCollection(_ConstructedParts);
            }
        }

        /// <summary>
        /// Cached superset of ConstructedParts that also carries Implant,
        /// ImplantForImplantPlanning, ScanAbutmentGeometry and the ImplantPartsToLoadFromLibrary
        /// set.
        /// </summary>
        public static ToothPartTypeCollection ConstructedPartsAndImplantParts
        {
            get
            {
                if(_ConstructedPartsAndImplantParts != null)
                {
                    return new ToothPartTypeCollection(_ConstructedPartsAndImplantParts);
                }

                // The three implant types are first joined with ImplantPartsToLoadFromLibrary, and
                // that result is joined onto a ConstructedParts read. Reading ConstructedParts
                // here builds its own cache if it is still empty. Duplicates are removed from the
                // combined list before it is stored.
                _ConstructedPartsAndImplantParts = ConstructedParts.Join(new ToothPartTypeCollection(ToothPartType.Implant, ToothPartType.ImplantForImplantPlanning,
                    ToothPartType.ScanAbutmentGeometry)
                                                                .Join(ImplantPartsToLoadFromLibrary)).CreateListWithDuplicatesRemoved();
                return new ToothPartTypeCollection(_ConstructedPartsAndImplantParts);
            }
        }


        /// <summary>
        /// Cached extension of ConstructedPartsAndImplantParts with the segmented tooth, segmented
        /// gingiva and segmented denture scan types.
        /// </summary>
        public static ToothPartTypeCollection ConstructedPartsAndImplantPartsAndSegmentedParts
        {
            get
            {
                if(_ConstructedPartsAndImplantPartsAndSegmentedParts != null)
                {
                    return new ToothPartTypeCollection(_ConstructedPartsAndImplantPartsAndSegmentedParts);
                }

                // Reading ConstructedPartsAndImplantParts here can trigger both inner caches on a
                // first call. The joined list is deduplicated before being kept.
                _ConstructedPartsAndImplantPartsAndSegmentedParts = ConstructedPartsAndImplantParts
                    .Join(SegmentedToothPartTypesIncludingSegmentedGingivaAndSegmentedDentureScanParts).CreateListWithDuplicatesRemoved();
                return new ToothPartTypeCollection(_ConstructedPartsAndImplantPartsAndSegmentedParts);
            }
        }

        /// <summary>
        /// Cached set of constructed and implant types plus AttachedToImplants, with every Marker
        /// type taken out.
        /// </summary>
        public static ToothPartTypeCollection ConstructedPartsOrPartsThatAreLoadedFromImplantOrAttachedToImplants
        {
            get
            {
                if(_ConstructedPartsOrPartsThatAreLoadedFromImplantOrAttachedToImplants != null)
                {
                    return new ToothPartTypeCollection(_ConstructedPartsOrPartsThatAreLoadedFromImplantOrAttachedToImplants);
                }

                // cp comes from the new ToothPartTypeCollection(...) that
                // ConstructedPartsAndImplantParts returns, rather than from its cache field. The
                // AddRange and RemoveCollection below work on that returned collection.
                var cp = ConstructedPartsAndImplantParts;
                cp.AddRange(AttachedToImplants);
                // Removal runs after the AddRange, so Marker types brought in by
                // AttachedToImplants are stripped too, not only those from the constructed set,
                // such as Marker_UnsegmentedJawBlockOut.
                cp.RemoveCollection(Marker);

                // The result is deduplicated and cached, so the Marker scan and the inner getters
                // are not consulted again on later reads.
                _ConstructedPartsOrPartsThatAreLoadedFromImplantOrAttachedToImplants = cp.CreateListWithDuplicatesRemoved();
                return new ToothPartTypeCollection(_ConstructedPartsOrPartsThatAreLoadedFromImplantOrAttachedToImplants);
            }
        }



        /// <summary>
        /// Starts from the four Pontics members and appends the listed types through the collection
        /// initializer. ProvisionalPontic is already in Pontics and is listed again, and no
        /// deduplication runs here, so the returned collection holds it twice.
        /// </summary>
        public static ToothPartTypeCollection PartsThatCanBeUsedForBridgeConstraintsCurveMatching
        {
            get
            {
                return new ToothPartTypeCollection(Pontics)
                {
                    ToothPartType.AnatomicCrown,

                    ToothPartType.LibraryModel,
                    ToothPartType.Coping,

                    ToothPartType.Connector,
                    ToothPartType.CrownBottom,
                    ToothPartType.InlayBottom,
                    ToothPartType.AbutmentBottom,
                    ToothPartType.AbutmentTop,
                    ToothPartType.AbutmentSupport,
                    ToothPartType.StockAbutmentSupport,
                    ToothPartType.ProvisionalCrownTop,
                    ToothPartType.ProvisionalPontic,
                    ToothPartType.ProvisionalCrownBottom,

                    ToothPartType.PostAndCore,
                    ToothPartType.EndoCrownPostCavity,
                    ToothPartType.PostBottom,
                    ToothPartType.AnatomicWaxup,
                    ToothPartType.ReducedWaxup
                };
            }
        }

        /// <summary>
        /// Twelve types go to the params constructor, and AdaptedToothOnVirtualPreparations is then
        /// joined onto them. A new collection is built on every read.
        /// </summary>
        public static ToothPartTypeCollection Adapted
        {
            get
            {
                return new ToothPartTypeCollection(
                    ToothPartType.AbutmentTop,
                    ToothPartType.AnatomicCrown,
                    ToothPartType.Coping,
                    ToothPartType.InlaySupport,
                    ToothPartType.AnatomicInlay,
                    ToothPartType.PrimaryTelescope,
                    ToothPartType.AnatomicWaxup,
                    ToothPartType.ReducedWaxup,
                    ToothPartType.Bar,
                    ToothPartType.MergedPontic,

                    ToothPartType.MergedTooth,
                    ToothPartType.ProvisionalCrownTop).Join(AdaptedToothOnVirtualPreparations);
            }
        }

        public static ToothPartTypeCollection Unsegmented
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.UnsegmentedJaw,
                    ToothPartType.UnsegmentedTooth
                };
            }
        }

        /// <summary>
        /// Unsegmented's two types plus HealthyTooth, written out instead of being joined from
        /// Unsegmented.
        /// </summary>
        public static ToothPartTypeCollection UnsegmentedOrHealthyTooth
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.UnsegmentedJaw,
                    ToothPartType.UnsegmentedTooth,
                    ToothPartType.HealthyTooth,
                };
            }
        }

        /// <summary>
        /// Joins a single Antagonist onto a new UnsegmentedOrHealthyTooth instance, giving four
        /// types.
        /// </summary>
        public static ToothPartTypeCollection UnsegmentedOrHealthyToothOrAntagonist
        {
            get
            {
                return UnsegmentedOrHealthyTooth.Join(ToothPartType.Antagonist);
            }
        }

        /// <summary>
        /// Four pontic types. PartsThatCanBeUsedForBridgeConstraintsCurveMatching and
        /// MoveableObjects both build on this set.
        /// </summary>
        public static ToothPartTypeCollection Pontics
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.AnatomicPontic,
                    ToothPartType.ReducedPontic,
                    ToothPartType.ProvisionalPontic,
                    ToothPartType.PonticModelForOrthoPlan,
                };
            }
        }

        public static ToothPartTypeCollection RestorativeToothModelsBeforeAdaptation
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.LibraryModel,
                    ToothPartType.AnatomicPontic
                };
            }
        }

        /// <summary>
        /// Eleven listed types, joined with AdaptedToothOnVirtualPreparations.
        /// AnatomicPartsWaxupsFirst reorders this set.
        /// </summary>
        public static ToothPartTypeCollection AnatomicParts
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
                    ToothPartType.BiteSplintTop,
                    ToothPartType.ProvisionalPontic,
                    ToothPartType.ProvisionalCrownTop,
                    ToothPartType.ProstheticTooth,
                    ToothPartType.PonticModelForOrthoPlan,
                    ToothPartType.LibraryModelForOrthoPlan

                }.Join(AdaptedToothOnVirtualPreparations);
            }
        }

        /// <summary>
        /// ProvisionalPontic appears twice in the initializer and nothing removes the repeat. The
        /// collection therefore has ten entries covering nine distinct types.
        /// </summary>
        public static ToothPartTypeCollection RestorativePartsUsedForSmileCreatorReport
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.AnatomicCrown,
                    ToothPartType.AnatomicInlay,
                    ToothPartType.AnatomicPontic,
                    ToothPartType.ProvisionalPontic,
                    ToothPartType.ProvisionalCrownTop,
                    ToothPartType.ProvisionalCrownBottom,
                    ToothPartType.ProvisionalPontic,
                    ToothPartType.LibraryModel,
                    ToothPartType.ProstheticTooth,
                    ToothPartType.AnatomicWaxup,
                };
            }
        }

        public static ToothPartTypeCollection LibraryModelsForSmileCreatorReport
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.LibraryModel,
                    ToothPartType.LibraryModelForOrthoPlan
                };
            }
        }

        public static ToothPartTypeCollection PartsThatAreUsedForColorSelectionTool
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
                    ToothPartType.ProvisionalPontic,
                    ToothPartType.ProvisionalCrownTop,
                    ToothPartType.ProstheticTooth
                };
            }
        }

        /// <summary>
        /// Eight types. It matches PartsThatAreUsedForColorSelectionTool except that it has
        /// ProstheticToothLibraryModel where that set has AnatomicWaxup.
        /// </summary>
        public static ToothPartTypeCollection PartsCreatedFromLibraryModelWithoutReduced
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.AnatomicPontic,
                           ToothPartType.AnatomicCrown,
                           ToothPartType.AnatomicInlay,
                           ToothPartType.LibraryModel,
                           ToothPartType.ProvisionalPontic,
                           ToothPartType.ProvisionalCrownTop,
                           ToothPartType.ProstheticTooth,
                           ToothPartType.ProstheticToothLibraryModel
                       };
            }
        }

        /// <summary>
        /// Puts LibraryModel first. A one-element collection is joined with the rest of
        /// PartsCreatedFromLibraryModelWithoutReduced. Minus takes LibraryModel out of that rest,
        /// so the join does not bring it in a second time.
        /// </summary>
        public static ToothPartTypeCollection PartsCreatedFromLibraryModelWithoutReducedLibraryModelFirst
        {
            get
            {
                return new ToothPartTypeCollection(ToothPartType.LibraryModel).Join(PartsCreatedFromLibraryModelWithoutReduced.Minus(ToothPartType.LibraryModel));
            }
        }

        /// <summary>
        /// Four reduced types. ReducedPartsWaxupsFirst reorders them.
        /// </summary>
        public static ToothPartTypeCollection ReducedParts
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.ReducedPontic,
                    ToothPartType.Coping,
                    ToothPartType.InlaySupport,
                    ToothPartType.ReducedWaxup
                };
            }
        }

        /// <summary>
        /// WaxupsAnatomicFirst with the two merged waxup types joined after it.
        /// </summary>
        public static ToothPartTypeCollection WaxupsAnatomicFirstIncludingMerged
        {
            get
            {
                return WaxupsAnatomicFirst.Join(new ToothPartTypeCollection
                                                           {
                                                               ToothPartType.MergedWaxup,
                                                               ToothPartType.MergedWaxupSLM
                                                           });
            }
        }

        /// <summary>
        /// Holds the same two members as WaxupsReducedFirst; only the order of the initializer
        /// lines tells the two getters apart.
        /// </summary>
        public static ToothPartTypeCollection WaxupsAnatomicFirst
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.AnatomicWaxup,
                    ToothPartType.ReducedWaxup,
                };
            }
        }

        public static ToothPartTypeCollection WaxupsReducedFirst
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.ReducedWaxup,
                    ToothPartType.AnatomicWaxup,
                };
            }
        }

        /// <summary>
        /// Five types, with ReducedPontic and Coping listed before the anatomic and library types.
        /// </summary>
        public static ToothPartTypeCollection WaxupVirtualToothModelsThatCanBeUsedToCreateWaxupReducedFirst
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.ReducedPontic,
                    ToothPartType.Coping,
                    ToothPartType.AnatomicPontic,
                    ToothPartType.AnatomicCrown,
                    ToothPartType.LibraryModel,
                };
            }
        }


        /// <summary>
        /// rt holds AnatomicWaxup alone. AnatomicParts minus rt is joined behind it, so
        /// AnatomicWaxup leads and the remaining ten types follow without repeating it.
        /// </summary>
        public static ToothPartTypeCollection AnatomicPartsWaxupsFirst
        {
            get
            {
                var rt = new ToothPartTypeCollection(ToothPartType.AnatomicWaxup);
                return rt.Join(AnatomicParts.Minus(rt));
            }
        }

        /// <summary>
        /// Same pattern with ReducedWaxup: it is placed first, and ReducedParts minus it follows.
        /// </summary>
        public static ToothPartTypeCollection ReducedPartsWaxupsFirst
        {
            get
            {
                var rt = new ToothPartTypeCollection(ToothPartType.ReducedWaxup);
                return rt.Join(ReducedParts.Minus(rt));
            }
        }

        /// <summary>
        /// Pontics with LibraryModel joined on, five types in all.
        /// </summary>
        public static ToothPartTypeCollection MoveableObjects
        {
            get
            {
                return Pontics.Join(ToothPartType.LibraryModel);
            }
        }

        public static ToothPartTypeCollection PartsThatAreSavedWithoutMerging
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.OverPressed,
                    ToothPartType.AdaptedProstheticBase,
                    ToothPartType.ProstheticTooth,
                    ToothPartType.PostAndCore
                };
            }
        }

        /// <summary>
        /// Six preparation types. PreparationsOrAbutmentSupports adds AbutmentSupport to a new
        /// instance of this set.
        /// </summary>
        public static ToothPartTypeCollection Preparations
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.CrownPreparation,
                    ToothPartType.InlayCavity,
                    ToothPartType.WaxupPreparation,
                    ToothPartType.EndoCrownPreparation,
                    ToothPartType.AbutmentScrewChannelManualPreparation,
                    ToothPartType.ThimbleCrownPreparation
                };
            }
        }

        /// <summary>
        /// Reads _All directly instead of going through All, so no new collection is built just to
        /// count.
        /// </summary>
        public static int AllCount
        {
            get
            {
                return _All.Count;
            }
        }

        /// <summary>
        /// Lazily maps each type to its position in _All; for example, the type at _All[0] maps to
        /// 0. Unlike the collection getters, this returns the cached dictionary instance itself.
        /// </summary>
        public static Dictionary<ToothPartType, int> AllOrderIndexDictonary
        {
            get
            {
                if(_AllOrderIndexDictonary == null)
                {
                    var dict = new Dictionary<ToothPartType, int>();
                    for(var i = 0; i < _All.Count; ++i)
                    {
                        // The indexer assigns instead of adding, so a type present twice in _All
                        // would not throw; its later index would overwrite the earlier one.
                        dict[_All[i]] = i;
                    }
                    _AllOrderIndexDictonary = dict;
                }
                return _AllOrderIndexDictonary;
            }
        }

        /// <summary>
        /// Every read yields a new collection made from _All.
        /// </summary>
        public static ToothPartTypeCollection All
        {
            get
            {
                return new ToothPartTypeCollection(_All);
            }
        }

        /// <summary>
        /// Quick match test against _All. It checks for equal Count plus equal first and last
        /// elements, and nothing in between is compared. With _All = [A, B, C], a collection [A, X,
        /// C] passes. The &amp;&amp; chain stops at the count test, so the two indexers only run
        /// when both lists have the same length, which keeps AllCount - 1 a valid index for this.
        /// </summary>
        public bool Equals_To_All_FastCheckWithHeuristic
        {
            get
            {
                return Count == _All.Count && this[0] == _All[0] && this[AllCount - 1] == _All[AllCount - 1];
            }
        }

        /// <summary>
        /// The broadest scan set, with 23 types. ScanData returns it as is, and
        /// PartsPossiblyWithTogglableScanTextures and ScanDataIncludingBiteRegisterScans extend a
        /// new instance of it.
        /// </summary>
        public static ToothPartTypeCollection ScanDataAll
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.UnsegmentedJaw,
                    ToothPartType.UnsegmentedTooth,
                    ToothPartType.WaxupScan,
                    ToothPartType.Gingiva,
                    ToothPartType.Antagonist,
                    ToothPartType.HealthyTooth,
                    ToothPartType.BelowPreparation,
                    ToothPartType.ScanAbutmentScan,
                    ToothPartType.ExtraJawScan,
                    ToothPartType.ExtraWaxupScan,
                    ToothPartType.SituScan,
                    ToothPartType.ExtraMultiDieScan,
                    ToothPartType.ScanAbutmentScanPreciseImplantReference,
                    ToothPartType.ImplantReferenceObjectForRegistration,
                    ToothPartType.PostSpace,
                    ToothPartType.ExtraSituScan,
                    ToothPartType.AestheticPlate,
                    ToothPartType.ScanOfSubstructureDesign,
                    ToothPartType.ScanOfAbutmentDesign,
                    ToothPartType.DentureScan,
                    ToothPartType.UnsegmentedToothBeforeRepairMesh,
                    ToothPartType.ProstheticPlaneRegister,
                    ToothPartType.ArticulatorBiteforkRegisterScan
                };
            }

        }
        /// <summary>
        /// Seven jaw scan types.
        /// </summary>
        public static ToothPartTypeCollection ScanDataOfJaw
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.UnsegmentedJaw,
                    ToothPartType.UnsegmentedTooth,
                    ToothPartType.Gingiva,
                    ToothPartType.Antagonist,
                    ToothPartType.HealthyTooth,
                    ToothPartType.BelowPreparation,
                    ToothPartType.DentureScan
                };
            }
        }

        /// <summary>
        /// The first five members of ScanDataOfJaw; BelowPreparation and DentureScan are left out.
        /// </summary>
        public static ToothPartTypeCollection ScanDataOfJawWithPreps
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.UnsegmentedJaw,
                    ToothPartType.UnsegmentedTooth,
                    ToothPartType.Gingiva,
                    ToothPartType.Antagonist,
                    ToothPartType.HealthyTooth,
                };
            }
        }

        /// <summary>
        /// The types of ScanDataOfJaw except BelowPreparation, plus ScanAbutmentScan and PostSpace,
        /// in a different order, eight types in all.
        /// </summary>
        public static ToothPartTypeCollection ScanTypesThatDefineJaws
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.UnsegmentedJaw,
                    ToothPartType.UnsegmentedTooth,
                    ToothPartType.HealthyTooth,
                    ToothPartType.Antagonist,
                    ToothPartType.Gingiva,
                    ToothPartType.ScanAbutmentScan,
                    ToothPartType.PostSpace,
                    ToothPartType.DentureScan
                };
            }
        }
        
        /// <summary>
        /// Three types, a subset of ScanTypesThatDefineJaws.
        /// </summary>
        public static ToothPartTypeCollection ScanTypesThatHaveJawScanOcclusalAxisForSegmentation
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.UnsegmentedTooth,
                    ToothPartType.UnsegmentedJaw,
                    ToothPartType.DentureScan,
                };
            }
        }



        /// <summary>
        /// Plain alias of ScanDataAll, so each read gives a new instance with the same 23 types.
        /// </summary>
        public static ToothPartTypeCollection ScanData
        {
            get
            {
                return ScanDataAll;
            }
        }

        public static ToothPartTypeCollection PartsPossiblyWithTogglableScanTextures
        {
            get
            {
                // scans is a new instance from ScanDataAll, so the Adds and the AddRange below do
                // not reach later ScanDataAll or ScanData reads.
                var scans = ScanDataAll;
                scans.Add(ToothPartType.Marker_PreparationDetection);
                scans.Add(ToothPartType.GingivaSegmented);
                scans.Add(ToothPartType.VirtualGingivaDesignBaseForOrthoPlan);
                scans.AddRange(ModelBuilderResults);
                return scans;
            }
        }

        public static ToothPartTypeCollection ScanDataIncludingBiteRegisterScans
        {
            get
            {
                // The two bite register types are joined onto ScanData and the result is
                // deduplicated before return.
                return ScanData.Join(new ToothPartTypeCollection
                {
                    ToothPartType.BiteRegister, 
                    ToothPartType.BiteRegister_ArticulatorPart 
                }).CreateListWithDuplicatesRemoved();
            }
        }

        /// <summary>
        /// Five connecting types.
        /// </summary>
        public static ToothPartTypeCollection ConnectingParts
        {
            get
            {
                return new ToothPartTypeCollection
                {
                    ToothPartType.Connector,
                    ToothPartType.AnatomicWaxup,
                    ToothPartType.ReducedWaxup,
                    ToothPartType.GingivaModelling,
                    ToothPartType.Bar
                };
            }
        }

        /// <summary>
        /// Six connecting types (ConnectingParts plus BiteSplint) are joined with
        /// MergedBridgesOrWaxups. Minus then drops ProstheticBase, AdaptedProstheticBase,
        /// ProstheticMonoblock and ProstheticBaseWithTeeth. Whatever the merged set brings in,
        /// those four are never in the result.
        /// </summary>
        public static ToothPartTypeCollection ConnectedPartsForConstructionInfoIsConnectToMesialNeighbor
        {
            get
            {
                return new ToothPartTypeCollection(ToothPartType.Connector,
                    ToothPartType.AnatomicWaxup,
                    ToothPartType.ReducedWaxup,
                    ToothPartType.GingivaModelling,
                    ToothPartType.BiteSplint,
                    ToothPartType.Bar
                ).Join(MergedBridgesOrWaxups).Minus(new ToothPartTypeCollection(ToothPartType.ProstheticBase,
                    ToothPartType.AdaptedProstheticBase,
                    ToothPartType.ProstheticMonoblock,
                    ToothPartType.ProstheticBaseWithTeeth));
            }
        }

        /// <summary>
        /// Fourteen types go to the params constructor with no join or removal. The set includes
        /// the four prosthetic base types that
        /// ConnectedPartsForConstructionInfoIsConnectToMesialNeighbor excludes.
        /// </summary>
        public static ToothPartTypeCollection ConnectedPartsForConstructionInfoIsConnectToMesialNeighborByGingivaOrSubstructureOrAppliance
        {
            get
            {
                return new ToothPartTypeCollection(ToothPartType.BiteSplint, ToothPartType.Bar, ToothPartType.MergedThimbleSubstructure, ToothPartType.OffsetSubstructure,
                                                   ToothPartType.MergedOffsetSubstructure,

                                                   ToothPartType.GingivaModelling,
                                                   ToothPartType.VirtualGingivaDesignBaseForOrthoPlan,
                                                   ToothPartType.VirtualGingivaDesignBase,
                                                   ToothPartType.VirtualGingivaDesignBaseReduced,

                                                   ToothPartType.ProstheticBase,
                                                   ToothPartType.AdaptedProstheticBase,
                                                   ToothPartType.ProstheticMonoblock,
                                                   ToothPartType.ProstheticBaseWithTeeth,
                                                   ToothPartType.MergedSurgicalGuide
                                                        );
            }
        }

        /// <summary>
        /// Collects enum values by name prefix instead of a fixed list, so a new enum member whose
        /// name text starts with Marker_ enters this set without edits here. The scan over the enum
        /// runs once, and the cache serves all later reads.
        /// </summary>
        public static ToothPartTypeCollection Marker
        {
            get
            {                
                if(_markerCache != null) //Only set cache first time, all other times, return from cache
                {
                    return new ToothPartTypeCollection(_markerCache);
                }

                var parts = new ToothPartTypeCollection();
                // Each pair from GetEnumValuesWithNames supplies the enum value as Key and the
                // text that is matched as Value.
                var list = ListUtils.GetEnumValuesWithNames<ToothPartType>();

                foreach(var kvp in list)
                {
                    var key = kvp.Key;
                    // The match is a prefix test on Value, and the Key is what gets stored. An
                    // entry whose Value is Marker_BiteSplintMinThickness qualifies. One whose
                    // Value is MinThicknessMarker does not, since Marker_ must open the string.
                    if(kvp.Value.StartsWith("Marker_"))
                        parts.Add(key);
                }

                // The cache is only assigned after the loop has finished. The reader still
                // receives a new collection built from it rather than the cached list.
                _markerCache = parts;

                return new ToothPartTypeCollection(_markerCache);
            }
        }

        /// <summary>
        /// A single type, built anew on each read.
        /// </summary>
        public static ToothPartTypeCollection MarkersToShowInShowHideGroupsAsRemaining
        {
            get
            {
                return new ToothPartTypeCollection(ToothPartType.Marker_OnTheFlyDebugMeshThickness);
            }
        }

        /// <summary>
        /// Backed by the static _MarkerPartsAxisVisualization field; a new collection is made from
        /// it on each read.
        /// </summary>
        public static ToothPartTypeCollection MarkerPartsAxisVisualization
        {
            get
            {
                return new ToothPartTypeCollection(_MarkerPartsAxisVisualization);
            }
        }



        /// <summary>
        /// Six Marker_ types, built anew on each call, so callers may change the result.
        /// </summary>
        public static ToothPartTypeCollection DeserializableMarker
        {
            get
            {
                var marekers = new ToothPartTypeCollection()
                {
                    ToothPartType.Marker_BiteSplintBottomUndercutVisualizationHelper,
                    ToothPartType.Marker_BiteSplintMinThickness,
                    ToothPartType.Marker_UnsegmentedJawBlockOut,
                    ToothPartType.Marker_ProstheticProductionBlankTransitionAndLimit,
                    ToothPartType.Marker_ProstheticBaseBottomUndercutVisualizationHelper,
                    ToothPartType.Marker_ProstheticBasePlateBottomUndercutVisualizationHelper

                };

                return marekers;
            }
        }

        /// <summary>
        /// Eleven types. Only Marker_BiteSplintMinThickness among them is written with the Marker_
        /// prefix.
        /// </summary>
        public static ToothPartTypeCollection MinThicknessMarkers
        {
            get
            {
                return new ToothPartTypeCollection()
                {
                    ToothPartType.MinThicknessMarker,
                    ToothPartType.AbutmentMinThickness,
                    ToothPartType.Marker_BiteSplintMinThickness,
                    ToothPartType.ScrewChannelMinThicknessMarker,
                    ToothPartType.MinThicknessMarkerForAnatomicSplitCrown,
                    ToothPartType.MinThicknessMarkerForSubstructure, 
                    ToothPartType.MinThicknessMarkerOnWaxupBottom,
                    ToothPartType.MinThicknessVirtualPreparationForCrown,
                    ToothPartType.MinThicknessVirtualPreparationForVeneer,
                    ToothPartType.MinThicknessVirtualPreparationForOrthoPlanCrown,
                    ToothPartType.MinThicknessVirtualPreparationForOrthoPlanVeneer,
                };
            }
        }

        /// <summary>
        /// Backed by the static _MinThicknessMarkerNeverApplicableParts field; a new collection is
        /// made from it on each read.
        /// </summary>
        public static ToothPartTypeCollection MinThicknessMarkerNeverApplicableParts
        {
            get
            {
                return new ToothPartTypeCollection(_MinThicknessMarkerNeverApplicableParts);
            }
        }

        /// <summary>
        /// Bottoms minus eight bottom types of gingiva, prosthetic base, splint and guide parts.
        /// Only the remaining bottoms are offered here.
        /// </summary>
        public static ToothPartTypeCollection MinThicknessMarkerPossibleBottomsToGenerateOn
        {
            get
            {
                return Bottoms.Minus(new ToothPartTypeCollection
                {
                    ToothPartType.ProstheticBaseBottom,
                    ToothPartType.GingivaModellingBottom,
                    ToothPartType.VirtualGingivaDesignBottom,
                    ToothPartType.BiteSplintBottom,
                    ToothPartType.SurgicalGuideBottom,
                    ToothPartType.ProstheticBasePlateBottom,
                    ToothPartType.FixationGuideBottom,
                    ToothPartType.BoneReductionGuideBottom,
                });
            }
        }

        /// <summary>
        /// Three Marker_ types, built anew on each call.
        /// </summary>
        public static ToothPartTypeCollection IgnoreInProcessorBackupPartTypes
        {
            get
            {
                return new ToothPartTypeCollection()
                {
                    ToothPartType.Marker_BottomMillingCompensationOfAreaBetweenBridgeTeethIncludingConnector,
                    ToothPartType.Marker_BottomMillingCompensationOfAreaBetweenBridgeTeethExcludingConnector,
                    ToothPartType.Marker_AbutmentMillingDiameterConsiderInCrownBottom
                };
            }
        }

        /// <summary>
        /// A new collection made from BiteRegisterParts, so edits by the caller stay local.
        /// </summary>
        public static ToothPartTypeCollection IgnoreInPDFExport
        {
            get
            {
                return new ToothPartTypeCollection(BiteRegisterParts);
            }
        }

        /// <summary>
        /// Starts from ModelBuilderHelperParts. The collection initializer adds the three extra
        /// types after the constructor runs, so they come last.
        /// </summary>
        public static ToothPartTypeCollection IgnoreInArticulatorApplyAndRevertRaisedBite
        {
            get
            {
                var parts = new ToothPartTypeCollection(ModelBuilderHelperParts) 
                    { 
                        ToothPartType.Image2D,
                        ToothPartType.SmileDesignHelper,
                        ToothPartType.Marker_CutOutMouthPart
                    };

                return parts;
            }
        }

        /// <summary>
        /// Four types: LibraryModel and the anatomic crown, pontic and inlay.
        /// </summary>
        public static ToothPartTypeCollection PartTypesToConsiderForArticulatorAutoAlignment
        {
            get
            {
                return new ToothPartTypeCollection()
                {
                    ToothPartType.LibraryModel,
                    ToothPartType.AnatomicCrown,
                    ToothPartType.AnatomicPontic,
                    ToothPartType.AnatomicInlay
                };
            }
        }

        public static ToothPartTypeCollection PreparationsOrAbutmentSupports
        {
            get
            {
                // Preparations builds a new collection on each call, so adding AbutmentSupport
                // here changes only this result, which has seven types.
                var prepsOrAbutmentSupports = Preparations;
                prepsOrAbutmentSupports.Add(ToothPartType.AbutmentSupport);
                return prepsOrAbutmentSupports;
            }
        }

        public static ToothPartTypeCollection MeasuringPoints
        {
            get
            {
                return new ToothPartTypeCollection()
                           {
                               ToothPartType.MeasuringPoints_Implants
                           };
            }
        }

        /// <summary>
        /// Four implant related types, built anew on each call.
        /// </summary>
        public static ToothPartTypeCollection ImplantDecorators
        {
            get
            {
                return new ToothPartTypeCollection()
                           {
                               ToothPartType.AbutmentScrew,
                               ToothPartType.Implant,
                               ToothPartType.ImplantForImplantPlanning,
                               ToothPartType.AbutmentInterface
                           };
            }
        }

        /// <summary>
        /// Four bar attachment types. Bars, BarParts, BarPartsWithMerged and ConstructedParts all
        /// include them.
        /// </summary>
        public static ToothPartTypeCollection BarAttachedParts
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.BarAttachment,
                           ToothPartType.BarBolt,
                           ToothPartType.BarRider,
                           ToothPartType.BarRetention
                       };
            }
        }

        /// <summary>
        /// Holds only BarRider, out of the four BarAttachedParts types.
        /// </summary>
        public static ToothPartTypeCollection BarAttachedPartsThatAreNotMergedIntoOrSubtractedFromTheBar
        {
            get
            {
                return new ToothPartTypeCollection
                       {
                           ToothPartType.BarRider
                       };
            }
        }

        /// <summary>
        /// BarAttachedParts joined with Bar and three edit interface types, eight types in all.
        /// </summary>
        public static ToothPartTypeCollection Bars
        {
            get
            {
                return BarAttachedParts.Join(new ToothPartTypeCollection
                                                {
                                                    ToothPartType.BarEditInterface,
                                                    ToothPartType.CrownBorderSafetyEditInterface,
                                                    ToothPartType.BarPillarEditInterface,
                                                    ToothPartType.Bar
                                                });
            }
        }


        /// <summary>
        /// Built by the same calls as Bars, so both return the same eight types in the same order.
        /// A change to one getter does not carry over to the other.
        /// </summary>
        public static ToothPartTypeCollection BarParts
        {
            get
            {
                return BarAttachedParts.Join(new ToothPartTypeCollection
                                                {
                                                    ToothPartType.BarEditInterface,
                                                    ToothPartType.CrownBorderSafetyEditInterface,
                                                    ToothPartType.BarPillarEditInterface,
                                                    ToothPartType.Bar
                                                });
            }
        }

        /// <summary>
        /// The eight types of Bars plus MergedBar and MergedBarSLM, ten types in all.
        /// </summary>
        public static ToothPartTypeCollection BarPartsWithMerged
        {
            get
            {
                return BarAttachedParts.Join(new ToothPartTypeCollection
                {
                    ToothPartType.BarEditInterface,
                    ToothPartType.CrownBorderSafetyEditInterface,
                    ToothPartType.BarPillarEditInterface,
                    ToothPartType.Bar, 
                    ToothPartType.MergedBar,
                    ToothPartType.MergedBarSLM,
                });
            }
        }
    }
}
