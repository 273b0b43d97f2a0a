/*
 * Declares the twenty-one procedure type choices as shared static instances, with Ids running from
 * 1 to 21 without gaps and one display Name each. Only the three appliance entries carry a
 * TranslationKey: night guard, bite splint and sports/mouth guard. The others leave it at the base
 * default. The entries are loosely grouped: orthodontic and aligner types first, then appliances,
 * surgical guides and dentures.
 */
using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model
{
	public class ProcedureType : iTeroRxDefine
	{
		/// <summary>
		/// Ids are fixed numbers, so a new type takes the next free Id, 22, rather than renumbering
		/// existing entries.
		/// </summary>
		public static readonly ProcedureType OrthoModeliCast = new ProcedureType { Id = 1, Name = "Ortho Model/iCast" };
		public static readonly ProcedureType InvisalignAligners = new ProcedureType { Id = 2, Name = "Invisalign Aligners" };
		public static readonly ProcedureType InvisalignFirstAligners = new ProcedureType { Id = 3, Name = "Invisalign First Aligners" };
		public static readonly ProcedureType InvisalignFirstPalatalExpander = new ProcedureType { Id = 4, Name = "Invisalign First Palatal Expander" };
		public static readonly ProcedureType ViveraRetainer = new ProcedureType { Id = 5, Name = "Vivera Retainer" };
		public static readonly ProcedureType InvisalignRetainer = new ProcedureType { Id = 6, Name = "Invisalign Retainer" };
		/// <summary>
		/// First of the three translated entries; its key shares the ScanImport01.Notes.Appliances
		/// prefix with the next two.
		/// </summary>
		public static readonly ProcedureType Nightguard = new ProcedureType { Id = 7, Name = "Night guard", TranslationKey = "ScanImport01.Notes.Appliances.Nightguard" };
		public static readonly ProcedureType BiteSplint = new ProcedureType { Id = 8, Name = "Bite Splint", TranslationKey = "ScanImport01.Notes.Appliances.BiteSplint" };
		public static readonly ProcedureType SportsMouthGuard = new ProcedureType { Id = 9, Name = "Sports/Mouth guard", TranslationKey = "ScanImport01.Notes.Appliances.SportsMouthGuard" };
		public static readonly ProcedureType ApneaSleepAppliance = new ProcedureType { Id = 10, Name = "Apnea/Sleep Appliance" };
		public static readonly ProcedureType Clearaligners = new ProcedureType { Id = 11, Name = "Clear aligners" };
		public static readonly ProcedureType OrthoAppliance = new ProcedureType { Id = 12, Name = "Ortho Appliance" };
		public static readonly ProcedureType SurgicalGuideToothSupported = new ProcedureType { Id = 13, Name = "Surgical guide Tooth supported" };
		public static readonly ProcedureType SurgicalGuideTissueSupported = new ProcedureType { Id = 14, Name = "Surgical guide Tissue Supported" };
		public static readonly ProcedureType SurgicalGuideBoneSupported = new ProcedureType { Id = 15, Name = "Surgical guide Bone supported" };
		public static readonly ProcedureType FixedRestorativeHidden = new ProcedureType { Id = 16, Name = "Fixed restorative hidden" };
		public static readonly ProcedureType PartialDentureFramework = new ProcedureType { Id = 17, Name = "Partial Denture/Framework" };
		public static readonly ProcedureType ImmediateDenture = new ProcedureType { Id = 18, Name = "Immediate Denture" };
		public static readonly ProcedureType FullDentureTissueBased = new ProcedureType { Id = 19, Name = "Full Denture tissue based" };
		public static readonly ProcedureType FullDentureImplantBased = new ProcedureType { Id = 20, Name = "Full Denture implant based" };
		/// <summary>
		/// Highest Id in the set. The surgical guide types are not contiguous: three use Ids 13 to
		/// 15 and this one uses 21.
		/// </summary>
		public static readonly ProcedureType SurgicalPlanningOnlyNoGuide = new ProcedureType { Id = 21, Name = "Surgical planning only - No guide" };
	}
}
