/*
 * Holds one scan body's ADA tooth number, its local coordinate frame and its detection status as
 * read by XmlSerializer. Position is read from an Origin element.
 */
using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model
{
	public class ScanBodyInfo
	{
        #region Ada Id
        [XmlAttribute]
		public int AdaId { get; set; }
		[XmlIgnore]
		public int FDIId
		{
			get
			{
				try
				{
					// A provider result of 0, or any exception, falls back to the raw AdaId, so
					// FDIId never throws.
					int toothFDI = DentalConfig.I18nProvider.GetToothNumberFDI(AdaId);
					return toothFDI == 0 ? AdaId : toothFDI;
				}
				catch { return AdaId; }
			}
		}
        #endregion Ada Id

        #region CoordinateSystem
        [XmlElement("Origin")]
		public Vec3 Position { get; set; }
		public Vec3 TopAxis { get; set; }
		public Vec3 FrontAxis { get; set; }
        #endregion CoordinateSystem

        public ScanBodyDetectionStatus Status { get; set; }
    }

	public class ScanBodyDetectionStatus
	{
		[XmlAttribute]
		public int Code { get; set; }
		[XmlText]
		public string Message { get; set; }
	}
}
