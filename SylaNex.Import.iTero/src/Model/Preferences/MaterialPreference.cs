using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DentalConfig;
using DentalConfig.Utils;
using SylaNex.DentalObjects;
using SylaNex.DentalObjects.Utils;
using SylaNex.DentalObjects.WorkParams;
using SylaNex.ScanImport01.Common;

namespace SylaNex.Import.iTero.Model.Preferences
{
  /// <summary>
  /// holds info for one single entry
  /// </summary>
  public class MaterialPreference
  {
    /// <summary>
    /// imported material id
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public int ImportId { get; set; }

    /// <summary>
    /// imported material name
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string ImportName { get; set; }

    /// <summary>
    /// internal target material name
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string TargetName { get; set; }

    /// <summary>
    /// filter material list
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string MaterialFilter { get; set; }

    #region TargetDisplayName

    /// <summary>
    /// this is the custom display name
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string TargetDisplayName { get; set; }
    
    /// <summary>
    /// return if this target display name is specified
    /// </summary>
    public bool TargetDisplayNameSpecified => !String.IsNullOrEmpty(TargetDisplayName);

    #endregion //TargetDisplayName

    #region TargetMaterialImage

    /// <summary>
    /// base64 string
    /// </summary>
    public string TargetMaterialImage { get; set; }

    /// <summary>
    /// base64 string
    /// </summary>
    public string TargetMaterialImageName { get; set; }

    /// <summary>
    /// return if this target material image is specified
    /// </summary>
    public bool TargetMaterialImageSpecified => !String.IsNullOrEmpty(TargetMaterialImage);

    /// <summary>
    /// return if this target material image is specified
    /// </summary>
    public bool TargetMaterialImageNameSpecified => !String.IsNullOrEmpty(TargetMaterialImageName);
    #endregion //TargetMaterialImage
  }

  /// <summary>
  /// holds zero or more entries for one WorkParamsEntryA
  /// </summary>
  public class MaterialPreferenceCache
  {
    #region Props

    private string _workParamsUri;
    private WorkParamsDescriptorMeta _meta;
    
    /// <summary>
    /// the WorkParamsUri
    /// </summary>
    public string WorkParamsUri
    {
      get => _workParamsUri;
      set
      {
        _workParamsUri = value;
        // Setting the uri also refreshes the meta that Id, Image and Description read; Id needs
        // WorkParamsUri set first.
        _meta = WorkParamsInfoHelper.GetWorkParamsInfoHistoryId(value);
      }
    }

    /// <summary>
    /// holds the LibraryName + / path + / name of the participant
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public string Id => _meta.HistoryId;

    /// <summary>
    /// this is the preferred material filter // e.g. /Zahntechnik
    /// </summary>
    public string PreferredMaterialFilter { get; set; }

    /// <summary>
    /// true if preffered work context info is specified
    /// </summary>
    public bool PreferredMaterialFilterSpecified => !String.IsNullOrEmpty(PreferredMaterialFilter);

    /// <summary>
    /// return the value for the Image
    /// </summary>
    public System.Windows.Media.ImageSource Image
    {
      get
      {
        string key = "";
        // Only the two known meta kinds get an icon; any other kind gives no image.
        if (_meta is WorkParamsDescriptorDentalShareMeta)
          key = "MaterialConfigDentalshare";
        else if (_meta is WorkPamsDescriptorLocalMeta)
          key = "MaterialConfigLocal";
        if (!String.IsNullOrEmpty(key))
          return ConfigBase.Icon[key + "_16x16"];
        return null;
      }
    }

    /// <summary>
    /// Is this entry override something or is this just default crap ?
    /// </summary>
    public bool ContainsUserConfiguration
    {
      get
      {
        var list = _prefrenceList;
        // A cache counts as user configuration if it has a filter or at least one entry.
        return this.PreferredMaterialFilterSpecified || (list != null && _prefrenceList.Count > 0);
      }
    }

    /// <summary>
    /// try to determine a description for it
    /// </summary>
    public string Description
    {
      get
      {
        if (_meta is WorkPamsDescriptorLocalMeta)
        {
          return ((WorkPamsDescriptorLocalMeta)_meta).Description;
        }
        else if (_meta is WorkParamsDescriptorDentalShareMeta)
        {
          var casted = _meta as WorkParamsDescriptorDentalShareMeta;
          // Falls back from description to user name to Id.
          return casted.Description ?? casted.Username ?? this.Id;
        }
        return "ERROR_FKASDOF";
      }
    }

