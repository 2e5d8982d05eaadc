using Fallout4ConfigTool.Ini;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Fallout4ConfigTool
{
    public partial class MainWindow : Window
    {
        private static string _installIni = Path.Combine(Environment.CurrentDirectory, "FO4ConfigSettings.ini");

        /// <summary>
        /// contain the control, default value, INI file, and INI section of the slider
        /// </summary>
        public class ConfigData
        {
            public bool Checkbox, ComboBox, Slider;
            public IniFile[] Files;
            /// <summary>
            /// Name of the Initialization section containing the Key.
            /// </summary>
            public string Section;

            /// <summary>
            /// Name of the key to set the value for.
            /// </summary>
            public string Key = string.Empty;

            /// <summary>
            /// Default value of the key for comboboxes.
            /// </summary>
            public string Default;

            /// <summary>
            /// Whether Key should be deleted if "0".
            /// In this case, 0 is default.
            /// </summary>
            public bool DeleteIfZero;

            /// <summary>
            /// Whether to set the key to "1"/"true" if unchecked, or "0"/"false" if checked.
            /// </summary>
            public bool DeleteState = true;

            /// <summary>
            /// The value where "delete" means. Default: 0
            /// </summary>
            public string DeleteValue = "0";

            /// <summary>
            /// Used for comboboxes.
            /// All of the keys whose values need to be changed.
            /// Example:
            /// <code>
            /// iLevelFarMaxCellEdgeEnable=0
            /// iLevelFarMaxCellEdgeCount=3
            /// iLevelFarMaxCellEdgeDelta=1
            /// </code>
            /// </summary>
            public string[] Keys = new string[0];

            public int IndexToReadFrom;
            public bool InvertBool;
            public string TrueOverride = string.Empty;
            public string FalseOverride = string.Empty;
        }
        public class ConfigFileInfo
        {
            public Process P;
            public string Name;
        }
        private class ItemInfo
        {
            public string Name { get; set; }
            public string Section { get; set; }
            public string Details { get; set; }
            public bool IsNumerical { get; set; }
            public string DefaultValue { get; set; }
            public string CurrentValue { get; set; }
            public double CurrentValueF { get; set; }
            public double DefaultValueF { get; set; }
            public List<IniFile> Files = new List<IniFile>();
        }
    }
}
namespace Fallout4ConfigTool.Ini
{
    public class IniFile
    {

        public IniFile(string iniPath)
        {
            Path = iniPath;
        }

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
            return float.TryParse(GetString(section, key, Default.ToString()).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : Default;
        }

        public string GetString(string section, string key, string Default)
        {
            System.Text.StringBuilder retval = new System.Text.StringBuilder(255);
            GetPrivateProfileString(section, key, "", retval, 255, Path);
            if (string.IsNullOrEmpty(retval.ToString()))
                return Default;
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
                int trueVal = 0;
                if (Default)
                    trueVal = 1;
                trueVal = GetInt(section, key, trueVal);
                return trueVal == 1;
            }
            catch
            {
                return Default;
            }
        }

        internal void DeleteValue(string p1, string p2)
        {
            WritePrivateProfileString(p1, p2, null, Path);
        }

    }

}namespace Fallout4ConfigTool
{
    public static class log
    {
        private readonly static bool debug =
#if DEBUG
            true;
#else
            false;
#endif

        public static void Write(string text)
        {
            if (!debug)
                return;
            using (var writer = new StreamWriter("debug.log", append: true))
                writer.WriteLine(text);
        }
    }

}

namespace Fallout4ConfigTool
{
    public class Tweaks
    {
        public Tweaks() { }
        public class Theme
        {
            private static ResourceDictionary[] CurrentlyLoaded = new ResourceDictionary[0];
            private static Dictionary<int, ResourceDictionary[]> Resources = new Dictionary<int, ResourceDictionary[]>();
            public static int Default
            {
                get { return Properties.Settings.Default.ThemeIndex; }
            }
            public static void SetTheme(int theme)
            {

                if (Resources.Count == 0)
                {
                    Resources.Add(0, Dark());
                    Resources.Add(1, Light());
                    Resources.Add(2, Dark2());
                    Resources.Add(3, Light2());
                } 

                foreach (ResourceDictionary dictionary in CurrentlyLoaded)
                    App.Current.Resources.MergedDictionaries.Remove(dictionary);
                CurrentlyLoaded = Resources[theme];
                foreach (ResourceDictionary dictionary in CurrentlyLoaded)
                    App.Current.Resources.MergedDictionaries.Add(dictionary);
            }

