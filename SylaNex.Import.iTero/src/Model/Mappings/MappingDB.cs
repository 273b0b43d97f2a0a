using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using DentalConfig;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model;

namespace SylaNex.Import.iTero.Model.Mappings
{
  /// <summary>
  /// Type of declaration to map material iTero
  /// to Dental material
  /// </summary>
  public class MaterialMapping
  {
    /// <summary>
    /// iTero material
    /// </summary>
    [XmlElement("MaterialImport")]
    public iTeroMaterial MaterialImport { get; set; }


    /// <summary>
    /// list of material shortname separated by comma that matches iTero material
    /// </summary>
    [XmlElement("Material")]
    public List<string> Material { get; set; }

    /// <summary>
    /// list of material class shortname separated by comma that matches iTero material
    /// </summary>
    [XmlElement("MaterialClass")]
    public List<string> MaterialClass { get; set; }
  }

  /// <summary>
  /// work type to use for an iTero specification
  /// </summary>
  public class SpecificationMapping
  {
    [XmlAttribute]
    public int SpecificationId { get; set; }

    [XmlAttribute]
    public string WorkTypeId { get; set; }
  }

  /// <summary>
  /// abstract base class
  /// </summary>
  public abstract class ParamOverwriteEntry
  {
    /// <summary>
    /// ID of param to overwrite
    /// </summary>
    [XmlAttribute("id")]
    public string Id { get; set; }
  }

  /// <summary>
  /// abstract base class
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public abstract class ParamOverwriteEntry<T> : ParamOverwriteEntry
  {
    /// <summary>
    /// Value of Param to overwrite
    /// </summary>
    [XmlAttribute("value")]
    public T Value { get; set; }
  }

  /// <summary>
  /// textual parameter to overwrite
  /// </summary>
  public class TextualParamOverwriteEntry : ParamOverwriteEntry<string>
  {

  }

  /// <summary>
  /// numeric enum parameter to overwrite
  /// </summary>
  public class EnumNumericParamOverwriteEntry : ParamOverwriteEntry<double>
  {

  }

  /// <summary>
  /// Type of declaration to map reconstruction type iTero
  /// to Dental reconstruction type and model list
  /// </summary>
  public class ReconstructionTypeMapping
  {
    /// <summary>
    /// iTero reconstruction type
    /// </summary>
    [XmlElement("TypeImport")]
    public iTeroRecoType TypeImport { get; set; }

    /// <summary>
    /// Dental reconstruction type (short name)
    /// </summary>
    public string ReconstructionType { get; set; }

    /// <summary>
    /// Dental reconstruction type (short name)
    /// for anatomic tooth only
    /// </summary>
    public string ReconstructionTypeA { get; set; }

    /// <summary>
    /// Dental reconstruction type (short name)
    /// for reduced tooth
    /// </summary>
    public string ReconstructionTypeR { get; set; }

    /// <summary>
    /// list of elements that should be overwrite in the default recontruction
    /// </summary>
    [XmlArray("ParamsToOverwrite")]
    [XmlArrayItem("TextualParam", typeof(TextualParamOverwriteEntry))]
    [XmlArrayItem("EnumNumericParam", typeof(EnumNumericParamOverwriteEntry))]
    public List<ParamOverwriteEntry> Params2Overwrite { get; set; }

    /// <summary>
    /// override for debugging to write something useful
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return
        string.Format("iTero {0}, reco default {1}, reco anatomic {2}, reco reduced {3}, params 2 overwrite {4}",
          TypeImport.TypeId,
          ReconstructionType,
          ReconstructionTypeA,
          ReconstructionTypeR,
          Params2Overwrite?.Count.ToString());

    }

    /// <summary>
    /// returns true if this entry has a parameter to overwrite
    /// </summary>
    /// <param name="paramName"></param>
    /// <returns></returns>
    public bool IsParam2OverwriteSpecified(string paramName)
    {
      return IsParam2OverwriteSpecified<ParamOverwriteEntry>(paramName);
    }

    /// <summary>
    /// returns true if this entry has a parameter to overwrite
    /// </summary>
    /// <param name="paramName"></param>
    /// <returns></returns>
    public bool IsParam2OverwriteSpecified<T>(string paramName) where T : ParamOverwriteEntry
    {
      return GetParamToOverrideEntry<T>(paramName) != null;
    }

