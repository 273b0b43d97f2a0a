/*
 * Holds case-level order data read from an iTero XML export: identifiers, parties, dates as raw
 * strings, teeth, bridges and procedure codes. Dates are parsed only on request, and the export
 * time is combined with UtcOffset, which is in minutes. WireUp hands this object to each Bridge's
 * own WireUp.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using System.IO;
using System.Globalization;

namespace SylaNex.Import.iTero.Model
{
	public class TreatmentData
	{
		[XmlElement("CaseId")]
		public string CaseIdFromProject { get; set; }
		[XmlElement("OrderID")]
		public string OrderIdFromProject { get; set; }
		[XmlElement("OrderCode")]
		public string OrderCode { get; set; }
		public string FilePath { get; set; }
		[XmlElement("PracticeShipToAddress")]
		public string ShippingAddress { get; set; }
		public string CaseId
		{
			get
			{
				// Falls back in order: case id, then order id, then the file name without
				// extension, then null. For example, FilePath "A17.xml" with both ids empty gives
				// "A17".
				if(!string.IsNullOrEmpty(CaseIdFromProject)) return CaseIdFromProject;
				if(!string.IsNullOrEmpty(OrderIdFromProject)) return OrderIdFromProject;
				if(!string.IsNullOrEmpty(FilePath)) return Path.GetFileNameWithoutExtension(FilePath);
				return null;
			}
		}
		public string Modeled { get; set; }
		[XmlElement("ExportTime")]
		public string ExportTimeString { get; set; }
		[XmlElement("iTeroVersion")]
		public string SoftwareVersion { get; set; }
		[XmlElement("ExportScheme")]
		public string ExportScheme { get; set; }
		public int UtcOffset { get; set; }

        public ScanRange ScanRange { get; set; }

		private string utcOffsetAsString()
		{
			// Treats UtcOffset as minutes: -90 gives 1 hour and 30 minutes, formatted "-01:30",
			// and 0 gives "+00:00".
			int hrs = Math.Abs(UtcOffset) / 60;
			int min = Math.Abs(UtcOffset) % 60;
			string h = hrs.ToString("D2");
			string m = min.ToString("D2");

			return (UtcOffset >= 0? "+" : "-") + h + ":" + m;
		}

		public DateTime GetExportTimeAsDateTime()
		{
			IFormatProvider culture = CultureInfo.InvariantCulture;
			if(ExportTimeString == null) throw new InvalidOperationException("Time string is emtpy");
			// The appended offset fills the zzz specifier, so the export time must use the
			// M/d/yyyy HH:mm:ss layout. ParseExact converts the result to local time and throws
			// FormatException for any other layout.
			return DateTime.ParseExact(ExportTimeString + " " + utcOffsetAsString(), "M/d/yyyy HH:mm:ss zzz", culture);
		}
		[XmlElement("LabTechnician")]
		public string Technician { get; set; }
		public string Patient { get; set; }
		[XmlElement("Doctor")]
		public string Practice { get; set; }
		[XmlElement("DoctorID")]
		public string PracticeId { get; set; }
		[XmlElement("LabName")]
		public string Lab { get; set; }
		public string LabID { get; set; }
		[XmlElement("DueDate")]
		public string DueDateString { get; set; }
		public DateTime? GetDueDateAsDateTime()
		{
			IFormatProvider culture = CultureInfo.InvariantCulture;
			// A missing or empty due date returns null instead of throwing. Any other value must
			// match M/d/yyyy exactly.
			if(string.IsNullOrEmpty(DueDateString)) return null;
			return DateTime.ParseExact(DueDateString, "M/d/yyyy", culture);
		}
		[XmlArray("Teeth")]
		public List<Tooth> Teeth { get; set; }
		[XmlElement("Notes")]
		public string Notes { get; set; }
		public List<Bridge> Bridges { get; set; }
		public string ToothShadeSystem { get; set; }
		#region Procedure
		public bool HasBridges { get { return Bridges != null && Bridges.Count > 0; } }
		public Bridge GetBridgeForToothIdADA(int toothIdADA)
		{
			// Bridges must not be null, so check HasBridges first. Returns the first bridge that
			// contains the tooth, or null.
			foreach(Bridge b in Bridges)
				if(b.IsToothInBridgeADA(toothIdADA))
					return b;

			return null;
		}

		[XmlElement("Procedure")]
		public int ProcedureId { get; set; }
		[XmlElement("ProcedureType")]
		public int ProcedureTypeId { get; set; }
		[XmlElement("Denture")]
		public Denture Denture { get; set; }

		public Tooth GetToothByADAId(int adaId)
		{
			// Teeth must be set. Returns null when no tooth has this ADA number, and the first
			// match when numbers repeat.
			return Teeth.FirstOrDefault(t => t.AdaId == adaId);
		}

		public void WireUp()
		{
			// A null Bridges list is skipped, so calling this on an order without bridges does
			// nothing.
			if(Bridges != null)
				foreach(Bridge b in Bridges)
					b.WireUp(this);
		}
		#endregion Procedure
	}
}
