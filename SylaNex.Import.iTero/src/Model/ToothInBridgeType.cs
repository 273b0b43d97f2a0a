/*
 * Declares thirteen tooth-in-bridge roles as shared static instances with Ids and display Names.
 * No instance uses Id 6 or 7.
 */
using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model
{
	public class ToothInBridgeType : iTeroRxDefine
	{
		public static readonly ToothInBridgeType Abutment = new ToothInBridgeType { Id = 1, Name = "Abutment" };
		public static readonly ToothInBridgeType IntermediateAbutment = new ToothInBridgeType { Id = 2, Name = "Intermediate Abutment" };
		public static readonly ToothInBridgeType MarylandAbutment = new ToothInBridgeType { Id = 3, Name = "Maryland Abutment" };
		public static readonly ToothInBridgeType Pontic = new ToothInBridgeType { Id = 4, Name = "Pontic" };
		public static readonly ToothInBridgeType Skipped = new ToothInBridgeType { Id = 5, Name = "Skipped" };
		/// <summary>
		/// Ids jump from 5 to 8 here, so a new entry must not reuse an Id that is already taken.
		/// </summary>
		public static readonly ToothInBridgeType ImplantAbutment = new ToothInBridgeType { Id = 8, Name = "Implant Abutment" };
		public static readonly ToothInBridgeType ScanBody = new ToothInBridgeType { Id = 9, Name = "Scan Body" };
		public static readonly ToothInBridgeType Inlay = new ToothInBridgeType { Id = 10, Name = "Inlay" };
		public static readonly ToothInBridgeType Onlay = new ToothInBridgeType { Id = 11, Name = "Onlay" };
		public static readonly ToothInBridgeType Veneer = new ToothInBridgeType { Id = 12, Name = "Veneer" };
		public static readonly ToothInBridgeType Missing = new ToothInBridgeType { Id = 13, Name = "Missing" };
		/// <summary>
		/// The only entry with a TranslationKey. It is separate from MarylandAbutment, which has Id
		/// 3.
		/// </summary>
		public static readonly ToothInBridgeType Maryland = new ToothInBridgeType { Id = 14, Name = "Maryland", TranslationKey = "ScanImport01.Notes.TypeInBridge.Maryland" };
		public static readonly ToothInBridgeType ImplantBased = new ToothInBridgeType { Id = 15, Name = "ImplantBased" };
	}
}
