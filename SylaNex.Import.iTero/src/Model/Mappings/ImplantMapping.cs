using System.Xml.Serialization;
using exoScanManager.Model;

namespace SylaNex.Import.iTero.Model.Mappings
{
  /// <summary>
  /// holds the configuration for each implant type
  /// </summary>
  public class ImplantMapping
  {
    /// <summary>
    /// this is the Id in the iTero DB
    /// Struct::ImplantModel_t -> ImplantSystem
    /// </summary>
    [XmlAttribute]
    public int Id { get; set; }

    /// <summary>
    /// this is the library name on import
    /// </summary>
    public string LibraryName { get; set; }

    /// <summary>
    /// this is the implant type like /ZAHNTECH/NP/IMPLANT_GALVANO/...
    /// </summary>
    public string ImplantType { get; set; }

    /// <summary>
    /// this is the ImplantSubtype like /ZAHNTECH/NP/IMPLANT_GALVANO_SUBTYPES/STANDARD_IMPLANT_ITERO
    /// </summary>
    public string ImplantSubtype { get; set; }
    
    /// <summary>
    /// if set it needs to move the implant centre point down along the implant length axis by this amount
    /// </summary>
    public double? HeightOffset { get; set; }

    /// <summary>
    /// rotate the implant by this amount
    /// </summary>
    public double? Rotation { get; set; }

    /// <summary>
    /// translate the implant by this amount along XYZ axis
    /// </summary>
    public Coord3 PositionOffset { get; set; }
  }
}
