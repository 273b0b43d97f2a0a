/*
 * Defines a list of ToothPartType values with set-style helpers and a catalogue of named static
 * part-type groups. Instances are built through overloaded constructors that skip null sources,
 * and the params form also drops repeated values. Join, Intersection and Minus return new lists,
 * while among the helpers defined here only Replace, RemoveDuplictates and RemoveCollection change
 * the list they are called on. Most static groups are rebuilt on every access, so each caller gets
 * its own list to change. Reconstructions and ReconstructionsIncludingMergedParts instead fill a
 * static cache on first use and hand out copies of it. Many groups are composed from others
 * through Join and Minus, so editing one group can change several.
 */
using DentalConfig;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;

#nullable enable

namespace SylaNex.DentalObjects.DentalCAD.Model
{
    [Serializable]
    /// <summary>
    /// list of ToothParts
    /// </summary>
    public partial class ToothPartTypeCollection : List<ToothPartType>
	{


        #region Helper Collections

        /// <summary>
        /// Wraps a single part type in a new one-element collection, so a ToothPartType can be
        /// returned or passed wherever a ToothPartTypeCollection is expected, as
        /// Intersection(ToothPartType) does.
        /// </summary>
        public static implicit operator ToothPartTypeCollection(ToothPartType type) { return new ToothPartTypeCollection(type); }



        public ToothPartTypeCollection()
        {
        }

        /// <summary>
        /// Concatenates both sequences in order without removing duplicates; a null argument is
        /// skipped rather than throwing, so two nulls give an empty list.
        /// </summary>
        public ToothPartTypeCollection(IEnumerable<ToothPartType> types1, IEnumerable<ToothPartType> types2)
        {
            if (types1 != null)
                AddRange(types1);
            if (types2 != null)
                AddRange(types2);
        }

        /// <summary>
        /// Same concatenation for two collections, needed so that calls passing two
        /// ToothPartTypeCollection values, or one collection and one type converted through the
        /// implicit operator, bind without ambiguity.
        /// </summary>
        public ToothPartTypeCollection(ToothPartTypeCollection types1, ToothPartTypeCollection types2)
        {
            if (types1 != null)
                AddRange(types1);
            if (types2 != null)
                AddRange(types2);
        }

        /// <summary>
        /// Three-way concatenation in argument order; each null argument is skipped, and duplicates
        /// across the three inputs are kept.
        /// </summary>
        public ToothPartTypeCollection(ToothPartTypeCollection types1, ToothPartTypeCollection types2, ToothPartTypeCollection types3)
        {
            if (types1 != null)
                AddRange(types1);
            if (types2 != null)
                AddRange(types2);
            if (types3 != null)
                AddRange(types3);
        }


        /// <summary>
        /// Returns a new list of this list's entries followed by all of types, keeping duplicates:
        /// {A,B}.Join({B,C}) gives {A,B,B,C}. A null argument gives a plain copy.
        /// </summary>
        public ToothPartTypeCollection Join(IEnumerable<ToothPartType> types)
        {
            return new ToothPartTypeCollection(this, types);
        }

        /// <summary>
        /// Unlike the sequence overload, this one adds the type only if it is absent: {A,B}.Join(B)
        /// gives a copy {A,B}, and {A,B}.Join(C) gives {A,B,C}. Either way the result is a new
        /// list.
        /// </summary>
        public ToothPartTypeCollection Join(ToothPartType type)
        {
            if (Contains(type))
                return new ToothPartTypeCollection(this);
            else
                return new ToothPartTypeCollection(this, type);
        }

        /// <summary>
        /// The result follows the order and multiplicity of the argument, not of this list:
        /// {A,B}.Intersection({B,B,C}) gives {B,B}. An empty list or a null argument gives an empty
        /// result.
        /// </summary>
        public ToothPartTypeCollection Intersection(IEnumerable<ToothPartType> types)
        {
            ToothPartTypeCollection tpc = new ToothPartTypeCollection();
            if (Count == 0 || types == null)
                return tpc;
            foreach (ToothPartType tp in types)
                if (Contains(tp))
                    tpc.Add(tp);
            return tpc;
        }

        /// <summary>
        /// Returns a fresh one-element collection through the implicit conversion when the type is
        /// present, otherwise the fresh empty None.
        /// </summary>
        public ToothPartTypeCollection Intersection(ToothPartType type)
        {
            if (Contains(type))
                return type;
            else
                return None;
        }



