using System.Collections.Generic;
using System.Linq;
using SylaNex.Import.iTero.Model.Mappings;

namespace SylaNex.Import.iTero.Model
{
	/// <summary>
	/// This visitor class retrieve Tooth marked for Bridge connetion thanks to a mapping (.Used as Pillar).
	/// </summary>
	public class PillarFromToothInBridgeVisitor : IIVisitor<Tooth>
	{
		private readonly List<Tooth> _picks = new List<Tooth>();
		private MappingDB _mappingDB;

		public PillarFromToothInBridgeVisitor(MappingDB mdb)
		{
			_mappingDB = mdb;
		}

		/// <summary>
		/// A null sequence is ignored. Repeated calls accumulate, so a tooth visited twice appears
		/// twice in Pillars.
		/// </summary>
		public void Visit(IEnumerable<Tooth> items)
		{
			if(items != null)
				_picks.AddRange(items.Where(i => _mappingDB.TreatAsPillarInBridge(i)));
		}

		/// <summary>
		/// Returns the internal list itself, so callers see later additions.
		/// </summary>
		public List<Tooth> Pillars
		{
			get { return _picks; }
		}
	}
}
