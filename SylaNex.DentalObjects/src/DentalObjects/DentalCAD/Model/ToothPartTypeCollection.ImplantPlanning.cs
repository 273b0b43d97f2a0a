/*
 * Defines, as static properties of the partial ToothPartTypeCollection list class, the sets of
 * tooth part types that implant planning code checks against: which parts each processor shows,
 * which take mouse hits, how secondary views and report images draw parts, and which parts may be
 * moved, loaded, deleted or re-registered. Most getters build a new list on every call from
 * literal entries, often appending other static sets, some of which are declared in other parts of
 * the class. Composed sets are plain concatenations, so a type reached through two sub-sets
 * appears twice. AllowedInPanoramics is the only set in this file held in a static field, filled
 * on its first read and replaceable through its setter.
 */
using System.Collections.Generic;

namespace SylaNex.DentalObjects.DentalCAD.Model
{
	public partial class ToothPartTypeCollection : List<ToothPartType>
	{
		#region generic info

		/// <summary>
		/// Returns a new list on each call: the two general reference types (direction and plane)
		/// first, then everything ToothModelToothPartTypes yields. Any change to the tooth model
		/// set therefore carries over here.
		/// </summary>
		public static ToothPartTypeCollection AllowParallelizationOfImplantsToTheseObjects
		{
			get
			{
				ToothPartTypeCollection list = new ToothPartTypeCollection() { ToothPartType.ImplantPlanningGeneralReferenceDirection, ToothPartType.ImplantPlanningGeneralReferencePlane };
				list.AddRange(ToothModelToothPartTypes);
				return list;
			}
		}
		/// <summary>
		/// Composed in a fixed order. The extracted prosthesis mesh comes first, then
		/// InvasiveImplantPlanningParts. Next come the eight types of
		/// ImplantPositioningProcessorPartsMovedWithImplants, such as AbutmentSupport,
		/// ImplantDrillingChannel and ImplantPlanningImplantSafetyDistance. The fixation, nerve,
		/// DICOM segmentation and guide types are then added one by one. A type present both in a
		/// sub-set and among the explicit adds is kept twice.
		/// </summary>
		public static ToothPartTypeCollection DisallowMovementOfThesePartsByUserInImplantPlanning
		{
			get
			{
				ToothPartTypeCollection result = new ToothPartTypeCollection() { ToothPartType.DualScanExtractedProsthesisMesh };
				result.AddRange(InvasiveImplantPlanningParts);
				result.AddRange(ImplantPositioningProcessorPartsMovedWithImplants);
				result.Add(ToothPartType.DualScanExtractedProsthesisBottom);
				result.Add(ToothPartType.FixationPillar);
				result.Add(ToothPartType.FixationPillarTopClearance);
				result.Add(ToothPartType.FixationSafetyDistance);
				result.Add(ToothPartType.FixationSupport);
				result.Add(ToothPartType.FixationSleeve);
				result.Add(ToothPartType.MandibularNerveLeft);
				result.Add(ToothPartType.MandibularNerveRight);
				result.Add(ToothPartType.ExtractedDICOMSinusSegmentationObject);
				result.Add(ToothPartType.ExtractedDICOMTeethSegmentationObject);
				// Only the Reduced jaw bone segmentation variant is listed here.
				// VisibleInAnchorPinPositioningProcessor and
				// LoadableInAddRemoveMeshProcessorForImplantPlanning list the unreduced
				// ExtractedDICOMJawBoneSegmentationObject instead.
				result.Add(ToothPartType.ExtractedDICOMJawBoneSegmentationObjectReduced);
				result.Add(ToothPartType.SurgicalGuideBottom);
				result.Add(ToothPartType.SurgicalGuideTop);
				result.Add(ToothPartType.FixationGuideBottom);
				result.Add(ToothPartType.FixationGuideTop);
				result.Add(ToothPartType.MasterGuideTop);
				result.Add(ToothPartType.SurgicalGuideTopCap);
				result.Add(ToothPartType.MergedSurgicalGuide);
				result.Add(ToothPartType.MergedFixationGuide);
				result.Add(ToothPartType.SurgicalGuideSleevePillar);
				result.Add(ToothPartType.SurgicalGuideSleevePillarTopClearance);
				result.Add(ToothPartType.SurgicalGuideImplantRotationMarker);
				result.Add(ToothPartType.SurgicalGuideCustomImplantRotationMarker);
				result.Add(ToothPartType.BoneReductionGuideBottom);
				result.Add(ToothPartType.MasterGuideClearance);
				return result;
			}
		}

		#endregion

		#region visible in processors

		/// <summary>
		/// Returns a new empty collection on every call, so a membership check against it is false
		/// for every ToothPartType. The register, jaw plane and jaw ridge getters below behave the
		/// same.
		/// </summary>
		public static ToothPartTypeCollection VisibleInBoneDensityReferenceDefinitionProcessor
		{
			get { return new ToothPartTypeCollection(); }
		}

		/// <summary>
		/// Empty like its neighbours, while MouseColliderInRegisterDicomProcessor for the same
		/// processor forwards RegisterOntoTheseInRegisterDicomProcessor instead.
		/// </summary>
		public static ToothPartTypeCollection VisibleInRegisterDicomProcessor
		{
			get { return new ToothPartTypeCollection(); }
		}

		public static ToothPartTypeCollection VisibleInRegisterDicomToDicomProcessor
		{
			get { return new ToothPartTypeCollection(); }
		}

