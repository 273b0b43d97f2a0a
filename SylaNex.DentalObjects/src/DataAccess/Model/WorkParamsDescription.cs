/*
 * Maps the WorkParamsDBInfo XML element to an object: Name and Version are read from its
 * attributes and Description from its text.
 */
using System.Xml.Serialization;

namespace SylaNex.DataAccess.Model
{
  /// <summary>
  /// Container for WorkParams information
  /// </summary>
  [XmlRoot("WorkParamsDBInfo")]
  public class WorkParamsDescription
  {
    [XmlAttribute]
    public string Name { get; set; }
    [XmlAttribute]
    public string Version { get; set; }
    [XmlText]
    public string Description { get; set; }
  }
}
