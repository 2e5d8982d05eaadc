/*
 * Loads Fallout 4 INI settings into the window's controls, writes them back, and adds file
 * browsing, backup restore and external-process helpers. ReadAll walks the logical tree for
 * controls whose Tag holds a ConfigData and fills each one from the file, section and key it
 * names. SaveAll walks the same tree and writes each control's value to every file in its
 * ConfigData, after a fixed set of hand-coded tweaks has run. Saving clears the read-only
 * attribute on the four config paths first and sets it again afterwards only when the INI_ReadOnly
 * setting is on. The launcher and the editors run on a BackgroundWorker that waits for the process
 * to exit; a shared completion handler then hides the overlay and rereads everything, so the form
 * shows edits made outside it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Fallout4ConfigTool.Ini;
using System.Management;

namespace Fallout4ConfigTool
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Resolves the game executable in three steps: the stored path if it is non-blank and
        /// exists on disk, else Fallout4.exe inside Fo4InstallDir if that exists, else the stored
        /// value unchanged. The last case can return a missing path, null or blank, so callers must
        /// not assume the file exists.
        /// </summary>
        public String BinaryToRun
        {
            get
            {
                // IsNullOrWhiteSpace is checked first so File.Exists never sees a blank path.
                if (!string.IsNullOrWhiteSpace(_binaryToRun) && File.Exists(_binaryToRun))
                {
                    return _binaryToRun;
                }
                else if (File.Exists(Path.Combine(Fo4InstallDir, "Fallout4.exe")))
                {
                    return Path.Combine(Fo4InstallDir, "Fallout4.exe");
                }
                return _binaryToRun;
            }
            set
            {
                _binaryToRun = value;
            }
       }
        /// <summary>
        /// Copies every INI value into the UI. clearFilter also resets the filter box and reruns
        /// ParseXml; the background-worker completion handler and RestoreBackup use the default of
        /// true.
        /// </summary>
        void ReadAll(bool clearFilter = true)
        {
            // The camera-control array is built once, on the first load, and reused on later
            // reloads.
            if (_thirdPersonCamera == null || _thirdPersonCamera.Length == 0)
            {
                _thirdPersonCamera = new[] { fVanityModeMinDist, fVanityModeMaxDist, fPitchZoomOutMaxDist, fMouseWheelZoomSpeed, fMouseWheelZoomIncrement, fOverShoulderMeleeCombatPosX, fOverShoulderMeleeCombatAddY, fOverShoulderMeleeCombatPosZ, fOverShoulderCombatPosX, fOverShoulderCombatAddY, fOverShoulderCombatPosZ, fOverShoulderPosX, fOverShoulderPosZ };
            }
            // Reset first and assigned from the file near the end, so the box holds a definite
            // value even while the generic loop below runs.
            InvalidateArchives.IsChecked = false;
            // Raised while controls are filled programmatically and lowered at the end of the
            // method.
            _ignoreColorChange = true;
            GameBinaryFile.ToolTip = BinaryToRun;
            GameBinaryFile.Text = BinaryToRun;
            GameLocation.Text = Fo4InstallDir;
            GameLocation.ToolTip = Fo4InstallDir;
            Location.Text = Fo4UserDir;
            Location.ToolTip = Fo4UserDir;
            // Reads the priority state from the OS-level setting for the process name, not from an
            // INI file.
            HighPriority.IsChecked = Tweaks.CPU.IsHighPrioritySet("Fallout4.exe");            
            // Integer division turns the stored distance into a multiple of 1200. For example,
            // 3600 shows as "3", 2000 shows as "1" (the remainder is dropped), and a missing key
            // falls back to 1200 and shows "1".
            TexturePop.Text = (Fo4Cfg.GetInt("General", "iTextureUpgradeDistance1", 1200) / 1200).ToString();

            // Collects every Control at any depth under the window; only those tagged with
            // ConfigData are bound below.
            var logicalChildren = GetLogicalChildCollection<Control>(this);
            foreach (Control c in logicalChildren)
            {
                var configData = c.Tag as ConfigData;
                if (configData != null)
                {
                    // An out-of-range index is written back as 0 on the ConfigData itself, so the
                    // correction persists for later reads.
                    if (configData.IndexToReadFrom > configData.Files.Length - 1)
                        configData.IndexToReadFrom = 0; //fallback
                    if (configData.Checkbox)
                    {
                        // Reads from only one file (IndexToReadFrom) even though saving writes to
                        // all of them. With more than one key, only the first key is read. A
                        // checkbox default counts as true only when Default is exactly "1".
                        bool value = configData.Files[configData.IndexToReadFrom].GetBool(configData.Section, (configData.Keys.Length > 1 ? configData.Keys[0] : configData.Key), configData.Default == "1");
                        (c as ToggleButton).IsChecked = configData.InvertBool ? !value : value;
                    }
                    else if (configData.ComboBox)
                    {
                        (c as ComboBox).Text = configData.Files[configData.IndexToReadFrom].GetString(configData.Section, (configData.Keys.Length > 1 ? configData.Keys[0] : configData.Key), configData.Default);
                    }
                    else if (configData.Slider)
                    {
                        // The value is passed as a string; SetSlider is responsible for turning it
                        // into the slider's position.
                        SetSlider(configData.Files[configData.IndexToReadFrom].GetString(configData.Section, (configData.Keys.Length > 1 ? configData.Keys[0] : configData.Key), configData.Default), c as Slider);
                    }
                    else
                    {
                        (c as TextBox).Text = configData.Files[configData.IndexToReadFrom].GetString(configData.Section, (configData.Keys.Length > 1 ? configData.Keys[0] : configData.Key), configData.Default);
                    }
                }
            }

            // Stored as a fraction and shown as a percentage, for example 0.85 becomes "85".
            // ApplyOpacityConversion divides by 100 again on save.
            HUD_Opacity.Text = (Fo4Prefcfg.GetFloat("MAIN", "fHUDOpacity", 1.00f) * 100).ToString();

            EnableSection.IsChecked = Fallout4ConfigTool.Properties.Settings.Default.EnableResPanel;
            // Depends on ShadowResolution having been filled by the loop above, so this line must
            // stay after it.
            EnableShadows.IsChecked = ShadowResolution.Text != "-1";
            // The box is checked only when the startup command exactly matches the string that
            // ApplyConsoleCommands writes.
            ConsoleCommands.IsChecked = Fo4Cfg.GetString("General", "sStartingConsoleCommand", String.Empty) == "bat AutoExec";

            InvalidateArchives.IsChecked = Fo4Cfg.GetBool("Archive", "bInvalidateOlderFiles", false);

            // A nullable bool: the expression is true only when VolumetricLighting is explicitly
            // unchecked, not when it is indeterminate.
            if ((!VolumetricLighting.IsChecked) ?? false)
            {
                GodRayGrid.IsEnabled = false;
                // Forces the god-ray quality to "-1" in the UI, so the next save writes that value
                // through the generic loop.
                GodRayQuality.Text = "-1";
            }

            if (clearFilter)
            {
                FilterInput.Clear();
                ParseXml();
            }
            _ignoreColorChange = false;
        }

        /// <summary>
        /// Runs the one-time cleanup prompt and the archive warning, unlocks files, applies the
        /// special-case tweaks, writes every tagged control, then relocks. Returning at the archive
        /// warning skips all writes and leaves file attributes untouched.
        /// </summary>
        private void SaveAll()
        {
            // The prompt appears only if a leftover key is found and it has never been shown. The
            // sentinel default "nothere" tells an absent key apart from any real value.
            if (!Fallout4ConfigTool.Properties.Settings.Default.CleanPromptShown && Fo4Prefcfg.GetString("Display", "fDefaultWorldFOV", "nothere") != "nothere")
            {
                // The flag is saved before the dialog opens, so the prompt never repeats whatever
                // the user answers.
                Fallout4ConfigTool.Properties.Settings.Default.CleanPromptShown = true;
                Fallout4ConfigTool.Properties.Settings.Default.Save();
                MessageBoxResult val = MessageBox.Show("It's detected that you have some old INI settings created by this tool that are no longer needed. Its highly recommended you press YES to perform an automatic cleanup.\n\nThis message will only show once, so if you press no, you will have to go into settings and press 'cleanup ini' yourself.", "Old INI settings Detected", MessageBoxButton.YesNo);
                if (val == MessageBoxResult.Yes)
                {
                    CleanUp();
                }
            }

            if (Fallout4ConfigTool.Properties.Settings.Default.InvalidateArchivesWarning)
            {
                // True only when the box is explicitly unchecked; an indeterminate state does not
                // trigger the warning.
                if (!(InvalidateArchives.IsChecked) ?? false)
                {
                    var result = MessageBox.Show("Warning, you do not have invalidate archives selected on the Tweaks tab. You need this enabled if you want to use mods. \n\nPress YES to cancel saving and return to the Configuration tool \nor\npress NO to continue anyway. You can turn this warning off in the settings tab.", "Invalidate Archives is disabled", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        return; //cancel save              
                    }
                }
            }


            // The same four paths are unlocked here and relocked at the end, so writes succeed
            // even when the read-only option is on.
            var filesToUnlock = new[] { _fo4CustomIniPath, _fo4PrefsPath, _fo4IniPath, _fo4GameDirPrefIniPath };
            foreach (var file in filesToUnlock)
            {
                RemoveReadOnly(file);
            }

            // These tweaks run before the generic loop. A tagged control bound to the same key
            // would therefore override them.
            FixIniSpellingErrors();
            ApplyIntroVideoFix();
            ApplyPriorityMode();
            ApplyOpacityConversion();
            ApplyPipBoyScanLines();
            ApplyConsoleCommands();

            var logicalChildren = GetLogicalChildCollection<Control>(this);
            foreach (Control c in logicalChildren)
            {
                var configData = c.Tag as ConfigData;
                if (configData != null)
                {
                    // A single Key is the fallback. Any non-empty Keys array replaces it, and the
                    // value is written under every listed key.
                    var keyList = new[] { configData.Key };
                    if (configData.Keys.Length > 0)
                        keyList = configData.Keys;

                    // Every file in Files gets the value, unlike ReadAll, which reads only from
                    // IndexToReadFrom.
                    foreach (var iniFile in configData.Files)
                    {
                        if (configData.Checkbox)
                        {
                            bool value = (c as ToggleButton).IsChecked ?? false;
                            // From here on, value is the inverted form that is stored in the file.
                            value = configData.InvertBool ? !value : value;
                            foreach (string key in keyList)
                            {
                                if (configData.DeleteIfZero)
                                {
                                    // Applying the inversion a second time gives back the
                                    // control's raw checked state, so DeleteState is matched
                                    // against what the user sees, not the stored value.
                                    if (configData.DeleteState == (configData.InvertBool ? !value : value)) //we have reached the delete setting
                                    {
                                        iniFile.DeleteValue(configData.Section, key);
                                        // Skips the write for this key only; the other keys in
                                        // keyList are still processed.
                                        continue;
                                    }
                                }
                                iniFile.WriteValue(configData.Section, key, value);
                            }
                        }
                        else if (configData.ComboBox || configData.Slider)
                        {
                            // Slider values go through double.ToString, so a fractional position
                            // is written with full precision under the current culture.
                            string newValue = configData.ComboBox ? ((c as ComboBox).Text) : ((c as Slider).Value.ToString());
                            foreach (string key in keyList)
                            {
                                // Deletion uses an exact string match with DeleteValue. For
                                // example, "0.0" does not match a DeleteValue of "0" and gets
                                // written instead.
                                if (configData.DeleteIfZero && newValue == configData.DeleteValue)
                                {
                                    iniFile.DeleteValue(configData.Section, key);
                                }
                                else
                                {
                                    iniFile.WriteValue(configData.Section, key, newValue);
                                }
                            }
                        }

                        else
                        {
                            string newValue = (c as TextBox).Text;
                            foreach (string key in keyList)
                            {
                                if (configData.DeleteIfZero && newValue == configData.DeleteValue)
                                {
                                    iniFile.DeleteValue(configData.Section, key);
                                }
                                else
                                {
                                    iniFile.WriteValue(configData.Section, key, newValue);
                                }
                            }
                        }
                    }

                }
            }

            // SetReadOnly does nothing unless the INI_ReadOnly setting is on, so files stay
            // writable when that option is off.
            foreach (var file in filesToUnlock)
            {
                SetReadOnly(file);
            }
        }

        private void ApplyConsoleCommands()
        {
            // Writes the batch command when checked and passes null otherwise; what WriteValue
            // does with null is up to the INI class.
            Fo4Cfg.WriteValue("General", "sStartingConsoleCommand", (ConsoleCommands.IsChecked ?? false) ? "bat AutoExec" : null);
        }

        /// <summary>
        /// Checked: writes both pitch ratios as 1.0000. Unchecked: deletes them so the game's own
        /// defaults apply.
        /// </summary>
        private void FixMouseSensitivity()
        {
            if (FixSensitivity.IsChecked ?? false)
            {
                Fo4Cfg.WriteValue("Controls", "fIronSightsPitchSpeedRatio", "1.0000");
                Fo4Cfg.WriteValue("Controls", "fPitchSpeedRatio", "1.0000");
                return;
            }
            Fo4Cfg.DeleteValue("Controls", "fIronSightsPitchSpeedRatio");
            Fo4Cfg.DeleteValue("Controls", "fPitchSpeedRatio");
        }

        private void FixIniSpellingErrors()
        {
            // The sentinel default tells whether the misspelled key exists. When it is absent, the
            // file is left unread and unwritten.
            if(Fo4Cfg.GetString("Interface", "fSafeZoneYWid", "bullshittery") == "bullshittery")
            {
                return;
            }
            // Edits the raw text of Fo4Cfg's file directly instead of going through the INI API.
            var lines = File.ReadAllLines(Fo4Cfg.Path);

            // Scans from the last line backwards and renames only the first match it finds, which
            // is the last occurrence in the file.
            for(int i=lines.Length-1;i>=0;i--)
            {
                if (lines[i].StartsWith("fSafeZoneYWid="))
                {
                    lines[i] = lines[i].Replace("fSafeZoneYWid=", "fSafeZoneYWide=");
                    break;
                }
            }

            // Rewrites the whole file. Any other lines are kept as they were, including any other
            // occurrences of the misspelled key.
            File.WriteAllLines(Fo4Cfg.Path, lines);
        }

        private void ApplyPipBoyScanLines()
        {
            // Both the user prefs file and the game-directory prefs file receive identical
            // changes.
            foreach (var ini in new[] { Fo4Prefcfg, Fo4GameDirPrefCfg })
            {
                // Overrides are written only when the box is explicitly unchecked. When it is
                // checked or indeterminate, the keys are deleted instead.
                if ((!DisableScanlines.IsChecked) ?? false)
                {
                    ini.WriteValue("Pipboy", "fBlurIntensityPipboy", "0.00");
                    ini.WriteValue("Pipboy", "fScanlineScalePipboy", false);
                    ini.WriteValue("Pipboy", "bEnableFlickerPipboy", false);
                    ini.WriteValue("Pipboy", "bUsePipboyMode", true);
                    ini.WriteValue("InterfaceFX", "bEnableFlickerMenus", false);
                    ini.WriteValue("InterfaceFX", "bEnableScanlinesMenus", false);
                    ini.WriteValue("InterfaceFX", "bEnableScanlinesPipboy", false);
                    ini.WriteValue("InterfaceFX", "fBlurRadiusMenus", "0.0000");
                    ini.WriteValue("InterfaceFX", "bUseImageSpaceMenuFX", false);
                    ini.WriteValue("InterfaceFX", "fBlurIntensityHUD", "0.0000");
                    ini.WriteValue("InterfaceFX", "fBlurRadiusHUD", "0.0000");
                    ini.WriteValue("InterfaceFX", "fScanlineFrequencyHUD", "0.0000");
                }
                else
                {
                    // The delete branch also removes fBlurRadiusPipboy, which the write branch
                    // never writes.
                    ini.DeleteValue("Pipboy", "fBlurRadiusPipboy");
                    ini.DeleteValue("Pipboy", "fBlurIntensityPipboy");
                    ini.DeleteValue("Pipboy", "fScanlineScalePipboy");
                    ini.DeleteValue("Pipboy", "bEnableFlickerPipboy");
                    ini.DeleteValue("Pipboy", "bUsePipboyMode");
                    ini.DeleteValue("InterfaceFX", "bEnableFlickerMenus");
                    ini.DeleteValue("InterfaceFX", "bEnableScanlinesMenus");
                    ini.DeleteValue("InterfaceFX", "bEnableScanlinesPipboy");
                    ini.DeleteValue("InterfaceFX", "fBlurRadiusMenus");
                    ini.DeleteValue("InterfaceFX", "bUseImageSpaceMenuFX");
                    ini.DeleteValue("InterfaceFX", "fBlurIntensityHUD");
                    ini.DeleteValue("InterfaceFX", "fBlurRadiusHUD");
                    ini.DeleteValue("InterfaceFX", "fScanlineFrequencyHUD");
                }
            }
        }

        /// <summary>
        /// Checked: lists every resource directory. Unchecked: writes "STRINGS\\" alone. The
        /// bEnableFileSelection flag follows the same state in both prefs files.
        /// </summary>
        void ApplyModSupport()
        {
            Fo4Cfg.WriteValue("Archive", "sResourceDataDirsFinal", (ModSupport.IsChecked ?? false) 
                ? "STRINGS\\, TEXTURES\\, MUSIC\\, SOUND\\, INTERFACE\\, MESHES\\, PROGRAMS\\, MATERIALS\\, LODSETTINGS\\, VIS\\, MISC\\, SCRIPTS\\, SHADERSFX\\, VIDEO\\" 
                : "STRINGS\\");

            foreach(var ini in new[] { Fo4Prefcfg, Fo4GameDirPrefCfg })
                    ini.WriteValue("Launcher", "bEnableFileSelection", ModSupport.IsChecked ?? false);               
        }

        /// <summary>
        /// Converts the percentage text back to a fraction, for example "85" becomes 0.85 and is
        /// written as "0.850". The same value goes to both prefs files.
        /// </summary>
        private void ApplyOpacityConversion()
        {
            // If TryParse fails, it sets val to 0, so the stored opacity becomes 0.000.
            float val;
            Single.TryParse(HUD_Opacity.Text, out val);
            val /= 100;
            Fo4Prefcfg.WriteValue("MAIN", "fHUDOpacity", val.ToString("0.000"));
            Fo4GameDirPrefCfg.WriteValue("MAIN", "fHUDOpacity", val.ToString("0.000"));
        }

        /// <summary>
        /// Changes the OS-level priority setting for the process name instead of an INI key;
        /// unchecking calls RevertPriorities.
        /// </summary>
        private void ApplyPriorityMode()
        {
            if(HighPriority.IsChecked ?? false)
            {
                Tweaks.CPU.SetPriority("Fallout4.exe", Tweaks.CPU.High);
            }
            else
            {
                Tweaks.CPU.RevertPriorities("Fallout4.exe");
            }
        }

        private void ApplyIntroVideoFix()
        {
            // When the box is checked, the three keys are deleted. Otherwise a blank movie name,
            // zero alternate-intro chance and a one-unit skip delay are written.
            if(IntroVideo_disable.IsChecked ?? false)
            {
                Fo4Cfg.DeleteValue("General", "sIntroMovie");
                Fo4Cfg.DeleteValue("General", "fChancesToPlayAlternateIntro");
                Fo4Cfg.DeleteValue("General", "uMainMenuDelayBeforeAllowSkip");
            }
            else
            {
                Fo4Cfg.WriteValue("General", "sIntroMovie", " ");
                Fo4Cfg.WriteValue("General", "fChancesToPlayAlternateIntro", "0");
                Fo4Cfg.WriteValue("General", "uMainMenuDelayBeforeAllowSkip", "1");
            }
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            ReadAll(true);
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // The user setting decides whether PressedSave shows the success dialog.
            PressedSave(Fallout4ConfigTool.Properties.Settings.Default.ShowSaveCompleted);
        }

        /// <summary>
        /// Checks for blank inputs, saves behind an overlay, then either reloads the form or, when
        /// started as the launcher, closes the window without reloading.
        /// </summary>
        void PressedSave(bool message)
        {
            //Look for any empty text boxes
            var textBoxes = GetLogicalChildCollection<TextBox>(this).Where(tb => tb.IsEnabled && string.IsNullOrEmpty(tb.Text));
            // Only enabled boxes count, and the filter box is exempt. The first other blank box
            // stops the save and is named in the message.
            foreach (TextBox textbox in textBoxes)
            {
                if (textbox.Name != "FilterInput")
                {
                    MessageBox.Show(this, String.Format("You left one or more of the values blank! {0} is blank", textbox.Name));
                    return;
                }
            }

            Overlay.Visibility = System.Windows.Visibility.Visible;
            WaitingLabel.Text = "Saving values.. please wait";
            // Lets the overlay and label render before the synchronous SaveAll blocks the UI
            // thread.
            DoEvents();

            SaveAll();

            Overlay.Visibility = System.Windows.Visibility.Hidden;
            if (!_startedAsLauncher)
            {
                if (message)
                {
                    MessageBox.Show(this, "Settings saved successfully!", "Success!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                // Rereading shows what actually landed in the files, including values that were
                // deleted or normalised.
                ReadAll(true);
                DoEvents();
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Rejects any typed text containing a character other than a digit or '-'; for example "5"
        /// passes and "." is blocked.
        /// </summary>
        private void FOV_Input_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex newRegex = new Regex("[^0-9-]+");
            e.Handled = newRegex.IsMatch(e.Text);
        }

        private void TextInput_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Allows only digits and '.', so negative values cannot be typed into these boxes.
            Regex newRegex = new Regex("[^0-9.]+");
            e.Handled = newRegex.IsMatch(e.Text);
        }

        /// <summary>
        /// Allows digits, '.' and '-'; the input is not otherwise validated as a number.
        /// </summary>
        private void TextInputNegative_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex newRegex = new Regex("[^0-9.-]+");
            e.Handled = newRegex.IsMatch(e.Text);
        }

        private void VPA_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex newRegex = new Regex("[^0-9.-]+");
            e.Handled = newRegex.IsMatch(e.Text);
        }

        private void Donate_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Hands a web address to the shell, which opens it in the default handler.
            Process.Start("https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=YOUR_BUTTON_ID");
        }

        private void EnableSection_Checked(object sender, RoutedEventArgs e)
        {
            // The checked state both enables the resolution grid and is saved, so ReadAll restores
            // it on the next load.
            ResControlGrid.IsEnabled = EnableSection.IsChecked ?? false;
            Fallout4ConfigTool.Properties.Settings.Default.EnableResPanel = EnableSection.IsChecked ?? false;
            Fallout4ConfigTool.Properties.Settings.Default.Save();
        }



        private void INIBrowse_Click(object sender, RoutedEventArgs e)
        {
            FileBrowser.DefaultExt = "ini";
            // Starts in the current INI folder if it exists, otherwise in the user's documents
            // folder.
            FileBrowser.InitialDirectory = Directory.Exists(Location.Text) ? Location.Text : Environment.GetFolderPath( Environment.SpecialFolder.Personal);
            // The filter accepts only files named Fallout4.ini; the folder containing the chosen
            // file becomes the INI location.
            FileBrowser.Filter = "Fallout4 Ini File|Fallout4.ini";

            // Show open file dialog box
            bool? result = FileBrowser.ShowDialog(this);

            if (!(result ?? false)) { return; }

            // The setting is saved first, then copied into Fo4UserDir. SetTags and ReadAll run
            // afterwards, with the new folder already in place.
            Fallout4ConfigTool.Properties.Settings.Default.IniLocation = Path.GetDirectoryName(FileBrowser.FileName);
            Fallout4ConfigTool.Properties.Settings.Default.Save();
            Fo4UserDir = Fallout4ConfigTool.Properties.Settings.Default.IniLocation;
            SetTags();
            ReadAll(true);
        }

        void BrowseGameDir_Click(object sender, RoutedEventArgs e)
        {
            ManualfindGameDir();
        }

        void Browse_Game_Binary_Click(object sender, RoutedEventArgs e)
        {
            ManualfindBinaryPath();
        }

        void ManualfindBinaryPath()
        {
            FileBrowser.DefaultExt = "exe";
            // Starts in the shown game folder if it exists, otherwise in the folder returned by
            // GameInstallLocation.
            FileBrowser.InitialDirectory = Directory.Exists(GameLocation.Text) ? GameLocation.Text : GameInstallLocation();
            FileBrowser.Filter = "Fallout 4 Executables|*.exe";

            // Show open file dialog box
            bool? result = FileBrowser.ShowDialog(this);

            if (!(result ?? false)) { return; }

            // The comparison is case-insensitive and only passes if the executable sits directly
            // in the install root; a subfolder counts as a mismatch.
            if (!string.Equals(Path.GetDirectoryName(FileBrowser.FileName), Fo4InstallDir, StringComparison.CurrentCultureIgnoreCase))
            {
                var dialogResult = MessageBox.Show("The Binary you selected is not in the root of your Fallout4 install directory and may not work. Are you sure you want to continue?", "Wrong directory!", MessageBoxButton.YesNo);
                // Anything other than Yes, including closing the dialog, cancels without saving
                // the path.
                if (dialogResult != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            // Stores the path both in the settings and in the property, so it survives restarts
            // and is used immediately.
            Fallout4ConfigTool.Properties.Settings.Default.BinaryToRun = FileBrowser.FileName;
            Fallout4ConfigTool.Properties.Settings.Default.Save();
            BinaryToRun = FileBrowser.FileName;
            ReadAll(true);
        }

        void ManualfindGameDir()
        {
            // Unlike the binary browser, this dialog sets no DefaultExt and falls back to Program
            // Files.
            FileBrowser.InitialDirectory = Directory.Exists(GameLocation.Text) ? GameLocation.Text : Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            FileBrowser.Filter = "Fallout4 Game|Fallout4.exe";

            // Show open file dialog box
            bool? result = FileBrowser.ShowDialog(this);

            if (!(result ?? false)) { return; }

            // The install directory is the folder that contains the selected Fallout4.exe.
            Fallout4ConfigTool.Properties.Settings.Default.GameInstalldir = Path.GetDirectoryName(FileBrowser.FileName);
            Fallout4ConfigTool.Properties.Settings.Default.Save();
            Fo4InstallDir = Fallout4ConfigTool.Properties.Settings.Default.GameInstalldir;
            SetTags();
            ReadAll(true);
        }

        private void SetINIReadOnly_Checked(object sender, RoutedEventArgs e)
        {
            // Only saves the preference; the file attributes change on the next save through
            // SetReadOnly.
            Fallout4ConfigTool.Properties.Settings.Default.INI_ReadOnly = SetINIReadOnly.IsChecked ?? false;
            Fallout4ConfigTool.Properties.Settings.Default.Save();
        }



        /// <summary>
        /// Unlocks the files so the launcher can write to them. Nothing in this path locks them
        /// again afterwards.
        /// </summary>
        private void EditLauncher_Click(object sender, RoutedEventArgs e)
        {
            RemoveReadOnlyOnAllCfgs();
            StartLauncherAsync();
        }

        private void RemoveReadOnlyOnAllCfgs()
        {
            var filesToUnlock = new[] { _fo4CustomIniPath, _fo4PrefsPath, _fo4IniPath, _fo4GameDirPrefIniPath };
            foreach (var file in filesToUnlock)
            {
                RemoveReadOnly(file);
            }
        }

        private void SetReadOnlyOnAllCfgs()
        {
            var filesToLock = new[] { _fo4CustomIniPath, _fo4PrefsPath, _fo4IniPath, _fo4GameDirPrefIniPath };
            foreach (var file in filesToLock)
            {
                SetReadOnly(file);
            }
        }

        void StartLauncherAsync()
        {
            // When this tool was started as the launcher, it runs the launcher renamed with the
            // _Original suffix instead.
            var file = Path.Combine(Fo4InstallDir, "Fallout4Launcher.exe");
            if (_startedAsLauncher)
            {
                // Replace changes every occurrence of the name anywhere in the path, not only the
                // file-name part.
                file = file.Replace("Fallout4Launcher.exe", "Fallout4Launcher_Original.exe");
            }

            if (File.Exists(file))
            {
                WaitingLabel.Text = "Waiting for launcher to close";
                Overlay.Visibility = System.Windows.Visibility.Visible;
                var bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(bw_DoWork);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                // The file path travels to bw_DoWork as e.Argument; the overlay stays up until
                // bw_RunWorkerCompleted hides it.
                bw.RunWorkerAsync(file);
            }
            else
            {
                MessageBox.Show(this, String.Format("Cannot locate {0}", file), "Fallout4Launcher Not found!");
            }
        }

        /// <summary>
        /// True only when v1 is strictly greater. For example, "1.10" against "1.2" is true because
        /// components compare numerically. new Version throws on strings it cannot parse.
        /// </summary>
        bool CompareVersions( string v1, string v2 )
        {
            return new Version(v1).CompareTo(new Version(v2)) > 0;
        }

        /// <summary>
        /// Shared by both workers. It hides the overlay, rereads every file so outside edits show
        /// up, and restores the window from a minimised or maximised state.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                Overlay.Visibility = System.Windows.Visibility.Hidden;
                ReadAll();
                this.WindowState = System.Windows.WindowState.Normal;
            }));
        }

        /// <summary>
        /// Runs on a pool thread and blocks until the started process exits. Errors are sent back
        /// to the UI thread for display because the message box needs the dispatcher.
        /// </summary>
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                using (Process proc = Process.Start(e.Argument.ToString()))
                    proc.WaitForExit();
            }
            catch (Exception ex)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                   {
                       MessageBox.Show(this, ex.ToString());
                   }));
            }
          
        }

        private void RestoreINI_Click(object sender, RoutedEventArgs e)
        {
            RestoreBackup();
        }

        /// <summary>
        /// Copies backups over the four live paths, unlocking each one first. A failure on one file
        /// is reported and the loop moves on to the next.
        /// </summary>
        private void RestoreBackup()
        {
            // With no backup folder, nothing is touched and no reread happens.
            if (!Directory.Exists(Fo4BackupDir))
            {
                MessageBox.Show(this, String.Format("Backup directory doesn't exist! Cannot restore from {0}", Fo4BackupDir), "No backup directory found");
                return;
            }

            var files = new[] { _fo4CustomIniPath, _fo4PrefsPath, _fo4IniPath, _fo4GameDirPrefIniPath };
            foreach (var s in files)
            {
                try
                {
                    RemoveReadOnly(s);
                    string nameOfFile = Path.GetFileName(s);
                    var backupFile = Path.Combine(Fo4BackupDir, nameOfFile);
                    // The game-directory prefs file first looks for a backup whose name has a "2-"
                    // prefix.
                    var backupGameFile = backupFile.Replace(nameOfFile, "2-" + nameOfFile);
                    if(s == _fo4GameDirPrefIniPath && File.Exists(backupGameFile))
                    {
                        File.Copy(backupGameFile, _fo4GameDirPrefIniPath, true);
                        // The continue skips the plain-named backup and the second unlock for this
                        // file.
                        continue;
                    }

                    // A missing backup leaves the live file as it is and gives no message.
                    if (File.Exists(backupFile))
                    {
                        File.Copy(backupFile, s, true);
                        RemoveReadOnly(s);
                    }

                }
                catch (Exception exec)
                {
                    MessageBox.Show(this, String.Format("Unable to restore a backup file: {0}{1}{2}", s, Environment.NewLine, exec.Message), "Error restoring backup");
                }
            }
            // Shown even if some files failed to restore; ReadAll then loads whatever the files
            // now contain.
            MessageBox.Show(this, "Backup Restoration Completed!");
            ReadAll();
        }

        private void CheckUpdates_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens a web page through the shell.
            Process.Start(@"http://www.nexusmods.com/fallout4/mods/102/?tab=2");
        }

        /// <summary>
        /// Returns every logical descendant of type T, at any depth, in depth-first pre-order.
        /// </summary>
        public static List<T> GetLogicalChildCollection<T>(object parent) where T : DependencyObject
        {
            List<T> logicalCollection = new List<T>();
            GetLogicalChildCollection(parent as DependencyObject, logicalCollection);
            return logicalCollection;
        }

        private static void GetLogicalChildCollection<T>(DependencyObject parent, List<T> logicalCollection) where T : DependencyObject
        {
            // Logical children can be plain objects such as string content; only DependencyObjects
            // are considered or searched further.
            System.Collections.IEnumerable children = LogicalTreeHelper.GetChildren(parent);
            foreach (object child in children)
            {
                if (child is DependencyObject)
                {
                    DependencyObject depChild = child as DependencyObject;
                    if (child is T)
                    {
                        logicalCollection.Add(child as T);
                    }
                    // The search continues below matches too, so nested controls of type T are all
                    // collected.
                    GetLogicalChildCollection(depChild, logicalCollection);
                }
            }
        }

        /// <summary>
        /// A synchronous Invoke at Background priority returns only after higher-priority work
        /// queued on the dispatcher, such as layout and rendering, has run, so pending visual
        /// changes appear.
        /// </summary>
        private void DoEvents()
        {
            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background,
                                                  new Action(delegate { }));
        }

        /// <summary>
        /// Does nothing for missing or already writable files and clears only the ReadOnly bit,
        /// keeping the other attributes.
        /// </summary>
        public static void RemoveReadOnly(string file)
        {
            if (!File.Exists(file))
                return;

            FileInfo fInfo = new FileInfo(file);
            if (!fInfo.IsReadOnly)
                return;

            // Reading the attributes and masking the bit out preserves flags such as Hidden or
            // Archive.
            File.SetAttributes(file, File.GetAttributes(file) & ~FileAttributes.ReadOnly);
        }

        /// <summary>
        /// Does nothing for missing files, when the INI_ReadOnly setting is off, or when the file
        /// is already read-only.
        /// </summary>
        public static void SetReadOnly(string file)
        {
            if (!File.Exists(file))
                return;
            if (!Fallout4ConfigTool.Properties.Settings.Default.INI_ReadOnly)
                return;
            FileInfo fInfo = new FileInfo(file);
            if (fInfo.IsReadOnly)
                return;

            FileAttributes currentAttributes = File.GetAttributes(file);
            currentAttributes |= FileAttributes.ReadOnly;
            File.SetAttributes(file, currentAttributes);
        }

        private void HighPriority_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Unlocks the files so the editors can save, then waits for them in the background.
        /// </summary>
        private void EditINIs_Click(object sender, RoutedEventArgs e)
        {
            RemoveReadOnlyOnAllCfgs();
            OpenConfigsAsync();
        }

        /// <summary>
        /// Null files is passed straight to cfgworker_DoWork. The shared completion handler rereads
        /// the INI files once the editors close.
        /// </summary>
        private void OpenConfigsAsync(System.Collections.IEnumerable files = null)
        {
            WaitingLabel.Text = "Waiting for config INI's to close";
            Overlay.Visibility = System.Windows.Visibility.Visible;
            var bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(cfgworker_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync(files);
        }
    }
}
