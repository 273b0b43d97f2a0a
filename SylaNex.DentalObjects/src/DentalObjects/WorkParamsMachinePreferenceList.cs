/*
 * Persists per-machine user overrides of material filter enabled states as XML. Each override
 * records the filter default at capture time along with the user's value, and is kept only while
 * the two differ, so the file holds only deviations from defaults. GetValue falls back to the
 * filter's IsEnabledByDefault when no override exists, and UpdateSetting creates the machine entry
 * on demand.
 */
using System.IO;
using System.Diagnostics;
using System.Xml.Serialization;
using DentalConfig;
using SylaNex.DentalObjects.Utils;
using static SylaNex.Config;

namespace SylaNex.DentalObjects
{
	public class WorkParamsMachinePreferenceList
	{
		/// <summary>
		/// Evaluated once, at type initialization, from ApplicationSettings.DataStoragePath.
		/// </summary>
		public static readonly string FileLocation = Path.Combine(ApplicationSettings.DataStoragePath, "materialfilter.preferences");

		private List<WorkParamsMachineUserPrefrences> _preferences = new List<WorkParamsMachineUserPrefrences>();

		[XmlElement("MachinePreferences")]
		public List<WorkParamsMachineUserPrefrences> Preferences
		{
            get { return _preferences; }
            set { _preferences = value; }
        }

		/// <summary>
		/// Prunes overrides that equal their captured default and machine entries left empty. With
		/// nothing left, the file is deleted instead of written, and in that branch only a failed
		/// delete returns false.
		/// </summary>
		public bool Save(string fileLocation)
		{
			foreach (var pref in Preferences)
			{
				pref.Cleanup();
			}

			Preferences.RemoveAll(p => !p.Machines.Any());

            if (Preferences.Count == 0)
			{
				var success = true;
				if (File.Exists(fileLocation))
				{
					try
					{
						File.Delete(fileLocation);
					}
					catch
					{
						success = false;
					}
				}

				return success;
			}

			var writeResult = Utils.Utils.SerializeToXml(fileLocation, this);
			return writeResult.Success;
		}

		/// <summary>
		/// A missing file is not an error: it yields an empty list as success.
		/// </summary>
		public static OpResult<WorkParamsMachinePreferenceList> Load(string fileName)
		{
			if (!File.Exists(fileName))
			{
				return OpResult.FromSuccess(new WorkParamsMachinePreferenceList());
			}

			return Utils.Utils.DeserializeFromXml<WorkParamsMachinePreferenceList>(fileName);
		}

		public bool GetValue(string keyword, MaterialFilter mf)
		{
			keyword = SanitizeKeyword(keyword);

			//get machine specific user preferences, default if there are no preferences saved
			var machinePref = _preferences.FirstOrDefault(s => s.Id == keyword);
			var defaultValue = mf.IsEnabledByDefault;

			if (machinePref == null)
			{
				return defaultValue;
			}

			//get specific preferences (if there are any) otherwise return default
			var value = mf.IsEnabledByDefault;
			// A stored override wins even if the filter's default has since changed; for example,
			// a captured (true, false) still returns false.
			var filterPreference = machinePref.Find(mf.Keyword);
			if (filterPreference != null)
				value = filterPreference.UserSetValue;

			return value;
		}

		private static string SanitizeKeyword(string keyword)
		{
			if (string.Empty.Equals(keyword))
			{
				return "@default";
			}

			return keyword;
		}

		public void UpdateSetting(string keyword, MaterialFilter mf, bool value)
		{
			keyword = SanitizeKeyword(keyword);
			var machinePref = _preferences.FirstOrDefault(s => s.Id == keyword);

			if (machinePref == null)
			{
				machinePref = new WorkParamsMachineUserPrefrences(keyword);
				Preferences.Add(machinePref);
			}

			machinePref.Update(mf.Keyword, mf.IsEnabledByDefault, value);
		}
	}

	public class WorkParamsMachineUserPrefrences
	{
		public string Id { get; set; }

		private List<MachinePreference> _enabledMachines = new List<MachinePreference>();

		[XmlElement("MachinePreference")]
		public List<MachinePreference> Machines {
            get
			{
				return _enabledMachines;;
			}
			set
			{
				_enabledMachines = value;
			}
		}

		private WorkParamsMachineUserPrefrences()
		{ }

		public WorkParamsMachineUserPrefrences(string id) : this()
		{
			Id = id;
		}

		public MachinePreference Find(string id)
		{
			return Machines.FirstOrDefault(m => m.Id == id);
		}

		/// <summary>
		/// Stores an entry only when the user value differs from the default. Example: with default
		/// true, setting false stores (true, false), and setting true again removes that entry.
		/// </summary>
		public void Update(string id, bool cdv, bool usv)
		{
			var pref = Machines.FirstOrDefault(m => id == m.Id);

			if (cdv ^ usv)
			{
				if (pref == null)
				{
					pref = new MachinePreference(id, cdv, usv);
					Machines.Add(pref);
				}
				else
				{
					pref.CapturedDefaultValue = cdv;
					pref.UserSetValue = usv;
				}
			}
			else if (pref != null)
			{
				// cdv == usv => value is setting is default but maybe the default changed
				Machines.Remove(pref);
			}
		}

		public void Cleanup()
		{
			Machines.RemoveAll(mp => mp.UserSetValue == mp.CapturedDefaultValue);
		}
	}

	[DebuggerDisplay("{Id}: {CapturedDefaultValue}, {UserSetValue}")]
	public class MachinePreference
	{
		private MachinePreference() { }

		public MachinePreference(string id, bool cdv, bool usv)
		{
			Id = id;
			CapturedDefaultValue = cdv;
			UserSetValue = usv;
		}

		/// <summary>
		/// Serialized as element text, with cdv and usv as attributes.
		/// </summary>
		[XmlText]
		public string Id { get; set; }

		[XmlAttribute("cdv")]
		public bool CapturedDefaultValue { get; set; }

		[XmlAttribute("usv")]
		public bool UserSetValue { get; set; }
	}
}
