/*
 * Builds a composite of restoration constructions used for material selection. ToothConstruction
 * is a single tooth, BridgeConstruction collects tooth constructions, and ConstructionGroup
 * collects any constructions, including other groups. AtomicItemList flattens any of them into
 * single-tooth items, and ConstructionName builds a display label. AvailableMaterials carries the
 * work definitions to choose from, next to the NoSuitableMaterialFoundProvidedFullListInsteed
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.Import.iTero.Model.Utils
{
	public abstract class Construction
	{
		public abstract bool IsAtomicItem { get; }
		public abstract List<Construction> AtomicItemList { get; }
		public abstract string ConstructionName { get; }
		public virtual List<WorkDefinition> AvailableMaterials{ get; set; }
		public virtual bool NoSuitableMaterialFoundProvidedFullListInsteed{ get; set; }
	}

	public class ToothConstruction : Construction
	{
		public int AdaId { get; set; }
		public int FDIId
		{
			get
			{
				try
				{
					int toothFDI = DentalConfig.I18nProvider.GetToothNumberFDI(AdaId);
					return toothFDI == 0 ? AdaId : toothFDI;
				}
				catch { return AdaId; }
			}
		}
		public string WorkType { get; set; }

		public ToothConstruction(int adaId, string workType)
		{
			AdaId = adaId;
			WorkType = workType;
		}

		public override string ConstructionName
		{
			// Returns an empty string rather than null when the provider gives no display text.
			get { return DentalConfig.I18nProvider.GetToothNumberForDisplay(FDIId) ?? ""; }
		}

		public override bool IsAtomicItem
		{
			get { return true; }
		}

		public override List<Construction> AtomicItemList
		{
			// A tooth is its own only atomic item, and a new one-element list is built on each
			// access.
			get { return new Construction[] { this }.ToList(); }
		}
	}

	public class BridgeConstruction : Construction
	{
		List<ToothConstruction> _teeth = new List<ToothConstruction>();
		public List<ToothConstruction> TeethInBridge { get { return _teeth; } }

		public void AddTooth(ToothConstruction tc)
		{
			_teeth.Add(tc);
		}

		public override string ConstructionName
		{
			get
			{
				// The order follows the current notation setting, so the same bridge can name its
				// ends differently under ADA and FDI.
				Comparison<ToothConstruction> comparison = null;
				if(Config.ApplicationSettings.DentalNotation == DentalConfig.DentalNotation.ADA)
				{
					comparison = (t1, t2) => { return t1.AdaId.CompareTo(t2.AdaId); };
				}
				else // FDI
				{
					comparison = (t1, t2) =>
					{	// Order Teeth Numbers as displayed
						// The extended number counts along the arch (18 to 28, 38 to 48), so teeth
						// on both sides of the midline compare on one scale.
						return solverenScanManager.ToothServices.TOOTH_NUMBER_TO_EXTENDED(t1.FDIId).CompareTo(
							solverenScanManager.ToothServices.TOOTH_NUMBER_TO_EXTENDED(t2.FDIId));
					};
				}
				// Sorts _teeth in place on every read and needs at least one tooth, because First
				// throws on an empty list. For example, ADA teeth 5, 3, 4 give the display numbers
				// of 3 and 5 joined by a hyphen.
				_teeth.Sort(comparison);
				return DentalConfig.I18nProvider.GetToothNumberForDisplay(_teeth.First().FDIId)
					+ "-" + DentalConfig.I18nProvider.GetToothNumberForDisplay(_teeth.Last().FDIId);
			}
		}

		public override bool IsAtomicItem
		{
			get { return false; }
		}

		public override List<Construction> AtomicItemList
		{
			get
			{
				// Returns a new list, so adding to it does not change the bridge.
				List<Construction> l = new List<Construction>();
				foreach(ToothConstruction c in _teeth)
					l.Add(c);
				return l;
			}
		}
	}

	public class ConstructionGroup : Construction
	{
		List<Construction> constructions = new List<Construction>();

		public void Add(Construction constr)
		{
			constructions.Add(constr);
		}

		public override List<WorkDefinition> AvailableMaterials
		{
			// Reads the first member's list and ignores assignments, so the group needs at least
			// one construction before this is read.
			get { return constructions[0].AvailableMaterials;}
			set{}
		}
		
		public override string ConstructionName
		{
			get
			{
				string name = "";
				string separator = " | ";
				foreach(Construction c in constructions)
					name += c.ConstructionName + separator;
				// Removes the trailing separator: names A and B give "A | B", and an empty group
				// gives "".
				if(name.Length > 0) name = name.Substring(0, name.Length - separator.Length);
				return name;
			}
		}

		public override bool IsAtomicItem
		{
			get { return false; }
		}

		public override List<Construction> AtomicItemList
		{
			get
			{
				// Recurses through the members, so nested groups and bridges flatten down to their
				// tooth constructions.
				List<Construction> l = new List<Construction>();
				foreach(Construction c in constructions)
					l.AddRange(c.AtomicItemList);
				return l;
			}
		}

		/// <summary>
		/// For exact single teeth
		/// </summary>
		public bool ContainsSingleAtomicItemOnly
		{
			// True when flattening yields exactly one atomic item, for example a single tooth or a
			// group holding a one-tooth bridge.
			get { return AtomicItemList != null && AtomicItemList.Count == 1 && AtomicItemList[0].IsAtomicItem; }
		}
	}
}