		public static ToothPartTypeCollection VisibleInJawPlaneProcessor
		{
			get { return new ToothPartTypeCollection(); }
		}

		public static ToothPartTypeCollection VisibleInJawRidgeDefinitionProcessor
		{
			get { return new ToothPartTypeCollection(); }
		}

		/// <summary>
		/// Five types: both nerve sides, the planning implant, its drilling channel and the
		/// fixation. Unlike the positioning processor, no reference object types are appended.
		/// </summary>
		public static ToothPartTypeCollection VisibleInMandibularCanalDefinitionProcessor
		{
			get { return new ToothPartTypeCollection() { ToothPartType.MandibularNerveLeft, ToothPartType.MandibularNerveRight, ToothPartType.ImplantForImplantPlanning, ToothPartType.ImplantDrillingChannel, ToothPartType.Fixation }; }
		}

		/// <summary>
		/// Eleven literal types, including Sleeve, SleeveSupport and three fixation types, followed
		/// by every type in ImplantPlanningReferenceObjectPartTypes.
		/// </summary>
		public static ToothPartTypeCollection VisibleInImplantPositioningProcessor
		{
			get
			{
				ToothPartTypeCollection result = new ToothPartTypeCollection() { ToothPartType.MandibularNerveLeft, ToothPartType.MandibularNerveRight, ToothPartType.ImplantForImplantPlanning, ToothPartType.DicomRegistrationObject, ToothPartType.ImplantPlanningGenericCollisionObject, ToothPartType.Sleeve, ToothPartType.SleeveSupport, ToothPartType.ExtractedDICOMSinusSegmentationObject, ToothPartType.Fixation, ToothPartType.FixationSafetyDistance, ToothPartType.FixationSleeve };
				result.AddRange(ImplantPlanningReferenceObjectPartTypes);
				return result;
			}
		}

		/// <summary>
		/// Starts from an empty list and appends MayReceiveClicksForPlacingImplants first, so the
		/// clickable types lead. Nine explicit types follow, among them WaxupScan and both DICOM
		/// segmentation objects.
		/// </summary>
		public static ToothPartTypeCollection VisibleInAnchorPinPositioningProcessor
		{
			get
			{
				ToothPartTypeCollection result = new ToothPartTypeCollection();
				result.AddRange(MayReceiveClicksForPlacingImplants);
				result.Add(ToothPartType.MandibularNerveLeft);
				result.Add(ToothPartType.MandibularNerveRight);
				result.Add(ToothPartType.ImplantForImplantPlanning);
				result.Add(ToothPartType.Fixation);
				result.Add(ToothPartType.DicomRegistrationObject);
				result.Add(ToothPartType.ImplantPlanningGenericCollisionObject);
				result.Add(ToothPartType.WaxupScan);
				result.Add(ToothPartType.ExtractedDICOMSinusSegmentationObject);
				result.Add(ToothPartType.ExtractedDICOMJawBoneSegmentationObject);
				return result;
			}
		}

		/// <summary>
		/// Forwards All, so this processor gets whatever that property returns instead of a list of
		/// its own.
		/// </summary>
		public static ToothPartTypeCollection VisibleInImplantPlanningInfoGenerationProcessor
		{
			get { return All; }
		}

		/// <summary>
		/// The same five scan and model types are returned by
		/// VisibleInLoadBridgeModelsForBackwardPlanningProcessor. The single-tooth loader adds the
		/// mesial and distal segmented markers to them, and the correct-placement getter adds
		/// Antagonist.
		/// </summary>
		public static ToothPartTypeCollection VisibleInChangeImplantTypeProcessor
		{
			get { return new ToothPartTypeCollection() { ToothPartType.UnsegmentedJaw, ToothPartType.UnsegmentedTooth, ToothPartType.Gingiva, ToothPartType.AnatomicPontic, ToothPartType.LibraryModel }; }
		}

		public static ToothPartTypeCollection VisibleInLoadSingleToothModelPlacementForBackwardPlanningProcessor
		{
			get
			{
				return new ToothPartTypeCollection() { ToothPartType.UnsegmentedJaw, ToothPartType.UnsegmentedTooth, ToothPartType.Gingiva, ToothPartType.AnatomicPontic, ToothPartType.LibraryModel, ToothPartType.Marker_MesialSegmented, ToothPartType.Marker_DistalSegmented };
			}
		}

		public static ToothPartTypeCollection VisibleInLoadBridgeModelsForBackwardPlanningProcessor
		{
			get { return new ToothPartTypeCollection() { ToothPartType.UnsegmentedJaw, ToothPartType.UnsegmentedTooth, ToothPartType.Gingiva, ToothPartType.AnatomicPontic, ToothPartType.LibraryModel }; }
		}

		public static ToothPartTypeCollection VisibleInCorrectPlacementForBackwardPlanningProcessor
		{
			get { return new ToothPartTypeCollection() { ToothPartType.UnsegmentedJaw, ToothPartType.UnsegmentedTooth, ToothPartType.Gingiva, ToothPartType.AnatomicPontic, ToothPartType.LibraryModel, ToothPartType.Antagonist }; }
		}