        /// <summary>
        /// Works on a copy, so this list is untouched; RemoveAll drops every occurrence of each
        /// listed type: {A,B,A,C}.Minus({A}) gives {B,C}. A null argument returns an unchanged
        /// copy.
        /// </summary>
        public ToothPartTypeCollection Minus(IEnumerable<ToothPartType> types)
        {
            ToothPartTypeCollection tpc = new ToothPartTypeCollection(this);
            if (types != null)
                foreach (ToothPartType type in types)
                    tpc.RemoveAll(tmptype => { return tmptype == type; });
            return tpc;
        }

        /// <summary>
        /// Wraps the single type in a one-element collection and reuses the sequence overload, so
        /// every occurrence of it is removed.
        /// </summary>
        public ToothPartTypeCollection Minus(ToothPartType type)
        {
            return Minus(new ToothPartTypeCollection(type));
        }

        /// <summary>
        /// Changes this list in place, replacing every occurrence, not just the first, and reports
        /// whether any slot matched. Equal arguments raise ArgumentException instead of being
        /// treated as a no-op.
        /// </summary>
        public bool Replace(ToothPartType replaceThis, ToothPartType withThis)
        {
            if (replaceThis == withThis)
                throw new ArgumentException("replaceThis and withThis must be different");
            bool hasReplacedSomething = false;
            for (int i = 0; i < Count; i++)
            {
                if (this[i] == replaceThis)
                {
                    this[i] = withThis;
                    hasReplacedSomething = true;
                }
            }
            return hasReplacedSomething;
        }

        /// <summary>
        /// Copies the sequence as given, keeping duplicates and order; a null sequence leaves the
        /// new list empty.
        /// </summary>
        public ToothPartTypeCollection(IEnumerable<ToothPartType> types)
        {
            if (types == null)
                return;
            AddRange(types);
        }

        /// <summary>
        /// Single-element constructor; an exact single-argument match, so it is chosen over the
        /// params overload for one value.
        /// </summary>
        public ToothPartTypeCollection(ToothPartType type1)
        {
            Add(type1);
        }

        /// <summary>
        /// Keeps only the first occurrence of each value in argument order: (A,B,A) gives {A,B}. A
        /// null array gives an empty list, and the static groups below rely on this constructor for
        /// their duplicate-free base sets.
        /// </summary>
        public ToothPartTypeCollection(params ToothPartType[] types)
        {
            if (types != null)
                for (int i = 0; i < types.Length; i++)
                    if (!Contains(types[i]))
                        Add(types[i]);
        }

        /// <summary>
        /// Joins the translations of all entries into one string and starts a new line when the
        /// current line already holds text and adding the next entry would reach maxWidthInLetters.
        /// The entry then opens the new line with its leading commas and spaces trimmed. Example
        /// with separator ", ", width 10 and translations Alpha, Beta, Gamma: Alpha gives a
        /// 5-letter line; "Alpha, Beta" has 11 letters, so Beta starts a new line; Gamma is then
        /// appended as ", Gamma", giving "Alpha" and "Beta, Gamma" on two lines.
        /// </summary>
        public string ToTranslatedString(string separator = ", ", int maxWidthInLetters = 100)
        {
            string result = string.Empty;
            string currentLine = string.Empty;
            foreach (ToothPartType type in this)
            {
                // No separator only before the very first entry, when both the result and the
                // current line are still empty; the text is looked up in ConfigBase.Translation
                // under the enum value's ToString name.
                string entry = (string.IsNullOrEmpty(currentLine) && string.IsNullOrEmpty(result) ? string.Empty : separator) + ConfigBase.Translation[type.ToString()];
                if (!string.IsNullOrEmpty(currentLine) && (currentLine + entry).Length >= maxWidthInLetters)
                {
                    result += Environment.NewLine;
                    // Trims ',' and ' ' regardless of the separator argument, which removes the
                    // default ", " separator from the start of a wrapped line.
                    entry = entry.TrimStart(',', ' ');
                    result += entry;
                    currentLine = string.Empty;
                }
                else
                {
                    result += entry;
                    currentLine += entry;
                }
            }
            return result;
        }
        #endregion

        #region Logical Collections
        /// <summary>
        /// A new empty list on every access, so callers may add to the result without affecting
        /// later uses of None.
        /// </summary>
        public static ToothPartTypeCollection None
        {
            get
            {
                return new ToothPartTypeCollection();
            }
        }

        /// <summary>
        /// Built anew on each access through the params constructor, so the result is
        /// duplicate-free and owned by the caller.
        /// </summary>
        public static ToothPartTypeCollection ConnectorPossible
        {
            get
            {

                return new ToothPartTypeCollection(
                    ToothPartType.AnatomicPontic,
                    ToothPartType.ReducedPontic,
                    ToothPartType.LibraryModel,
                    ToothPartType.AnatomicCrown,
                    ToothPartType.Coping
                );
            }
        }

