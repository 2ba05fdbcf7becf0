/*
 * Keeps the alternate-configuration-file flag and file name, and stores them as two values under a
 * fixed per-user registry key. Load returns defaults (false and an empty name) when the key or a
 * value is missing. Save writes the current state back and creates the key if needed.
 */
using Microsoft.Win32;

namespace Agilent.TMToolkit.Apps
{
    public class InstrumentExplorerOptions
    {
        private const string s_hkcuKeyName = @"Software\Agilent\TMToolkit\2.0";
        private const string s_useAltKeyName = "InstrumentExplorer_UseAltConfigFile";
        private const string s_altFileNameKeyName = "InstrumentExplorer_AltConfigFileName";
        private bool m_useAltConfig = false;
        private string m_altConfigFile = string.Empty;

        public bool UseAlternateConfigFile
        {
            get
            {
                return m_useAltConfig;
            }
            set
            {
                m_useAltConfig = value;
            }
        }

        public string AltertnateConfigFileName
        {
            get
            {
                return m_altConfigFile;
            }
            set
            {
                // Null is stored as an empty string, so Save never passes null to SetValue.
                m_altConfigFile = value != null ? value : string.Empty;
            }
        }

        public void Save()
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(s_hkcuKeyName);
            if (key != null)
            {
                // The flag is stored as the integer 1 or 0, and Load treats any nonzero value as
                // true.
                int useAlt = m_useAltConfig ? 1 : 0;
                key.SetValue(s_useAltKeyName, useAlt);
                key.SetValue(s_altFileNameKeyName, m_altConfigFile);
                key.Close();
            }
        }

        public static InstrumentExplorerOptions Load()
                {
            InstrumentExplorerOptions options = new InstrumentExplorerOptions();
            RegistryKey key = Registry.CurrentUser.OpenSubKey(s_hkcuKeyName);
            if (key != null)
            {
                // A missing value defaults to 0, which reads as false; a stored 1, or any other
                // nonzero integer, reads as true.
                options.UseAlternateConfigFile = ((int)key.GetValue(s_useAltKeyName, 0) == 0) ? false : true;
                options.AltertnateConfigFileName = (string)key.GetValue(s_altFileNameKeyName, string.Empty);
                key.Close();
            }
            return options;
        }
    }
}