		/// <summary>
		/// Three scan types plus DualScanExtractedProsthesisBottom. No guide part type is listed.
		/// </summary>
		public static ToothPartTypeCollection VisibleInSurgicalGuideFreeformMergedProcessor
		{
			get { return new ToothPartTypeCollection() { ToothPartType.UnsegmentedJaw, ToothPartType.UnsegmentedTooth, ToothPartType.Gingiva, ToothPartType.DualScanExtractedProsthesisBottom }; }
		}

		/// <summary>
		/// The single-tooth requirement equals RequiredToothPartsForBackwardPlanning without
		/// Gingiva.
		/// </summary>
		public static ToothPartTypeCollection RequiredToothPartsForSingleToothPlacementForBackwardPlanning
		{
			get { return new ToothPartTypeCollection() { ToothPartType.UnsegmentedJaw, ToothPartType.UnsegmentedTooth }; }
		}

		public static ToothPartTypeCollection RequiredToothPartsForBackwardPlanning
		{
			get { return new ToothPartTypeCollection() { ToothPartType.UnsegmentedJaw, ToothPartType.UnsegmentedTooth, ToothPartType.Gingiva }; }
		}

		/// <summary>
		/// Twelve types and no sleeve, fixation or guide type, whereas
		/// MouseColliderAfterFinishingPlanningProcess forwards All. After finishing, more types can
		/// therefore take mouse hits than are listed as visible here.
		/// </summary>
		public static ToothPartTypeCollection VisibleAfterFinishingPlanningProcess
		{
			get { return new ToothPartTypeCollection() { ToothPartType.MandibularNerveLeft, ToothPartType.MandibularNerveRight, ToothPartType.ImplantForImplantPlanning, ToothPartType.UnsegmentedJaw, ToothPartType.ExtraJawScan, ToothPartType.UnsegmentedTooth, ToothPartType.Gingiva, ToothPartType.AnatomicPontic, ToothPartType.LibraryModel, ToothPartType.AbutmentSupport, ToothPartType.StockAbutment, ToothPartType.AbutmentInterface }; }
		}

		#endregion

		#region mouse collider in processors

		public static ToothPartTypeCollection MouseColliderInBoneDensityReferenceDefinitionProcessor
		{
			get { return new ToothPartTypeCollection(); }
		}

		/// <summary>
		/// Forwards RegisterOntoTheseInRegisterDicomProcessor, so the registration targets and the
		/// mouse colliders of this processor are the same set. AllowedInPanoramics appends that set
		/// too.
		/// </summary>
		public static ToothPartTypeCollection MouseColliderInRegisterDicomProcessor
		{
			get { return RegisterOntoTheseInRegisterDicomProcessor; }
		}

		public static ToothPartTypeCollection MouseColliderInRegisterDicomToDicomProcessor
		{
			get { return new ToothPartTypeCollection(); }
		}

		public static ToothPartTypeCollection MouseColliderInJawPlaneProcessor
		{
			get { return new ToothPartTypeCollection(); }
		}

		public static ToothPartTypeCollection MouseColliderInJawRidgeDefinitionProcessor
		{
			get { return new ToothPartTypeCollection(); }
		}

		public static ToothPartTypeCollection MouseColliderInMandibularCanalDefinitionProcessor
		{
			get { return new ToothPartTypeCollection(); }
		}

		/// <summary>
		/// Takes the collection MayReceiveClicksForPlacingImplants returns as its base. It then
		/// appends, in this order: ImplantPartsToLoadFromLibrary, eight single types, and
		/// BaseMeshPartTypesForBoneSupportedSurgicalGuides. This getter creates no list of its own.
		/// </summary>
		public static ToothPartTypeCollection MouseColliderInImplantPositioningProcessor
		{
			get
			{
				ToothPartTypeCollection result = MayReceiveClicksForPlacingImplants;
				result.AddRange(ImplantPartsToLoadFromLibrary);
				result.Add(ToothPartType.ImplantForImplantPlanning);
				result.Add(ToothPartType.MandibularNerveLeft);
				result.Add(ToothPartType.MandibularNerveRight);
				result.Add(ToothPartType.AnatomicPontic);
				result.Add(ToothPartType.ImplantPlanningGenericCollisionObject);
				result.Add(ToothPartType.DicomRegistrationObject);
				result.Add(ToothPartType.WaxupScan);
				result.Add(ToothPartType.Sleeve);
				result.AddRange(BaseMeshPartTypesForBoneSupportedSurgicalGuides);
				return result;
			}
		}

		/// <summary>
		/// Forwards All, the same as VisibleInImplantPlanningInfoGenerationProcessor.
		/// </summary>
		public static ToothPartTypeCollection MouseColliderAfterFinishingPlanningProcess
		{
			get
			{
				return All;
			}
		}

		#endregion