    /// <summary>
    /// returns the configured param with the specified id
    /// </summary>
    /// <param name="paramName"></param>
    /// <returns></returns>
    public T GetParamToOverrideEntry<T>(string paramName) where T : ParamOverwriteEntry
    {
      return Params2Overwrite?.FirstOrDefault(p => p.Id == paramName) as T;
    }
  }

  /// <summary>
  /// used to determine reconstructions from material
  /// </summary>
  public class ReconstructionFromMaterial
  {
    /// <summary>
    /// iTero material id
    /// </summary>
    [XmlText]
    public int MaterialId { get; set; }

    /// <summary>
    /// AbfsymNameA shortname of the reconstruction type name to use. If not set an error is raised.
    /// </summary>
    [XmlAttribute(AttributeName = "default")]
    public string DefaultRecoSubType { get; set; }

    /// <summary>
    /// indicates that Zr color must NOT be overwritten using tooth shade info
    /// </summary>
    [XmlAttribute(AttributeName = "ignoreToothColor")]
    public bool IgnoreToothColor { get; set; } = true;
  }

  /// <summary>
  /// holds the values needed for a feasable reconstruction
  /// </summary>
  public class Reconstruction
  {
    /// <summary>
    /// for example ARR
    /// </summary>
    public string RecoType;

    /// <summary>
    /// for example ceram_2_3
    /// </summary>
    public string Material;
  }

  /// <summary>
  /// iTero material entry
  /// </summary>
  public class iTeroMaterial
  {
    /// <summary>
    /// iTero material id
    /// </summary>
    [XmlText]
    public int MaterialId { get; set; }

    /// <summary>
    /// label of the material
    /// </summary>
    [XmlAttribute("label")]
    public string TypeLabel { get; set; }
  }

  /// <summary>
  /// iTero reconstruction type entry
  /// </summary>
  public class iTeroRecoType
  {
    /// <summary>
    /// iTero type id
    /// </summary>
    [XmlText]
    public int TypeId { get; set; }

    /// <summary>
    /// label of the type
    /// </summary>
    [XmlAttribute("label")]
    public string TypeLabel { get; set; }
  }

  /// <summary>
  /// This class manage material and  reconstruction type mapping for iTero import
  /// </summary>
  [XmlRoot("ImportMappings")]
  public class MappingDB
  {
    #region public

    /// <summary>
    /// list of types mapping 
    /// </summary>
    [XmlArray("ReconstructionTypeMappings")]
    [XmlArrayItem("ReconstructionTypeMapping")]
    public List<ReconstructionTypeMapping> ReconstructionTypeMappings { get; set; }

    /// <summary>
    /// list of material mapping 
    /// </summary>
    [XmlArray("MaterialMappings")]
    [XmlArrayItem("MaterialMapping")]
    public List<MaterialMapping> MaterialMappings { get; set; }

    /// <summary>
    /// Set this to true if conversion should be aborted if there is no material match instead of falling back to this setting
    /// </summary>
    [XmlIgnore]
    public bool ForceFailConversionOnMaterialNotMapped { get; set; }

    /// <summary>
    /// default dental material to use
    /// </summary>
    public string DefaultReconstructionMaterial
    {
      // With force-fail on, the default reads as null so an unmapped material cannot fall back to
      // it.
      get => ForceFailConversionOnMaterialNotMapped ? null : _defRecoMaterial;
      set => _defRecoMaterial = value;
    }

    /// <summary>
    /// default dental material class to use
    /// </summary>
    public string DefaultReconstructionMaterialClass
    {
      get => ForceFailConversionOnMaterialNotMapped ? null : _defRecoMaterialClass;
      set => _defRecoMaterialClass = value;
    }

    private string _defRecoMaterial = null;
    private string _defRecoMaterialClass = null;

    /// <summary>
    /// default reconstruction (not from one of the attribute values)
    /// </summary>
    public Reconstruction DefaultReconstruction;

    /// <summary>
    /// list of reconstruction from material link
    /// </summary>
    [XmlArray("ReconstructionFromMaterialList")]
    [XmlArrayItem("ReconstructionFromMaterial")]
    public List<ReconstructionFromMaterial> ReconstructionFromMaterialList { get; set; }

    /// <summary>
    /// special settings for antagonists
    /// </summary>
    [XmlElement("AntagonistSettings")]
    public AntagonistMapping AntagonistSettings { get; set; }

    /// <summary>
    /// list of mappings for implant types
    /// </summary>
    public List<ImplantMapping> ImplantMappings { get; set; }

    /// <summary>
    /// list of mappings for bridges
    /// </summary>
    public List<BridgeConfiguration> BridgeConfigurations { get; set; }

    /// <summary>
    /// work types that replace the default work type of an iTero specification
    /// </summary>
    [XmlArrayItem("SpecificationMapping")]
    public List<SpecificationMapping> SpecificationMappingOverride { get; set; }
    #endregion

    #region Path bound DB queries

    /// <summary>
    /// factory used to query the work types
    /// </summary>
    [XmlIgnore]
    public DAOFactory DAOFactory;

    /// <summary>
    /// get reconstruction type list for iTero reconstruction type
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public WorkType GetWorkTypeForiTeroReco(int id)
    {
      if (ReconstructionTypeMappings == null)
        return null;

      // Entries without a TypeImport element would throw here; first matching id wins.
      ReconstructionTypeMapping r =
        ReconstructionTypeMappings.FirstOrDefault(rt => rt.TypeImport.TypeId == id);
      if (r == null)
        return null;

      // Needs DAOFactory set after deserialization, since it is not read from XML.
      return DAOFactory.WorkTypeDAO.GetItem(r.ReconstructionType);
    }

    /// <summary>
    /// gets the shortname only
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetWorkTypeShortNameForiTeroReco(int id)
    {
      if (ReconstructionTypeMappings == null)
        return null;

      ReconstructionTypeMapping r =
        ReconstructionTypeMappings.FirstOrDefault(rt => rt.TypeImport.TypeId == id);
      if (r == null)
        return null;

      return r.ReconstructionType;
    }

    /// <summary>
    /// return reconstruction type mapping for given id
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ReconstructionTypeMapping GetReconstructionTypeMappingForiTeroReco(int id)
    {
      if (ReconstructionTypeMappings == null)
        return null;

      return
        ReconstructionTypeMappings.FirstOrDefault(
          rt => rt.TypeImport.TypeId == id);
    }

    /// <summary>
    /// get material type list for iTero material
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public List<string> GetMaterialShortNameListForiTeroMaterial(int id)
    {
      if (MaterialMappings == null)
        return null;

      MaterialMapping r = MaterialMappings.FirstOrDefault(rt => rt.MaterialImport.MaterialId == id);
      return r?.Material;
    }

    /// <summary>
    /// get material class list for iTero material
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public List<string> GetMaterialClassListForiTeroMaterial(int id)
    {
      if (MaterialMappings == null)
        return null;

      MaterialMapping r = MaterialMappings.FirstOrDefault(rt => rt.MaterialImport.MaterialId == id);
      return r?.MaterialClass;
    }

    /// <summary>
    /// returns if the associated material can be used to determine a reconstruction
    /// </summary>
    /// <param name="mId"></param>
    /// <returns></returns>
    public bool CanDetermineRestTypeFromMaterial(int mId)
    {
      if (ReconstructionFromMaterialList == null)
      {
        return false;
      }
      // Same lookup as GetRecoTypeFromMaterial, reduced to a bool.
      return ReconstructionFromMaterialList.FirstOrDefault(o => o.MaterialId == mId) != null ? true : false;
    }

    /// <summary>
    /// returns the entry or null
    /// </summary>
    /// <param name="mId"></param>
    /// <returns></returns>
    public ReconstructionFromMaterial GetRecoTypeFromMaterial(int mId)
    {
      if (ReconstructionFromMaterialList == null)
      {
        return null;
      }

      return ReconstructionFromMaterialList.FirstOrDefault(o => o.MaterialId == mId);
    }

    #endregion

    /// <summary>
    /// returns null or the target configuration for that implant
    /// </summary>
    /// <param name="implantId"></param>
    /// <returns></returns>
    public ImplantMapping GetImplantMapping(int implantId)
    {
      // Like the other lookups, a config without ImplantMappings yields null.
      return this.ImplantMappings?.FirstOrDefault(e => e.Id == implantId);
    }

    /// <summary>
    /// returns true if this tooth is supposed to be treated as a pillar
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public bool TreatAsPillarInBridge(Tooth t)
    {
      if (this.BridgeConfigurations == null || t.IsInBridge == false)
        return false;

      // An exact bridge type match wins; type 0 is used only when none matches.
      var pos = this.BridgeConfigurations.FirstOrDefault(bc => bc.BridgeType == t.Bridge.Type);
      if(pos == null)
      {
        // match fallback
        pos = this.BridgeConfigurations.FirstOrDefault(bc => bc.IsFallback);
        if (pos == null)
          return false; // nope
      }

      // configured for the specified type
      bool restIsPillar = pos.IsRestorationTypePillar(t.RestorationType);
      bool toothIsPillar = pos.IsToothInBridgeTypePillar(t.TypeInBridge);

      // Either rule alone is enough to make the tooth a pillar.
      if (restIsPillar || toothIsPillar)
        return true; // is configured as pillar

      return false;
    }

    /// <summary>
    /// returns the reconstruction name to use as pillar in configured bridge
    /// </summary>
    /// <param name="t"></param>
    /// <param name="fallback"></param>
    /// <returns></returns>
    public string GetPillarReconstructionInBridge(Tooth t, string fallback)
    {
      if (this.BridgeConfigurations == null)
        return fallback;

      // Like TreatAsPillarInBridge, this falls back to the type-0 configuration.
      var pos = this.BridgeConfigurations.FirstOrDefault(bc => bc.BridgeType == t.Bridge.Type)
        ?? this.BridgeConfigurations.FirstOrDefault(bc => bc.IsFallback);
      if (pos == null || pos.PillarRestorationConfig == null)
        return fallback; // don't know

      string reco = null;
      // Any non-empty shade, including null, selects the R type; only three empty strings select
      // A.
      if (t.IncisalShade != string.Empty || t.MiddleShade != string.Empty || t.GingivalShade != string.Empty)
      {
        reco = pos.PillarRestorationConfig.ReconstructionTypeR;
      }
      else
      {
        reco = pos.PillarRestorationConfig.ReconstructionTypeA;
      }

      // The general type is used when the chosen R or A type is not configured.
      if (reco == null)
        reco = pos.PillarRestorationConfig.ReconstructionType;

      return reco ?? fallback;
    }

  }
}
