/*
 * Technician data for XML serialization; the last name maps to the element TechnicianName, and the
 * id may be absent.
 */
using System.Xml.Serialization;

namespace SylaNex.Persister.Loader
{
	public class TechnicianBase
	{
		[XmlElement(ElementName = "TechnicianName")]
		public string TechnicianLastName { get; set; }

		[XmlElement(ElementName = "TechnicianFirstName")]
		public string TechnicianFirstName { get; set; }

		[XmlElement("TechnicianId")]
		public int? TechnicianId { get; set; }
	}
}
