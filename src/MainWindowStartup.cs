/*
 * Runs the main window's startup once its content has rendered, and undoes the tool's config edits
 * on cleanup. Startup sets the tooltip duration and the launcher-mode buttons, then works out the
 * user and install folders and saves the install folder to settings. On first run it backs up the
 * config files, stops if the install folder is missing, and otherwise reads every ini file into
 * the controls. It then handles the launcher prompts and auto-start, and clears `_starting` last.
 * CleanUp deletes the tool's custom ini files and strips the keys it added from the remaining
 * ones, clearing the read-only flag before each write.
 */
using System;
using Fallout4ConfigTool.Ini;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using static Fallout4ConfigTool.Tweaks;

using System.Reflection;
using Fallout4ConfigTool.Properties;
using Xceed.Wpf.Toolkit;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using FontFamily = System.Windows.Media.FontFamily;
using ListBox = System.Windows.Controls.ListBox;
using Orientation = System.Windows.Controls.Orientation;
using Size = System.Windows.Size;
using TextBox = System.Windows.Controls.TextBox;
using System.Windows.Threading;

namespace Fallout4ConfigTool {
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window {

        private void Window_ContentRendered(object sender, EventArgs e) {
            try {
                // OverrideMetadata throws if metadata for the same type was already overridden, so
                // the empty catch swallows that or any other error and startup carries on with the
                // default duration.
                ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject),
                        new FrameworkPropertyMetadata(Fallout4ConfigTool.Properties.Settings.Default.TooltipDuration));
            } catch {}

            log.Write("rendering window");
            
            // In launcher mode the button offers to restore the original launcher; otherwise the
            // background buttons are hidden because they only apply in launcher mode.
            if(_startedAsLauncher) {
                DefaultLauncher.Content = "Restore Original Launcher";
            }
            else {
                ChangeBackground.Visibility = Visibility.Hidden;
                ResetBackground.Visibility = Visibility.Hidden;
                DefaultLauncher.Content = "Set as the default Launcher";
            }

            // The install ini is removed on every startup, before any later step can read it.
            if (System.IO.File.Exists(_installIni)) {
                System.IO.File.Delete(_installIni);
            }
            