        /// <summary>
        /// should not saved with tcimports, because they are just local visualization purposes
        /// should not be moved to _IsUndoRedoObjectInfoRelevant ToothPartTypeCollection.MarkerPartsAxisVisualization
        /// </summary>
        public static ToothPartTypeCollection ExcludedFromUndoRedo
        {
            get
            {
                // Joins of whole collections keep duplicates shared between them; only the final
                // single-type Join checks for presence, adding Marker_Legend only if it is not
                // already there.
                return MarkerPartsAxisVisualization.Join(SmileDesignHelperRelatedParts).Join(VirtualPulpaProtectionZones).Join(ToothPartType.Marker_Legend); ;
            }
        }
        #endregion
        /// <summary>
        /// Null until Reconstructions first runs; afterwards holds the deduplicated master list,
        /// which is only ever handed out as a copy.
        /// </summary>
        private static ToothPartTypeCollection _Reconstructions;
        /// <summary>
        /// Null until ReconstructionsIncludingMergedParts first runs; afterwards callers receive
        /// copies of it.
        /// </summary>
        private static ToothPartTypeCollection _ReconstructionsIncludingMergedParts;



        public static ToothPartTypeCollection Telescopes
        {
            get
            {
                return new ToothPartTypeCollection(ToothPartType.PrimaryTelescope, ToothPartType.TelescopeEditInterface);
            }
        }

        public static ToothPartTypeCollection MergePartsProcessorInput
        {
            get
            {
                // Starts from a copy of the Reconstructions cache, so the removals cannot alter
                // it; Minus drops every occurrence of LibraryModel and ScrewHoleEditInterface, and
                // ThimbleCrown is appended only if absent.
                return Reconstructions.Minus(ToothPartType.LibraryModel).Minus(ToothPartType.ScrewHoleEditInterface).Join(ToothPartType.ThimbleCrown);
            }
        }

        public static ToothPartTypeCollection MergedParts
        {
            get
            {
                // Fresh duplicate-free list per access; Abutment and BiteSplint are also members
                // of Reconstructions, which matters when the two are combined in
                // ReconstructionsIncludingMergedParts.
                return new ToothPartTypeCollection(ToothPartType.BiteSplint, ToothPartType.MergedPontic,
                    ToothPartType.MergedTooth, ToothPartType.MergedBridge, ToothPartType.MergedBridgeSLM,
                    ToothPartType.MergedWaxup, ToothPartType.MergedWaxupSLM, ToothPartType.MergedBar, ToothPartType.MergedBarSLM,
                    ToothPartType.Abutment, ToothPartType.MergedSurgicalGuide, ToothPartType.MergedFixationGuide, ToothPartType.ProstheticMonoblock,
                    ToothPartType.ProstheticBaseWithTeeth, ToothPartType.MergedOffsetSubstructure, ToothPartType.MergedThimbleSubstructure,
                    ToothPartType.MergedThimbleCrown, ToothPartType.ProstheticBiteTemplate);
            }
        }

        public static ToothPartTypeCollection MergedPartsExcludingAbutments
        {
            // Removes every Abutment entry from a fresh MergedParts list.
            get { return MergedParts.Minus(ToothPartType.Abutment); }
        }

        public static ToothPartTypeCollection MergedPartsAndPartsThatAreSavedWithoutMerging
        {
            get
            {
                // A collection Join, so types present in both groups appear twice in the result.
                return MergedParts.Join(PartsThatAreSavedWithoutMerging);
            }
        }


        public static ToothPartTypeCollection MergedOrSavedPartsThatAreSubstructureOrProstheticBasesOrGingivaBelowTeethWhereTheToothColorSelectionDoesNotMatter
        {
            get
            {
                // The params part is duplicate-free, but the trailing Join appends
                // SurgicalGuideMergedParts as-is, including any types that overlap the listed
                // ones.
                return new ToothPartTypeCollection(ToothPartType.ProstheticBase, ToothPartType.AdaptedProstheticBase, ToothPartType.ProstheticBaseWithTeeth, ToothPartType.Bar,
                    ToothPartType.MergedBar, ToothPartType.MergedBarSLM, ToothPartType.MergedOffsetSubstructure,
                    ToothPartType.MergedThimbleSubstructure, ToothPartType.OffsetSubstructure, ToothPartType.Abutment, ToothPartType.VirtualGingivaDesignBase,
                    ToothPartType.VirtualGingivaDesignBaseReduced, ToothPartType.VirtualGingivaDesignBaseForOrthoPlan).Join(SurgicalGuideMergedParts);
            }
        }