		/// <summary>
		/// Filled on the first read while _allowedInPanoramics is null. It receives nine explicit
		/// types, then RegisterOntoTheseInRegisterDicomProcessor, then
		/// BaseMeshPartTypesForBoneSupportedSurgicalGuides, then Sleeve. Those two sets are read
		/// only at that moment, so later changes to them do not reach the cached list.
		/// </summary>
		public static ToothPartTypeCollection AllowedInPanoramics
		{
			get
			{
				// Because of this null check, assigning null through the setter makes the next
				// read rebuild the default list.
				if (_allowedInPanoramics == null)
				{
					_allowedInPanoramics = new ToothPartTypeCollection();
					_allowedInPanoramics.Add(ToothPartType.MandibularNerveLeft);
					_allowedInPanoramics.Add(ToothPartType.MandibularNerveRight);
					_allowedInPanoramics.Add(ToothPartType.ImplantForImplantPlanning);
					_allowedInPanoramics.Add(ToothPartType.ImplantForImplantPlanningPreview);
					_allowedInPanoramics.Add(ToothPartType.StockAbutment);
					_allowedInPanoramics.Add(ToothPartType.AbutmentInterface);
					_allowedInPanoramics.Add(ToothPartType.Fixation);
					_allowedInPanoramics.Add(ToothPartType.ImplantPlanningGeneralReferenceDirection);
					_allowedInPanoramics.Add(ToothPartType.ImplantPlanningGeneralReferencePlane);
					_allowedInPanoramics.AddRange(RegisterOntoTheseInRegisterDicomProcessor);
					_allowedInPanoramics.AddRange(BaseMeshPartTypesForBoneSupportedSurgicalGuides);
					_allowedInPanoramics.Add(ToothPartType.Sleeve);
				}
				// Each read returns a new collection object built from the cached one, not the
				// cached field itself.
				return new ToothPartTypeCollection(_allowedInPanoramics);
			}
			// Replaces the cache outright. A non-null value is not merged with the default types,
			// and later reads return collections built from it.
			set { _allowedInPanoramics = value; }
		}

		#region part rendering config in secondary views

		/// <summary>
		/// Fourteen types that secondary views may draw either in 3D or as outlines. StockAbutment,
		/// AbutmentInterface, FixationSleeve and the three waxup types are also in
		/// DrawWithOutliningOnlyInSecondaryViews.
		/// </summary>
		public static ToothPartTypeCollection DrawableAs3dOrOutliningInSecondaryViews
		{
			get
			{
				return new ToothPartTypeCollection()
#pragma warning disable format
				{
					ToothPartType.MandibularNerveLeft, ToothPartType.MandibularNerveRight, ToothPartType.ImplantForImplantPlanning,
					ToothPartType.ImplantForImplantPlanningPreview, ToothPartType.StockAbutment, ToothPartType.AbutmentInterface,
					ToothPartType.Fixation, ToothPartType.FixationSleeve, ToothPartType.Sleeve, 
					ToothPartType.AnatomicWaxup, ToothPartType.MergedWaxup, ToothPartType.MergedWaxupSLM,
					ToothPartType.VirtualGingivaDesignBase, ToothPartType.VirtualGingivaDesignBaseForOrthoPlan
				};
#pragma warning restore format
			}
		}
		/// <summary>
		/// Built in three steps. First come 22 literal types, then the bone-supported base mesh
		/// types, then 17 guide, dual-scan, bone-reduction and waxup types added one by one.
		/// StockAbutment, AbutmentInterface, FixationSleeve, AnatomicWaxup, MergedWaxup and
		/// MergedWaxupSLM also appear in DrawableAs3dOrOutliningInSecondaryViews, so a lookup in
		/// both sets finds them twice.
		/// </summary>
		public static ToothPartTypeCollection DrawWithOutliningOnlyInSecondaryViews
		{
			get
			{
				ToothPartTypeCollection result = new ToothPartTypeCollection()
#pragma warning disable format
				{
					ToothPartType.UnsegmentedJaw, ToothPartType.ExtraJawScan, ToothPartType.DicomRegistrationObject,
					ToothPartType.ImplantPlanningGenericCollisionObject, ToothPartType.WaxupScan, ToothPartType.SituScan,
					ToothPartType.AnatomicPontic, ToothPartType.LibraryModel, ToothPartType.StockAbutment,
					ToothPartType.AbutmentInterface, ToothPartType.ImplantDrillingChannel,
					ToothPartType.ImplantPlanningImplantSafetyDistance, ToothPartType.FixationSafetyDistance,
					ToothPartType.ExtractedDICOMSinusSegmentationObject, ToothPartType.Gingiva,
					ToothPartType.GenericVisualization, ToothPartType.Antagonist, ToothPartType.FixationSleeve,
					ToothPartType.FixationPillar, ToothPartType.DualScanExtractedProsthesisMesh,
					ToothPartType.ImplantPlanningGeneralReferenceDirection, ToothPartType.ImplantPlanningGeneralReferencePlane
				};
#pragma warning restore format
				result.AddRange(BaseMeshPartTypesForBoneSupportedSurgicalGuides);
				result.Add(ToothPartType.SurgicalGuideSleevePillar);
				result.Add(ToothPartType.SurgicalGuideImplantRotationMarker);
				result.Add(ToothPartType.SurgicalGuideCustomImplantRotationMarker);
				result.Add(ToothPartType.SurgicalGuideBottom);
				result.Add(ToothPartType.SurgicalGuideTop);
				result.Add(ToothPartType.MasterGuideTop);
				result.Add(ToothPartType.SurgicalGuideTopCap);
				result.Add(ToothPartType.FixationGuideBottom);
				result.Add(ToothPartType.FixationGuideTop);
				result.Add(ToothPartType.MergedSurgicalGuide);
				result.Add(ToothPartType.MergedFixationGuide);
				result.Add(ToothPartType.DualScanExtractedProsthesisBottom);
				result.Add(ToothPartType.BoneReductionGuideBottom);
				result.Add(ToothPartType.BoneReductionGuideTop);
				result.Add(ToothPartType.AnatomicWaxup);
				result.Add(ToothPartType.MergedWaxup);
				result.Add(ToothPartType.MergedWaxupSLM);
				return result;
			}
		}
		/// <summary>
		/// Six types, each of which is also in DrawWithOutliningOnlyInSecondaryViews.
		/// </summary>
		public static ToothPartTypeCollection UseSpecialOutliningColorInSecondaryViews
		{
			get
			{
				return new ToothPartTypeCollection()
#pragma warning disable format
				{
					ToothPartType.UnsegmentedJaw, ToothPartType.DicomRegistrationObject, ToothPartType.WaxupScan,
					ToothPartType.SituScan, ToothPartType.AnatomicPontic, ToothPartType.LibraryModel
				};
#pragma warning restore format
			}
		}

