/*
 * Keeps the last import directory as a string value under a fixed main key, using the base class
 * getters and setters.
 */
using DentalConfig;
using System;

namespace SylaNex
{
    public class RegistryEditorDB : RegistryEditorBase
    {
        private const string LastUImportDirKey = "LastUImportDir";

        public RegistryEditorDB()
        {
            MainKey = "Software\\DentalCAD\\SylaNex";
        }

        public string LastImportDir
        {
            get
            {
                // The application base directory is passed as the default value.
                return GetString(LastUImportDirKey, AppDomain.CurrentDomain.BaseDirectory);
            }
            set
            {
                // Null or empty values are ignored, so this setter never clears the stored
                // directory.
                if (!string.IsNullOrEmpty(value)) SetString(LastUImportDirKey, value);
            }
        }
    }
}