        public static ToothPartTypeCollection MergedPartsNotYetSLMOptimized
        {
            // Exactly the three non-SLM types that MergedPartsSLMOptimizedConvertBackAndForth maps
            // to an SLM counterpart.
            get { return new ToothPartTypeCollection(ToothPartType.MergedBridge, ToothPartType.MergedWaxup, ToothPartType.MergedBar); }
        }

        /// <summary>
        /// Swaps a merged type with its SLM counterpart in both directions, so applying it twice
        /// returns the input: MergedBar gives MergedBarSLM, which gives MergedBar again. Any other
        /// type yields null rather than an exception.
        /// </summary>
        public static ToothPartType? MergedPartsSLMOptimizedConvertBackAndForth(ToothPartType tp)
        {
            switch (tp)
            {
                case ToothPartType.MergedBridge:
                    return ToothPartType.MergedBridgeSLM;
                case ToothPartType.MergedBridgeSLM:
                    return ToothPartType.MergedBridge;
                case ToothPartType.MergedWaxup:
                    return ToothPartType.MergedWaxupSLM;
                case ToothPartType.MergedWaxupSLM:
                    return ToothPartType.MergedWaxup;
                case ToothPartType.MergedBar:
                    return ToothPartType.MergedBarSLM;
                case ToothPartType.MergedBarSLM:
                    return ToothPartType.MergedBar;
                default:
                    return null;
            }
        }

        public static ToothPartTypeCollection ImplantPartsToLoadFromLibrary
        {
            get
            {
                return new ToothPartTypeCollection(ToothPartType.Implant,ToothPartType.ImplantForImplantPlanning, ToothPartType.StockAbutment, ToothPartType.StockAbutmentSupport, ToothPartType.StockAbutmentCap, ToothPartType.AbutmentScrew,ToothPartType.AbutmentSupport, ToothPartType.AbutmentSupportWithoutScrewChannelHole, ToothPartType.AbutmentInterface,
                    ToothPartType.AbutmentMinThickness, ToothPartType.AbutmentImplantTransitionCollider, ToothPartType.AbutmentPremillCollider);
            }
        }

        public static ToothPartTypeCollection AbutmentParts
        {
            get
            {
                // The three abutment types share no member with ImplantPartsToLoadFromLibrary, so
                // this Join yields fifteen distinct entries.
                return new ToothPartTypeCollection(ToothPartType.AbutmentBottom, ToothPartType.AbutmentTop, ToothPartType.Abutment).Join(ImplantPartsToLoadFromLibrary);
            }
        }

        public static ToothPartTypeCollection AbutmentSupports
        {
            get { return new ToothPartTypeCollection(ToothPartType.AbutmentSupport, ToothPartType.StockAbutmentSupport); }
        }

        public static ToothPartTypeCollection AbutmentPartsThatMoveWithSupport
        {
            get { 
                return new ToothPartTypeCollection(ToothPartType.AbutmentSupportWithoutScrewChannelHole, ToothPartType.AbutmentInterface, ToothPartType.AbutmentScrew, ToothPartType.AbutmentMinThickness, ToothPartType.AbutmentPremillCollider); }
        }

        public static ToothPartTypeCollection AbutmentPartsThatMoveWithSupportIncludingSupports
        {
            get
            {
                // The two joined groups are disjoint, so the result holds seven distinct types,
                // the supports last.
                return AbutmentPartsThatMoveWithSupport.Join(AbutmentSupports);
            }
        }

        public static ToothPartTypeCollection AbutmentTopLikePartsThatAreNotScrewRetainedTeeth
        {
            get { return new ToothPartTypeCollection(ToothPartType.Abutment, ToothPartType.AbutmentTop, ToothPartType.AbutmentEditInterface, ToothPartType.PrimaryTelescope, ToothPartType.TelescopeEditInterface, ToothPartType.BarPillarEditInterface); }
        }


        public static ToothPartTypeCollection OverPressed
        {
            get
            {
                // A one-element group, returned as a new list each time.
                return new ToothPartTypeCollection(ToothPartType.OverPressed);
            }
        }


        public static ToothPartTypeCollection MergedBridgesOrWaxups
        {
            get
            {
                // Fresh duplicate-free list; unlike MergedParts it leaves out the merged pontic,
                // tooth, abutment and prosthetic types.
                return new ToothPartTypeCollection(ToothPartType.BiteSplint,
                    ToothPartType.MergedBridge, ToothPartType.MergedBridgeSLM,
                    ToothPartType.MergedWaxup, ToothPartType.MergedWaxupSLM, ToothPartType.MergedBar, ToothPartType.MergedBarSLM,
                    ToothPartType.MergedSurgicalGuide, ToothPartType.MergedFixationGuide, ToothPartType.MergedThimbleSubstructure);
            }
        }