            private static ResourceDictionary[] Light()
            {
                return new ResourceDictionary[]
                {
                    new ResourceDictionary { Source = new Uri("Themes/MetroLight/Metro.MSControls.Core.Implicit.xaml", UriKind.Relative) },
                    new ResourceDictionary { Source = new Uri("Themes/MetroLight/Metro.MSControls.Toolkit.Implicit.xaml", UriKind.Relative) }
                };
            }
            private static ResourceDictionary[] Light2()
            {
                return new ResourceDictionary[]
                {
                    new ResourceDictionary { Source = new Uri("Themes/MetroLightCheckBox/Metro.MSControls.Core.Implicit.xaml", UriKind.Relative) },
                    new ResourceDictionary { Source = new Uri("Themes/MetroLightCheckBox/Metro.MSControls.Toolkit.Implicit.xaml", UriKind.Relative) }
                };
            }
            private static ResourceDictionary[] Dark()
            {
                return new ResourceDictionary[]
                {
                    new ResourceDictionary { Source = new Uri("Themes/MetroDark/MetroDark.MSControls.Core.Implicit.xaml", UriKind.Relative) },
                    new ResourceDictionary { Source = new Uri("Themes/MetroDark/MetroDark.MSControls.Toolkit.Implicit.xaml", UriKind.Relative) }
                };
            }
            private static ResourceDictionary[] Dark2()
            {
                return new ResourceDictionary[]
                {
                    new ResourceDictionary { Source = new Uri("Themes/MetroDarkCheckBox/MetroDark.MSControls.Core.Implicit.xaml", UriKind.Relative) },
                    new ResourceDictionary { Source = new Uri("Themes/MetroDarkCheckBox/MetroDark.MSControls.Toolkit.Implicit.xaml", UriKind.Relative) }
                };
            }
        }
        public class CPU
        {
            public static int CoreCount()
            {
                int coreCount = 0;
                try
                {
                    using (var searcher = new System.Management.ManagementObjectSearcher("Select NumberOfCores from Win32_Processor"))
                    using (var results = searcher.Get())
                    {
                        foreach (var item in results)
                        {
                            using (item)
                                coreCount += int.Parse(item["NumberOfCores"].ToString());
                        }
                    }
                }
                catch { coreCount = 0; }
                return coreCount;
            }

            public static readonly string High = "00000003";
            public static string Medium = "00000004";
            public static string Low = "00000005";

            public static bool IsHighPrioritySet(string process)
            {
                try
                {
                    using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Image File Execution Options\" + process + @"\PerfOptions", false))
                    {
                        return (Key != null);
                    }
                }
                catch
                {
                    return false;
                }
            }

            public static bool SetPriority(string process, string pri)
            {
                if (IsHighPrioritySet(process))
                    return true;
                if (!AmIAdmin.check())
                {
                    MessageBox.Show(Application.Current.MainWindow, "You are trying to access a feature that requires administrative Privliges [High Cpu Priority]. Please start this as administrator and try again.");
                    return false;
                }
                try
                {
                    using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Image File Execution Options", true))
                    {
                        if (Key == null)
                            return false;

                        string subkeyString = string.Format(@"{0}\PerfOptions", process);
                        if (Key.OpenSubKey(process) == null)
                            Key.CreateSubKey(process);
                        if (Key.OpenSubKey(subkeyString) == null)
                            Key.CreateSubKey(subkeyString);
                        Key.OpenSubKey(subkeyString, true)
                            .SetValue("CpuPriorityClass", pri, RegistryValueKind.DWord);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Application.Current.MainWindow, "Problem Writing the CPU High Priority Tweak to the Registry, try running this program as Administrator", ex.Message);
                    return false;
                }
            }

            public static bool RevertPriorities(string process)
            {

                if (!IsHighPrioritySet(process))
                    return true;

                if (!AmIAdmin.check())
                {
                    MessageBox.Show(Application.Current.MainWindow, "You are trying to access a feature that requires administrative Privliges [High Cpu Priority]. Please start this as administrator and try again.");
                    return false;
                }
                try
                {
                    using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Image File Execution Options", true))
                    {
                        Key.DeleteSubKeyTree(process, false);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Application.Current.MainWindow, "Looks like you tried accessing the registry without proper permissions. Shame on you!\n" + ex.Message);
                    return false;
                }
            }

        }


    }
}
