/*
 * XML-serializable mapping from one local material id, stored as an attribute, to external
 * material names, each stored as a repeated ExternalMaterial element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SylaNex.DentalObjects.Utils
{
	public class LocalMaterialMapping
	{
		[XmlAttribute("localMaterialId")]
		public string LocalMaterialId { get; set; }

		[XmlElement("ExternalMaterial")]
		public List<string> ExternalMaterialNames { get; set; }
	}
}
