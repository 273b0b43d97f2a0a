using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using DentalConfig;

namespace SylaNex.DentalObjects.DentalCAD.Model
{
    /// <summary>
    /// A list of ReconstructionType
    /// </summary>
    [Serializable]
    public class ReconstructionTypeCollection : List<ReconstructionType>
    {

        /// <summary>
        /// Every static set below returns a new instance, so callers may add to or remove from it
        /// without touching other callers' sets. Only the params constructor drops duplicates;
        /// Join, the two-argument constructor and AddRange keep them. This conversion lets a single
        /// type stand wherever a collection is expected and gives a one-element collection.
        /// </summary>
        public static implicit operator ReconstructionTypeCollection(ReconstructionType type)
        {
            return new ReconstructionTypeCollection(type);
        }
        public ReconstructionTypeCollection()
        {

        }

        /// <summary>
        /// Ignores any null collections passed to the parameters, so you can make a union that way.
        /// </summary>
        public ReconstructionTypeCollection(IEnumerable<ReconstructionType> types1, IEnumerable<ReconstructionType> types2)
        {
            if (types1 != null)
            {
                // Items are appended in order, first types1 then types2, with no duplicate check.
                this.AddRange(types1);
            }
            if (types2 != null)
            {
                this.AddRange(types2);
            }
        }


        /// <summary>
        /// ADDS this to the passed list of units, and returns the new list.
        /// </summary>
        public ReconstructionTypeCollection Join(IEnumerable<ReconstructionType> types)
        {
            // A null types gives a copy of this collection, with this collection's items first.
            return new ReconstructionTypeCollection(this, types);
        }

        /// <summary>
        /// ADDS this to the passed list of units, and returns the new list.
        /// </summary>
        public ReconstructionTypeCollection Join(ReconstructionType type)
        {
            return new ReconstructionTypeCollection(this, new ReconstructionTypeCollection(type));
        }

        /// <summary>
        /// Returns a new collection.
        /// </summary>
        public ReconstructionTypeCollection Intersection(IEnumerable<ReconstructionType> types)
        {
            ReconstructionTypeCollection resultList = new ReconstructionTypeCollection();
            // The result follows the order of types, not this collection, and keeps any duplicates
            // in types.
            if (this.Count == 0 || types == null)
            {
                return resultList;
            }
            foreach (ReconstructionType type in types)
            {
                if (this.Contains(type))
                {
                    resultList.Add(type);
                }
            }
            return resultList;
        }


        /// <summary>
        /// Make a new collection without any items in the {types}.  The collection to remove can be null, in which case you just get a copy of this collection back.
        /// </summary>
        public ReconstructionTypeCollection Minus(IEnumerable<ReconstructionType> types)
        {
            ReconstructionTypeCollection resultList = new ReconstructionTypeCollection(this);
            if (types != null)
            {
                foreach (ReconstructionType type in types)
                {
                    // List.Remove drops only the first occurrence, so a type held twice in this
                    // collection remains once after subtraction.
                    resultList.Remove(type);
                }
            }
            return resultList;
        }


        /// <summary>
        /// Make a new collection without the item {type}.  The type passed can be to null, in which case you just get a copy of this collection back.
        /// </summary>
        public ReconstructionTypeCollection Minus(ReconstructionType type)
        {
            ReconstructionTypeCollection resultList = new ReconstructionTypeCollection(this);
            resultList.Remove(type);
            return resultList;
        }


        /// <summary>
        /// Construct a collection from <paramref name="types"/>.  A null argument gives an empty collection.
        /// </summary>
        public ReconstructionTypeCollection(IEnumerable<ReconstructionType> types)
        {
            if (types == null)
            {
                return;
            }
            this.AddRange(types);
        }

        public ReconstructionTypeCollection(ReconstructionType type1)
        {
            this.Add(type1);
        }

        /// <summary>
        /// Construct a collection. <paramref name="types"/> are guaranteed not to be doubled, even if they are passed twice.
        /// </summary>
        public ReconstructionTypeCollection(params ReconstructionType[] types)
        {
            if (types != null)
            {
                for (int i = 0; i < types.Length; i++)
                {
                    // Keeps the first occurrence of each type; later repeats are skipped.
                    if (!this.Contains(types[i]))
                    {
                        this.Add(types[i]);
                    }
                }
            }
        }

        static ReconstructionTypeCollection _All = null;
        /// <summary>
        /// A useful starting point to then "subtract" from.  Contains everything except undefined by default.  Should be used sparingly, as you should be able to pass in one of the collection types rather than the "all".
        /// </summary>
        public static ReconstructionTypeCollection All
        {
            get
            {
                if (_All == null)
                {
                    ReconstructionTypeCollection all = new ReconstructionTypeCollection();
                    ListUtils.GetEnumValues(all);
                    all.TrimExcess();
                    _All = all;
                }
                // The cached list is never handed out. Every call returns a copy, so changing the
                // result cannot alter _All.
                return new ReconstructionTypeCollection(_All);
            }
        }
        public static ReconstructionTypeCollection None { get { return new ReconstructionTypeCollection(); } }
        public static ReconstructionTypeCollection MissingTooth { get { return new ReconstructionTypeCollection(ReconstructionType.MissingTooth); } }

