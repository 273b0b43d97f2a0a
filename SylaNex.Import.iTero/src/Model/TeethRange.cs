/*
 * Reads an ADA tooth range from two XML attributes and expands it into every tooth number in
 * between, as ADA integers or as FDI strings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using WPFToothSelectionControlv2.Utils.ToothNumbering;

namespace SylaNex.Import.iTero.Model
{
	public class TeethRange
	{
		[XmlAttribute(AttributeName = "FromAdaId")]
		public int FromAdaId { get; set; }
		[XmlAttribute(AttributeName = "ToAdaId")]
		public int ToAdaId { get; set; }

		public IList<int> GetTeethInRange()
		{
			var l = new List<int>();
			// The bounds are ordered first, so FromAdaId 5 with ToAdaId 2 yields 2, 3, 4, 5. Equal
			// bounds yield a single tooth.
			int min = FromAdaId > ToAdaId ? ToAdaId : FromAdaId;
			int max = FromAdaId > ToAdaId ? FromAdaId : ToAdaId;

			for(int i = min; i <= max; i++)
				l.Add(i);

			return l;
		}

		public IList<string> GetTeethInRangeFDI()
		{
			// Keeps the ascending order of GetTeethInRange.
			return GetTeethInRange().Select(tAda => ADAToothNumbering.ADA2FDI(tAda.ToString() ?? "")).ToList() ;
		}
	}
}