        public static ToothPartTypeCollection MergedBridgesOrWaxupsExcludingSubstructuresAndOtherAppliances
        {
            get
            {
                // Only the bridge and waxup types together with their SLM counterparts.
                return new ToothPartTypeCollection(ToothPartType.MergedBridge, ToothPartType.MergedBridgeSLM, ToothPartType.MergedWaxup, ToothPartType.MergedWaxupSLM);
            }
        }

        public static ToothPartTypeCollection MergedBridgesOrWaxupsExcludingSubstructuresAndOtherAppliancesIncludingMergedThimbleBridge
        {
            get
            {
                // The same four bridge and waxup types plus MergedThimbleSubstructure.
                return new ToothPartTypeCollection(ToothPartType.MergedBridge, ToothPartType.MergedBridgeSLM, ToothPartType.MergedWaxup, ToothPartType.MergedWaxupSLM, ToothPartType.MergedThimbleSubstructure);
            }
        }

        public static ToothPartTypeCollection MergedBridgesOrWaxupsOrPonticsOrTeethExcludingSubstructuresAndOtherAppliances
        {
            get
            {
                // The four bridge and waxup types plus MergedPontic and MergedTooth.
                return new ToothPartTypeCollection(ToothPartType.MergedBridge, ToothPartType.MergedBridgeSLM, ToothPartType.MergedWaxup, ToothPartType.MergedWaxupSLM, ToothPartType.MergedPontic, ToothPartType.MergedTooth);
            }
        }


        public static ToothPartTypeCollection MergedBars
        {
            get
            {
                // The two merged bar types, each the SLM counterpart of the other.
                return new ToothPartTypeCollection(ToothPartType.MergedBar, ToothPartType.MergedBarSLM);
            }
        }


        public static ToothPartTypeCollection MergedFullDentureParts
        {
            get
            {
                return new ToothPartTypeCollection(ToothPartType.AdaptedProstheticBase, ToothPartType.ProstheticMonoblock, ToothPartType.ProstheticBaseWithTeeth, ToothPartType.ProstheticTooth);
            }
        }

        public static ToothPartTypeCollection Bottoms
        {
            get
            {
                // Fresh duplicate-free list of part types; the group shares InlayBottom with
                // InlayParts and SurgicalGuideBottom, FixationGuideBottom and
                // BoneReductionGuideBottom with Reconstructions.
                return new ToothPartTypeCollection(ToothPartType.AbutmentBottom, ToothPartType.AbutmentScrewChannelManualBottom, ToothPartType.CrownBottom, ToothPartType.InlayBottom, ToothPartType.ProvisionalCrownBottom, ToothPartType.BiteSplintBottom, ToothPartType.WaxupBottom, ToothPartType.PostBottom, ToothPartType.SurgicalGuideBottom, ToothPartType.ThimbleCrownBottom, ToothPartType.ProstheticBasePlateBottom, ToothPartType.FixationGuideBottom, ToothPartType.BoneReductionGuideBottom);
            }
        }

        public static ToothPartTypeCollection InlayParts
        {
            get
            {
                return new ToothPartTypeCollection(ToothPartType.InlayBottom, ToothPartType.InlayCavity, ToothPartType.InlaySupport, ToothPartType.AnatomicInlay);
            }
        }

        public static ToothPartTypeCollection DicomSegmentationParts
        {
            get
            {
                // Builds on a fresh JawboneReductionParts list, so removing from it does not
                // affect other callers.
                var tpc = new ToothPartTypeCollection(ToothPartType.ExtractedDICOMSinusSegmentationObject,
                    ToothPartType.ExtractedDICOMJawBoneSegmentationObject).Join(JawboneReductionParts);
                // List.Remove drops only the first matching entry, so one MasterGuideClearance is
                // taken out.
                tpc.Remove(ToothPartType.MasterGuideClearance);
                return tpc;
            }
        }

        public static ToothPartTypeCollection JawboneReductionParts
        {
            // MasterGuideClearance and BoneReductionGuideBottom come from this group, and the Join
            // with SurgicalGuideMergedParts keeps any overlap as duplicates.
            get { return new ToothPartTypeCollection(ToothPartType.ExtractedDICOMJawBoneSegmentationObjectReduced, ToothPartType.MasterGuideClearance, ToothPartType.BoneReductionGuideTop, ToothPartType.BoneReductionGuideBottom).Join(SurgicalGuideMergedParts); }
        }