            // If the saved IniLocation is not an existing folder, the path falls back to "My
            // Games\Fallout4" under the user's Documents folder, for example
            // C:\Users\name\Documents\My Games\Fallout4.
            Fo4UserDir = !Directory.Exists(Fallout4ConfigTool.Properties.Settings.Default.IniLocation) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"My Games\Fallout4") : Fallout4ConfigTool.Properties.Settings.Default.IniLocation;
            
            if(_startedAsLauncher) {
                Play.Visibility = Visibility.Hidden;
            }

            Fo4InstallDir = GameInstallLocation();

            log.Write("obtained install dir");

            Fallout4ConfigTool.Properties.Settings.Default.GameInstalldir = Fo4InstallDir;
            Fallout4ConfigTool.Properties.Settings.Default.Save();
            
            // If the saved executable path no longer exists, it is reset to Fallout4.exe in the
            // install folder, so C:\Games\Game gives C:\Games\Game\Fallout4.exe.
            if (!File.Exists(Fallout4ConfigTool.Properties.Settings.Default.BinaryToRun)) {
                Fallout4ConfigTool.Properties.Settings.Default.BinaryToRun = Path.Combine(Fo4InstallDir, "Fallout4.exe");
            }

            BinaryToRun = Fallout4ConfigTool.Properties.Settings.Default.BinaryToRun;
             
            ResControlGrid.IsEnabled = false;
            SetINIReadOnly.IsChecked = Fallout4ConfigTool.Properties.Settings.Default.INI_ReadOnly;
            CloseWhenPlayIsPressed.IsChecked = Fallout4ConfigTool.Properties.Settings.Default.CloseWhenPlay;
            ShowSaveCompleteMsg.IsChecked = Fallout4ConfigTool.Properties.Settings.Default.ShowSaveCompleted;
            OverwritePrefs.IsChecked = Fallout4ConfigTool.Properties.Settings.Default.OverwritePrefs;
            TooltipDuration.Text = Fallout4ConfigTool.Properties.Settings.Default.TooltipDuration.ToString();
            InvalidateArchivesWarning.IsChecked = Fallout4ConfigTool.Properties.Settings.Default.InvalidateArchivesWarning;

            // The backup runs only when the backup folder is missing, so later startups keep the
            // first copies and never refresh them.
            if (!Directory.Exists(Fo4BackupDir)) {
                log.Write("creating backup dir");
                Directory.CreateDirectory(Fo4BackupDir);
                var files = new[] { _fo4IniPath, _fo4PrefsPath, _fo4CustomIniPath, _fo4GameDirPrefIniPath };
                foreach (var file in files.Where(System.IO.File.Exists)) {
                    try {
                        var fn = Path.GetFileName(file);
                        var newfn = Path.Combine(Fo4BackupDir, fn);
                        // When two source files share a file name, the second is stored as "2-"
                        // plus that name; a third file with the same name would overwrite the "2-"
                        // copy, because Copy is called with overwrite set to true.
                        if (System.IO.File.Exists(newfn)) {
                            newfn = newfn.Replace(fn, "2-" + fn);
                        }
                        System.IO.File.Copy(file, newfn, true);
                    } catch {
                        System.Windows.MessageBox.Show(this,
                            "Error backing up one of your configuration files.", "Error!");
                    }
                }             
            }
            // Returning here skips reading the ini files, CreateIniDictionary and the reset of
            // `_starting`; the message also covers a null or empty path.
            if (!Directory.Exists(Fo4InstallDir)) {
                System.Windows.MessageBox.Show("Your fallout 4 install directory is missing! Are you sure you installed it?? Path checked: " + (string.IsNullOrEmpty(Fo4InstallDir) ? "Path is Empty!" : Fo4InstallDir),
                    "Installation Dir not found!");
                base.Close();
                return;
            }
            log.Write("setting field tags");
            // SetTags runs before ReadAll so that the fields are tagged before ReadAll is called.
            SetTags();
  
            // Force read on load
            log.Write("reading all ini files now");
            ReadAll(true);
            Overlay.Visibility = Visibility.Hidden;
            CoreCounter.Text = $"Your Machine has {CPU.CoreCount()} cores";

            if (!_startedAsLauncher) {
                // The flag is set and saved before the prompt is shown, so the offer appears only
                // once, whatever the user answers.
                if (!Fallout4ConfigTool.Properties.Settings.Default.NewFeatureSeen) {
                    Fallout4ConfigTool.Properties.Settings.Default.NewFeatureSeen = true;
                    Fallout4ConfigTool.Properties.Settings.Default.Save();
                    if (System.Windows.MessageBox.Show("I have added a new feature to set this as your default launcher instead of using the one included with Fallout 4."+
                    	" Would you like to try it out?\n\n TIP: If you do not like the change, Open your new launcher via \"Fallout 4\" in steam and go to"+
                    	" settings > Settings > Restore Original Launcher", "New Feature available!",
                        MessageBoxButton.YesNo) == MessageBoxResult.Yes) {
                        ToggleLauncher();
                    }
                }
                else {
                    var launcher = Path.Combine(Fo4InstallDir, "Fallout4Launcher.exe");
                    if (System.IO.File.Exists(launcher)) {
                        try {
                            // A missing launcher skips this check, and any error from reading its
                            // version info or toggling the launcher is shown as a message instead
                            // of ending startup.
                            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(launcher);
                            // Only a launcher stamped "Telsalor" is one installed by this tool;
                            // the game's own launcher is left alone.
                            if (fileVersionInfo.CompanyName == "Telsalor" && CompareVersions(
                                Assembly.GetExecutingAssembly().GetName().Version.ToString(), fileVersionInfo.FileVersion)
                                ) {

                                // The update prompt appears only for a launcher whose company name
                                // marks it as installed by this tool, and only when
                                // CompareVersions returns true for the running assembly's version
                                // against the launcher's file version.
                                MessageBoxResult updateLauncher = System.Windows.MessageBox.Show("You've updated to the latest Config tool"
                                    + " but your launcher is out of date. Press Yes to update or press No to revert back to"
                                    + " the original launcher", "Old launcher detected",
                                    MessageBoxButton.YesNo);
                                // Answering No sets `_startedAsLauncher` to true and Yes leaves it
                                // false, and ToggleLauncher is called in both cases.
                                _startedAsLauncher = updateLauncher == MessageBoxResult.No;
                                ToggleLauncher();
                            }
                        } catch (Exception ex) {
                            System.Windows.MessageBox.Show(this, ex.Message, "Error!");
                        }

                    }
                }
                // Auto-start minimises the window, launches the game and closes the window; with
                // no return after Close, CreateIniDictionary and the reset of `_starting` still
                // run.
                if (NewMainWindow.AutoStart) {
                    WindowState = WindowState.Minimized;
                    NewMainWindow.PlayFallout(Fo4InstallDir, true);
                    base.Close();
                }
            }
            CreateIniDictionary();
            _starting = false;
        }

        /// <summary>
        /// Deletes the custom ini files, strips the tool's keys from the preference files and the
        /// main ini, and marks the edited files read-only again.
        /// </summary>
        private void CleanUp() {
            log.Write("cleaning up");
            //remove the pref and config files stuff added by this config tool
            if (System.IO.File.Exists(_fo4CustomPrefIniPath)) {
                RemoveReadOnly(_fo4CustomPrefIniPath);
                System.IO.File.Delete(_fo4CustomPrefIniPath);
            }

            // The custom config is deleted only if its file exists; its read-only flag is cleared
            // first so that the delete can go through.
            foreach (IniFile cfg in new[] { Fo4Customcfg }.Where(cfg => System.IO.File.Exists(cfg.Path))) {
                RemoveReadOnly(cfg.Path);
                System.IO.File.Delete(cfg.Path);
            }

            // These preference files get no existence check, and each is set read-only again after
            // the keys are removed, whatever the INI_ReadOnly setting says.
            foreach (IniFile cfg in new[] {Fo4Prefcfg, Fo4GameDirPrefCfg}) {
                RemoveReadOnly(cfg.Path);
                cfg.DeleteValue("General", "fDefaultFOV");
                cfg.DeleteValue("General", "fGamepadHeadingSensitivity");
                cfg.DeleteValue("Display", "bNvGodraysEnable");
                cfg.DeleteValue("Display", "fDefault1stPersonFOV");
                cfg.DeleteValue("Display", "fDefaultWorldFOV");
                cfg.DeleteValue("Display", "iShadowMapResolutionPrimary");
                cfg.DeleteValue("Display", "bLensFlare");
                cfg.DeleteValue("Display", "bScreenSpaceReflections");
                cfg.DeleteValue("Display", "bMBEnable");
                cfg.DeleteValue("General", "bAllowConsole");
                SetReadOnly(cfg.Path);
            }

            foreach (IniFile cfg in new[] { Fo4Cfg }) {
                RemoveReadOnly(cfg.Path);
                // The array holds only Fo4Cfg, so this test always passes; the two FOV keys under
                // Interface are reset to 70 and 80, while the Display FOV keys are deleted from
                // the preference files above.
                if (cfg.Path == Fo4Cfg.Path) {
                    Fo4Cfg.WriteValue("Interface", "fDefaultWorldFOV", "70");
                    Fo4Cfg.WriteValue("Interface", "fDefault1stPersonFOV", "80");
                }
                // The key names are matched exactly as written, including the ones that contain a
                // colon or a space.
                cfg.DeleteValue("Display", "fSunUpdateThreshold:Display");
                cfg.DeleteValue("Display", "sAntiAliasing");
                cfg.DeleteValue("Display", "iMaxAnisotropy");
                cfg.DeleteValue("Camera", "f1rdPersonAimFOV");
                cfg.DeleteValue("Display", "iSize W");
                cfg.DeleteValue("Display", "iSize H");
                cfg.DeleteValue("General", "sMainMenuMovieIntro");
                cfg.DeleteValue("Display", "bVolumetricLightingEnable");
                cfg.DeleteValue("Display", "bTopMostWindow");
                cfg.DeleteValue("Display", "bMaximizeWindow");
                cfg.DeleteValue("Display", "bBorderless");
                cfg.DeleteValue("Display", "bFull Screen");
                cfg.DeleteValue("Display", "iShadowMapResolution");
                cfg.DeleteValue("Display", "iShadowMapResolutionPrimary");
                cfg.DeleteValue("Pipboy", "fPipboyEffectColorR");
                cfg.DeleteValue("Pipboy", "fPipboyEffectColorB");
                cfg.DeleteValue("Pipboy", "fPipboyEffectColorG");
                cfg.DeleteValue("Controls", "bGamePadRumble");
                // The main ini is marked read-only at the end, just like the preference files.
                SetReadOnly(cfg.Path);
            }
        }
    }
}
