/*
 * Holds the main window's shared configuration state and its startup logic. Assigning Fo4UserDir
 * derives the backup folder, the save folder and the ini paths inside that folder, and opens
 * IniFile objects for three of them. Assigning Fo4InstallDir does the same for the install-folder
 * prefs ini and the autoexec path, so both setters must run before those fields are read.
 * GameInstallLocation finds the game folder by trying the saved setting, then the registry, then
 * the working directory, then the user. The constructor upgrades settings, hooks the crash
 * handler, builds the UI and restores the window position clamped to the primary screen.
 */
using Fallout4ConfigTool.Classes;
using Fallout4ConfigTool.Ini;
using Fallout4ConfigTool.Properties;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Fallout4ConfigTool
{
    public partial class MainWindow : Window
    {
        private WindowResizer windowResizer;
        private static string _userdir;
        public static string Fo4UserDir
        {
            get { return _userdir; }
            set
            {
                _userdir = value;
                // Every derived path and IniFile follows the new folder, so setting this again
                // replaces all of them; _fo4CustomPrefIniPath gets a path here but no IniFile.
                Fo4BackupDir = Path.Combine(value, @"backupcfgs");
                Fo4SaveDir = Path.Combine(value, "Saves");
                _fo4IniPath = Path.Combine(value, @"Fallout4.ini");
                _fo4CustomIniPath = Path.Combine(value, @"Fallout4Custom.ini");
                _fo4PrefsPath = Path.Combine(value, @"Fallout4Prefs.ini");
                _fo4CustomPrefIniPath = Path.Combine(value, @"Fallout4Prefs_Custom.ini");
                // These IniFile objects are built from the paths just computed, so they must come
                // after those assignments.
                Fo4Cfg = new IniFile(_fo4IniPath);
                Fo4Customcfg = new IniFile(_fo4CustomIniPath);
                Fo4Prefcfg = new IniFile(_fo4PrefsPath);
            }
        }
        public static string Fo4BackupDir;
        public static string Fo4SaveDir;
        private static string _installdir;
        private static string _fo4IniPath;
        private static string _fo4GameDirPrefIniPath;
        private static string _fo4CustomIniPath;
        private static string _fo4PrefsPath;
        private static string _fo4CustomPrefIniPath;
        private static string _autoExecFile;
        private static string Fo4InstallDir
        {
            get { return _installdir; }
            set
            {
                _installdir = value;
                // This prefs ini lives in a subfolder of the install folder, separate from the one
                // in the user folder.
                _fo4GameDirPrefIniPath = Path.Combine(value, @"Fallout4\Fallout4Prefs.ini");
                Fo4GameDirPrefCfg = new IniFile(_fo4GameDirPrefIniPath);
                _autoExecFile = Path.Combine(value, @"AutoExec.txt");
            }
        }
        public static IniFile Fo4Cfg;
        public static IniFile Fo4Customcfg;
        public static IniFile Fo4Prefcfg;
        public static IniFile Fo4GameDirPrefCfg;
        private string _binaryToRun;
        private OpenFileDialog FileBrowser = new OpenFileDialog();
        private TextBox[] _thirdPersonCamera;
        private static List<ItemInfo> _itemList;
        /// <summary>
        /// True when the running executable's path, lowercased, ends with the launcher's file name,
        /// so the tool can tell it was started in the launcher's place.
        /// </summary>
        private bool _startedAsLauncher = Process.GetCurrentProcess().MainModule.FileName.ToLower().EndsWith("fallout4launcher.exe");
        private bool _ignoreColorChange = true;

        private Dictionary<string, List<IniFile>> _iniDictionary = new Dictionary<string, List<IniFile>>();
        private bool _changesWereMadeOnMain;
        private bool _onMainTab = true;
        private int _currentTabIndex;
        private bool _starting = true;

        public static string GameInstallLocation()
        {
            log.Write("getting install dir");
            var installLocation = string.Empty;
            // The saved setting wins only if the game executable really exists there; otherwise
            // the lookup falls through to the next source.
            if (!string.IsNullOrEmpty(Settings.Default.GameInstalldir) && File.Exists(Path.Combine(Settings.Default.GameInstalldir, "Fallout4.exe")))
                return Settings.Default.GameInstalldir;

            // Opens the uninstall key read-only in the 32-bit registry view; a missing key leaves
            // installLocation empty, and the check below then rejects it.
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Steam App 377160", false))
            {
                if (key != null)
                    installLocation = key.GetValue("InstallLocation", "").ToString();
                if (!string.IsNullOrWhiteSpace(installLocation) && File.Exists(Path.Combine(installLocation, "Fallout4.exe")))
                    return installLocation;
            }

            // Covers the tool being run from inside the game folder itself.
            if (File.Exists(Path.Combine(Environment.CurrentDirectory, "Fallout4.exe")))
                return Environment.CurrentDirectory;

            var dialog = new OpenFileDialog
            {
                DefaultExt = "exe",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                Filter = "Fallout4 Game|Fallout4.exe"
            };
            // Last resort: the user picks the executable, and cancelling yields an empty string.
            MessageBox.Show(@"Unable to detect Game Install directory. Press OK and choose a location.", @"Error!");
            if (dialog.ShowDialog() == true)
                return Path.GetDirectoryName(dialog.FileName);
            return string.Empty;
        }

        public MainWindow()
        {
            // Upgrade copies settings from the previous application version; clearing and saving
            // the flag makes this happen only once per version.
            if (Settings.Default.Update)
            {
                Settings.Default.Upgrade();
                Settings.Default.Update = false;
                Settings.Default.Save();
            }
            log.Write("cfg tool started");
            // Registered before the UI is built, so a crash in any later code shows a message box.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            try {
                InitializeComponent();
                ThemeSwitcher.SelectedIndex = Settings.Default.ThemeIndex;//load previously saved theme
                Title = string.Format(@"Fallout 4 Tweaker v{0} by Telsalor", Assembly.GetEntryAssembly().GetName().Version);
                TitleName.Text = Title;
                WaitingLabel.Text = @"Loading settings... Please wait";
                // The overlay with the waiting text covers the window while settings load.
                Overlay.Visibility = Visibility.Visible;
                windowResizer = new WindowResizer(this);
                SetWindowPos();
                log.Write("initialized cfg tool");
            }
            catch(Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }

        private void SetWindowPos()
        {
            try
            {
                
                // Size is clamped first so the position checks below use the final size. Example:
                // screen height 1080, Height 800, Top 900: 900 + 400 > 1080, so Top becomes 280.
                if (Settings.Default.Height > SystemParameters.PrimaryScreenHeight)
                    Settings.Default.Height = SystemParameters.PrimaryScreenHeight;

                if (Settings.Default.Width > SystemParameters.PrimaryScreenWidth)
                    Settings.Default.Width = SystemParameters.PrimaryScreenWidth;

                if (Settings.Default.Top+(Settings.Default.Height/2) > SystemParameters.PrimaryScreenHeight)
                    Settings.Default.Top = SystemParameters.PrimaryScreenHeight - Settings.Default.Height;

                if (Settings.Default.Left+(Settings.Default.Width/2) > SystemParameters.PrimaryScreenWidth)
                    Settings.Default.Left = SystemParameters.PrimaryScreenWidth - Settings.Default.Width;

                // Pulls the top-left corner back onto the screen after the shifts above.
                if (Settings.Default.Top < 0)
                    Settings.Default.Top = 0;

                if (Settings.Default.Left < 0)
                    Settings.Default.Left = 0;

                // The corrected values are saved so the next start reads them.
                Settings.Default.Save();

                Top = Settings.Default.Top;
                Left = Settings.Default.Left;
                // The saved size can only enlarge the window; a smaller saved size keeps the
                // window's current Height or Width.
                if (Settings.Default.Height > Height)
                    Height = Settings.Default.Height;
                if (Settings.Default.Width > Width)
                    Width = Settings.Default.Width;
            }
            catch { } // In case the settings are corrupt..don't crash the program
        }

        /// <summary>
        /// Handles any exception that reaches the app domain uncaught.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MessageBox.Show(string.Format(@"Unexpected Crash! Try running as administrator: {0}", e.ExceptionObject.ToString()), @"Crash!!");
        }
    }
}
