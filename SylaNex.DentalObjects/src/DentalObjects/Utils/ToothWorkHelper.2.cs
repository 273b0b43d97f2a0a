/*
 * Builds a tooltip control for a tooth work and picks a material or work definition for a work
 * type. The tooltip path lazily loads a filter definition from an XML file once and keeps it in a
 * static field for all later calls. It then collects parameter labels and values that the filter
 * allows, plus the tooth color. The selection methods use the material filter from Utils to choose
 * among several candidates. When the filter does not decide, they sort by the configured order and
 * take the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using DentalConfig;
using System.Windows;
using System.Windows.Controls;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model;
using System.IO;
using SylaNex.DentalObjects.UI.ToolTip;

namespace SylaNex.DentalObjects.Utils
{
	public class ToothWorkHelper
	{
		/// <summary>
		/// Filter definition shared by every CreateToolTip call; stays null until a load succeeds,
		/// so a missing or unreadable file is tried again on the next call.
		/// </summary>
		private static WorkTypeParameterFilterDefinition _wtpfd;

		private static void LoadWorkTypeParameterFilterDefiniton()
		{
			string filePath = Config.ApplicationSettings.ConfigDir + "\\filterToolTip.xml";
			// Assigns only when nothing is loaded yet and deserialization succeeded; on failure
			// the field stays null.
			if (_wtpfd == null && File.Exists(filePath))
			{
				OpResult<WorkTypeParameterFilterDefinition>
					opRes = Utils.DeserializeFromXml<WorkTypeParameterFilterDefinition>(filePath);
				if (opRes.Success && _wtpfd == null)
				{
					_wtpfd = opRes.Result;
				}
			}
		}

		/// <summary>
		/// Returns null when no filter definition can be loaded, so that without the XML file no
		/// tooth work gets a tooltip.
		/// </summary>
		public static object CreateToolTip(ToothWork tw)
		{
			string info;
			IDictionary<string, string> dict = new Dictionary<string, string>();
			if (_wtpfd == null)
			{
				LoadWorkTypeParameterFilterDefiniton();
			}
			if (_wtpfd == null) return null;

			foreach (TextualToothWorkParameter param in tw.TextualParameters)
			{
				// Only parameters whose short name is listed in the filter appear, matched by
				// exact, case-sensitive string equality.
				WorkTypeParameterFilter paramFilter = _wtpfd.WorkTypeParameterFilterList.FirstOrDefault(el => el.ParameterName.Equals(param.ShortName));
				if (paramFilter != null)
				{
					SylaNex.Base.WorkParameters.Model.Treatment.Parameters.TextualParameter textualTWorkParam = param.TreatmentParameter;
					// Hidden or advanced parameters are dropped unless the filter enables them; a
					// parameter with no TreatmentParameter is never dropped here.
					if ((textualTWorkParam != null && textualTWorkParam.HiddenFromUser && !paramFilter.ShowHidden) ||
						(textualTWorkParam != null && textualTWorkParam.AdvancedParameter && !paramFilter.ShowAdvanced))
						continue;
					info = param.TreatmentParameter == null ? param.ParameterString : param.Description;
					// A non-null Value is cast directly, so it must be a ParamTextValue or the
					// cast throws.
					string value = param.Value == null ? param.ValueString : ((SylaNex.Base.WorkParameters.Model.Treatment.Parameters.ParamTextValue)param.Value).Description;
					// Dictionary.Add throws when a label is already present, so each shown label
					// must be unique across all parameter kinds.
					dict.Add(info, value);
				}
			}

			foreach (NumericToothWorkParameter twNumParam in tw.NumericParameters)
			{
				WorkTypeParameterFilter paramFilter = _wtpfd.WorkTypeParameterFilterList.FirstOrDefault(el => el.ParameterName.Equals(twNumParam.ShortName));
				if (paramFilter != null)
				{
					// Numeric parameters whose definition is not enumerative are skipped entirely,
					// since only enumerative ones can map a number to a description.
					SylaNex.Base.WorkParameters.Model.Treatment.Parameters.NumericParameterEnumerative wtNumParameterEnum = twNumParam.TreatmentParameter as SylaNex.Base.WorkParameters.Model.Treatment.Parameters.NumericParameterEnumerative;
					if (wtNumParameterEnum != null)
					{
						if ((wtNumParameterEnum.HiddenFromUser && !paramFilter.ShowHidden) ||
							(wtNumParameterEnum.AdvancedParameter && !paramFilter.ShowAdvanced))
							continue;
						// Yields null unless Value holds a double, in which case no entry is
						// added.
						double? val = twNumParam.Value as double?;
						if (val != null)
						{
							var valueDescr = wtNumParameterEnum.FindByValue((double)val);
							if (valueDescr != null)
							{
								dict.Add(wtNumParameterEnum.Description, valueDescr.Description);
							}
						}
					}
				}
			}
			string toothColor = "";
			if (tw.MaterialParameterList != null)
			{
				// Matches the material parameter named Color without regard to case; a match of
				// any other parameter type is ignored.
				var colorParam = tw.MaterialParameterList.FirstOrDefault(mp =>
					"Color".Equals(mp.ShortName, StringComparison.InvariantCultureIgnoreCase)) as
					SylaNex.DataAccess.Model.Treatment.MaterialParameters.ValuedTextualMaterialParameter;
				if (colorParam != null)
				{
					var colorValue = colorParam.Value as SylaNex.Base.WorkParameters.Model.Materials.TextualMaterialParameterValue;
					if (colorValue != null)
					{
						// Prefers the value's Description and falls back to the raw ValueString
						// only when that is non-empty.
						toothColor = colorValue.Description;
					}
					else if (!string.IsNullOrEmpty(colorParam.ValueString))
					{
						toothColor = colorParam.ValueString;
					}
				}
			}
			if (!string.IsNullOrEmpty(toothColor))
			{
				dict.Add(DentalConfig.ConfigBase.Translation["ToothWork.ToolTip.ToothColor"], toothColor);
			}
			ToothWorkToolTipControl toolTip = new ToothWorkToolTipControl();
			toolTip.WorkTypeName = tw.WorkType == null ? tw.WorkTypeString : tw.WorkType.WorkName;
			toolTip.MaterialName = tw.Material == null ? tw.MaterialString : tw.Material.FullName;
			toolTip.ParameterNameValueList = dict;
			return toolTip;
		}

		/// <summary>
		/// Joins the work type name and the material name with a line break, each falling back to
		/// its stored string when the object is null, e.g. "Crown" and "Zirconia" give "Crown" +
		/// NewLine + "Zirconia".
		/// </summary>
		private static String ToolTipToothWorkFullName(ToothWork tw)
		{
			String materialName = tw.Material == null ? tw.MaterialString : tw.Material.FullName;
			String workTypeName = tw.WorkType == null ? tw.WorkTypeString : tw.WorkType.WorkName;
			return workTypeName + Environment.NewLine + materialName;
		}

		/// <summary>
		/// Zero materials give null and one material is returned as is; only with two or more does
		/// the filter choose, falling back to SortAndGetFirstMaterial.
		/// </summary>
		public static string FindMaterialFromMaterialClassMatchingDefaultFilterOrIfNoMatchThenFirstAvail(SylaNex.DataAccess.Model.WorkParamsInfo wpInfo,
			List<string> materials)
		{
			MaterialFilterDefinition filter = Utils.GetMaterialFilter(wpInfo).Result;
			String mat = null;
			switch (materials.Count)
			{
				case 1:
					mat = materials.First();
					break;
				case > 1:
					{
						mat = filter.GetFirstMatchingWorkDefinitionForDefaultFilterOrFirstIfNoDefaultFilterDefined(
							materials,
							list2Sort => SortAndGetFirstMaterial(list2Sort, wpInfo));
						break;
					}
			}
			return mat;
		}

		/// <summary>
		/// Sorts the received list in place, case-insensitively by name or with the configured
		/// custom comparer. Any other order keeps the list as given. Expects at least one entry,
		/// since First throws on an empty list.
		/// </summary>
		private static String SortAndGetFirstMaterial(List<string> materials, SylaNex.DataAccess.Model.WorkParamsInfo wpInfo)
		{
			switch (Config.ApplicationSettings.MaterialSortOrder)
			{
				case MaterialSortOrder.Name:
					materials.Sort((x, y) => (String.Compare(x, y, true)));
					break;
				case MaterialSortOrder.Custom:
					materials.Sort(Utils.GetCustomMaterialSorterString(wpInfo));
					break;
			}
			return materials.First();
		}

		/// <summary>
		/// Tries the definitions compatible with the material class first. If there are none, or
		/// the filter returns null, it runs the same filter over all materials the work type uses.
		/// </summary>
		public static WorkDefinition FindWorkDefinitionFromMaterialClassMatchingDefaultFilterOrIfNoMatchThenFirstAvail(SylaNex.DataAccess.Model.WorkParamsInfo wpInfo,
			WorkType wt, String materialClass)
		{
			MaterialFilterDefinition filter = Utils.GetMaterialFilter(wpInfo).Result;
			WorkDefinition wdef = null;
			List<WorkDefinition> orgWorkDefinitions = wt.GetWorkDefinitionsByCompatibleMaterialId(materialClass);
			switch (orgWorkDefinitions.Count)
			{
				case 1:
					wdef = orgWorkDefinitions.First();
					break;
				case > 1:
					{
						wdef = filter.GetFirstMatchingWorkDefinitionForDefaultFilterOrFirstIfNoDefaultFilterDefined(orgWorkDefinitions,
							list2Sort => SortAndGetFirstMaterialDefiniton(list2Sort, wpInfo));
						break;
					}
			}
			if (wdef == null)
			{
				wdef = filter.GetFirstMatchingWorkDefinitionForDefaultFilterOrFirstIfNoDefaultFilterDefined(wt.UsedMaterials.ToList(),
					list2Sort => SortAndGetFirstMaterialDefiniton(list2Sort, wpInfo));
			}
			return wdef;
		}

		private static WorkDefinition SortAndGetFirstMaterialDefiniton(List<WorkDefinition> workdefinitions,
			SylaNex.DataAccess.Model.WorkParamsInfo wpInfo)
		{
			switch (Config.ApplicationSettings.MaterialSortOrder)
			{
				case MaterialSortOrder.Name:
					// Orders by the material's short name, ignoring case; every definition must
					// have a non-null Material.
					workdefinitions.Sort((x, y) => (String.Compare(x.Material.ShortName, y.Material.ShortName, true)));
					break;
				case MaterialSortOrder.Custom:
					workdefinitions.Sort(Utils.GetCustomMaterialSorter(wpInfo));
					break;
			}
			return workdefinitions.First();
		}

		/// <summary>
		/// Collects the definitions for every listed class in list order; with a null preferred
		/// filter the combined list is returned unfiltered.
		/// </summary>
		public static List<WorkDefinition> FindWorkDefinitionFromMaterialClass(WorkType wt,
			List<string> materialClassList,
			String preferredMaterialFilter,
			SylaNex.DataAccess.Model.WorkParamsInfo wpInfo)
		{
			List<WorkDefinition> wdlist = new List<WorkDefinition>();
			foreach (String materialClass in materialClassList)
			{
				wdlist.AddRange(wt.GetWorkDefinitionsByCompatibleMaterialId(materialClass));
			}
			if (preferredMaterialFilter != null)
			{
				wdlist = Utils.GetMaterialFilter(wpInfo).Result.GetWorkDefinitionsMatchingFilter(wdlist, preferredMaterialFilter);
			}
			return wdlist;
		}
	}
}
