/*
 * Declares seven restoration specification choices as shared static instances with Ids 1 to 7 and
 * display Names, none of them translated.
 */
using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model
{
	public class Specification : iTeroRxDefine
	{
		public static readonly Specification FullContour = new Specification { Id = 1, Name = "Full Contour" };
		/// <summary>
		/// The field name replaces the comma and space in the display Name with an underscore.
		/// </summary>
		public static readonly Specification PFM_PFZ = new Specification { Id = 2, Name = "PFM, PFZ" };
		public static readonly Specification PFM_PFZ_CopingOnly = new Specification { Id = 3, Name = "PFM, PFZ coping only" };
		public static readonly Specification Telescopic = new Specification { Id = 4, Name = "Telescopic" };
		public static readonly Specification Temporary = new Specification { Id = 5, Name = "Temporary" };
		public static readonly Specification Veneer = new Specification { Id = 6, Name = "Veneer" };
		public static readonly Specification Abutment = new Specification { Id = 7, Name = "Abutment" };
	}
}