        public static ToothPartTypeCollection ImplantPlanningToothPartTypesForTootModelPlacement
        {
            get
            {
                // Fresh duplicate-free list on each access.
                return new ToothPartTypeCollection(ToothPartType.UnsegmentedJaw, ToothPartType.UnsegmentedTooth, ToothPartType.Gingiva,
                    ToothPartType.VirtualGingivaDesignBase, ToothPartType.VirtualGingivaDesignBottom, ToothPartType.VirtualGingivaDesignBaseReduced, ToothPartType.WaxupBottom, ToothPartType.WaxupPreparation, ToothPartType.WaxupScan);
            }
        }

        public static ToothPartTypeCollection ImplantPlanningReferenceObjectPartTypes
        {
            // The two implant planning reference types, rebuilt on each access.
            get { return new ToothPartTypeCollection(ToothPartType.ImplantPlanningGeneralReferencePlane, ToothPartType.ImplantPlanningGeneralReferenceDirection); }
        }

        /// <summary>
        /// Static readonly, so it can be assigned only by a static initializer or the static
        /// constructor of this class.
        /// </summary>
        private static readonly ToothPartTypeCollection _All;

        /// <summary>
        /// Static and mutable; it starts as null.
        /// </summary>
        static Dictionary<ToothPartType, int> _AllOrderIndexDictonary = null;

        /// <summary>
        /// Removes later repeats in place, keeping each value's first occurrence and order, and
        /// returns how many entries were removed. Example {A,B,A,C,A}: the A at index 2 matches
        /// index 0 and is removed; i is stepped back so that C, now at index 2, is still checked;
        /// the last A is then removed, leaving {A,B,C} and returning 2. Cost grows with the square
        /// of Count.
        /// </summary>
        public int RemoveDuplictates()
        {
            var count = 0;
            for (int i = 1; i < this.Count; i++)
            {
                ToothPartType type = this[i];
                for (int i2 = 0; i2 < i; i2++)
                {
                    if (this[i2] == type)
                    {
                        this.RemoveAt(i);
                        count++;
                        // Stepping back is required because RemoveAt shifts the next element into
                        // slot i; without it that element would be skipped and a repeat could
                        // survive.
                        i--;
                        break;
                    }


                }

            }

            return count;

        }

        /// <summary>
        /// Removes every entry of this list that occurs in col and returns the number removed. The
        /// predicate calls col.Contains, so a null col throws NullReferenceException once the list
        /// has at least one entry; an empty list returns 0 either way.
        /// </summary>
        public int RemoveCollection(ToothPartTypeCollection col)
        {
            int count = this.RemoveAll(c => col.Contains(c));
            return count;
        }

        /// <summary>
        /// Deduplicates a copy, leaving this list unchanged.
        /// </summary>
        public ToothPartTypeCollection CreateListWithDuplicatesRemoved()
        {

            ToothPartTypeCollection tpc = new ToothPartTypeCollection(this);
            tpc.RemoveDuplictates();
            return tpc;
        }