    #region Persist

    /// <summary>
    /// holds info about the filename
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public string FileName { get; set; }

    #endregion //Persist

    #endregion //Props

    private List<MaterialPreference> _prefrenceList = new List<MaterialPreference>();

    /// <summary>
    /// holds a list of configured entries
    /// </summary>
    public List<MaterialPreference> MaterialPreferenceList
    {
      get => _prefrenceList;
      // Null is replaced by an empty list so the lock and lookups always have an object.
      set => _prefrenceList = value ?? new List<MaterialPreference>();
    }

    #region public methods ------------------------------------------------
    /// <summary>
    /// return the targetname for the specified string
    /// </summary>
    /// <param name="importedMaterialId"></param>
    /// <returns></returns>
    public string GetTargetMaterial(int importedMaterialId)
    {
      // Locks the current list instance; if the list is replaced through the setter, callers may
      // lock different objects.
      lock (_prefrenceList)
      {
        // ImportId is the key; only the first match is used when duplicates exist in the file.
        var entry = _prefrenceList.FirstOrDefault(i => i.ImportId == importedMaterialId);
        if (entry == null)
        {
          return null;
        }

        return entry.TargetName;
      }
    }

    /// <summary>
    /// add or update the material
    /// </summary>
    /// <param name="importedId"></param>
    /// <param name="importedName"></param>
    /// <param name="materialFilter"></param>
    /// <param name="targetName"></param>
    /// <param name="targetDisplayName"></param>
    /// <param name="base64Image"></param>
    /// <param name="base64ImageName"></param>
    public void AddOrUpdateMaterialPreference(int importedId, string importedName, string materialFilter, string targetName, string targetDisplayName, string base64Image, string base64ImageName)
    {
      lock (_prefrenceList)
      {
        var entry = _prefrenceList.FirstOrDefault(i => i.ImportId == importedId);
        if (entry == null)
        {
          _prefrenceList.Add(new MaterialPreference()
          {
            ImportId = importedId,
            ImportName = importedName,
            TargetName = targetName,
            TargetDisplayName = targetDisplayName,
            TargetMaterialImage = base64Image,
            TargetMaterialImageName = base64ImageName,
            MaterialFilter = materialFilter,
          });
           
          return;
        }

        // update
        entry.ImportName = importedName;
        entry.TargetName = targetName;
        entry.TargetDisplayName = targetDisplayName;
        entry.TargetMaterialImage = base64Image;
        entry.TargetMaterialImageName = base64ImageName;
        entry.MaterialFilter = materialFilter;
      }
    }

    /// <summary>
    /// remove one entry
    /// </summary>
    /// <param name="matPref"></param>
    public void Remove(MaterialPreference matPref)
    {
      if (matPref == null)
        return;
      lock (_prefrenceList)
      {
        // Removes every entry with the same ImportId, not just this instance.
        _prefrenceList.RemoveAll(i => i.ImportId == matPref.ImportId);
      }
    }

    #endregion //public methods -------------------------------------------

  }

  /// <summary>
  /// you need to use this to get entries
  /// </summary>
  public class MaterialPreferenceCacheManager
  {
    #region private members

    private static Dictionary<string, MaterialPreferenceCache> _dict = new Dictionary<string, MaterialPreferenceCache>();

    private static readonly object _lockObj = new object();

    #endregion private members

    #region private Props
    /// <summary>
    /// used to access Config.ApplicationSettings.UserSettingsStorageDir
    /// </summary>
    public static string BaseDir => Config.ApplicationSettings.UserSettingsStorageDir + "\\ScanImport01\\";

    #endregion //Private Props

    #region public methods --------------------------------------------------

