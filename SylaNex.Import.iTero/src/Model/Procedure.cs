/*
 * Declares the six procedure choices as shared static instances with Ids 1 to 6 and display Names.
 * Unlike PonticDesign, none of them sets a TranslationKey.
 */
using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model
{
	public class Procedure : iTeroRxDefine
	{
		/// <summary>
		/// Each Id must stay unique among the instances below.
		/// </summary>
		public static readonly Procedure StudyModeliRecord = new Procedure { Id = 1, Name = "Study Model / iRecord" };
		public static readonly Procedure Invisalign = new Procedure { Id = 2, Name = "Invisalign" };
		public static readonly Procedure ImplantPlanning = new Procedure { Id = 3, Name = "Implant Planning" };
		public static readonly Procedure FixedRestorative = new Procedure { Id = 4, Name = "Fixed Restorative" };
		public static readonly Procedure DentureRemovable = new Procedure { Id = 5, Name = "Denture/Removable" };
		public static readonly Procedure Appliance = new Procedure { Id = 6, Name = "Appliance" };
	}
}