		#endregion

		#region general implant planning mesh part groups

		/// <summary>
		/// Ten types, including Antagonist, GenericVisualization and the unreduced jaw bone
		/// segmentation object.
		/// </summary>
		public static ToothPartTypeCollection LoadableInAddRemoveMeshProcessorForImplantPlanning
		{
			get
			{
				return new ToothPartTypeCollection()
#pragma warning disable format
				{
					ToothPartType.Antagonist, ToothPartType.SituScan, ToothPartType.GenericVisualization,
					ToothPartType.FaceScan, ToothPartType.DicomRegistrationObject, ToothPartType.UnsegmentedJaw,
					ToothPartType.WaxupScan, ToothPartType.ImplantPlanningGenericCollisionObject, ToothPartType.Gingiva,
					ToothPartType.ExtractedDICOMJawBoneSegmentationObject
				};
#pragma warning restore format
			}
		}
		/// <summary>
		/// Eight types. Compared with LoadableInAddRemoveMeshProcessorForImplantPlanning, this set
		/// adds ScanAbutmentScan and drops Antagonist, GenericVisualization and the jaw bone
		/// segmentation object.
		/// </summary>
		public static ToothPartTypeCollection ToothPartsToAssignToNewTeethThatWereAddedInImplantPlanningImport
		{
			get
			{
				return new ToothPartTypeCollection()
#pragma warning disable format
				{
					ToothPartType.SituScan, ToothPartType.ScanAbutmentScan, ToothPartType.FaceScan,
					ToothPartType.DicomRegistrationObject, ToothPartType.UnsegmentedJaw, ToothPartType.WaxupScan,
					ToothPartType.ImplantPlanningGenericCollisionObject, ToothPartType.Gingiva
				};
#pragma warning restore format
			}
		}
		/// <summary>
		/// Five types, all taken from LoadableInAddRemoveMeshProcessorForImplantPlanning.
		/// DicomRegistrationObject, UnsegmentedJaw, Gingiva and the collision object are left out
		/// for surgical guide mode.
		/// </summary>
		public static ToothPartTypeCollection LoadableInAddRemoveMeshProcessorForImportedImplantPlanningDataInSurgicalGuideMode
		{
			get
			{
				return new ToothPartTypeCollection()
#pragma warning disable format
				{
					ToothPartType.Antagonist, ToothPartType.SituScan,
					ToothPartType.GenericVisualization, ToothPartType.FaceScan, ToothPartType.WaxupScan
				};
#pragma warning restore format
			}
		}
		/// <summary>
		/// Concatenates both secondary-view sets without removing duplicates. The result holds 14
		/// entries from the first set and 22 + base meshes + 17 from the second. The six types
		/// present in both appear twice, so Count is larger than the number of distinct types.
		/// </summary>
		public static ToothPartTypeCollection AllowedInImplantPlanningsSecondaryViews
		{
			get
			{
				ToothPartTypeCollection result = new ToothPartTypeCollection();
				result.AddRange(DrawableAs3dOrOutliningInSecondaryViews);
				result.AddRange(DrawWithOutliningOnlyInSecondaryViews);
				return result;
			}
		}

		/// <summary>
		/// Five types for the panorama screenshot: implant, both nerve sides, sleeve and fixation.
		/// </summary>
		public static ToothPartTypeCollection DrawnOnXRayPanoramaScreenshotInReport
		{
			get
			{
				return new ToothPartTypeCollection() { ToothPartType.ImplantForImplantPlanning, ToothPartType.MandibularNerveLeft, ToothPartType.MandibularNerveRight, ToothPartType.Sleeve, ToothPartType.Fixation };
			}
		}

		/// <summary>
		/// Begins with Abutment and StockAbutment from ImplantPlanningAbutments. It then adds 22
		/// single types, covering scans, nerves, safety distances, fixation and dual-scan mesh. The
		/// bone-supported base mesh types are appended last.
		/// </summary>
		public static ToothPartTypeCollection DrawnOnCrossSectionScreenshotInReport
		{
			get
			{
				ToothPartTypeCollection result = new ToothPartTypeCollection();
				result.AddRange(ImplantPlanningAbutments);
				result.Add(ToothPartType.ImplantForImplantPlanning);
				result.Add(ToothPartType.ImplantPlanningImplantSafetyDistance);
				result.Add(ToothPartType.FixationSafetyDistance);
				result.Add(ToothPartType.UnsegmentedJaw);
				result.Add(ToothPartType.ExtraJawScan);
				result.Add(ToothPartType.DicomRegistrationObject);
				result.Add(ToothPartType.ImplantPlanningGenericCollisionObject);
				result.Add(ToothPartType.WaxupScan);
				result.Add(ToothPartType.SituScan);
				result.Add(ToothPartType.AnatomicPontic);
				result.Add(ToothPartType.LibraryModel);
				result.Add(ToothPartType.MandibularNerveLeft);
				result.Add(ToothPartType.MandibularNerveRight);
				result.Add(ToothPartType.AbutmentInterface);
				result.Add(ToothPartType.Sleeve);
				result.Add(ToothPartType.Gingiva);
				result.Add(ToothPartType.GenericVisualization);
				result.Add(ToothPartType.Antagonist);
				result.Add(ToothPartType.ExtractedDICOMSinusSegmentationObject);
				result.Add(ToothPartType.Fixation);
				result.Add(ToothPartType.FixationSleeve);
				result.Add(ToothPartType.DualScanExtractedProsthesisMesh);
				result.AddRange(BaseMeshPartTypesForBoneSupportedSurgicalGuides);
				return result;
			}
		}

