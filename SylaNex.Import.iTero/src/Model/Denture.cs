/*
 * Holds the denture part of a prescription. Each numeric or boolean value appears twice: a typed
 * property for code, excluded from XML, and a string property bound to the XML element that
 * converts in both directions. Because reading goes through the string side, empty or malformed
 * element text ends up as null or false rather than stopping deserialization.
 */
using System;
using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model 
{
    public class Denture
    {
        [XmlIgnore]
        public int? DentureShadeSystemId { get; set; }

        [XmlElement("DentureShadeSystem")]
        public string? _dentureShadeSystemId
        {
            get => DentureShadeSystemId?.ToString();
            // Text that does not parse as an integer, including an empty element, gives null; "7"
            // gives 7. The other id properties below work the same way.
            set => DentureShadeSystemId = int.TryParse(value, out var parsed) ? parsed : null;
        }

        [XmlElement("DentureTeethShade")]
        public string? DentureTeethShade { get; set; }

        [XmlIgnore]
        public int? DentureGingivalShadeId { get; set; }

        [XmlElement("DentureGingivalShade")]
        public string? _dentureGingivalShadeId
        {
            get => DentureGingivalShadeId?.ToString();
            set => DentureGingivalShadeId = int.TryParse(value, out var parsed) ? parsed : null;
        }

        [XmlIgnore]
        public int? DentureMouldId { get; set; }

        [XmlElement("DentureMould")]
        public string? _dentureMouldId
        {
            get => DentureMouldId?.ToString();
            set => DentureMouldId = int.TryParse(value, out var parsed) ? parsed : null;
        }

        [XmlIgnore]
        public int? DentureStageId { get; set; }

        [XmlElement("DentureStage")]
        public string? _dentureStageId
        {
            get => DentureStageId?.ToString();
            set => DentureStageId = int.TryParse(value, out var parsed) ? parsed : null;
        }

        [XmlIgnore]
        public bool UpperJaw { get; set; }

        [XmlElement("UpperJaw")]
        public string? _upperJaw
        {
            get => UpperJaw ? "true" : "false";
            // Only "true" in any letter case sets the flag; "1", "yes" or null text gives false.
            // The getter writes lowercase text, so a round trip turns "TRUE" into "true".
            set => UpperJaw = value?.Equals("true", StringComparison.OrdinalIgnoreCase) ?? false;
        }

        [XmlIgnore]
        public bool LowerJaw { get; set; }
        [XmlElement("LowerJaw")]
        public string? _lowerJaw
        {
            get => LowerJaw ? "true" : "false";
            set => LowerJaw = value?.Equals("true", StringComparison.OrdinalIgnoreCase) ?? false;
        }

        [XmlIgnore]
        public bool DentureCopyScan { get; set; }

        [XmlElement("DentureCopyScan")]
        public string? _dentureCopyScan
        {
            get => DentureCopyScan ? "true" : "false";
            set => DentureCopyScan = value?.Equals("true", StringComparison.OrdinalIgnoreCase) ?? false;
        }
    }
}
