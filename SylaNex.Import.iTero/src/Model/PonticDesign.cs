/*
 * Declares the five pontic design choices as shared static instances. Each has an Id from 1 to 5,
 * an English display Name and a TranslationKey for localized note text, all set through the
 * iTeroRxDefine base.
 */
using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model
{
	public class PonticDesign : iTeroRxDefine
	{
		/// <summary>
		/// Ids are assigned by hand and must stay unique within this class.
		/// </summary>
		public static readonly PonticDesign RidgeLapPontic = new PonticDesign { Id = 1, Name = "Ridge Lap Pontic", TranslationKey = "ScanImport01.Notes.PonticDesign.RidgeLapPontic" };
		public static readonly PonticDesign ModifiedRidgeLapPontic = new PonticDesign { Id = 2, Name = "Modified Ridge Lap Pontic", TranslationKey = "ScanImport01.Notes.PonticDesign.ModifiedRidgeLapPontic" };
		public static readonly PonticDesign SteinPontic = new PonticDesign { Id = 3, Name = "Stein Pontic", TranslationKey = "ScanImport01.Notes.PonticDesign.SteinPontic" };
		public static readonly PonticDesign SanitaryPontic = new PonticDesign { Id = 4, Name = "Sanitary Pontic", TranslationKey = "ScanImport01.Notes.PonticDesign.SanitaryPontic" };
		public static readonly PonticDesign OvatePontic = new PonticDesign { Id = 5, Name = "Ovate Pontic", TranslationKey = "ScanImport01.Notes.PonticDesign.OvatePontic" };
	}
}