		/// <summary>
		/// Four types: Abutment and StockAbutment from ImplantPlanningAbutments, then the planning
		/// implant and AbutmentInterface.
		/// </summary>
		public static ToothPartTypeCollection DrawnOnOverviewImageInReport
		{
			get
			{
				ToothPartTypeCollection result = new ToothPartTypeCollection();
				result.AddRange(ImplantPlanningAbutments);
				result.Add(ToothPartType.ImplantForImplantPlanning);
				result.Add(ToothPartType.AbutmentInterface);
				return result;
			}
		}

		/// <summary>
		/// Six literal types, including DICOM_Bone and the sinus segmentation object, followed by
		/// the bone-supported base mesh types.
		/// </summary>
		public static ToothPartTypeCollection ApplyDicomRegistrationTransformationTo
		{
			get
			{
				ToothPartTypeCollection result = new ToothPartTypeCollection() { ToothPartType.MandibularNerveLeft, ToothPartType.MandibularNerveRight, ToothPartType.ImplantForImplantPlanning, ToothPartType.DICOM_Bone, ToothPartType.ExtractedDICOMSinusSegmentationObject, ToothPartType.Fixation };
				result.AddRange(BaseMeshPartTypesForBoneSupportedSurgicalGuides);
				return result;
			}
		}

		/// <summary>
		/// Three literal types, then ImplantPlanningReferenceObjectPartTypes, then
		/// ToothModelToothPartTypes, all appended to a new list.
		/// </summary>
		public static ToothPartTypeCollection OnDemandFloatingPartsForDataAlignment
		{
			get
			{
				ToothPartTypeCollection result = new ToothPartTypeCollection() { ToothPartType.ImplantPlanningGenericCollisionObject, ToothPartType.GenericVisualization, ToothPartType.FaceScan };
				result.AddRange(ImplantPlanningReferenceObjectPartTypes);
				result.AddRange(ToothModelToothPartTypes);
				return result;
			}
		}

		/// <summary>
		/// Eighteen literal types, then
		/// SurgicalGuideDesignDeleteableByDeleteConstructedPartsProcessor and
		/// ToothModelToothPartTypes. FixationPillar and FixationPillarTopClearance are both literal
		/// entries and part of the surgical guide set, so each appears twice.
		/// </summary>
		public static ToothPartTypeCollection ImplantPositioningProcessorModifiedParts
		{
			get
			{
				ToothPartTypeCollection result = new ToothPartTypeCollection() { ToothPartType.ImplantForImplantPlanning, ToothPartType.AbutmentSupport, ToothPartType.AbutmentSupportWithoutScrewChannelHole, ToothPartType.ImplantDrillingChannel, ToothPartType.StockAbutment, ToothPartType.StockAbutmentSupport, ToothPartType.AbutmentInterface, ToothPartType.ImplantDummyObject, ToothPartType.UnsegmentedJaw, ToothPartType.DualScanExtractedProsthesisMesh, ToothPartType.MandibularNerveLeft, ToothPartType.MandibularNerveRight, ToothPartType.Fixation, ToothPartType.FixationSupport, ToothPartType.FixationSafetyDistance, ToothPartType.FixationSleeve, ToothPartType.FixationPillarTopClearance, ToothPartType.FixationPillar };
				result.AddRange(SurgicalGuideDesignDeleteableByDeleteConstructedPartsProcessor);
				result.AddRange(ToothModelToothPartTypes);
				return result;
			}
		}

		/// <summary>
		/// Eight types built fresh on every get.
		/// DisallowMovementOfThesePartsByUserInImplantPlanning appends them, and
		/// ImplantPlanningAttachToPrimaryObjectsAndShareMeshInSecondaryViews uses this list as its
		/// base.
		/// </summary>
		public static ToothPartTypeCollection ImplantPositioningProcessorPartsMovedWithImplants
		{
			get { return new ToothPartTypeCollection() { ToothPartType.AbutmentSupport, ToothPartType.AbutmentSupportWithoutScrewChannelHole, ToothPartType.ImplantDrillingChannel, ToothPartType.StockAbutment, ToothPartType.StockAbutmentSupport, ToothPartType.AbutmentInterface, ToothPartType.ImplantDummyObject, ToothPartType.ImplantPlanningImplantSafetyDistance }; }
		}