        /// <summary>
        /// All types that can have a connector extruded out from them or otherwise be involved in a connector.  Not Undefined, Antagonist, HealthyTooth, or MissingTooth. 
        /// </summary>
        public static ReconstructionTypeCollection ConnectorPossible
        {
            get
            {
                // The result is AllDefined without those three and without the data-labeling
                // types. AllDefined already excludes Undefined.
                return AllDefined.Minus(new ReconstructionTypeCollection(ReconstructionType.HealthyTooth, ReconstructionType.Antagonist, ReconstructionType.MissingTooth)).Minus(TypesThatAreOnlyUsedForDataLabeling);
            }
        }

        /// <summary>
        /// Off-surface
        /// </summary>
        public static ReconstructionTypeCollection Reduced
        {
            get { return new ReconstructionTypeCollection(
                        ReconstructionType.ReducedInlay,                        
                        ReconstructionType.ReducedPontic,
                        ReconstructionType.Coping, ReconstructionType.SecondaryTelescope,
                        ReconstructionType.ReducedWaxup,
                        ReconstructionType.OverpressCrown,
                        ReconstructionType.OverpressPontic,
                        ReconstructionType.OverpressInlay,
                        ReconstructionType.TorontoBridge);
            }
        }

        /// <summary>
        /// Reduced + Offset, or "off surface"
        /// </summary>
        public static ReconstructionTypeCollection ReducedAndOffsetSurfaces
        {
            get { return ReconstructionTypeCollection.Reduced.Join(ReconstructionTypeCollection.OffsetSurfaces); }
        }

        /// <summary>
        /// Offset, the other half of "off surface"
        /// </summary>
        public static ReconstructionTypeCollection OffsetSurfaces
        {
            get { return new ReconstructionTypeCollection(ReconstructionType.OffsetInlay, ReconstructionType.OffsetCoping);}
        }

