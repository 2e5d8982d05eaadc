using Fallout4ConfigTool.Ini;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;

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
            public Process Process;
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