		/// <summary>
		/// Eleven types. Five of them are abutment types shared with
		/// ImplantPositioningProcessorPartsMovedWithImplants; the rest are the drill handle,
		/// sleeve, sleeve support, drill, tissue punch and implant driver.
		/// </summary>
		public static ToothPartTypeCollection ImplantPositioningProcessorPartsPotentiallyRemovedOnLibraryPartChange
		{
			get { return new ToothPartTypeCollection() { ToothPartType.AbutmentSupport, ToothPartType.AbutmentSupportWithoutScrewChannelHole, ToothPartType.AbutmentInterface, ToothPartType.StockAbutment, ToothPartType.StockAbutmentSupport, ToothPartType.SurgicalDrillHandle, ToothPartType.Sleeve, ToothPartType.SleeveSupport, ToothPartType.SurgicalDrill, ToothPartType.SurgicalTissuePunch, ToothPartType.SurgicalImplantDriver }; }
		}

		/// <summary>
		/// Four types: the planning implant, stock abutment, abutment interface and implant safety
		/// distance.
		/// </summary>
		public static ToothPartTypeCollection ImplantPositioningProcessorInfluencedByInactiveVisibilityMechanism
		{
			get { return new ToothPartTypeCollection() { ToothPartType.ImplantForImplantPlanning, ToothPartType.StockAbutment, ToothPartType.AbutmentInterface, ToothPartType.ImplantPlanningImplantSafetyDistance }; }
		}

		/// <summary>
		/// Two types, used as the first entries of both report image sets below.
		/// </summary>
		public static ToothPartTypeCollection ImplantPlanningAbutments
		{
			get { return new ToothPartTypeCollection() { ToothPartType.Abutment, ToothPartType.StockAbutment }; }
		}

		/// <summary>
		/// Five mesh types: jaw, antagonist, gingiva, situ scan and waxup scan.
		/// </summary>
		public static ToothPartTypeCollection ImplantPlanningPromptForTheseMeshsToLoad
		{
			get { return new ToothPartTypeCollection() { ToothPartType.UnsegmentedJaw, ToothPartType.Antagonist, ToothPartType.Gingiva, ToothPartType.SituScan, ToothPartType.WaxupScan }; }
		}

		/// <summary>
		/// Takes the collection ToothModelToothPartTypes returns as its base and appends six
		/// groups, then Gingiva. FixationPillar and FixationPillarTopClearance arrive through both
		/// SurgicalGuideDesignDeleteableByDeleteConstructedPartsProcessor and FixationParts, so
		/// each is listed twice.
		/// </summary>
		public static ToothPartTypeCollection ImplantPlanningDeleteableByDeleteConstructedPartsProcessor
		{
			get
			{
				ToothPartTypeCollection result = ToothModelToothPartTypes;
				result.AddRange(ImplantPlanningNerveToothParts);
				result.AddRange(SurgicalGuideDesignDeleteableByDeleteConstructedPartsProcessor);
				result.AddRange(DicomSegmentationParts);
				result.AddRange(DualScanProtocolPartsDeleteableByDeleteConstructedPartsProcessor);
				result.AddRange(FixationParts);
				result.AddRange(BaseMeshPartTypesForBoneSupportedSurgicalGuides);
				result.Add(ToothPartType.Gingiva);
				return result;
			}
		}

		/// <summary>
		/// The after-import variant appends only the surgical guide design group and the dual-scan
		/// deletable group to the tooth model types. It leaves out the nerves, DICOM segmentation,
		/// fixation parts, base meshes and Gingiva that the variant above includes.
		/// </summary>
		public static ToothPartTypeCollection ImplantPlanningDeleteableByDeleteConstructedPartsProcessorAfterImport
		{
			get
			{
				ToothPartTypeCollection result = ToothModelToothPartTypes;
				result.AddRange(SurgicalGuideDesignDeleteableByDeleteConstructedPartsProcessor);
				result.AddRange(DualScanProtocolPartsDeleteableByDeleteConstructedPartsProcessor);
				return result;
			}
		}

		/// <summary>
		/// Built fresh in order: SurgicalGuideTopBottom, FixationGuideTopBottom, four single types,
		/// SurgicalGuideMergedParts, then SurgicalGuideSleeveChildObjects. Three sets in this file
		/// append it: ImplantPositioningProcessorModifiedParts and both DeleteConstructedParts
		/// sets. Adding a type here widens all three.
		/// </summary>
		public static ToothPartTypeCollection SurgicalGuideDesignDeleteableByDeleteConstructedPartsProcessor
		{
			get
			{
				ToothPartTypeCollection result = new ToothPartTypeCollection();
				result.AddRange(SurgicalGuideTopBottom);
				result.AddRange(FixationGuideTopBottom);
				result.Add(ToothPartType.Attachment);
				result.Add(ToothPartType.DualScanExtractedProsthesisBottom);
				result.Add(ToothPartType.FixationPillar);
				result.Add(ToothPartType.FixationPillarTopClearance);
				result.AddRange(SurgicalGuideMergedParts);
				result.AddRange(SurgicalGuideSleeveChildObjects);
				return result;
			}
		}

		/// <summary>
		/// Both nerve sides. Only the non-import DeleteConstructedParts set appends these.
		/// </summary>
		public static ToothPartTypeCollection ImplantPlanningNerveToothParts
		{
			get { return new ToothPartTypeCollection() { ToothPartType.MandibularNerveLeft, ToothPartType.MandibularNerveRight }; }
		}

