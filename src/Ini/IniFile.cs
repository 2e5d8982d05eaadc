/*
 * Reads and writes keys of one INI file through the Windows profile API. Every typed getter goes
 * through GetString, which treats a missing or empty key as absent and returns the caller's
 * default, then parses the text. Text that does not parse also yields the default.
 */
using System.Globalization;

namespace Fallout4ConfigTool.Ini
{
    public class IniFile
    {

        public IniFile(string iniPath)
        {
            Path = iniPath;
        }

        /// <summary>
        /// Read on each call, so changing it redirects later reads and writes.
        /// </summary>
        public string Path;

        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);


        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal,int size, string filePath);
        public void WriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, Path);
        }

        public void WriteValue(string Section, string Key, bool Value)
        {
            // Booleans are stored as 1 or 0, the form GetBool reads back.
            WritePrivateProfileString(Section, Key, Value ? "1" : "0", Path);
        }

        public int GetInt(string section, string key, int Default)
        {
            int value;
            return int.TryParse(GetString(section, key, Default.ToString()), out value) ? value : Default;
        }

        public float GetFloat(string section, string key, float Default)
        {
            float value;
            // A comma becomes a point before invariant parsing, so 1,5 reads as 1.5.
            return float.TryParse(GetString(section, key, Default.ToString()).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : Default;
        }

        public string GetString(string section, string key, string Default)
        {
            System.Text.StringBuilder retval = new System.Text.StringBuilder(255);
            // An empty fallback lets the next line tell a missing key from a present one. Values
            // longer than 254 characters are cut short.
            GetPrivateProfileString(section, key, "", retval, 255, Path);
            if (string.IsNullOrEmpty(retval.ToString()))
                return Default;
            // Text after # is dropped, so 60 # frames yields 60.
            return retval.ToString().Split('#')[0].Trim(); // comment separator
        }
        public string[] GetArray(string section, string key, char delimiter, string Default)
        {
            return GetString(section, key, Default).Split(delimiter);
        }
        public bool GetBool(string section, string key, bool Default)
        {
            try
            {
                // Only 1 counts as true. Text such as true fails to parse, so the Default is
                // returned instead.
                return GetInt(section, key, Default ? 1 : 0) == 1;
            }
            catch
            {
                return Default;
            }
        }

        internal void DeleteValue(string section, string key)
        {
            // A null value removes the key.
            WritePrivateProfileString(section, key, null, Path);
        }

    }

}
