using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Fallout4ConfigTool
{
    public class Tweaks
    {
        /// <summary>
        /// Swaps the application's merged resource dictionaries. The index passed in is the one
        /// saved as ThemeIndex.
        /// </summary>
        public class Theme
        {
            private static ResourceDictionary[] CurrentlyLoaded = new ResourceDictionary[0];
            private static Dictionary<int, ResourceDictionary[]> Resources = new Dictionary<int, ResourceDictionary[]>();
            /// <summary>
            /// Saved theme index; it is 0 (the Dark pair) until the user picks another.
            /// </summary>
            public static int Default
            {
                get { return Properties.Settings.Default.ThemeIndex; }
            }
            public static void SetTheme(int theme)
            {

                // The table is built on the first call only. Keys 0 to 3 are the indices stored in
                // the ThemeIndex setting, so renumbering them changes which theme a saved setting
                // loads.
                if (Resources.Count == 0)
                {
                    Resources.Add(0, Dark());
                    Resources.Add(1, Light());
                    Resources.Add(2, Dark2());
                    Resources.Add(3, Light2());
                } 

                // Removes the pair merged by the previous call before adding the new one, so only
                // one theme's implicit styles are merged at a time. Remove matches by reference,
                // which works because the same instances are kept in CurrentlyLoaded.
                foreach (ResourceDictionary dictionary in CurrentlyLoaded)
                    App.Current.Resources.MergedDictionaries.Remove(dictionary);
                // theme must be 0 to 3; other values throw KeyNotFoundException here.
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
            /// <summary>
            /// Sums NumberOfCores over every Win32_Processor instance, so a machine with two
            /// processors reports both counts added together. Returns 0 when the query or a parse
            /// fails.
            /// </summary>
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
                            // Each ManagementObject is disposed as soon as its count is read.
                            using (item)
                                coreCount += int.Parse(item["NumberOfCores"].ToString());
                        }
                    }
                }
                catch { coreCount = 0; }
                return coreCount;
            }

            /// <summary>
            /// SetValue with RegistryValueKind.DWord converts these strings as decimal numbers, so
            /// "00000003" is stored as 3.
            /// </summary>
            public static readonly string High = "00000003";
            public static string Medium = "00000004";
            public static string Low = "00000005";

            /// <summary>
            /// Only the presence of the process's PerfOptions key is checked, not its value, so any
            /// priority counts as set. A registry error reads as not set.
            /// </summary>
            public static bool IsHighPrioritySet(string process)
            {
                try
                {
                    // process is the executable's file name, used as the subkey under Image File
                    // Execution Options.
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
                // Returns true without writing whenever a PerfOptions key already exists, so pri
                // takes effect only when no key is present.
                if (IsHighPrioritySet(process))
                    return true;
                // Writing under HKEY_LOCAL_MACHINE needs elevation. Without it, the user is told
                // and nothing is written.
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
                        // Makes sure both the process key and PerfOptions exist before PerfOptions
                        // is opened for writing.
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

                // Nothing to remove counts as success, and no admin check is made.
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
                        // Deletes the whole per-process key, not only PerfOptions, so any other
                        // values stored there for that executable go too. Passing false means no
                        // exception if the key has already vanished.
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