    /// <summary>
    /// return a cached or uncached entry
    /// will return an empty entry if there is none
    /// </summary>
    /// <param name="baseDir"></param>
    /// <param name="wpInfo"></param>
    /// <returns></returns>
    public static MaterialPreferenceCache GetForWorkParamsInfo(string baseDir, SylaNex.DataAccess.Model.WorkParamsInfo wpInfo)
    {
      if (wpInfo == null)
        return null;
      // HistoryId is both the dictionary key and part of the file name.
      string id = wpInfo.HistoryId;

      lock (_lockObj)
      {
        MaterialPreferenceCache entry = null;
        // Loaded files are not added to the dictionary here, so a file-backed entry is read from
        // disk on each call; only newly created entries are cached.
        if (!_dict.TryGetValue(id, out entry))
        {
          var entryFile = Path.Combine(baseDir, "ScanImport01-MaterialPreferences." + id + ".xml");
          if (System.IO.File.Exists(entryFile))
          {
            var opLoad = XmlHelper.DeserializeFromXml<MaterialPreferenceCache>(entryFile);
            // When the file fails to load, entry stays null and null is returned (the filter
            // update step below is skipped).
            if (opLoad.Success == true)
            {
              entry = opLoad.Result;
              entry.FileName = entryFile;
            }
          }
          else
          {
            entry = new MaterialPreferenceCache {WorkParamsUri = wpInfo.ToUriString()};
            _dict.Add(id, entry);
          }

          // Runs on every cache miss, except when entry is null from a failed load.
          if (entry != null && Config.ApplicationSettings.ScanImport01ForceUseDefaultMaterialFilter)
            MaterialPreferenceCacheManager.UpdateMatererialPreference(wpInfo, entry, baseDir);
        }
        return entry;
      }
    }

    private static void UpdateMatererialPreference(SylaNex.DataAccess.Model.WorkParamsInfo wpInfo, MaterialPreferenceCache cache, string baseDir)
    {
      // A filter the user already chose is never overwritten by the default.
      if (cache.PreferredMaterialFilterSpecified)
        return; // don't do anything

      var filterOp = SylaNex.DentalObjects.Utils.Utils.GetMaterialFilter(wpInfo);
      MaterialFilterDefinition df = null;
      if (filterOp.Success)
      {
        df = filterOp.Result;
        if (df != null)
        {
          var def = df.DefaultFilter;
          if (def != null)
          {
            cache.PreferredMaterialFilter = def.Keyword;
            // Written at once so the default filter survives a restart.
            MaterialPreferenceCacheManager.Persist(baseDir, cache);
          }
        }
      }
    }

    /// <summary>
    /// persist the cache
    /// </summary>
    /// <param name="baseDir"></param>
    /// <param name="cache"></param>
    public static void Persist(string baseDir, MaterialPreferenceCache cache)
    {
      // Creating the directory is retried up to 5 times; if it still fails the cache is not saved.
      if (!Directory.Exists(baseDir))
      {
        var opDir = DelegateHelper.ExecuteActionUntilCompleteOrTriesExceeded(() =>
        {
          Directory.CreateDirectory(baseDir);
        }, "Persist-MakeDir", maxRetries: 5);
        if (!opDir.Success)
          return;
      }

      // Same name pattern as the loader uses, so Id must match the HistoryId used there.
      var fileName = Path.Combine(baseDir, "ScanImport01-MaterialPreferences." + cache.Id + ".xml");
      DelegateHelper.ExecuteActionUntilCompleteOrTriesExceeded(() =>
      {
        XmlHelper.SerializeToXml(fileName, cache);
      }, "Persist", maxRetries: 5);
    }

    /// <summary>
    /// load from the cache directory
    /// </summary>
    /// <param name="baseDir"></param>
    /// <returns></returns>
    public static List<MaterialPreferenceCache> LoadFromDirectory(string baseDir)
    {
      List<MaterialPreferenceCache> list = new List<MaterialPreferenceCache>();
      if (!Directory.Exists(baseDir))
        return list; // nix

      // Files that fail to deserialize are skipped without notice.
      foreach (var file in Directory.GetFiles(baseDir, "ScanImport01-MaterialPreferences.*.xml"))
      {
        var opLoad = XmlHelper.DeserializeFromXml<MaterialPreferenceCache>(file);
        if (opLoad.Success == true)
        {
          var entry = opLoad.Result;
          entry.FileName = file;
          list.Add(entry);
        }
      }

      return list;
    }

    /// <summary>
    /// try to remove this item from the cache
    /// </summary>
    /// <param name="cache"></param>
    /// <returns></returns>
    public static bool Remove(MaterialPreferenceCache cache)
    {
      lock (_lockObj)
      {
        try
        {
          var fileName = cache.FileName;
          bool removed = true;
          // A missing or unset file name counts as already removed, so only the dictionary entry
          // is dropped.
          if (File.Exists(fileName))
          {
            removed = DelegateHelper.ExecuteActionUntilCompleteOrTriesExceeded(() =>
            {
              File.Delete(fileName);
            }, "Delete", 5).Success;
          }

          if (removed)
          {
            _dict.Remove(cache.Id);
            return true;
          }
        }
        catch { }
        return false;
      }
    }

    #endregion //public methods ---------------------------------------------
  }
}
