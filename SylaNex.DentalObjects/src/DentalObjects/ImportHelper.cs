using System;
using System.Collections.Generic;

namespace SylaNex.DentalObjects
{
    /// <summary>
    /// Maps scanner import IDs to readable device names.
    /// </summary>
    public class ImportHelper
    {
        /// <summary>
        /// Separator string placed inside internal order IDs.
        /// </summary>
        public static readonly string InternalOrderIdSeparator = "@";
        
        public static readonly string DENTAL_PROJECT_ID = "DentalProjectFileWatcher";

        #region Import IDs
        public static readonly string ITERO_ID = "ScanImport01";
        public static readonly string THREEM_ID = "ScanImport02";
        public static readonly string TRIOS_ID = "ScanImport03";
        public static readonly string E4D_ID = "ScanImport04";
        #endregion

        /// <summary>
        /// Keys are stored in lower case so lookups ignore case; adding the same ID twice throws in
        /// the static constructor.
        /// </summary>
        private static Dictionary<string, string> _importIdToDeviceNameMapping = new Dictionary<string, string>();

        static ImportHelper()
        {   
            // All names section must be asigned to the string static variables defined
            // in the header of ImportHelper.cs

            _importIdToDeviceNameMapping.Add(DENTAL_PROJECT_ID.ToLowerInvariant(), ".dentalProject");
            _importIdToDeviceNameMapping.Add(ITERO_ID.ToLowerInvariant(), "iTero");
            _importIdToDeviceNameMapping.Add(THREEM_ID.ToLowerInvariant(), "3M");
            _importIdToDeviceNameMapping.Add(TRIOS_ID.ToLowerInvariant(), "TRIOS");
            _importIdToDeviceNameMapping.Add(E4D_ID.ToLowerInvariant(), "E4D");
        }

        /// <summary>
        /// Returns the device name mapped to the import id, the import id itself if it is unknown, or null if null is passed.
        /// </summary>
        public static string GetDeviceNameFromImportId(string importId)
        {
            if (importId == null)
                return null;

            string mappedName = importId;
            // A miss resets mappedName, so the method returns the input ID itself, in its original
            // case. For example, "SCANIMPORT03" maps to "TRIOS", while "Other" comes back as
            // "Other".
            if (!_importIdToDeviceNameMapping.TryGetValue(importId.ToLowerInvariant(), out mappedName))
                return importId;

            return mappedName;
        }
    }
}
