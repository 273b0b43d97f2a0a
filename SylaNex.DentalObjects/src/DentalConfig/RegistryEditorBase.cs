using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace DentalConfig
{
    /// <summary>
    /// Reads and writes string values under HKEY_CURRENT_USER\MainKey. Where there is no registry (not Windows), the
    /// values are kept for the running process only.
    /// </summary>
    public abstract class RegistryEditorBase
    {
        private readonly Dictionary<string, string> _processValues = new Dictionary<string, string>();

        public string MainKey { get; protected set; }

        public string GetString(string key, string defaultValue)
        {
            if (OperatingSystem.IsWindows())
            {
                using (var regKey = Registry.CurrentUser.OpenSubKey(MainKey))
                {
                    return regKey?.GetValue(key) as string ?? defaultValue;
                }
            }
            return _processValues.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public void SetString(string key, string value)
        {
            if (OperatingSystem.IsWindows())
            {
                using (var regKey = Registry.CurrentUser.CreateSubKey(MainKey))
                {
                    regKey.SetValue(key, value);
                }
                return;
            }
            _processValues[key] = value;
        }
    }
}
