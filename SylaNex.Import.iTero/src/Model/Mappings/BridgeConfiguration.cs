using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model.Mappings
{

  /// <summary>
  /// describes configuration for bridges
  /// for example: mapping of reconstructions in a bridge
  /// </summary>
  public class BridgeConfiguration
  {
    /// <summary>
    /// Type of bridge (1/2/3 is typuical) or 0 for anything that is not configured
    /// </summary>
    [XmlAttribute]
    public int BridgeType { get; set; }

    /// <summary>
    /// true if this is the configuration for not configured bridge types
    /// </summary>
    [XmlIgnore]
    public bool IsFallback => this.BridgeType == 0;

    /// <summary>
    /// Full pillars that will be supressed in the bridge
    /// List of Pillar (bridge rest types) in iTero DB. 
    /// Each Reconstruction with this type of restoration will be supressed
    /// </summary>
    [XmlArray]
    [XmlArrayItem("TypeImport")]
    public List<int> PillarTypes { get; set; }

    /// <summary>
    /// this is preferred way to handle full pillars (bridg tooth type)
    /// </summary>
    public PillarToothTypeMapping PillarToothTypeMapping { get; set; }

    /// <summary>
    /// Optional.
    /// Default reconstruction type for other reconstructions (visible pontiks)
    /// for example MONOBLOCK
    /// </summary>
    public RestorationConfig PillarRestorationConfig { get; set; }

    /// <summary>
    /// returns true if this ToothType id is supposed to be treated as a pillar
    /// per configuration
    /// </summary>
    /// <param name="toothInBridgeType"></param>
    /// <returns></returns>
    public bool IsToothInBridgeTypePillar(int toothInBridgeType)
    {
      // Without a tooth-type mapping, no tooth type makes a pillar.
      var f = this.PillarToothTypeMapping;
      if (f == null)
        return false;

      string policy = f.Policy;
      bool contains = f.PillarToothTypes != null && f.PillarToothTypes.Any(ptt => ptt.ToothTypeId == toothInBridgeType);

      // Any policy other than "Include" (case-insensitive) acts as Exclude, so under Exclude a
      // missing list makes every tooth type a pillar.
      if (string.Equals(policy, "Include", System.StringComparison.InvariantCultureIgnoreCase))
        return contains;
      else
        return contains == false;
    }

    /// <summary>
    /// return true if this is defined as pillar
    /// </summary>
    /// <returns></returns>
    public bool IsRestorationTypePillar(int restorationType)
    {
      return PillarTypes != null && PillarTypes.Contains(restorationType);
    }
  }

  /// <summary>
  /// holds the specification of bridges
  /// </summary>
  public class PillarToothTypeMapping
  {
    #region XmlProps

    /// <summary>
    /// Defaults to Include when the XML has no pillarPolicy attribute.
    /// </summary>
    private string _policy = "Include";

    /// <summary>
    /// specifies behavior for this list
    /// 
    /// Include ... list are the pillars (the node that is converted to Pillar) (default)
    /// Exclude ... ist are the ones treated as visible pontics (the node that is _not_ converted to pillar)
    /// </summary>
    [XmlAttribute("pillarPolicy")]
    public string Policy
    {
      get => _policy;
      set => _policy = value;
    }

    /// <summary>
    /// this is a list of iTero supported tooth types in this bridge as per service constants
    /// depending on Policy field (Include/Exclude) applies to pillars (applies/doesn not apply)
    /// </summary>
    [XmlElement("ToothInBridgeType")]
    public List<PillarToothType> PillarToothTypes { get; set; }

    #endregion //XmlProps
  }

  public class PillarToothType
  {
    [XmlText]
    public int ToothTypeId { get; set; }
    [XmlAttribute("value")]
    public string ToothTypeDescr { get; set; }
  }

  /// <summary>
  /// describes hwo to treat reconstruction types
  /// </summary>
  public class RestorationConfig
  {
    /// <summary>
    /// reconstruction type (shortname), used if no other one applies
    /// </summary>
    public string ReconstructionType { get; set; }

    /// <summary>
    /// optional
    /// used for reconstructions with shadings given
    /// </summary>
    public string ReconstructionTypeR { get; set; }

    /// <summary>
    /// optional
    /// used for reconstructions without shadings given
    /// </summary>
    public string ReconstructionTypeA { get; set; }
  }

}