        /// <summary>
        /// Built once and cached in _Reconstructions; each access then returns a new copy, so
        /// callers such as MergePartsProcessorInput and ReconstructionsIncludingMergedParts can
        /// change their result without altering the cache.
        /// </summary>
        public static ToothPartTypeCollection Reconstructions
        {
            get
            {
                if (_Reconstructions == null)
                {
                    // The collection initializer appends LibraryModel and LibraryModelForOrthoPlan
                    // through Add, ahead of everything appended below, which fixes their place at
                    // the front of the list.
                    ToothPartTypeCollection type = new ToothPartTypeCollection
                    {
                        ToothPartType.LibraryModel, ToothPartType.LibraryModelForOrthoPlan
                    };
                    type.AddRange(Adapted);
                    type.Add(ToothPartType.Connector);
                    type.AddRange(Pontics);
                    type.AddRange(Telescopes);
                    type.Add(ToothPartType.AnatomicWaxup);
                    type.Add(ToothPartType.ReducedWaxup);
                    type.Add(ToothPartType.OverPressed);
                    type.Add(ToothPartType.Bar);

                    type.Add(ToothPartType.Abutment);

                    type.Add(ToothPartType.Attachment);
                    type.Add(ToothPartType.ScrewHoleEditInterface);

                    type.Add(ToothPartType.BiteSplint);
                    type.Add(ToothPartType.BiteSplintBottom);
                    type.Add(ToothPartType.BiteSplintTop);
                    type.Add(ToothPartType.AdaptedProstheticBase);
                    type.Add(ToothPartType.ProstheticTooth);
                    type.Add(ToothPartType.ProstheticToothLibraryModel);

                    type.Add(ToothPartType.ProvisionalCrownTop);
                    type.Add(ToothPartType.ProvisionalPontic);
                    type.Add(ToothPartType.ProvisionalCrownBottom);
                    type.Add(ToothPartType.PostAndCore);
                    type.Add(ToothPartType.SurgicalGuideBottom);
                    type.Add(ToothPartType.SurgicalGuideTop);
                    type.Add(ToothPartType.FixationGuideBottom);
                    type.Add(ToothPartType.FixationGuideTop);
                    type.Add(ToothPartType.SurgicalGuideSleevePillar);
                    type.Add(ToothPartType.SurgicalGuideSleevePillarTopClearance);
                    type.Add(ToothPartType.SurgicalGuideImplantRotationMarker);
                    type.Add(ToothPartType.SurgicalGuideCustomImplantRotationMarker);
                    type.Add(ToothPartType.FixationPillar);
                    type.Add(ToothPartType.FixationPillarTopClearance);
                    type.Add(ToothPartType.BoneReductionGuideBottom);
                    type.Add(ToothPartType.MasterGuideClearance);
                    type.Add(ToothPartType.OffsetSubstructure);
                    type.Add(ToothPartType.ProstheticBasePlateBottom);
                    type.Add(ToothPartType.ProstheticBasePlateTop);
                    type.Add(ToothPartType.ProstheticOcclusalRim);
                    type.Add(ToothPartType.ProstheticBiteTemplateTop);

                    // The groups merged above may repeat types, so the cache keeps only first
                    // occurrences, in the order they were appended.
                    _Reconstructions = type.CreateListWithDuplicatesRemoved();
                }

                // Returned as a copy so that changes made by callers never reach the shared cache.
                var toret = new ToothPartTypeCollection(_Reconstructions);
                return toret;
            }
        }

        /// <summary>
        /// Static and mutable; it starts as null.
        /// </summary>
        private static ToothPartTypeCollection _allowedInPanoramics;

        /// <summary>
        /// Anatomic always before Reduced -> in merge process anatonmic is always deeper in the mergeprocess, wether they are reduced to the same name- so that it might be possible to give the anatomic the name plus suffix
        /// </summary>
        public static ToothPartTypeCollection ReconstructionsAnatomicAlwaysBeforeReduced
        {
            get
            {
                // The anatomic types come first, then each reconstruction that is not anatomic, in
                // Reconstructions order: with AnatomicParts {X,Y} and Reconstructions {L,Y,Z} the
                // result is {X,Y,L,Z}.
                var anatomics = AnatomicParts;
                foreach (var recon in Reconstructions)
                {
                    // AnatomicParts is read again on every loop iteration.
                    if (!AnatomicParts.Contains(recon))
                    {
                        anatomics.Add(recon);
                    }
                }
                return anatomics;
            }
        }

        public static ToothPartTypeCollection ReconstructionsIncludingMergedParts
        {
            get
            {
                if (_ReconstructionsIncludingMergedParts == null)
                {
                    // Reconstructions already hands out a copy, so appending MergedParts here
                    // leaves _Reconstructions untouched.
                    var tpc = Reconstructions;
                    tpc.AddRange(MergedParts);
                    // BiteSplint and Abutment appear in both groups; deduplication keeps them at
                    // their earlier Reconstructions positions and drops the MergedParts copies.
                    tpc.RemoveDuplictates();
                    _ReconstructionsIncludingMergedParts = tpc;
                    // The first caller gets a copy too, so no caller ever holds the cached
                    // instance itself.
                    return new ToothPartTypeCollection(tpc);
                }
                else
                    return new ToothPartTypeCollection(_ReconstructionsIncludingMergedParts);
            }
        }

        private static ToothPartTypeCollection _ConstructedParts;

        /// <summary>
        /// Public, static and not readonly, so any code can read or replace it; it starts as null.
        /// </summary>
        public static ToothPartTypeCollection _ConstructedPartsAndImplantParts;
        public static ToothPartTypeCollection _ConstructedPartsAndImplantPartsAndSegmentedParts;

        private static ToothPartTypeCollection _ConstructedPartsOrPartsThatAreLoadedFromImplantOrAttachedToImplants;



        public static ToothPartTypeCollection ThimbleCrownRelatedParts
        {
            get
            {
                // Fresh list containing the thimble crown stages through to their merged forms.
                return new ToothPartTypeCollection(ToothPartType.ThimbleCrownPreparation, ToothPartType.ThimbleCrownBottom, ToothPartType.ThimbleCrown, ToothPartType.MergedThimbleCrown, ToothPartType.MergedThimbleSubstructure);
            }
        }

        private static ToothPartTypeCollection _markerCache;


