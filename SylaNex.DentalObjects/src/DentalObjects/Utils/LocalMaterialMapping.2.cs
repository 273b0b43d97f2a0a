/*
 * Maps one local material id, stored as an XML attribute, to the external material names listed as
 * repeated ExternalMaterial elements.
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
