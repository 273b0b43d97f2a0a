/*
 * Models one tooth entry of an iTero order as read by XmlSerializer. It holds the ADA tooth
 * number, restoration attributes as raw integer or string codes, and bridge membership. Computed
 * members derive usable values from the raw ones. FDIId converts the tooth number, ImplantType
 * parses a text attribute, AbutmentMaterial picks among three material attributes, and IsInBridge
 * tests BridgeID. The Bridge reference is skipped by serialization and can only be set from this
 * assembly or from subclasses.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

using DentalConfig.Utils;
using DentalConfig;

namespace SylaNex.Import.iTero.Model
{
	[DebuggerDisplay("{AdaId}(A) - {FDIId} (F) -  TM: {ToothMaterial}")]
	public class Tooth
	{
		#region Ada Id
		[Synonyms("AdaID")]
		[XmlAttribute("AdaId")]
		public int AdaId { get; set; }
		[XmlIgnore]
		public int FDIId
		{
			get
			{
				try
				{
					// A provider result of 0, or any exception, falls back to the ADA number
					// itself, so this getter never throws.
					int toothFDI = DentalConfig.I18nProvider.GetToothNumberFDI(AdaId);
					return toothFDI == 0 ? AdaId : toothFDI;
				}
				catch { return AdaId; }
			}
		}
		#endregion Ada Id

		#region Attributes
		[XmlAttribute]
		public int RestorationType { get; set; }
		[XmlAttribute]
		public int ToothMaterial { get; set; }
		[XmlAttribute]
		public string MarginDesignInt { get; set; }
		[XmlAttribute]
		public string MarginDesignExt { get; set; }
		[XmlAttribute]
		public string IncisalShade { get; set; }
		[XmlAttribute]
		public string MiddleShade { get; set; }
		[XmlAttribute]
		public string GingivalShade { get; set; }
		[XmlAttribute]
		public string DieShade { get; set; }
		[XmlAttribute]
		public string IngotShade { get; set; }
		[XmlAttribute]
		public int TypeInBridge { get; set; }
		[XmlAttribute]
		public int BridgeID { get; set; }
		[XmlIgnore]
		public Bridge Bridge { get; protected internal set; }
		[XmlAttribute]
		public int Ditch { get; set; }
		[XmlAttribute]
		public int Specification { get; set; }
		[XmlAttribute]
		public int PonticDesign { get; set; }
		[XmlAttribute]
		public int AbutmentType { get; set; }
		[XmlAttribute]
		public int ImplantBasedRestorationType { get; set; }
		/// <summary>
		/// Implant Type Id, parsed from the raw attribute value
		/// </summary>
		public int? ImplantType
		{
			get
			{
				if(string.IsNullOrWhiteSpace(ImplantTypeRaw))
					return null;

				int it = 0;
				// Returns null for a missing, blank or non-numeric attribute. For example, "12"
				// gives 12 and "abc" gives null.
				return Int32.TryParse(ImplantTypeRaw, out it) ? it : null;
			}
		}

		[XmlAttribute("ImplantType")]
		public string ImplantTypeRaw { get; set; }
  
		[XmlAttribute("AbutmentMaterial")]
		public int AbutmentMaterialIdXml { get; set; }
		[XmlAttribute("CA_MaterialID")]
		public int CustomAbutmentMaterialIdXml { get; set; }
		[XmlAttribute("ScrewRetainedCrown_Material")]
		public int StockAbutmentMaterialIdXml { get; set; }
		public bool IsInBridge
		{
			// Zero or a negative BridgeID marks a single unit.
			get { return BridgeID > 0; }
		}

		public int AbutmentMaterial
		{
			get
			{
				// Checks the general abutment material first, then the custom one, then the stock
				// one; the first value above zero wins. For example, 0, 7, 3 gives 7, and all
				// zeros give -1.
				if(AbutmentMaterialIdXml > 0)
					return AbutmentMaterialIdXml;
				else if(CustomAbutmentMaterialIdXml > 0)
					return CustomAbutmentMaterialIdXml;
				else if(StockAbutmentMaterialIdXml > 0)
					return StockAbutmentMaterialIdXml;
				return -1;
			}
		}
		#endregion Attributes
	}
}
