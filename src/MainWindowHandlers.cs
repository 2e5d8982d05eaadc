/*
 * Event handlers for the main window of a Fallout 4 settings editor. They open the game's INI and
 * plugin files in external programs on a background worker, and set the files back to read-only
 * after each program exits. They swap the game's launcher executable with this tool and back. They
 * keep RGB text boxes, colour pickers, sliders and their text boxes in step, and save UI choices
 * to Settings.Default. The _ignoreColorChange flag stops the pickers and text boxes from updating
 * each other in a loop, and _starting stops handlers from saving while the window first loads.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Fallout4ConfigTool.Properties;
using Xceed.Wpf.Toolkit;
using MessageBox = System.Windows.MessageBox;
using WindowState = System.Windows.WindowState;

namespace Fallout4ConfigTool
{
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Runs on a BackgroundWorker thread. With no argument it opens the four default config
        /// files. Otherwise the argument must be a string array of paths. Paths that do not exist
        /// are dropped. Each remaining path is passed to Process.Start, which opens it in the
        /// program associated with its file type. The file is then set to read-only once that
        /// program is done.
        /// </summary>
        private void cfgworker_DoWork(object sender, DoWorkEventArgs e)
        {
            string[] configs;
            if (e.Argument == null)
            {
                
                // Order of paths is the order in which editors are opened and then waited on.
                configs = new[] { _fo4CustomIniPath, _fo4PrefsPath, _fo4IniPath, _fo4GameDirPrefIniPath };
            }
            else
            {
                configs = e.Argument as string[];
            }
            // ToList starts every editor before the loop below waits on any of them, so all files
            // open at once. The loop then blocks on each process in list order.
            var list = configs.Where(cfg => File.Exists(cfg))
                .Select(cfg => new ConfigFileInfo { Name = cfg, Process = Process.Start(cfg) }).ToList();

            foreach (var cfg in list)
            {
                // WaitForExit blocks this worker thread until the editor closes; the UI thread
                // stays free. If the associated program hands the file to an already running
                // instance, no process or one that exits at once is returned, so read-only is set
                // while the file may still be open.
                cfg.Process?.WaitForExit();
                SetReadOnly(cfg.Name);
            }
        }


        private void Gamepad_Checked(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Shows an optional warning first, then hides this window while the advanced tweaker runs
        /// as a modal dialog. The config files are made writable only for the dialog's lifetime and
        /// made read-only again afterwards. ReadAll(true) then reloads this window's controls so
        /// that edits made in the tweaker show up.
        /// </summary>
        private void AdvancedTweaker_Click(object sender, RoutedEventArgs e)
        {

            if (Settings.Default.DangerPrompt)
            {
                MessageBoxResult answer =
                    MessageBox.Show(this,
                        "This section is very powerful and can most definitely without a doubt screw up your INI file and even your save games if you don't know what you're doing. These items are all valid for Fallout4.\n\n By Pressing YES you agree that either you didn't read this and spammed yes, or you have decided that you do not want to mess with this section of the tool.\n\n By Pressing NO you are agreeing that you do not hold me or my baby momma liable for any issues that may arise from tweaking these values.\n\nGood luck!",
                        "PLEASE READ", MessageBoxButton.YesNo);
                // The wording of the prompt makes No the consenting answer, so any result other
                // than No aborts before anything is changed.
                if (answer != MessageBoxResult.No) return;
            }
            Visibility = Visibility.Hidden;
            RemoveReadOnlyOnAllCfgs();
            var adv = new AdvancedTweaker { Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            adv.ShowDialog();
            SetReadOnlyOnAllCfgs();
            ReadAll(true);
            Visibility = Visibility.Visible;
        }

        private void Need_Help_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Process.Start(
                "https://www.reddit.com/r/fo4/comments/3spixe/fallout_configuration_tool_looking_for_some_data/");
        }

        /// <summary>
        /// Turning shadows off stores -1 as the resolution. Turning them on replaces only that -1
        /// with 2048, so a resolution the user already set is kept.
        /// </summary>
        private void EnableShadows_Checked(object sender, RoutedEventArgs e)
        {
            ShadowGrid.IsEnabled = EnableShadows.IsChecked ?? false;
            if (ShadowGrid.IsEnabled)
            {
                if (ShadowResolution.Text == "-1")
                    ShadowResolution.Text = "2048";
            }
            else
            {
                ShadowResolution.Text = "-1";
            }
        }

        private void Cleanup_INI_Click(object sender, RoutedEventArgs e)
        {
               CleanUp();
            MessageBox.Show(this, "Cleanup is complete!", "Finished");

        }

        /// <summary>
        /// Settings are saved before launching. DoEvents lets the "Launching Game..." text paint
        /// before PlayFallout runs on the UI thread.
        /// </summary>
        private void Play_Click(object sender, RoutedEventArgs e)
        {
            PressedSave(false);
            WaitingLabel.Text = "Launching Game...";
            DoEvents();
            NewMainWindow.PlayFallout(Fo4InstallDir, Settings.Default.CloseWhenPlay);
        }

        private void CloseWhenPlayIsPressed_Checked(object sender, RoutedEventArgs e)
        {
            Settings.Default.CloseWhenPlay = CloseWhenPlayIsPressed.IsChecked ?? false;
            Settings.Default.Save();

        }

        /// <summary>
        /// Switches which executable sits at Fallout4Launcher.exe in the install folder. Started as
        /// the launcher, it puts the original launcher back. Started as the tool, it backs up the
        /// original and moves this executable into its place. Both directions need admin rights and
        /// a backup file named Fallout4Launcher_Original.exe. Success ends the process, because its
        /// own file has been moved.
        /// </summary>
        private void ToggleLauncher()
        {
            if (!AmIAdmin.check())
            {
                MessageBox.Show(
                    "You are trying to access a feature that requires administrative Privliges. Please start this as administrator and try again.");
                return;
            }

            // Lower-cased so the EndsWith check below does not depend on letter case.
            string mypath = Process.GetCurrentProcess().MainModule.FileName.ToLower();
            string launcherPath = Path.Combine(Fo4InstallDir, "Fallout4Launcher.exe");
            string backupLauncher = Path.Combine(Fo4InstallDir, "Fallout4Launcher_Original.exe");

            //IF STARTED AS LAUNCHER CHANGE AS DEFAULT TOOL
            if (_startedAsLauncher)
            {
                // Reverting is impossible without the backup, so nothing is renamed.
                if (!File.Exists(backupLauncher))
                {
                    MessageBox.Show("No Backup of your Fallout4Launcher is found! Cannot revert back!");
                    return;
                }

                if (Directory.Exists(Path.Combine(Fo4UserDir, "Profiles")))
                {
                    var answer = MessageBox.Show(
                        "It looks like you used the custom profile feature. Would you like to revert using one of those profiles?\n\nIf you press no, DO NOT DELETE the profiles folder or you will be deleting your saves.\n\nIf you press Yes, choose the profile you want to restore from.",
                        "Profiles detected!", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (answer == MessageBoxResult.Yes)
                    {
                        var uni = new UninstallProfiles {Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner};
                        uni.ShowDialog();
                        // Cancelling the profile dialog stops the revert before any file is moved.
                        if (uni.WasCancelled) return;
                    }
                }
                // If this process is running from a file called fallout4launcher.exe, that file is
                // renamed; otherwise whatever is at the launcher path is. The target name has no
                // directory, so File.Move resolves it against the process's current directory.
                Rename(mypath.EndsWith("fallout4launcher.exe") ? mypath : launcherPath, "Fallout4ConfigTool.exe");
                // The backed-up original launcher is moved back to its normal name.
                Rename(backupLauncher, launcherPath);
            }
            //IF STARTED AS TOOL CHANGE AS DEFAULT LAUNCHER
            else
            {
                if (!File.Exists(backupLauncher))
                {
                    // First switch: the game's launcher becomes the backup, which frees its name
                    // for this tool.
                    Rename(launcherPath, backupLauncher);
                }
                else
                {
                    FileVersionInfo v1 = FileVersionInfo.GetVersionInfo(backupLauncher);
                    FileVersionInfo v2 = FileVersionInfo.GetVersionInfo(launcherPath);

                    //If version mismatch then delete the backup. The game has been updated, so the backup is out of date.
                    if (v2.CompanyName.ToLower() != "telsalor" && v1.ProductVersion != v2.ProductVersion)
                    {
                        File.Delete(backupLauncher);
                    }
                }
                if (File.Exists(backupLauncher))
                {
                    // Rename deletes the existing file at launcherPath first. The original is
                    // still kept as the backup.
                    Rename(mypath, launcherPath);
                }
                else
                {
                    MessageBox.Show("Backup was not found! Couldn't set the config tool as your default launcher");
                    return;
                }
            }
            MessageBox.Show("Launcher has been switched! Start Fallout 4 in steam for it to take effect!");
            // The process exits instead of returning, because the executable it runs from has been
            // renamed.
            Environment.Exit(0);
        }

        private void DefaultLauncher_Click(object sender, RoutedEventArgs e)
        {
            ToggleLauncher();
        }

        /// <summary>
        /// Moves a file to a new name, replacing the target. File.Move throws when the destination
        /// exists, so an existing target is deleted first. Any exception from either step is shown
        /// in a message box and reported as false.
        /// </summary>
        public static bool Rename(string currentName, string newName)
        {
            try
            {
                if (File.Exists(newName))
                {
                    File.Delete(newName);
                }
                File.Move(currentName, newName);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not rename! " + ex);
                return false;
            }
        }

        /// <summary>
        /// The HUD colour is built from 0–255 byte text (convert false). The Pip-Boy and VATS
        /// colours are built from 0–1 fractions (convert true).
        /// </summary>
        private void PreviewColors_Click(object sender, RoutedEventArgs e)
        {
            ColorPreview prev = new ColorPreview
            {
                HUD = CreateColor(Hud_R, Hud_G, Hud_B, false),
                PipBoy = CreateColor(Pip_R, Pip_G, Pip_B, true),
                Vats_Color = CreateColor(VColorR, VColorG, VColorB, true),
                Vats_Highlight = CreateColor(VHighlightR, VHighlightG, VHighlightB, true),
                Vats_HighlightPA = CreateColor(VHPAR, VHPAG, VHPAB, true),
                Vats_PA = CreateColor(VPAR, VPAG, VPAB, true),
                Owner = this,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            prev.ShowDialog();

        }

        private bool IsStringEmpty(string s)
        {
            return string.IsNullOrWhiteSpace(s);
        }

        /// <summary>
        /// Builds a colour from three text boxes; if any box is blank or whitespace the result is
        /// black. With convert, each text is a fraction scaled by 255 and truncated, for example
        /// "0.5" gives 127. Without convert, each text is read as a byte directly. A channel that
        /// does not parse, or lands outside 0–255, becomes 0. For example, "1.2" gives 306 and so
        /// 0, and "300" unconverted also gives 0.
        /// </summary>
        private Color CreateColor(TextBox R, TextBox G, TextBox B, bool convert)
        {
            if (IsStringEmpty(R.Text) || IsStringEmpty(G.Text) || IsStringEmpty(B.Text)) return Color.FromRgb(0, 0, 0);
            byte r;
            byte g;
            byte b;
            if (convert)
            {
                float fR;
                float fG;
                float fB;

                float.TryParse(R.Text, out fR);
                float.TryParse(G.Text, out fG);
                float.TryParse(B.Text, out fB);

                int iR = (int) (fR*255);
                int iG = (int) (fG*255);
                int iB = (int) (fB*255);

                // Parsing through a string maps out-of-range values to 0 instead of wrapping them;
                // a direct cast of 306 to byte would give 50.
                byte.TryParse(iR.ToString(), out r);
                byte.TryParse(iG.ToString(), out g);
                byte.TryParse(iB.ToString(), out b);
            }
            else
            {
                byte.TryParse(R.Text, out r);
                byte.TryParse(G.Text, out g);
                byte.TryParse(B.Text, out b);
            }


            return Color.FromRgb(r, g, b);
        }

        /// <summary>
        /// Warns only until the user has accepted once. Yes stores that in settings, so later
        /// checks pass silently. Any other answer unchecks the box again.
        /// </summary>
        private void AllKillable_Checked(object sender, RoutedEventArgs e)
        {
            if (Settings.Default.AllKillableUsageAlertShown) return;
            MessageBoxResult result =
                MessageBox.Show(
                    "WARNING: Enabling this feature can and most likely WILL RUIN your game experience and PREVENT YOU FROM PLAYING MAIN OR SIDE QUESTS.\n\nBy pressing YES you agree that you take 100% responsibility if you ruin your game by killing or getting a valuable NPC killed (including companions).",
                    "Warning!!!!", MessageBoxButton.YesNo, MessageBoxImage.Hand);
            if (result == MessageBoxResult.Yes)
            {
                Settings.Default.AllKillableUsageAlertShown = true;
                Settings.Default.Save();
                return;
            }
            AllKillable.IsChecked = false;
        }

        /// <summary>
        /// The GodRays and GodRayQuality controls follow VolumetricLighting. When it is off they
        /// are forced off and to -1. When it is on they are reloaded from the config files, with
        /// defaults of true and "2" if the keys are missing.
        /// </summary>
        private void GodRays_Checked(object sender, RoutedEventArgs e)
        {
            bool volumetricOn = VolumetricLighting.IsChecked ?? false;
            GodRays.IsChecked = volumetricOn && Fo4Cfg.GetBool("Display", "bNvGodraysEnable", true);
            GodRayQuality.Text = volumetricOn ? Fo4Prefcfg.GetString("Display", "iVolumetricLightingQuality", "2") : "-1";
            GodRayGrid.IsEnabled = volumetricOn;
        }


        /// <summary>
        /// The picker handlers write the chosen colour into their text boxes. They return early
        /// when a text-box handler is the one setting the picker, so the two sides do not update
        /// each other in a loop.
        /// </summary>
        private void PipPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (_ignoreColorChange) return;
            RgbToTextBox(sender as ColorPicker, Pip_R, Pip_G, Pip_B, true);
        }

        private void HudPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (_ignoreColorChange) return;
            RgbToTextBox(sender as ColorPicker, Hud_R, Hud_G, Hud_B, false);
        }

        private void VatsColorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (_ignoreColorChange) return;
            RgbToTextBox(sender as ColorPicker, VColorR, VColorG, VColorB, true);
        }

        private void VatsHighlightPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (_ignoreColorChange) return;
            RgbToTextBox(sender as ColorPicker, VHighlightR, VHighlightG, VHighlightB, true);
        }

        private void PowerArmorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (_ignoreColorChange) return;
            RgbToTextBox(sender as ColorPicker, VPAR, VPAG, VPAB, true);
        }

        private void PAHighlightPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (_ignoreColorChange) return;
            RgbToTextBox(sender as ColorPicker, VHPAR, VHPAG, VHPAB, true);
        }

        /// <summary>
        /// Writes a picker's colour into three boxes. With convert, each channel is divided by 255
        /// in decimal and rounded to 4 places. For example, R=128 gives about 0.502, which
        /// CreateColor turns back into 128 (0.502*255 = 128.01). Without convert, the 0–255 byte
        /// value is written as is.
        /// </summary>
        private void RgbToTextBox(ColorPicker picker, TextBox r, TextBox g, TextBox b, bool convert)
        {
            decimal red = convert
                ? (decimal) picker.SelectedColor.Value.R/255
                : picker.SelectedColor.Value.R;
            decimal green = convert
                ? (decimal) picker.SelectedColor.Value.G/255
                : picker.SelectedColor.Value.G;
            decimal blue = convert
                ? (decimal) picker.SelectedColor.Value.B/255
                : picker.SelectedColor.Value.B;

            r.Text = convert ? Math.Round(red, 4).ToString() : red.ToString();
            g.Text = convert ? Math.Round(green, 4).ToString() : green.ToString();
            b.Text = convert ? Math.Round(blue, 4).ToString() : blue.ToString();
        }

        /// <summary>
        /// The text-box handlers rebuild the matching picker's colour from all three boxes of their
        /// group. Empty text is skipped, so clearing a box while typing does not reset the picker
        /// to black. _ignoreColorChange is held during the assignment so the picker handler does
        /// not rewrite the boxes being edited.
        /// </summary>
        private void VHPAR_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if (IsStringEmpty(txt?.Text)) return;
            _ignoreColorChange = true;
            PAHighlightPicker.SelectedColor = CreateColor(VHPAR, VHPAG, VHPAB, true);
            _ignoreColorChange = false;
        }

        private void VPAR_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if (IsStringEmpty(txt?.Text)) return;
            _ignoreColorChange = true;
            PowerArmorPicker.SelectedColor = CreateColor(VPAR, VPAG, VPAB, true);
            _ignoreColorChange = false;
        }

        private void VHighlightR_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if (IsStringEmpty(txt?.Text)) return;
            _ignoreColorChange = true;
            VatsHighlightPicker.SelectedColor = CreateColor(VHighlightR, VHighlightG, VHighlightB, true);
            _ignoreColorChange = false;
        }

        private void VColorR_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if (IsStringEmpty(txt?.Text)) return;
            _ignoreColorChange = true;
            VatsColorPicker.SelectedColor = CreateColor(VColorR, VColorG, VColorB, true);
            _ignoreColorChange = false;
        }

        private void Hud_R_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if (IsStringEmpty(txt?.Text)) return;
            _ignoreColorChange = true;
            HudPicker.SelectedColor = CreateColor(Hud_R, Hud_G, Hud_B, false);
            _ignoreColorChange = false;
        }

        private void Pip_R_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if (IsStringEmpty(txt?.Text)) return;
            _ignoreColorChange = true;
            PipPicker.SelectedColor = CreateColor(Pip_R, Pip_G, Pip_B, true);
            _ignoreColorChange = false;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Minimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// A maximized window is restored first so it can be dragged. DragMove returns only when
        /// the mouse button is released, so the position saved here is where the drag ended.
        /// </summary>
        private void Dragger_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (WindowState == WindowState.Maximized) WindowState = WindowState.Normal;
            DragMove();
            Settings.Default.Top = Top;
            Settings.Default.Left = Left;
            Settings.Default.Save();
        }

        /// <summary>
        /// The selected index both applies the theme now and is saved so it can be restored on the
        /// next start.
        /// </summary>
        private void ThemeSwitcher_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Tweaks.Theme.SetTheme(ThemeSwitcher.SelectedIndex);
            Settings.Default.ThemeIndex = ThemeSwitcher.SelectedIndex;
            Settings.Default.Save();
        }

        private void ShowSaveCompleteMsg_Checked(object sender, RoutedEventArgs e)
        {
            Settings.Default.ShowSaveCompleted = ShowSaveCompleteMsg.IsChecked ?? false;
            Settings.Default.Save();
        }

        /// <summary>
        /// The chosen image path is saved only when the dialog returns true; cancelling leaves the
        /// stored path unchanged.
        /// </summary>
        private void ChangeBackground_Click(object sender, RoutedEventArgs e)
        {
            // Set filter for file extension and default file extension 
            FileBrowser.DefaultExt = ".jpg";
            FileBrowser.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            FileBrowser.Filter = "Image Files|*.jpg;*.png;*.gif";

            // Display OpenFileDialog by calling ShowDialog method 
            var result = FileBrowser.ShowDialog(this);

            if (!(result ?? false)) return;
            Settings.Default.LauncherBackgroundPath = FileBrowser.FileName;
            Settings.Default.Save();
        }

        private void ResetBackground_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.LauncherBackgroundPath = string.Empty;
            Settings.Default.Save();
        }

        private void ConsoleCommands_Checked(object sender, RoutedEventArgs e)
        {
            AddCommands.Visibility = (ConsoleCommands.IsChecked ?? false) ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// An empty autoexec file is created if missing so there is a file for the editor to open.
        /// The overlay stays up until the worker completes or the user presses StopWaiting. The
        /// file path is passed as the worker's argument.
        /// </summary>
        private void AddCommands_Click(object sender, RoutedEventArgs e)
        {
            if (!File.Exists(_autoExecFile)) File.Create(_autoExecFile).Close();
            WaitingLabel.Text = "Waiting for your text editor to close";
            Overlay.Visibility = Visibility.Visible;
            BackgroundWorker bw1 = new BackgroundWorker();
            bw1.DoWork += bw_DoWork;
            bw1.RunWorkerCompleted += bw_RunWorkerCompletedNoRefresh;
            bw1.RunWorkerAsync(_autoExecFile);
                     
        }

        /// <summary>
        /// Hides the waiting overlay and restores the window through the dispatcher. Unlike
        /// AdvancedTweaker_Click, it does not reload any settings afterwards.
        /// </summary>
        private void bw_RunWorkerCompletedNoRefresh(object sender, RunWorkerCompletedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Overlay.Visibility = Visibility.Hidden;
                WindowState = WindowState.Normal;
            }));
        }

        /// <summary>
        /// Text that does not parse as a double yields 0.
        /// </summary>
        private double StringToDouble(string input)
        {
            Double d;
            Double.TryParse(input, out d);
            return d;
        }

        /// <summary>
        /// Master volume is shown with exactly four decimals ("0.5000"). The other sliders use
        /// Math.Round, which drops trailing zeros.
        /// </summary>
        private void MasterSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            MasterVolumeInput.Text = MasterSlider.Value.ToString("0.0000");
        }

        private void MasterVolumeInput_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSlider(MasterVolumeInput.Text, MasterSlider);
        }

        /// <summary>
        /// Widens the slider's range instead of clamping a typed value. For example, on a 0–1
        /// slider, "1.5" raises Maximum to 1.5 and the value becomes 1.5. Unparseable text becomes
        /// 0, which lowers Minimum if it was above 0.
        /// </summary>
        private void SetSlider(string text, Slider slider)
        {
            Double value = StringToDouble(text);
            if (value > slider.Maximum)
            {
                slider.Maximum = value;
            }
            else if (value < slider.Minimum)
            {
                slider.Minimum = value;
            }
            slider.Value = value;
        }

        /// <summary>
        /// ValueChanged can fire while the XAML is still loading, before the paired text box is
        /// assigned, hence the null check.
        /// </summary>
        private void SetTextFromSlider(double value, TextBox box)
        {
            if (box != null)
                box.Text = Math.Round(value, 4).ToString();
        }

        private void MusicSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetTextFromSlider(MusicSlider.Value, MusicVolumeInput);
        }

        private void MusicVolumeInput_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSlider(MusicVolumeInput.Text, MusicSlider);
        }

        private void EffectsSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetTextFromSlider(EffectsSlider.Value, EffectsVolumeInput);
        }

        private void EffectsVolumeInput_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSlider(EffectsVolumeInput.Text, EffectsSlider);
        }

        private void VoiceSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetTextFromSlider(VoiceSlider.Value, VoiceVolumeInput);
        }

        private void VoiceVolumeInput_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSlider(VoiceVolumeInput.Text, VoiceSlider);
        }

        private void RadioSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetTextFromSlider(RadioSlider.Value, RadioVolumeInput);
        }

        private void RadioVolumeInput_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSlider(RadioVolumeInput.Text, RadioSlider);
        }

        private void FootstepSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetTextFromSlider(FootstepSlider.Value, FootstepVolumeInput);
        }

        private void FootstepVolumeInput_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSlider(FootstepVolumeInput.Text, FootstepSlider);
        }

        /// <summary>
        /// Dismisses the overlay without waiting; nothing cancels the background worker, which
        /// keeps waiting for the editor.
        /// </summary>
        private void StopWaiting_Click(object sender, RoutedEventArgs e)
        {
            Overlay.Visibility = Visibility.Hidden;
            WindowState = WindowState.Normal;
        }

        private void ObjectFadeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetTextFromSlider(ObjectFadeSlider.Value, ObjectFadeBox);
        }

        private void ObjectFadeBox_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSlider(ObjectFadeBox.Text, ObjectFadeSlider);
        }

        private void ItemFadeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetTextFromSlider(ItemFadeSlider.Value, ItemFadeBox);
        }

        private void ItemFadeBox_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSlider(ItemFadeBox.Text, ItemFadeSlider);
        }

        private void ActorFadeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetTextFromSlider(ActorFadeSlider.Value, ActorFadeBox);
        }

        private void ActorFadeBox_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSlider(ActorFadeBox.Text, ActorFadeSlider);
        }

        private void GrassFadeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetTextFromSlider(GrassFadeSlider.Value, GrassFadeBox);
        }

        private void GrassFadeBox_LostFocus(object sender, RoutedEventArgs e)
        {
            SetSlider(GrassFadeBox.Text, GrassFadeSlider);
        }

        /// <summary>
        /// When checked, the folder list is set to a single space and locked. When unchecked, it is
        /// reloaded from the config file, with "STRINGS\" used if the key is missing.
        /// </summary>
        private void InvalidateArchives_Checked(object sender, RoutedEventArgs e)
        {
            ModFolderList.Text = (InvalidateArchives.IsChecked ?? false)
                ? " "
                : Fo4Cfg.GetString("Archive", "sResourceDataDirsFinal", "STRINGS\\");
            // A null IsChecked counts as checked here, so the list is disabled.
            ModFolderList.IsEnabled = !(InvalidateArchives.IsChecked ?? true);
            ModFolderListLabel.IsEnabled = ModFolderList.IsEnabled;
        }

        /// <summary>
        /// Preset: turns forced texture updates off and fills the four thresholds with the values
        /// below.
        /// </summary>
        private void TexLoadingRecommended_Click(object sender, RoutedEventArgs e)
        {
            TexForceUpdate.IsChecked = false;
            TexDegrade0.Text = "1600";
            TexDegrade1.Text = "3000";
            TexUpgrade0.Text = "1200";
            TexUpgrade1.Text = "2400";
        }

        /// <summary>
        /// Preset: turns forced texture updates back on and writes the other set of thresholds.
        /// </summary>
        private void ResetTexLoading_Click(object sender, RoutedEventArgs e)
        {
            TexForceUpdate.IsChecked = true;
            TexDegrade0.Text = "800";
            TexDegrade1.Text = "1500";
            TexUpgrade0.Text = "600";
            TexUpgrade1.Text = "1200";
        }

        private void OverwritePrefs_Checked(object sender, RoutedEventArgs e)
        {
            // Ignored during window startup, so loading the saved value into the checkbox does not
            // save it again or trigger a reload.
            if (_starting) return;
            Settings.Default.OverwritePrefs = OverwritePrefs.IsChecked ?? false;
            Settings.Default.Save();
            SetTags();
            ReadAll(true);
        }

        private void TooltipDuration_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_starting) return;
            int duration;
            // Text that does not parse is ignored, so the saved duration stays unchanged.
            if (!int.TryParse(TooltipDuration.Text, out duration)) return;
            Settings.Default.TooltipDuration = duration;
            Settings.Default.Save();
        }

        private void bDecals_Checked(object sender, RoutedEventArgs e)
        {
            DecalGrid.IsEnabled = bDecals.IsChecked ?? false;
        }

        private void bSkinnedDecals_Checked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Opens three files under the local app data Fallout4 folder. Only Plugins.txt is made
        /// writable beforehand.
        /// </summary>
        private void EditPlugins_Click(object sender, RoutedEventArgs e)
        {
            string localAppdata = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            string pluginsFile = System.IO.Path.Combine(localAppdata, "Fallout4\\Plugins.txt");
            string loadOrder = System.IO.Path.Combine(localAppdata, "Fallout4\\loadOrder.txt");
            string dlc = System.IO.Path.Combine(localAppdata, "Fallout4\\DLCList.txt");
            var files = new string[] { pluginsFile, loadOrder, dlc };
            RemoveReadOnly(pluginsFile);
            OpenConfigsAsync(files);
        }

        /// <summary>
        /// Resets each third-person camera box whose Tag holds ConfigData to that data's
        /// DeleteValue. Boxes without ConfigData keep their text, and nothing happens before the
        /// list is set.
        /// </summary>
        private void ResetCamera_Click(object sender, RoutedEventArgs e)
        {
            if (_thirdPersonCamera == null) return;
            bApplyCameraNodeAnimations.IsChecked = true;
            foreach (TextBox tb in _thirdPersonCamera)
            {
                var data = tb.Tag as ConfigData;
                if (data != null) tb.Text = data.DeleteValue;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