		/// <summary>
		/// Uses the new list from ImplantPositioningProcessorPartsMovedWithImplants as its base, so
		/// appending here leaves that property's later results unchanged. The ten loadable mesh
		/// types follow, then implant, fixation, sleeve and guide types. The base mesh types come
		/// next, with BoneReductionGuideBottom last.
		/// </summary>
		public static ToothPartTypeCollection ImplantPlanningAttachToPrimaryObjectsAndShareMeshInSecondaryViews
		{
			get
			{
				ToothPartTypeCollection result = ImplantPositioningProcessorPartsMovedWithImplants;
				result.AddRange(LoadableInAddRemoveMeshProcessorForImplantPlanning);
				result.Add(ToothPartType.AnatomicPontic);
				result.Add(ToothPartType.LibraryModel);
				result.Add(ToothPartType.ImplantForImplantPlanning);
				result.Add(ToothPartType.Fixation);
				result.Add(ToothPartType.FixationSleeve);
				result.Add(ToothPartType.FixationPillar);
				result.Add(ToothPartType.DualScanExtractedProsthesisMesh);
				result.Add(ToothPartType.Sleeve);
				result.Add(ToothPartType.SurgicalGuideImplantRotationMarker);
				result.Add(ToothPartType.SurgicalGuideCustomImplantRotationMarker);
				result.Add(ToothPartType.SurgicalGuideBottom);
				result.Add(ToothPartType.SurgicalGuideTop);
				result.Add(ToothPartType.FixationGuideBottom);
				result.Add(ToothPartType.FixationGuideTop);
				result.Add(ToothPartType.MasterGuideTop);
				result.Add(ToothPartType.SurgicalGuideTopCap);
				result.Add(ToothPartType.MergedSurgicalGuide);
				result.Add(ToothPartType.MergedFixationGuide);
				result.Add(ToothPartType.ExtractedDICOMSinusSegmentationObject);
				result.Add(ToothPartType.DualScanExtractedProsthesisBottom);
				result.Add(ToothPartType.SurgicalGuideSleevePillar);
				result.AddRange(BaseMeshPartTypesForBoneSupportedSurgicalGuides);
				result.Add(ToothPartType.BoneReductionGuideBottom);
				return result;
			}
		}

		/// <summary>
		/// Two output mesh types, one for DICOM and one for scan.
		/// </summary>
		public static ToothPartTypeCollection ImplantPlanningOutputMeshToothParts
		{
			get { return new ToothPartTypeCollection() { ToothPartType.ImplantPlanningOutputMeshDicom, ToothPartType.ImplantPlanningOutputMeshScan }; }
		}

		/// <summary>
		/// Only UnsegmentedJaw is listed as an input part for the output file.
		/// </summary>
		public static ToothPartTypeCollection ImplantPlanningInputToothPartsToListInOutputFile
		{
			get { return new ToothPartTypeCollection() { ToothPartType.UnsegmentedJaw }; }
		}

		/// <summary>
		/// Three types that get a parallelization menu entry: implant, stock abutment and abutment
		/// interface.
		/// </summary>
		public static ToothPartTypeCollection ImplantPlanningPartsThatGetAParallelizationEntryInContextMenu
		{
			get { return new ToothPartTypeCollection() { ToothPartType.ImplantForImplantPlanning, ToothPartType.StockAbutment, ToothPartType.AbutmentInterface }; }
		}

		/// <summary>
		/// Four types: implant, sleeve, attachment and fixation.
		/// </summary>
		public static ToothPartTypeCollection ImplantplanningPartsToIgnoreInTruSmileRenderEffectUpdate
		{
			get { return new ToothPartTypeCollection() { ToothPartType.ImplantForImplantPlanning, ToothPartType.Sleeve, ToothPartType.Attachment, ToothPartType.Fixation }; }
		}

		#endregion

		#region fixation

		/// <summary>
		/// Six types: Fixation itself plus its pillar, pillar top clearance, safety distance,
		/// sleeve and support. The non-import DeleteConstructedParts set appends all of them.
		/// </summary>
		public static ToothPartTypeCollection FixationParts
		{
			get { return new ToothPartTypeCollection() { ToothPartType.Fixation, ToothPartType.FixationPillar, ToothPartType.FixationPillarTopClearance, ToothPartType.FixationSafetyDistance, ToothPartType.FixationSleeve, ToothPartType.FixationSupport }; }
		}

		/// <summary>
		/// Two types merged into a fixation guide: the fixation sleeve and Attachment.
		/// </summary>
		public static ToothPartTypeCollection PartsToMergeInFixationGuide
		{
			get { return new ToothPartTypeCollection() { ToothPartType.FixationSleeve, ToothPartType.Attachment }; }
		}

		#endregion

		/// <summary>
		/// Returns a new empty collection on every call.
		/// </summary>
		public static ToothPartTypeCollection VisibleInSelectDICOMAlignmentWorkflowProcessor
		{
			get { return new ToothPartTypeCollection(); }
		}

		/// <summary>
		/// The two dual-scan prosthesis types followed by the bone-supported base mesh types. This
		/// differs from DualScanProtocolPartsDeleteableByDeleteConstructedPartsProcessor, which the
		/// delete sets use.
		/// </summary>
		public static ToothPartTypeCollection DualScanProtocolParts
		{
			get
			{
				ToothPartTypeCollection result = new ToothPartTypeCollection() { ToothPartType.DualScanExtractedProsthesisMesh, ToothPartType.DualScanExtractedProsthesisBottom };
				result.AddRange(BaseMeshPartTypesForBoneSupportedSurgicalGuides);
				return result;
			}
		}
	}
}