        /// <summary>
        ///  Not Undefined, but close to it.
        /// </summary>
        public static ReconstructionTypeCollection WillNotStayAnatomic
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.ReducedInlay,
                        ReconstructionType.ReducedPontic,
                        ReconstructionType.Coping, ReconstructionType.SecondaryTelescope,
                        ReconstructionType.OverpressCrown,
                        ReconstructionType.OverpressPontic,
                        ReconstructionType.OverpressInlay,
                        ReconstructionType.PreManufacturedCrownFramework,
                        ReconstructionType.PreManufacturedPonticFramework,
                        ReconstructionType.PrimaryTelescope,
                        ReconstructionType.BarPillar,
                        ReconstructionType.BarSegment,
                        ReconstructionType.BiteSplintGap,
                        ReconstructionType.HybridCrown,
                        ReconstructionType.HybridInlay,
                        ReconstructionType.HybridPontic,
                        ReconstructionType.TorontoBridge);
            }
        }

        /// <summary>
        /// Anything that is formed in a pressing process.
        /// </summary>
        public static ReconstructionTypeCollection Overpress
        {
            get
            {
                return new ReconstructionTypeCollection(
                     ReconstructionType.OverpressPontic,                        
                     ReconstructionType.OverpressCrown,
                     ReconstructionType.OverpressInlay,
                     ReconstructionType.HybridCrown,
                     ReconstructionType.HybridInlay,
                     ReconstructionType.HybridPontic);

            }
        }

        /// <summary>
        /// ANY CONTAINING ANATOMIC
        /// </summary>
        public static ReconstructionTypeCollection Anatomic
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.AnatomicInlay, ReconstructionType.AnatomicPontic, ReconstructionType.AnatomicCrown,
                        ReconstructionType.AnatomicWaxup, ReconstructionType.Veneer, ReconstructionType.PrettauBridge, ReconstructionType.ProvisionalPontic, ReconstructionType.ProvisionalCrown, ReconstructionType.MockupTooth, ReconstructionType.OverlayCrown, ReconstructionType.SmilePlanningTooth, ReconstructionType.SmilePlanningPontic);
            }
        }

        /// <summary>
        /// Anything not of type Anatomic.
        /// </summary>
        public static ReconstructionTypeCollection AllExceptAnatomic
        {
            get
            {
                // Removes in place, which relies on AllDefined returning a fresh copy on each
                // call.
                ReconstructionTypeCollection retval = AllDefined;
                foreach (ReconstructionType type in Anatomic)
                {
                    retval.Remove(type);
                }
                return retval;
            }
        }

        /// <summary>
        /// Doesn't include <seealso cref="TelescopesOrHybrid"/>
        /// </summary>
        public static ReconstructionTypeCollection Telescopes
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.PrimaryTelescope);
            }
        }

        /// <summary>
        /// Telescopes or hybrid
        /// </summary>
        public static ReconstructionTypeCollection TelescopesOrHybrid
        {
            get
            {
                // PreManufactured and Hybrid share PreManufacturedCrownFramework and
                // PreManufacturedPonticFramework, and Join keeps duplicates, so both appear twice
                // in this result. A single Minus of either leaves one copy.
                return new ReconstructionTypeCollection(ReconstructionType.PrimaryTelescope).Join(PreManufactured).Join(Hybrid);
            }
        }

        /// <summary>
        /// Crowns and Telescopes
        /// </summary>
        public static ReconstructionTypeCollection CrownsAndTelescopes
        {
            get
            {
                // Crowns and Telescopes share no type, so this union has no duplicates.
                return new ReconstructionTypeCollection(Crowns, Telescopes);
            }
        }

        public static ReconstructionTypeCollection Pontics
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.AnatomicPontic, ReconstructionType.ReducedPontic, ReconstructionType.PrettauBridge, ReconstructionType.OverpressPontic, ReconstructionType.PreManufacturedPontic, ReconstructionType.PreManufacturedPonticFramework, ReconstructionType.HybridPontic, ReconstructionType.TorontoBridge, ReconstructionType.ProstheticTooth, ReconstructionType.ProvisionalPontic, ReconstructionType.BiteSplintTooth, ReconstructionType.MockupTooth, ReconstructionType.SmilePlanningPontic);
            }
        }

        public static ReconstructionTypeCollection PonticsOrWaxupPontic
        {
            get
            {
                return ReconstructionTypeCollection.Pontics.Join(ReconstructionType.WaxupPontic);
            }
        }

        /// <summary>
        /// ANY CONTAINING PRIMARY OR SECONDARY CROWN
        /// </summary>
        public static ReconstructionTypeCollection Crowns
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.AnatomicCrown, ReconstructionType.Coping, ReconstructionType.SecondaryTelescope, ReconstructionType.OffsetCoping,
                    ReconstructionType.AnatomicWaxup, ReconstructionType.ReducedWaxup, ReconstructionType.OverpressCrown, ReconstructionType.PreManufacturedCrown, ReconstructionType.PreManufacturedCrownFramework, ReconstructionType.HybridCrown, ReconstructionType.BarPillar, ReconstructionType.ProvisionalCrown, ReconstructionType.SmilePlanningTooth);
            }
        }

        /// <summary>
        /// ANY CONTAINING INLAY
        /// </summary>
        public static ReconstructionTypeCollection Inlays
        {
            get
            {
                return new ReconstructionTypeCollection(
                    ReconstructionType.AnatomicInlay, ReconstructionType.ReducedInlay, ReconstructionType.OverpressInlay, ReconstructionType.OffsetInlay, ReconstructionType.Veneer, ReconstructionType.OverlayCrown);
            }
        }

        public static ReconstructionTypeCollection PreparationMarginReconstructionTypesWhenImplantTypeIsNone
        {
            get
            {
                return new ReconstructionTypeCollection( 
                    ReconstructionType.AnatomicInlay, ReconstructionType.Veneer, ReconstructionType.ReducedInlay, 
                    ReconstructionType.AnatomicCrown, ReconstructionType.Coping, ReconstructionType.SecondaryTelescope, ReconstructionType.PrimaryTelescope,
                    ReconstructionType.AnatomicWaxup, ReconstructionType.ReducedWaxup,
                    ReconstructionType.OffsetCoping, ReconstructionType.OverpressInlay, ReconstructionType.OverpressCrown,
                    ReconstructionType.OffsetInlay, ReconstructionType.PreManufacturedCrown, ReconstructionType.PreManufacturedCrownFramework,
                    ReconstructionType.PreManufacturedBridge,
                    ReconstructionType.HybridCrown,
                    ReconstructionType.BarPillar,
                    ReconstructionType.ModelStump_Legacy,
                    ReconstructionType.OverlayCrown);
            }
        }

        /// <summary>
        /// Something that has its own movement, aside from follow-along connector movement.
        /// </summary>
        public static ReconstructionTypeCollection MoveableObjects
        {
            get
            {
                // Same members as Pontics, as a separate instance on each call.
                return ReconstructionTypeCollection.Pontics;
            }
        }

        /// <summary>
        /// Any that would normally appear on a TPM preparation surface.  (EXCLUDES PONTICS)
        /// </summary>
        public static ReconstructionTypeCollection PreparedTeeth
        {
            get
            {
                ReconstructionTypeCollection all = new ReconstructionTypeCollection();
                // AddRange does not remove duplicates. Inlays, Crowns and Telescopes share no
                // type, so none arise here.
                all.AddRange(Inlays);
                all.AddRange(Crowns);
                all.AddRange(Telescopes);
                return all;
            }
        }

        /// <summary>
        /// Textures used on provisional teeth
        /// </summary>
        public static ReconstructionTypeCollection Provisionals
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.ProvisionalCrown, ReconstructionType.ProvisionalPontic);
            }
        }

        /// <summary>
        /// All Bite Splint related types
        /// </summary>
        public static ReconstructionTypeCollection BiteSplints
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.BiteSplint, ReconstructionType.BiteSplintGap, ReconstructionType.BiteSplintTooth);
            }
        }

        public static ReconstructionTypeCollection TeethWithoutReconstruction
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.Antagonist, ReconstructionType.HealthyTooth, ReconstructionType.PreviouslyReconstructedTooth);
            }
        }

        public static ReconstructionTypeCollection TeethMissingOrWithoutReconstruction
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.Antagonist, ReconstructionType.HealthyTooth, ReconstructionType.PreviouslyReconstructedTooth, ReconstructionType.MissingTooth, ReconstructionType.SmilePlanningExtractAsMissingTooth);
            }
        }

        public static ReconstructionTypeCollection TeethWithReconstructions 
        { 
            get 
            { 
                // SmilePlanningExtractAsMissingTooth is not subtracted. Unlike in
                // TeethMissingOrWithoutReconstruction, it counts here as a tooth with
                // reconstruction.
                return AllDefined.Minus(TeethWithoutReconstruction).Minus(new ReconstructionTypeCollection(ReconstructionType.MissingTooth)); 
            } 
        }

        public static ReconstructionTypeCollection HealthyToothOrPreviouslyReconstructedTooth
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.HealthyTooth, ReconstructionType.PreviouslyReconstructedTooth);
            }
        }

        public static ReconstructionTypeCollection HealthyToothOrPreviouslyReconstructedToothOrPlannedExtraction
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.HealthyTooth, ReconstructionType.PreviouslyReconstructedTooth, ReconstructionType.SmilePlanningExtractAsMissingTooth);
            }
        }

        public static ReconstructionTypeCollection TeethReconstructionTypesWhereASegmentableToothInTheScanDataIsExpected
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.ProvisionalCrown,ReconstructionType.ProvisionalPontic,ReconstructionType.BiteSplintTooth,ReconstructionType.BiteSplint,ReconstructionType.MockupTooth);
            }
        }

        public static ReconstructionTypeCollection Waxups
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.ReducedWaxup, ReconstructionType.AnatomicWaxup, ReconstructionType.WaxupPontic, ReconstructionType.WaxupSecondary, ReconstructionType.MockupTooth);
            }
        }

        /// <summary>
        /// Own collection in case we later add more types to this case.
        /// </summary>
        public static ReconstructionTypeCollection Hybrid
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.PreManufacturedCrownFramework, ReconstructionType.PreManufacturedPonticFramework, ReconstructionType.HybridCrown, ReconstructionType.HybridPontic);
            }
        }

        /// <summary>
        /// Own collection in case we later add more types to this case.
        /// </summary>
        public static ReconstructionTypeCollection PreManufactured
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.PreManufacturedBridge, ReconstructionType.PreManufacturedCrown, ReconstructionType.PreManufacturedCrownFramework, ReconstructionType.PreManufacturedPontic, ReconstructionType.PreManufacturedPonticFramework);
            }
        }

        public static ReconstructionTypeCollection Bars
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.BarPillar, ReconstructionType.BarSegment);
            }
        }

        public static ReconstructionTypeCollection AllDefined
        {
            get
            {
                return new ReconstructionTypeCollection(_AllDefined);
            }
        }


        public static ReconstructionTypeCollection LegacyPartsThatDontNeedMaintenance
        {
            get
            {
                return new ReconstructionTypeCollection(){
                    ReconstructionType.ModelHealthy_Legacy,
                    ReconstructionType.ModelStump_Legacy,
                    ReconstructionType.ModelMissing_Legacy,
                    ReconstructionType.WaxupSecondary,
                };
            }
        }

        public static ReconstructionTypeCollection TypesForFutureUseThatCannotAppearInSoftwareYet
        {
            get
            {
                ReconstructionTypeCollection col = new ReconstructionTypeCollection();
                col.AddRange(new ReconstructionTypeCollection(ReconstructionType.HybridCrown, ReconstructionType.HybridPontic, ReconstructionType.HybridInlay,
                    ReconstructionType.Hybrid_INTERNAL_PLACEHOLDER1, ReconstructionType.Hybrid_INTERNAL_PLACEHOLDER2, ReconstructionType.Hybrid_INTERNAL_PLACEHOLDER3, ReconstructionType.Hybrid_INTERNAL_PLACEHOLDER4));
                col.AddRange(new ReconstructionTypeCollection(ReconstructionType.PreManufacturedBridge,
                        ReconstructionType.PreManufacturedCrownFramework, ReconstructionType.PreManufacturedPonticFramework,
                        ReconstructionType.PreManufactured_INTERNAL_PLACEHOLDER1, ReconstructionType.PreManufactured_INTERNAL_PLACEHOLDER2, ReconstructionType.PreManufactured_INTERNAL_PLACEHOLDER3, ReconstructionType.PreManufactured_INTERNAL_PLACEHOLDER4));
                col.Add(ReconstructionType.ImplantGuide);
                col.Add(ReconstructionType.PreManufacturedDenture);
                // Data-labeling types are also listed as future-use types.
                col.AddRange(TypesThatAreOnlyUsedForDataLabeling);
                return col;
            }
        }

        /// <summary>
        /// Basically only for splint design.
        /// </summary>
        public static ReconstructionTypeCollection TypesThatAreOnlyUsedForDataLabeling
        {
            get
            {
                return new ReconstructionTypeCollection()
                {
                    ReconstructionType.DataLabelingOnlayPreparation, ReconstructionType.DataLabelingOverlayPreparation,
                    ReconstructionType.DataLabelingInlayPreparation, ReconstructionType.DataLabelingOnlay, ReconstructionType.DataLabelingVeneerPreparation, 
                    ReconstructionType.DataLabelingImplant };
            }
        }


        /// <summary>
        /// Reconstruction Types within Smile Creator, where the patient's teeth are likely in the mouth, and small changes might be expected to be typical.
        /// </summary>
        public static ReconstructionTypeCollection SmileCreatorReconstructionTypesWherePatientTeethProbablyStillExist
        {
            get
            {
                return new ReconstructionTypeCollection(ReconstructionType.MockupTooth, ReconstructionType.ProvisionalCrown, ReconstructionType.SmilePlanningTooth);
            }
        }

        /// <summary>
        /// Static field initializers run in declaration order, so _All is set to null before this
        /// line fills it through All. If _All were declared below this line, its null initializer
        /// would run afterwards and throw away the cache built here.
        /// </summary>
        static ReconstructionTypeCollection _AllDefined = ReconstructionTypeCollection.All.Minus(ReconstructionType.Undefined);
    }

	public class Tooth 
	{
        private Jaw m_Jaw;
        private int m_ToothNumber;
        public string MultidieDescription;
        private ReconstructionType m_RecoType;
       
        /// <summary>
        /// Getting this can't be tested in the constructor, because it hasn't been assigned at the time teeth are constructed from the database.
        /// </summary>
        public Jaw Jaw 
        {
            get { return m_Jaw; }
            set { m_Jaw = value; }
        }

        /// <summary>
        /// Will be maxillary if and only if currenTooth is maxillary, INCLUDING premolars.  Will be null if this tooth is a "multidie" tooth, since having a left or right neighbor is useless if the left and right are not
        /// general descriptions but rather mark different strips that can have the teeth vary.
        /// </summary>
        public Tooth LeftNeighbor
        {
            get
            {
                if (IsMultidie)
                {
                    return null;
                }
                // Quadrants 1 and 3 take left as distal and right as mesial; quadrants 2 and 4
                // take the reverse. Any other quadrant, including 0, gives null. Example: for 11,
                // LeftNeighbor searches from 12 onward and RightNeighbor crosses to 21. The mesial
                // flip is 1↔2 or 3↔4, so the result stays in the same jaw.
                if (this.Quadrant == 1 || this.Quadrant == 3)
                {
                    return this.DistalNeighbor;
                }
                else if (this.Quadrant == 2 || this.Quadrant == 4)
                {
                    return this.MesialNeighbor;
                }
                return null;
            }
        }

        /// <summary>
        /// Will be maxillary if and only if currenTooth is maxillary, INCLUDING premolars.  Will be null if this tooth is a "multidie" tooth, since having a left or right neighbor is useless if the left and right are not
        /// general descriptions but rather mark different strips that can have the teeth vary.
        /// </summary>
        public Tooth RightNeighbor
        {
            get
            {
                if (IsMultidie)
                {
                    return null;
                }
                // Mirror of LeftNeighbor: quadrants 1 and 3 use the mesial side here.
                if (this.Quadrant == 1 || this.Quadrant == 3)
                {
                    return this.MesialNeighbor;
                }
                else if (this.Quadrant == 2 || this.Quadrant == 4)
                {
                    return this.DistalNeighbor;
                }
                return null;
            }
        }

        /// <summary>
        /// May return null if there's no tooth number yet - for example, in SmileCreator where the planner is still entering numbers.
        /// </summary>
        public bool? IsUpper
        {
            get
            {
                if (solverenScanManager.ToothServices.INVALID_TOOTH_NUMBER(m_ToothNumber))
                {
                    return null;
                }
                else
                {
                    return solverenScanManager.ToothServices.TOOTH_NUMBER_IS_UPPER_JAW(m_ToothNumber);
                }
            }
        }
        public bool? IsLower
        {
            get
            {
                // Null carries through: a tooth that IsUpper cannot place is neither upper nor
                // lower.
                if (!IsUpper.HasValue)
                {
                    return null;
                }
                else
                {
                    return !IsUpper.GetValueOrDefault();
                }
            }
        }
        List<ToothPart> m_Parts = new List<ToothPart>();

        /// <summary>
        /// NO DataBaseCheck implemented in backend, but the SolutionWorkStep does keep their teeth synchronized when changes are made, so this will stay current afterwards.
        /// </summary>
        public Tooth(int toothNumber)
        {
            // 0 is accepted besides valid numbers. GetQuadrant maps it to quadrant 0, which the
            // neighbour searches and LeftNeighbor/RightNeighbor answer with null.
            if (solverenScanManager.ToothServices.VALID_TOOTH_NUMBER(toothNumber) || toothNumber == 0)
            {
                m_ToothNumber = toothNumber;
            }
            else
            {
                throw new ArgumentException("Invalid tooth number used", "toothNumber");
            }
        }

        public int ToothNumber
        {
            get { return m_ToothNumber; }
            // The setter does not repeat the constructor's check, so any int can be stored here.
            set { m_ToothNumber = value; }
        }

        public string ToothNumberForDisplay
        {
            get
            {
                if (IsMultidie)
                {
                    // An empty description still marks a multidie tooth and shows the computed
                    // position. Only null means the tooth is not multidie.
                    if (MultidieDescription == "")
                    {
                        return MultidiePosition.ToString();
                    }
                    else
                    {
                        return MultidieDescription;
                    }
                }
                else if (solverenScanManager.ToothServices.VALID_TOOTH_NUMBER(this.ToothNumber))
                {
                    return I18nProvider.GetToothNumberForDisplay(this.ToothNumber).ToString();
                }
                return this.ToothNumber.ToString();

            }
        }

        private int MultidiePosition
        {
            get
            {
                // Multidie strip positions: numbers above 40 give n − 32, all others give 39 − n.
                // So 38 down to 31 map to 1 to 8, and 41 to 48 map to 9 to 16.
                if (ToothNumber > 40)
                {
                    return ToothNumber - 32;
                }
                return 39 - ToothNumber;
            }
        }

        public bool IsMultidie
        {
            get { return MultidieDescription != null; }
        }

        public bool HasValidToothNumber
        {
            get
            {
                return solverenScanManager.ToothServices.VALID_TOOTH_NUMBER(this.ToothNumber);
            }
        }

        public ReconstructionType ReconstructionType
        {
            get
            {
                return m_RecoType;
            }
            set
            {
                m_RecoType = value;
            }
        }

        public int Quadrant
        {
            get
            {
                return Tooth.GetQuadrant(this.ToothNumber);
            }
        }
        public static int GetQuadrant(int queryNumber)
        {
            // 0 maps to quadrant 0. Otherwise this is integer division, e.g. 27 → 2.
            if (queryNumber == 0)
            {
                return 0;
            }
            return queryNumber / 10;
        }


        public int PositionInQuadrant
        {
            get
            {
                return Tooth.GetPositionInQuadrant(this.ToothNumber);
            }
        }
        public static int GetPositionInQuadrant(int queryNumber)
        {
            // Last digit, e.g. 27 → 7.
            return queryNumber % 10;
        }

        public bool IsNeighbor(Tooth t2, bool allowIgnoreMissingTeeth)
        {
            // A null t2 counts as a neighbour.
            if (t2 == null)
            {
                return true;
            }
            // Neighbours found by skipping missing teeth, on either side, count only when the
            // flag is set.
            if (allowIgnoreMissingTeeth && (t2 == MesialNeighbor || t2 == DistalNeighbor))
            {
                return true;
            }
            // With an empty ignore collection the search stops at the first slot. So this matches
            // only the directly adjacent tooth, of any reconstruction type, and on the mesial side
            // that can be across the midline. Comparisons are by reference.
            if (GetNextInMesialDir(new ReconstructionTypeCollection()) == t2)
            {
                return true;
            }
            if (GetNextInDistalDir(new ReconstructionTypeCollection()) == t2)
            {
                return true;
            }
            return false;

        }

        public Tooth MesialNeighbor
        {
            get
            {
                // Skips only MissingTooth teeth. An empty slot ends the search with null, because
                // Undefined is not in the collection.
                return GetNextInMesialDir(new ReconstructionTypeCollection(ReconstructionType.MissingTooth));
            }
        }


        public Tooth DistalNeighbor
        {
            get
            {
                // Same rule as MesialNeighbor, but toward higher positions within the quadrant, so
                // it never crosses the midline.
                return GetNextInDistalDir(new ReconstructionTypeCollection(ReconstructionType.MissingTooth));
            }
        }

        /// <summary>
        /// Pass collections to ignore.  This works basically by looping upwards through the array until finding a tooth that is not in the collection passed, and it will go up one past the last tooth.
        /// </summary>
        public Tooth GetNextInDistalDir(ReconstructionTypeCollection ignoreThese)
        {
            int unusedResult = -1;
            return GetNextInDistalDirOrItsPossibleNumber(ignoreThese, out unusedResult);
        }
        /// <summary>
        /// Pass collections to ignore.  This works basically by looping upwards through the array until finding a tooth that is not in the collection passed, and it will go up one past the last tooth.
        /// </summary>
        public Tooth GetNextInDistalDirOrItsPossibleNumber(ReconstructionTypeCollection ignoreThese, out int toothNumberOfPossibleNeighborEvenIfNoToothIsFound)
        {
            toothNumberOfPossibleNeighborEvenIfNoToothIsFound = -1;
            // Unlike the mesial search, this one does not check IsMultidie.
            if (Quadrant == 0)
            {
                return null;
            }
            int myPositionInQuadrant = PositionInQuadrant;
            // Example: from 16 the loop tries 17, 18 and then quad*10+9. Any number that
            // INVALID_TOOTH_NUMBER rejects ends the search with null and an out value of -1.
            while (myPositionInQuadrant <= 8)
            {
                myPositionInQuadrant++;
                int newToothNumber = Quadrant * 10 + myPositionInQuadrant;
                if (solverenScanManager.ToothServices.INVALID_TOOTH_NUMBER(newToothNumber))
                {
                    toothNumberOfPossibleNeighborEvenIfNoToothIsFound = -1;
                    return null;
                }
                // The out value keeps the last number that passed validation. When an empty slot
                // stops the search, it still names where a neighbour could go.
                toothNumberOfPossibleNeighborEvenIfNoToothIsFound = newToothNumber;
                // Jaw must be assigned before any neighbour search, because the constructor does
                // not set it.
                Tooth mightBeNeighbor = Jaw[newToothNumber];
                if (mightBeNeighbor == null)
                {
                    // Undefined in ignoreThese doubles as the switch that lets the search step
                    // over empty slots. It also skips teeth whose type is Undefined.
                    if (ignoreThese != null && ignoreThese.Contains(ReconstructionType.Undefined))
                    {
                        //This was null and was acceptable.  Move on to the next one.
                        continue;
                    }
                    else
                    {
                        //This has no reconstruction.  Don't recurse.
                        return null;
                    }
                }
                if (ignoreThese != null && ignoreThese.Contains(mightBeNeighbor.ReconstructionType))
                {
                    //This recon was unacceptable, so move on to the next one.
                    continue;
                }

                return mightBeNeighbor;
            }
            return null;
        }

        /// <summary>
        /// Reports the first tooth that has a recon not contained in the collection passed.  This works basically by looping upwards through the array until having an acceptable neighbor, and will go an extra tooth if you're at/below 18/38.
        /// If you pass a tooth in any multidic strip, this function returns null.  If you pass a pontic, you might not get what you expect.
        /// </summary>
        /// <returns>Will return nulls if nothing is found.</returns>
        public Tooth GetNextInMesialDir(ReconstructionTypeCollection ignoreThese)
        {
            int unusedResult = -1;
            return GetNextInMesialDirOrItsPossibleNumber(ignoreThese, out unusedResult);
        }

        /// <summary>
        /// Reports the first tooth that has a recon not contained in the collection passed.  This works basically by looping upwards through the array until having an acceptable neighbor, and will go an extra tooth if you're at/below 18/38.
        /// If you pass a tooth in any multidic strip, this function returns null.  If you pass a pontic, you might not get what you expect.
        /// </summary>
        /// <returns>Will return nulls if nothing is found.</returns>
        public Tooth GetNextInMesialDirOrItsPossibleNumber(ReconstructionTypeCollection ignoreThese, out int toothNumberOfPossibleNeighborEvenIfNoToothIsFound)
        {
            toothNumberOfPossibleNeighborEvenIfNoToothIsFound = -1;
            int pos = PositionInQuadrant;
            int quad = Quadrant;
            if (Quadrant == 0)
            {
                return null;
            }
            if (IsMultidie)
            {
                return null;
            }
            // Mesial search: positions count down to 1, then the quadrant flips 1↔2 or 3↔4 and the
            // search moves distally in the other quadrant. Example: from 13 with 12 missing and
            // MissingTooth ignored, 12 is skipped and 11 is returned. From 11 the first step goes
            // straight to 21.
            bool hasCrossedMidlineBetweenQuadrants = false;
            // After crossing, pos climbs; the check comes before the increment, so the last number
            // tried is quad*10+9 unless INVALID_TOOTH_NUMBER rejects an earlier one.
            while (pos <= 8)
            {
                if (pos > 1 && !hasCrossedMidlineBetweenQuadrants)
                {
                    pos -= 1;
                }
                else if (pos == 1 && !hasCrossedMidlineBetweenQuadrants)
                {
                    // pos stays 1 on this step, so the number built below is the first position of
                    // the opposite quadrant, e.g. 11 → 21 or 41 → 31. Quadrants other than 1 to 4
                    // are left unchanged by this switch.
                    switch (quad)
                    {
                        case 1:
                            quad = 2;
                            break;
                        case 2:
                            quad = 1;
                            break;
                        case 3:
                            quad = 4;
                            break;
                        case 4:
                            quad = 3;
                            break;
                    }
                    hasCrossedMidlineBetweenQuadrants = true;
                }
                else
                {
                    pos += 1;
                }
                int newToothNumber = quad * 10 + pos;
                if (solverenScanManager.ToothServices.INVALID_TOOTH_NUMBER(newToothNumber))
                {
                    toothNumberOfPossibleNeighborEvenIfNoToothIsFound = -1;
                    return null;
                }
                toothNumberOfPossibleNeighborEvenIfNoToothIsFound = newToothNumber;
                Tooth mightBeNeighbor = Jaw[newToothNumber];
                if (mightBeNeighbor == null)
                {
                    if (ignoreThese != null && ignoreThese.Contains(ReconstructionType.Undefined))
                    {
                        //This was null and was acceptable.  Move on to the next one.
                        continue;
                    }
                    else
                    {
                        //This has no reconstruction  Don't recurse.
                        return null;
                    }
                }
                if (ignoreThese != null && ignoreThese.Contains(mightBeNeighbor.ReconstructionType))
                {
                    //This recon was unacceptable, so move on to the next one.
                    continue;
                }

                return mightBeNeighbor;
            }
            return null;
        }


        /// <summary>
        /// INTERNAL
        /// </summary>
        public void AddPart(ToothPart part)
        {
            if (part == null)
            {
                throw new ToothException(this, "Tooth.AddPart(null)");
            }
            lock (m_Parts)
            {
                // The duplicate check and the add share one lock, so two threads cannot both add
                // the same part.
                if (m_Parts.Contains(part))
                {
                    throw new ToothException(this, "Tooth.AddPart was called on existing ToothPart!");
                }
                // part.AddTooth below runs after the lock is released, with the part already in
                // this tooth's list. If it throws, the part stays added here.
                m_Parts.Add(part);
            }
            //Maintains all teeth's parts
            part.AddTooth(this);
        }

        /// <summary>
        /// Thread safe.
        /// </summary>
        public List<ToothPart> Parts
        {
            get
            {
                lock (m_Parts)
                {
                    // Callers get a copy taken under the lock, so later AddPart calls do not
                    // change a list already returned.
                    return m_Parts == null ? new List<ToothPart>() : new List<ToothPart>(m_Parts);
                }
            }
		}

        public List<ToothPart> GetPartsOfTypes(ToothPartTypeCollection col)
        {
            return GetAllPartsByTypeOrderedByTypeList(col);
        }

        /// <summary>
        /// <see cref="GetPartsOfTypes"/> works identically except for clarity when calling the method.
        /// </summary>
        public List<ToothPart> GetAllPartsByTypeOrderedByTypeList(ToothPartTypeCollection type)
        {
            // A null list gives null, not an empty list, so callers must check. An empty list
            // gives an empty result.
            if (type == null)
            {
                return null;
            }
            if (type.Count == 0)
            {
                return new List<ToothPart>();
            }
            // A single type skips sorting, and the result keeps the order of Parts.
            if (type.Count == 1)
            {
                return this.GetAllPartsByType(type[0]);
            }
            //Grab a local thread safe copy.
            List<ToothPart> allList = Parts;
            if (allList.Count == 0)
            {
                return new List<ToothPart>();
            }
            // Stays null for small requests, where calling IndexOf for each part costs less than
            // building a table.
            Dictionary<ToothPartType, int>? lookupKeys = null;
            //If all types are passed, use a global lookup table
            if (type.Count == ToothPartTypeCollection.AllCount && ToothPartTypeCollection.All.SequenceEqual(type))
            {
                lookupKeys = ToothPartTypeCollection.AllOrderIndexDictonary;
            }
            //If we would have to call IndexOf a lot, then just construct a local table.
            else if (type.Count > 20 || (type.Count * allList.Count > 100))
            {
                lookupKeys = new Dictionary<ToothPartType, int>();
            }
                
            List <KeyValuePair<int, ToothPart>> sortableList = new List<KeyValuePair<int, ToothPart>>();
            foreach (ToothPart part in allList)
            {
                int indexOf = -1;
                // On a miss the index is found with IndexOf and stored, including -1 for types not
                // in the list, so each part type is searched at most once. When the shared table
                // from ToothPartTypeCollection is in use, this store writes into that shared
                // table.
                if (lookupKeys == null || !lookupKeys.TryGetValue(part.PartType, out indexOf))
                {
                    indexOf = type.IndexOf(part.PartType);
                    if (lookupKeys != null)
                    {
                        lookupKeys[part.PartType] = indexOf;
                    }
                }
                if (indexOf >= 0)
                {
                    sortableList.Add(new KeyValuePair<int, ToothPart>(indexOf, part));
                }
            }
            // These shortcuts avoid the LINQ sort for zero or one match.
            if (sortableList.Count == 0)
            {
                return new List<ToothPart>();
            }
            else if (sortableList.Count == 1)
            {
                return new List<ToothPart>() { sortableList[0].Value };
            }
            // OrderBy is stable, so parts of the same type keep their order from Parts. Parts
            // whose type is not in the list were dropped above. If a type is listed twice, IndexOf
            // uses its first position.
            return sortableList.OrderBy(t => t.Key).Select(t => t.Value).ToList();
            
        }

        public List<ToothPart> GetAllPartsByType(ToothPartType type)
        {
            List<ToothPart> toReturn = new List<ToothPart>();
            // Iterates the snapshot from Parts, so parts added meanwhile are not seen and do not
            // disturb the loop.
            foreach (ToothPart part in this.Parts)
            {
                if (part.PartType == type)
                {
                    toReturn.Add(part);
                }
            }
            return toReturn;
        }
    }
    public class ToothException : Exception
    {
        public ToothException(Tooth t) : this(t, "Unknown") { }
        /// <summary>
        /// The message reads "Error in ToothNo. &lt;display number&gt; : &lt;msg&gt;". t must not
        /// be null, because its display number is read here.
        /// </summary>
        public ToothException(Tooth t, string msg) : base("Error in ToothNo. " + t.ToothNumberForDisplay + " : " + msg) { }
        public ToothException(Tooth t, string msg, Exception exc) : base("Error in ToothNo. " + t.ToothNumberForDisplay + " : " + msg, exc) { }
    }

    public class ChangedEventArgs : System.EventArgs
    {
        public bool? WasAdded;
        public ToothPart Part;

        public ToothChangedReason Reasons;
        public List<Tooth> EventRaisedForTheseTeeth;

        public ChangedEventArgs(bool? IsAdded, ToothPart part, ToothChangedReason reasons, List<Tooth> eventRaisedForTheseTeeth)
        {
            WasAdded = IsAdded;
            Part = part;
            // WasAdded true adds PartAdded and false adds PartRemoved, on top of the reasons
            // passed in. Null leaves reasons as given.
            if (WasAdded != null)
            {
                if ((bool)(WasAdded))
                {
                    //part added to teeth
                    reasons |= ToothChangedReason.PartAdded;
                }
                else
                {
                    reasons |= ToothChangedReason.PartRemoved;
                }
            }
            this.Reasons = reasons;
            // If eventRaisedForTheseTeeth and part are both null, this stays null.
            this.EventRaisedForTheseTeeth = eventRaisedForTheseTeeth;

            //Null part with null event for teeth shouldn't really ever happen, even in the AddTooth/RemoveTooth methods... but in case it does in the future, just grab our teeth.
            if (part != null && eventRaisedForTheseTeeth == null)
            {
                this.EventRaisedForTheseTeeth = part.Teeth;
            }
        }
    }
}