        /// <summary>
        /// Static readonly, so it can be set only by a static initializer or the static constructor
        /// of this class.
        /// </summary>
        private static readonly ToothPartTypeCollection _MarkerPartsAxisVisualization;
        private static readonly ToothPartTypeCollection _MinThicknessMarkerNeverApplicableParts;
        private static ToothPartTypeCollection _ModelBuilderResultsOfReallyAllTypesIncludingStudyModelAndDigitalWaxupEtc;




        public static ToothPartTypeCollection ArticulatorPlanes
        {
            get
            {
                // Fresh list of the articulator plane marker types, rebuilt on each access.
                return new ToothPartTypeCollection(ToothPartType.Marker_ArticulatorVerticalPlane, ToothPartType.Marker_ArticulatorAdditionalPlane, ToothPartType.Marker_ArticulatorFrontPlane, ToothPartType.Marker_ArticulatorOcclusionPlane, ToothPartType.Marker_ArticulatorAdditionalPlaneFor2DImageBasedAlignment);
            }
        }

        #region OrthoPlan
        private static ToothPartTypeCollection _OrthoPartsForAnOrthoRestorativePlanIncludingEstimatedToothMassLossOrthoParts;

        /// <summary>
        /// Public, static and not readonly, so any code can read or replace it.
        /// </summary>
        public static ToothPartTypeCollection _ToothMassLossVisualizationHelperParts;
        private static ToothPartTypeCollection _ToothMassLossVisualizationHelperPartsForOrthoPlan;

        private static ToothPartTypeCollection _ReconstructionPartsToIgnoreWhenFullyFocussingOnOrthoPlan;


        /// <summary>
        /// Public and not readonly: maps each part type to a collection of part types, and the
        /// dictionary itself can be swapped or edited by any caller.
        /// </summary>
        public static Dictionary<ToothPartType, ToothPartTypeCollection> OrthoPlannedToCorrespondingInitialParts;

        /// <summary>
        /// Same shape as the dictionary above, keyed by part type with a collection per key, and
        /// equally open to replacement.
        /// </summary>
        public static Dictionary<ToothPartType, ToothPartTypeCollection> OrthoPlannedPartsByCorrespondingInitial;



        #endregion


        #region VirtualPreparation
        /// <summary>
        /// Exposed only as IReadOnlyDictionary, and readonly, so the field can be assigned only
        /// during static initialization of this class.
        /// </summary>
        public static readonly IReadOnlyDictionary<ToothPartType, ToothPartType> MapVirtualPreparationBaseSegmentationPartsToPreparation;

        public static readonly IReadOnlyDictionary<ToothPartType, ToothPartType> MapVirtualPreparationToBaseSegmentationParts;

        public static readonly IReadOnlyDictionary<ToothPartType, ToothPartType> MapVirtualPreparationToCutAwayPart;

        public static readonly ToothPartTypeCollection VirtualPreparationCutAwayParts;

        public static readonly IReadOnlyDictionary<ToothPartType, ToothPartType> MapVirtualPreparationToReducedToothPart;

        public static readonly ToothPartTypeCollection VirtualPreparationParts;

        public static readonly ToothPartTypeCollection VirtualPreparationReducedParts;

        public static readonly IReadOnlyDictionary<ToothPartType, ToothPartType> MapVirtualPreparationToMinThicknessPart;

        public static readonly ToothPartTypeCollection VirtualPreparationMinThicknessParts;
        public static readonly IReadOnlyDictionary<ToothPartType, ToothPartType> MapVirtualPreparationToAdaptedToothModel;
        public static readonly ToothPartTypeCollection VirtualPreparationAdaptedToothModelParts;
        public static readonly IReadOnlyDictionary<ToothPartType, ToothPartType> MapVirtualPreparationAdaptedToothModelToPreparation;
        public static readonly IReadOnlyDictionary<ToothPartType, ToothPartType> MapVirtualPreparationAdaptedToothModelToDigitalWaxupModel;
        /// <summary>
        /// A read-only list holding type-to-type dictionaries of the same kind as the readonly maps
        /// above.
        /// </summary>
        public static readonly IReadOnlyList<IReadOnlyDictionary<ToothPartType, ToothPartType>> MapVirtualPreparationDictionaries;
        /// <summary>
        /// Unlike the readonly members of this region, this field is public and mutable.
        /// </summary>
        public static ToothPartTypeCollection VirtualPreparationsAndAllRelatedBaseAndTopParts;
        #endregion

        private static ToothPartTypeCollection _AnyPartTypesThatContain_Crown;

        private static ToothPartTypeCollection _AnyPartTypesThatContain_Veneer;
    }
}
