/*
 * Holds an ordered list of regex material filters and an AlwaysShow list of material short names,
 * deserialized from XML with XmlSerializer. The selection methods put each input item under the
 * first filter whose pattern matches its short name. They then choose a bucket: the default
 * filter's if it caught anything, otherwise the earliest filter's that has items. AlwaysShow names
 * skip the patterns, either winning outright or joining the requested bucket, so list order
 * decides both where items land and which bucket wins.
 */
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Materials;
using static SylaNex.Config;

namespace SylaNex.DentalObjects
{
	public class MaterialFilterDefinition
	{
		private List<MaterialFilter> _materialFilterList = new List<MaterialFilter>();
		/// <summary>
		/// Every check in this class tolerates a null AlwaysShow.
		/// </summary>
		public List<string> AlwaysShow = new List<string>();

		public List<MaterialFilter> MaterialFilterList
		{
			get { return _materialFilterList; }
			set { _materialFilterList = value; }
		}

		public bool IsAlwaysShowMaterial(Material material)
		{
			if (material == null) return false;
			return IsAlwaysShowMaterial(material.ShortName);
		}

		public bool IsAlwaysShowMaterial(string materialShortName)
		{
			return AlwaysShow != null &&
			       AlwaysShow.Contains(materialShortName);
		}

