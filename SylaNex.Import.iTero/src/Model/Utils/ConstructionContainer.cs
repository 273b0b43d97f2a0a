using System.Linq;
using System.Collections.Generic;

using AvailableReconstructions = System.Collections.Generic.List<SylaNex.Base.WorkParameters.Model.Materials.WorkDefinition>;
using SylaNex.Import.iTero.Model.Utils;

namespace SylaNex.Import.iTero.Model.Utils
{
	public class ConstructionContainer
	{
		Dictionary<int, BridgeConstruction> bridges = new Dictionary<int, BridgeConstruction>();
		List<Construction> constructions = new List<Construction>();
		Dictionary<Material, ConstructionGroup> groups = new Dictionary<Material, ConstructionGroup>();

		public bool MaterialSelectionRequired{
			get{
				// Selection is needed when any construction has a non-null list holding zero
				// definitions or more than one.
				return constructions.Any( c => c.AvailableMaterials != null && c.AvailableMaterials.Count != 1 );
			}
		}
		public List<Construction> Constructions { get { return constructions; } }
		public List<ConstructionGroup> ConstructionsGroupedByiTeroMaterial { get { return groups.Values.ToList(); } }

		public Material GetMaterialForConstructionGroup(ConstructionGroup cg)
		{
			foreach(var kv in groups)
				if(kv.Value == cg)
					return (kv.Key);
			return null;
		}

		public void AddConstruction(Material m, Tooth tooth, string workType, AvailableReconstructions materials, bool noSuitableMaterialFoundProvidedFullListInsteed)
		{
			ToothConstruction singleToothItem = new ToothConstruction(tooth.AdaId, workType);
			singleToothItem.AvailableMaterials = materials;
			singleToothItem.NoSuitableMaterialFoundProvidedFullListInsteed = noSuitableMaterialFoundProvidedFullListInsteed;

			ConstructionGroup cg;
			// Groups are keyed by Material, so Material equality decides which teeth share a
			// group.
			if(!groups.ContainsKey(m)){
				cg = new ConstructionGroup();
				cg.NoSuitableMaterialFoundProvidedFullListInsteed = noSuitableMaterialFoundProvidedFullListInsteed;
				groups.Add(m, cg);
			}

			cg = groups[m];

			if(tooth.IsInBridge)
			{
				int bridgeId = tooth.BridgeID;
				BridgeConstruction bc = null;
				// The first tooth of a bridge creates the bridge with that tooth's materials and
				// flag. Later teeth join it; their flag is not applied to the bridge, and their
				// materials are added when their own material group is left empty.
				if(!bridges.ContainsKey(bridgeId))
				{
					bc = new BridgeConstruction();
					bridges[bridgeId] = bc;
					bc.AvailableMaterials = materials;
					bc.NoSuitableMaterialFoundProvidedFullListInsteed = noSuitableMaterialFoundProvidedFullListInsteed;
					constructions.Add(bc);
					cg.Add(bc);
				}
				bc = bridges[bridgeId];
				bc.AddTooth(singleToothItem);

                // All single elements of the group moved to bridge group
                if(!cg.AtomicItemList.Any())
				{
					groups.Remove(m);
					bc.AvailableMaterials = bc.AvailableMaterials.Union(materials).ToList();
				}
			}
			else // Tooth NOT in bridge
			{
				// A standalone tooth appears both in the flat list and in its material group.
				constructions.Add(singleToothItem);
				cg.Add(singleToothItem);
			}
		}
	}
}
