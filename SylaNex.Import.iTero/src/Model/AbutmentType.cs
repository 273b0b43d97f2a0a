/*
 * Defines the four known abutment kinds, ids 1 to 4, as static instances with names and
 * translation keys. Base equality compares only type and Id, so an abutment entry parsed from the
 * work parameters with Id 3 equals StockAbutmentTitaniumBase and reads that instance's key.
 */
namespace SylaNex.Import.iTero.Model
{
    public class AbutmentType : iTeroRxDefine
    {
        /// <summary>
        /// Parameterless so the XML serializer can create parsed entries.
        /// </summary>
        public AbutmentType() : base() { }
        
        public static readonly AbutmentType CustomAbutment = new AbutmentType()
        {
            Id = 1,
            Name = "Custom Abutment",
            TranslationKey = "ScanImport01.Notes.AbutmentType.CustomAbutment"
        };

        public static readonly AbutmentType StockAbutment = new AbutmentType()
        {
            Id = 2,
            Name = "Stock abutment",
            TranslationKey = "ScanImport01.Notes.AbutmentType.StockAbutment"
        };

        public static readonly AbutmentType StockAbutmentTitaniumBase = new AbutmentType()
        {
            Id = 3, 
            Name = "Stock abutment – Ti Based",
            TranslationKey = "ScanImport01.Notes.AbutmentType.StockAbutmentTitaniumBase"
        };

        public static readonly AbutmentType CustomAbutmentTitaniumBase = new AbutmentType()
        {
            Id = 4, 
            Name = "Custom abutment – Ti Based",
            TranslationKey = "ScanImport01.Notes.AbutmentType.CustomAbutmentTitaniumBase"
        };
        
    }
}
