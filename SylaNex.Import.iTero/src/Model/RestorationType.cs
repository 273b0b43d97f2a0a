/*
 * Fixed RestorationType instances, each pairing an integer Id with a display Name.
 * Tooth.RestorationType keeps only the raw integer, so callers compare that integer with these Ids
 * rather than with the instances themselves.
 */
using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model
{
	/// <summary>
	/// Values for Tooth.RestorationType. The Id is the integer read from the tooth's
	/// RestorationType attribute, and the Name is display text only.
	/// </summary>
	public class RestorationType : iTeroRxDefine
	{
		/// <summary>
		/// An absent RestorationType attribute leaves the int property at 0, which matches none of
		/// these Ids, since they start at 1.
		/// </summary>
		public static readonly RestorationType Regular = new RestorationType { Id = 1, Name = "Regular" };
		public static readonly RestorationType Crown = new RestorationType { Id = 2, Name = "Crown" };
		/// <summary>
		/// The field name drops the slash that the display Name keeps.
		/// </summary>
		public static readonly RestorationType Crown34 = new RestorationType { Id = 3, Name = "3/4 Crown" };
		/// <summary>
		/// Implant Abutment (4), Implant based (14) and Implant position (18) are distinct Ids, so
		/// matching one of them does not match the others.
		/// </summary>
		public static readonly RestorationType ImplantAbutment = new RestorationType { Id = 4, Name = "Implant Abutment" };
		public static readonly RestorationType Inlay = new RestorationType { Id = 5, Name = "Inlay" };
		public static readonly RestorationType Onlay = new RestorationType { Id = 6, Name = "Onlay" };
		/// <summary>
		/// Veneer (7) and Veneer/Laminates (19) are separate Ids as well.
		/// </summary>
		public static readonly RestorationType Veneer = new RestorationType { Id = 7, Name = "Veneer" };
		public static readonly RestorationType Detachable = new RestorationType { Id = 8, Name = "Detachable" };
		/// <summary>
		/// Three missing variants exist: 9, 10 and 21. A check for a missing tooth has to consider
		/// every Id that applies, not only Missing.
		/// </summary>
		public static readonly RestorationType MissingEdentulousSpace = new RestorationType { Id = 9, Name = "Missing (edentulous space)" };
		public static readonly RestorationType MissingNoSpace = new RestorationType { Id = 10, Name = "Missing (no space)" };
		public static readonly RestorationType Deciduous = new RestorationType { Id = 11, Name = "Deciduous" };
		public static readonly RestorationType ScanBody = new RestorationType { Id = 12, Name = "Scan Body" };
		public static readonly RestorationType CerecGuide = new RestorationType { Id = 13, Name = "CerecGuide" };
		public static readonly RestorationType ImplantBased = new RestorationType { Id = 14, Name = "Implant based" };
		public static readonly RestorationType SupportingTooth = new RestorationType { Id = 15, Name = "Supporting tooth" };
		public static readonly RestorationType ToBeRemoved = new RestorationType { Id = 16, Name = "To be removed" };
		public static readonly RestorationType Clasp = new RestorationType { Id = 17, Name = "Clasp" };
		public static readonly RestorationType ImplantPosition = new RestorationType { Id = 18, Name = "Implant position" };
		public static readonly RestorationType VeneerLaminates = new RestorationType { Id = 19, Name = "Veneer/Laminates" };
		/// <summary>
		/// Tooth.IsInBridge reads only BridgeID, not this value, so a tooth can belong to a bridge
		/// while carrying another restoration Id.
		/// </summary>
		public static readonly RestorationType Bridge = new RestorationType { Id = 20, Name = "Bridge" };
		public static readonly RestorationType Missing = new RestorationType { Id = 21, Name = "Missing" };
		// Eggshell provisionals and mock-ups follow the listed ids.
		public static readonly RestorationType EggShell = new RestorationType { Id = 22, Name = "EggShell" };
		/// <summary>
		/// This is the highest Id, and the Ids run from 1 to 23 with no gaps.
		/// </summary>
		public static readonly RestorationType MockupTooth = new RestorationType { Id = 23, Name = "Mockup tooth" };
	}
}
