using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model.Mappings
{
  /// <summary>
  /// holds the mapping configs for antgonists
  /// </summary>
  public class AntagonistMapping
  {
    /// <summary>
    /// "98f62b3b-ce20-1016-ad39-e689a35a28aa"
    /// </summary>
    [XmlAttribute("id")]
    public string ParamId { get; set; }

    /// <summary>
    /// holds the options list of antagonists
    /// Should hold two values for ZAHNTECH.AP_ANT.MAXILLA/MANDIBLE
    /// each with a type attribute that contains <see cref="AntagonistJawTypes.Maxilla"/> / <see cref="AntagonistJawTypes.Mandible"/>
    /// </summary>
    [XmlElement("Antagonist")]
    public List<Antagonist> AntagonistValues { get; set; }

    /// <summary>
    /// return the value for the specified type
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public Antagonist GetAntagonistForAntagonistJawType(AntagonistJawTypes type)
    {
      // Returns null when no entry has that jaw type; throws when the list was never loaded.
      return AntagonistValues.FirstOrDefault(o => o.JawType == type);
    }
  }

  /// <summary>
  /// a single antagonist entry loaded from the config
  /// </summary>
  public class Antagonist
  {
    /// <summary>
    /// holds the jaw type
    /// </summary>
    [XmlAttribute("type")]
    public AntagonistJawTypes JawType { get; set; }

    /// <summary>
    /// this is the readonly string of the required option
    /// iTero gets AntagonistJawTypes and lookup a DB value
    /// "98f62b3b-ce20-1016-ad39-e689a35a28aa"
    /// </summary>
    [XmlText]
    public string ValueString { get; set; }
  }
}