		/// <summary>
		/// Failures while opening or deserializing are shown in a message box and yield null; the
		/// XmlReader overload lets exceptions propagate instead.
		/// </summary>
		public static MaterialFilterDefinition Load(string filterFile)
		{
			var xs = new XmlSerializer(typeof(MaterialFilterDefinition));
			MaterialFilterDefinition mfd = null;
			try
			{
				using (var stream = new FileStream(filterFile, FileMode.Open, FileAccess.Read))
				{
					mfd = (MaterialFilterDefinition) xs.Deserialize(stream);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			return mfd;
		}

		public static MaterialFilterDefinition Load(XmlReader filterReader)
		{
			var xs = new XmlSerializer(typeof(MaterialFilterDefinition));
			return (MaterialFilterDefinition) xs.Deserialize(filterReader);
		}


		/// <summary>
		/// The first AlwaysShow item met in input order is returned at once. A default filter's
		/// bucket yields its first entry; only in the fallback case does a bucket with several
		/// entries go to the delegate. Example: with filters [A, B default], x matching A, and y
		/// and z matching B, the result is y. Without the default flag, if A holds x and w, the
		/// delegate chooses between them.
		/// </summary>
		public WorkDefinition GetFirstMatchingWorkDefinitionForDefaultFilterOrFirstIfNoDefaultFilterDefined(List<WorkDefinition> materialList, Func<List<WorkDefinition>, WorkDefinition> SortAndGetFirstDelegate)
		{
			WorkDefinition mat = null;
			var matchingWorkDefinitions = new MultiDictionary<MaterialFilter, WorkDefinition>();
			foreach (var workDefinition in materialList)
			{

				var materialShortName = workDefinition.Material.ShortName;
				if (AlwaysShow != null && AlwaysShow.Contains(materialShortName))
				{
					mat = workDefinition;
					return mat;
				}


				foreach (var mf in MaterialFilterList)
				{
					// Regex.Match is unanchored, so the pattern may hit anywhere in the name;
					// break keeps each item in its first matching filter only.
					if (Regex.Match(materialShortName, mf.Regexp).Success)
					{
						matchingWorkDefinitions.AddValue(mf, workDefinition);
						break;
					}
				}
			}


			// Keys only holds filters that caught items, so a default filter with no matches falls
			// through to list order.
			var targetFilter = matchingWorkDefinitions.Keys.FirstOrDefault(f => f.IsDefault);
			var wasUnlistedWorkDefinitionAddedToNewFilter = false;
			if (targetFilter == null)
			{

				foreach (var mf in MaterialFilterList)
				{
					List<WorkDefinition> matchingWorkDefinitionsForFilter = null;
					if (matchingWorkDefinitions.TryGetValue(mf, out matchingWorkDefinitionsForFilter))
					{
						if (matchingWorkDefinitionsForFilter != null && matchingWorkDefinitionsForFilter.Count > 0)
						{
							targetFilter = mf;
							wasUnlistedWorkDefinitionAddedToNewFilter = true;
							break;
						}
					}
				}
			}

			if (targetFilter != null)
			{
				var matches = matchingWorkDefinitions[targetFilter];
				if (matches != null)
				{
					if (matches.Count == 1 || !wasUnlistedWorkDefinitionAddedToNewFilter)
					{
						mat = matches[0];
					}
					else if (matches.Count > 1)
					{
						mat = SortAndGetFirstDelegate.Invoke(matches);
					}
				}
			}

			// Null when nothing matched and no AlwaysShow item appeared.
			return mat;
		}

		/// <summary>
		/// Same algorithm, applied directly to short-name strings.
		/// </summary>
		public string GetFirstMatchingWorkDefinitionForDefaultFilterOrFirstIfNoDefaultFilterDefined(List<string> materialList, Func<List<string>, string> SortAndGetFirstDelegate)
		{
			string mat = null;
			var matchingWorkDefinitions = new MultiDictionary<MaterialFilter, string>();
			foreach (var materialShortName in materialList)
			{

				if (AlwaysShow != null && AlwaysShow.Contains(materialShortName))
				{
					mat = materialShortName;
					return mat;
				}


				foreach (var mf in MaterialFilterList)
				{
					if (Regex.Match(materialShortName, mf.Regexp).Success)
					{
						matchingWorkDefinitions.AddValue(mf, materialShortName);
						break;
					}
				}
			}


			var targetFilter = matchingWorkDefinitions.Keys.FirstOrDefault(f => f.IsDefault);
			var wasUnlistedWorkDefinitionAddedToNewFilter = false;
			if (targetFilter == null)
			{

				foreach (var mf in MaterialFilterList)
				{
					List<string> matchingWorkDefinitionsForFilter = null;
					if (matchingWorkDefinitions.TryGetValue(mf, out matchingWorkDefinitionsForFilter))
					{
						if (matchingWorkDefinitionsForFilter != null && matchingWorkDefinitionsForFilter.Count > 0)
						{
							targetFilter = mf;
							wasUnlistedWorkDefinitionAddedToNewFilter = true;
							break;
						}
					}
				}
			}

			if (targetFilter != null)
			{
				var matches = matchingWorkDefinitions[targetFilter];
				if (matches != null)
				{
					if (matches.Count == 1 || !wasUnlistedWorkDefinitionAddedToNewFilter)
					{
						mat = matches[0];
					}
					else if (matches.Count > 1)
					{
						mat = SortAndGetFirstDelegate.Invoke(matches);
					}
				}
			}

			return mat;
		}

		/// <summary>
		/// Only the filters up to and including the keyword's filter are tried, and each item goes
		/// to the first of them that matches; AlwaysShow items go straight to the target bucket.
		/// Example: with filters [A, B, C] and keyword B, an item matching both A and B lands in A
		/// and is excluded, and one matching only C is dropped. An unknown keyword or an empty
		/// target bucket returns the input list itself.
		/// </summary>
		public List<WorkDefinition> GetWorkDefinitionsMatchingFilter(List<WorkDefinition> materialList, string materialFilterKeyword)
		{
			var targetMaterialFilter = _materialFilterList.FirstOrDefault(mf => string.Equals(mf.Keyword, materialFilterKeyword));
			if (targetMaterialFilter == null) return materialList;

			var targetMaterialFilterIndex = _materialFilterList.IndexOf(targetMaterialFilter);
			var filterList = _materialFilterList.Take(targetMaterialFilterIndex + 1).ToList();
			var matchingWorkDefinitions = new MultiDictionary<int, WorkDefinition>();

			foreach (var workDefinition in materialList)
			{

				var materialShortName = workDefinition.Material.ShortName;
				if (AlwaysShow != null && AlwaysShow.Contains(materialShortName))
				{
					matchingWorkDefinitions.AddValue(targetMaterialFilterIndex, workDefinition);
					continue;
				}

				for (int mfi = 0; mfi < filterList.Count; mfi++)
				{
					var mf = filterList[mfi];
					if (Regex.Match(materialShortName, mf.Regexp).Success)
					{
						matchingWorkDefinitions.AddValue(mfi, workDefinition);
						break;
					}
				}
			}

			if (matchingWorkDefinitions.ContainsKey(targetMaterialFilterIndex))
			{
				return matchingWorkDefinitions[targetMaterialFilterIndex];
			}

			return materialList;
		}

		public MaterialFilter FindByKeyword(string keyword)
		{
			if (_materialFilterList == null || _materialFilterList.Count == 0)
			{
				return null;
			}

			return _materialFilterList.FirstOrDefault(mf => mf.Keyword == keyword);
		}

		/// <summary>
		/// First IsDefault filter in list order, whether or not any material matches it.
		/// </summary>
		public MaterialFilter DefaultFilter
		{
			get
			{
				if (_materialFilterList == null)
				{
					return null;
				}
				return _materialFilterList.FirstOrDefault(mf => mf.IsDefault);
			}
		}
	}

	/// <summary>
	/// Unattributed public fields serialize as child elements; IsEnabledByDefault and IsOptional
	/// serialize as attributes.
	/// </summary>
	public class MaterialFilter
	{
		public string Keyword = "";
		public string Regexp = "";

		[XmlAttribute] public bool IsEnabledByDefault = true;

		public bool IsDefault = false;
		public string HideIfFileDoesntExist = null;

		[XmlAttribute] public bool IsOptional = false;

		/// <summary>
		/// False exactly when
		/// ApplicationSettings.SubstituteFileNamePlaceholdersAndCheckIfFileExists returns null for
		/// HideIfFileDoesntExist.
		/// </summary>
		public bool IsEnabledForUserSelection
		{
			get
			{
				if (ApplicationSettings.SubstituteFileNamePlaceholdersAndCheckIfFileExists(HideIfFileDoesntExist, false, ApplicationSettings.EnvironmentVariablesShowMissing) ==
				    null)
				{
					return false;
				}

				return true;
			}
		}

		public string Description
		{
			get
			{
				var s = this.Keyword;
				// s starts as Keyword and is passed by ref, so the raw keyword is returned unless
				// the lookup of Keyword plus .MaterialFilter replaces it.
				ConfigBase.Translation.TryTranslate(s + ".MaterialFilter", ref s);
				return s;
			}
		}

		override public string ToString()
		{
			return Description;
		}
	}
}
