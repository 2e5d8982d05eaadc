/*
 * Runs a borderless launcher window that stands in for the game's launcher, switches between save
 * and ini "profiles", and starts Fallout 4. The constructor builds the launcher UI only when the
 * process file is named fallout4launcher.exe; otherwise it shows the config tool modally and
 * closes. Window_ContentRendered fills the shared path fields and checks for NTFS before any
 * profile code runs. Play, Enter and the settings button all call LoadProfile first, which swaps
 * the live Saves folder for a junction into the chosen profile and the live ini files for hard
 * links to the profile's copies.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Fallout4ConfigTool.Properties;
using Monitor.Core.Utilities;

// ReSharper disable CheckNamespace
namespace Fallout4ConfigTool
// ReSharper restore CheckNamespace
{
    public partial class NewMainWindow
    {
        /// <summary>
        /// Win32 hard link creation: the first argument is the new link's path and the second the
        /// existing file it points at. The result is false on failure, and the callers below ignore
        /// it.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern bool CreateHardLink(string lpFileName, string lpExistingFileName, IntPtr lpSecurityAttributes);
        /// <summary>
        /// These static paths are all null until Window_ContentRendered fills them, so IsNtfs and
        /// the profile methods must not run before it.
        /// </summary>
        public static string ProfilePath;
        public static string BackupConfigPath;
        public static string SavesPath;
        public static string BackupSavesPath;
        public string SaveProfilePath;
        /// <summary>
        /// Holds the image set in XAML, so LoadBackground can fall back to it when a custom
        /// background is missing or fails to load.
        /// </summary>
        public ImageSource DefaultSource;
        private static string _fo4InstallDir;
        public static bool AutoStart = false;
        private static string _fallout4Ini;
        private static string _fallout4Prefsini;
        private static string _fallout4Customini;
        /// <summary>
        /// Path of isProfile.dat in the profile folder. LoadProfile creates it after linking, and
        /// CreateNewProfile checks it to choose where to copy ini files from.
        /// </summary>
        public string ConfigHardLinkMarker { get; set; }
        /// <summary>
        /// Set once in Window_ContentRendered; when false, each profile method returns without
        /// doing anything.
        /// </summary>
        private bool _ntfs;

        public NewMainWindow()
        {
            try
            {
                // Forces "." as the decimal separator on this thread, so numbers format and parse
                // on this thread with a dot whatever the user's locale.
                if (Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
                {
                    var customCulture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                    customCulture.NumberFormat.NumberDecimalSeparator = ".";
                    Thread.CurrentThread.CurrentCulture = customCulture;
                }
                // A "/autostart" argument in any letter case makes Window_ContentRendered start
                // the game without waiting for input.
                AutoStart =
                    Environment.GetCommandLineArgs()
                        .Any(x => string.Equals(x, "/autostart", StringComparison.CurrentCultureIgnoreCase));
            }
            catch (Exception oops)
            {
                log.Write(oops.ToString());
            }
            log.Write("Starting");
            try
            {
                // The usual .NET settings upgrade: Update is true on the first run under a new
                // settings version, Upgrade pulls values from the previous version, and clearing
                // the flag stops it repeating.
                if (Properties.Settings.Default.Update)
                {
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.Update = false;
                    Properties.Settings.Default.Save();
                }
                log.Write("loaded config data");
                // When run under the launcher's file name this becomes the launcher; under any
                // other name only the config tool appears, and the window closes once that modal
                // dialog returns.
                if (System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName.ToLower().EndsWith("fallout4launcher.exe"))
                {
                    InitializeComponent();
                }
                else
                {
                    log.Write("showing config tool");
                    ShowConfigTool();
                    base.Close();
                }
                log.Write("initialized");
            }
            catch (Exception newException)
            {
                MessageBox.Show(newException.ToString());
            }
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Captured before any custom background replaces the XAML image, so it always holds
            // the built-in picture.
            DefaultSource = ImageBox.Source;
            LoadBackground(Properties.Settings.Default.LauncherBackgroundPath);
            _fo4InstallDir = MainWindow.GameInstallLocation();
            // Every profile path hangs off Documents\My Games\Fallout4, the folder holding the
            // live inis and the Saves folder.
            ProfilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "My Games\\Fallout4");
            BackupConfigPath = Path.Combine(ProfilePath, "backupcfgs");
            SavesPath = Path.Combine(ProfilePath, "Saves");
            SaveProfilePath = Path.Combine(ProfilePath, "Profiles");
            BackupSavesPath = Path.Combine(ProfilePath, "Save_Backup");
            _fallout4Ini = Path.Combine(ProfilePath, "Fallout4.ini");
            _fallout4Prefsini = Path.Combine(ProfilePath, "Fallout4Prefs.ini");
            _fallout4Customini = Path.Combine(ProfilePath, "Fallout4Custom.ini");
            ConfigHardLinkMarker = Path.Combine(ProfilePath, "isProfile.dat");
            // Hard links and junctions need NTFS, so the profile combo box is disabled on other
            // file systems.
            _ntfs = IsNtfs();
            if (_ntfs)
            {
                LoadProfiles();
            }
            else
            {
                SaveProfileLabel.ToolTip = "You cannot use this feature since your System Partion doesnt support hardlinking";
                Profiles.IsEnabled = false;
            }
            // Auto-start goes through the same path as the Play button, so the selected profile is
            // loaded before launch.
            if (AutoStart)
            {
                PressedPlay();
            }
        }

        private void LoadBackground(string filename)
        {
            try
            {
                // Any other outcome, a missing file or an exception while decoding, restores
                // DefaultSource and shows the credit again.
                if (File.Exists(filename))
                {
                    ImageBox.Stretch = Stretch.UniformToFill;
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    // OnLoad reads the whole file during EndInit, so the image file is not held
                    // open afterwards; Freeze then makes the bitmap read-only.
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.UriSource = new Uri(filename, UriKind.Absolute);
                    bitmap.EndInit();
                    bitmap.Freeze();
                    ImageBox.Source = bitmap;
                    Credit.Visibility = Visibility.Hidden;
                }
                else
                {
                    // Only resets when a custom image is showing, so repeated calls with a missing
                    // file change nothing.
                    if (ImageBox.Source != DefaultSource)
                    {
                        ImageBox.Source = DefaultSource;
                        Credit.Visibility = Visibility.Visible;
                    }
                }
            }
            catch
            {
                if (ImageBox.Source != DefaultSource)
                {
                    ImageBox.Source = DefaultSource;
                    Credit.Visibility = Visibility.Visible;
                }
            }
        }

        private void ShowConfigTool()
        {
            var mainWindow = new MainWindow { WindowStartupLocation = WindowStartupLocation.CenterScreen };
            // Profiles is null when the constructor calls this before InitializeComponent, so the
            // profile label is then left as it is.
            if (Profiles != null)
            {
                mainWindow.LoadedProfileName.Text = string.IsNullOrEmpty(Profiles.Text) ? string.Empty : string.Format("[Profile: {0}]", Profiles.Text);
            }
            mainWindow.ShowDialog();
        }
        
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }
        
        private void Minimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        public static void PlayFallout(string installDir, bool exitAfterLaunch)
        {
            try
            {
                // Picks the executable: an empty setting, or one naming the launcher itself, is
                // replaced by installDir\Fallout4.exe and saved. Launching fallout4launcher.exe
                // would start this program again.
                var fallout = Properties.Settings.Default.BinaryToRun;
                if (fallout.ToLower().EndsWith("fallout4launcher.exe"))
                {
                    fallout = string.Empty;
                }
                if (string.IsNullOrWhiteSpace(fallout))
                {
                    fallout = Path.Combine(installDir, "Fallout4.exe");
                    Properties.Settings.Default.BinaryToRun = fallout;
                    Properties.Settings.Default.Save();
                }
                // A configured binary that no longer exists falls back to Fallout4.exe for this
                // run only; the stored setting is left unchanged.
                if (!File.Exists(fallout))
                {
                    MessageBox.Show(String.Format("Selected Executable ({0}) not found, launching Fallout4.exe as fallback", fallout), "File not found!");
                    fallout = Path.Combine(installDir, "Fallout4.exe");
                }
                // The game is started through cmd.exe so that SteamAppID can be set in that
                // child's environment just before the executable runs.
                var cmdPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86), "cmd.exe");
                if (!File.Exists(cmdPath))
                {
                    MessageBox.Show(String.Format("unable to locate: {0}, cannot start the game without this file.", cmdPath));
                    return;
                }

                if (File.Exists(fallout))
                {
                    var proc = System.Diagnostics.Process.Start(
                        new System.Diagnostics.ProcessStartInfo(cmdPath)
                        {
                            WorkingDirectory = installDir,
                            CreateNoWindow = true,
                            WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                            Arguments = String.Format(@"/c set SteamAppID=377160&""{0}""", fallout)
                        }
                    );
                    // Waits up to 7000 ms for cmd.exe to return; if it is still running it is
                    // killed, and the game process started from it is not waited on.
                    if (!proc.WaitForExit(7000))
                    {
                        proc.Kill();
                    }
                    if (exitAfterLaunch)
                    {
                        Environment.Exit(0);
                    }
                }
                else
                {
                    MessageBox.Show(String.Format("Fallout4.exe is not found in {0}", installDir), "Cannot start game");
                }
            }
            catch (Exception newException)
            {
                MessageBox.Show(newException.ToString());
            }
        }

        private void Profiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index -1 follows Items.Clear in LoadProfiles. With at least one real profile plus
            // "New..." the first entry is selected, which raises this handler again.
            if (Profiles.SelectedIndex == -1)
            {
                if (Profiles.Items.Count > 1)
                {
                    Profiles.SelectedIndex = 0;
                }
                return;
            }
            // Picking an existing profile does nothing here; it is applied later by LoadProfile on
            // Play or settings.
            if (Profiles.SelectedValue.ToString() != "New...")
            {
                return;
            }
            // The disclaimer is shown until the user answers Yes once. No or a closed box reloads
            // the list, which moves the selection off "New...".
            if (!Properties.Settings.Default.NewProfileWarningShown)
            {
                var result =
                    MessageBox.Show(
                        "This setting will let you manage multiple save 'profiles'.\n\nBy Pressing YES you agree that you DO NOT HOLD ME RESPONSIBLE if this feature deletes any of your saves. I automatically back your saves up, but I recommend that you make your own as well.", "Please Read this", MessageBoxButton.YesNo, MessageBoxImage.Hand);
                if (result == MessageBoxResult.No || result == MessageBoxResult.None)
                {
                    LoadProfiles();
                    return;
                }
                Properties.Settings.Default.NewProfileWarningShown = true;
                Properties.Settings.Default.Save();
            }
            // The list is rebuilt afterwards either way, so a new profile appears or the selection
            // leaves "New...".
            CreateNewProfile();
            LoadProfiles();
        }

        private void LoadProfiles()
        {
            try
            {
                if (!_ntfs)
                    return;
                Profiles.Items.Clear();
                if (Directory.Exists(SaveProfilePath))
                {
                    // Each subfolder of Profiles is one profile, listed in ordinal order by path,
                    // with "New..." always appended last.
                    foreach (var dir in Directory.GetDirectories(SaveProfilePath).OrderBy(d => d))
                    {
                        Profiles.Items.Add(new DirectoryInfo(dir).Name);
                    }
                }
                Profiles.Items.Add("New...");
                if (Profiles.Items.Count <= 1)
                    return;
                // Restores the saved index only when it lands on a real profile. With items A, B,
                // New... (count 3), saved 1 gives 3 > 2 so B, while saved 2 gives 3 > 3 false so
                // index 0; "New..." is never restored.
                Profiles.SelectedIndex = Profiles.Items.Count > (Properties.Settings.Default.SelectedProfileIndex + 1) ? Properties.Settings.Default.SelectedProfileIndex : 0;
            }
            catch (Exception oops)
            {
                MessageBox.Show("Error trying to obtain save profile list... " + oops.ToString());
            }
        }
        
        private void LoadProfile()
        {
            try
            {
                if (!_ntfs)
                    return;
                // Nothing is switched for no selection or the "New..." entry.
                if (Profiles.SelectedIndex == -1 || string.IsNullOrEmpty(Profiles.SelectedValue.ToString()) || Profiles.SelectedValue.ToString() == "New...")
                    return;
                var profilePath = Path.Combine(SaveProfilePath, Profiles.SelectedValue.ToString());
                var profileSavePath = Path.Combine(profilePath, "Saves");
                var profileConfigsPath = Path.Combine(profilePath, "Configs");
                var profileFallout4Ini = Path.Combine(profileConfigsPath, "Fallout4.ini");
                var profileFallout4Prefs = Path.Combine(profileConfigsPath, "Fallout4Prefs.ini");
                var profileFallout4Custom = Path.Combine(profileConfigsPath, "Fallout4Custom.ini");
                if (!Directory.Exists(profilePath))
                {
                    throw new Exception("Profile you tried to load doesn't exist anymore!");
                }
                // A profile with no Saves subfolder keeps its save files directly in its own
                // folder; they are moved into a new Saves subfolder before linking.
                if (!Directory.Exists(profileSavePath))
                {
                    var saves = Directory.GetFiles(profilePath);
                    Directory.CreateDirectory(profileSavePath);
                    foreach (var save in saves)
                    {
                        var newLocation = Path.Combine(profileSavePath, Path.GetFileName(save));
                        File.Move(save, newLocation);
                    }
                }
                // The first time a profile loads without a Configs folder, the current live inis
                // that exist are moved into it.
                if (!Directory.Exists(profileConfigsPath))
                {
                    Directory.CreateDirectory(profileConfigsPath);
                    if (File.Exists(_fallout4Ini))
                        File.Move(_fallout4Ini, profileFallout4Ini);
                    if (File.Exists(_fallout4Prefsini))
                        File.Move(_fallout4Prefsini, profileFallout4Prefs);
                    if (File.Exists(_fallout4Customini))
                        File.Move(_fallout4Customini, profileFallout4Custom);
                }
                // The index is saved only after the profile folder is known to exist, so
                // LoadProfiles can restore it next time.
                Properties.Settings.Default.SelectedProfileIndex = Profiles.SelectedIndex;
                Properties.Settings.Default.Save();

                // A real Saves folder that is not a junction and has no profile.dat marker is
                // renamed with a GUID suffix, so the recursive delete below does not remove its
                // saves.
                if (!File.Exists(Path.Combine(SavesPath, "profile.dat")) && !IsJunction(SavesPath))
                {
                    Directory.Move(SavesPath, Path.Combine(ProfilePath, "unaccounted_Saves_" + Guid.NewGuid()));
                }
                
                // Whatever still sits at SavesPath must go, because SymlinkDirectory returns
                // without doing anything when the destination already exists.
                if (Directory.Exists(SavesPath))
                {
                    Directory.Delete(SavesPath, true); //delete link only
                }

                SymlinkDirectory(profileSavePath , SavesPath);
                // File.Delete fails on read-only files, so the attribute is cleared first; the
                // live inis are then replaced by links.
                foreach (var file in new[] {_fallout4Ini, _fallout4Prefsini, _fallout4Customini}.Where(File.Exists))
                {
                    MainWindow.RemoveReadOnly(file);
                    File.Delete(file);
                }
                // With hard links in place, changes the game or config tool makes to the live inis
                // land in the profile's Configs copies.
                CreateHardLink(_fallout4Ini, profileFallout4Ini, IntPtr.Zero);
                CreateHardLink(_fallout4Prefsini, profileFallout4Prefs, IntPtr.Zero);
                CreateHardLink(_fallout4Customini, profileFallout4Custom, IntPtr.Zero);
                if (!new[] { _fallout4Ini, _fallout4Prefsini, _fallout4Customini }.All(File.Exists))
                    MessageBox.Show("Some of this profile's ini files are missing or could not be linked.", "Profile ini files missing");
                // The marker records that the live inis are now links into a profile, which
                // CreateNewProfile reads when choosing its copy source.
                if (!File.Exists(ConfigHardLinkMarker))
                {
                    File.Create(ConfigHardLinkMarker).Close();
                }
                foreach (var file in new[] { _fallout4Ini, _fallout4Prefsini, _fallout4Customini }.Where(File.Exists))
                {
                    MainWindow.SetReadOnly(file);
                }
            }
            catch (Exception oops)
            {
                MessageBox.Show("Error loading profile: "+oops.ToString());
            }
        }
        
        /// <summary>
        /// Matches the drive whose root name equals the profile path's root, e.g. "C:\", and needs
        /// its format to be exactly "NTFS". No match returns false.
        /// </summary>
        private static bool IsNtfs()
        {
            var drives = DriveInfo.GetDrives();
            var rootDir = Path.GetPathRoot(ProfilePath);
            var driveInfo = drives.FirstOrDefault(d => (d.RootDirectory.Name == rootDir));
            return ((driveInfo != null) && (driveInfo.DriveFormat == "NTFS"));
        }

        private void CreateNewProfile()
        {
            if (!_ntfs)
                return;
            var profilePath = string.Empty;
            try
            {
                var ui = new UserInput { Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner };
                // Every listed entry, "New..." included, is passed as a name the new profile may
                // not use.
                foreach (var n in Profiles.Items)
                {
                    ui.InvalidNames.Add(n.ToString());
                }
                ui.ShowDialog();
                if (string.IsNullOrEmpty(ui.ReturnValue))
                    return;
                // profilePath is set only once a name is chosen, so the catch below deletes
                // nothing for an earlier failure.
                profilePath = Path.Combine(SaveProfilePath, ui.ReturnValue);
                var profileSavePath = Path.Combine(profilePath, "Saves");
                var profileConfigsPath = Path.Combine(profilePath, "Configs");
                // An existing folder with this name is left alone and nothing is created.
                if (Directory.Exists(profilePath))
                    return;
                Directory.CreateDirectory(profilePath);
                Directory.CreateDirectory(profileSavePath);
                Directory.CreateDirectory(profileConfigsPath);
                // With the marker present the live inis are links into another profile, so the
                // backup folder's inis are copied instead of the live ones.
                var configSite = File.Exists(ConfigHardLinkMarker) ? BackupConfigPath : ProfilePath;
                foreach (var file in Directory.GetFiles(configSite, "*.ini",SearchOption.TopDirectoryOnly))
                {
                    var filename = Path.GetFileName(file);
                    if (filename == null)
                        continue;
                    // Files named with a "2-" prefix go, without the prefix, into the Fallout4
                    // subfolder of the install directory; every other ini goes into the profile's
                    // Configs.
                    var newFilename = filename.StartsWith("2-") ? Path.Combine(_fo4InstallDir, "Fallout4\\" ,filename.Replace("2-", "")) : Path.Combine(profileConfigsPath, filename);
                    MainWindow.RemoveReadOnly(newFilename);
                    File.Copy(file, newFilename, true);
                    MainWindow.SetReadOnly(newFilename);
                }
                // The marker in the new Saves folder lets LoadProfile tell a profile's saves from
                // an unmanaged Saves folder.
                File.Create(Path.Combine(profileSavePath, "profile.dat")).Close();
                string saveName = "";
                string newSaveFile = "";
                // A one-time backup: saves are copied into Save_Backup only when that folder does
                // not exist yet, without overwriting.
                if (!Directory.Exists(BackupSavesPath))
                {
                    Directory.CreateDirectory(BackupSavesPath);
                    foreach (string saveFile in Directory.GetFiles(SavesPath))
                    {
                        saveName = Path.GetFileName(saveFile);
                        if (saveName != null)
                        {
                            newSaveFile = Path.Combine(BackupSavesPath, saveName);
                            File.Copy(saveFile, newSaveFile, false);
                        }
                    }
                }
                // Saves are copied, not moved, and only from a real Saves folder; a junction means
                // they already belong to another profile.
                if (ui.MoveCurrentSaves)
                {
                    if (IsJunction(SavesPath))
                    {
                        MessageBox.Show("You are trying to move the current saves from an already existing profile. Skipping Save transfer", "Cannot migrate other profile saves");
                    }
                    else
                    {
                        foreach (var file in Directory.GetFiles(SavesPath))
                        {
                            saveName = Path.GetFileName(file);
                            if (saveName != null)
                            {
                                newSaveFile = Path.Combine(profileSavePath, saveName);
                                File.Copy(file, newSaveFile, false);
                            }
                        }
                    }
                }
                MessageBox.Show("New Profile has been created!");
            }
            catch (Exception oops)
            {
                MessageBox.Show("Profile Creation failed " + oops.Message);
                // Removes the partly built profile folder so a failed creation leaves no half-made
                // entry in the list.
                if (!string.IsNullOrEmpty(profilePath) && Directory.Exists(profilePath))
                {
                    Directory.Delete(profilePath, true);
                }
            }
        }

        /// <summary>
        /// Makes dest a junction to source. It does nothing if source is missing or dest already
        /// exists, and errors are appended to errors.log in the working directory.
        /// </summary>
        private void SymlinkDirectory(string source, string dest)
        {
            try
            {
                if (!Directory.Exists(source))
                    return;
                if (Directory.Exists(dest))
                    return;
                JunctionPoint.Create(dest, source, true);
            }
            catch (Exception oops)
            {
                File.AppendAllText("errors.log", oops.ToString());
            }
        }

        private void Dragger_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        
        /// <summary>
        /// Any reparse point counts here, not only junctions.
        /// </summary>
        public bool IsJunction(string folder)
        {
            return ((new DirectoryInfo(folder).Attributes & FileAttributes.ReparsePoint) != 0);
        }

        private void Play_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PressedPlay();
        }

        /// <summary>
        /// Loading the profile first makes the game start with the selected profile's saves and
        /// inis linked in.
        /// </summary>
        private void PressedPlay()
        {
            LoadProfile();
            PlayFallout(_fo4InstallDir, true);
        }

        private void Settings_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The profile is linked before the config tool opens, so its edits go to the selected
            // profile's inis.
            LoadProfile();
            Visibility = Visibility.Hidden;
            ShowConfigTool();
            // Once the modal tool closes, the default theme is reapplied and the background
            // reloaded from the setting, so a newly chosen image shows.
            Tweaks.Theme.SetTheme(Tweaks.Theme.Default);
            LoadBackground(Properties.Settings.Default.LauncherBackgroundPath);
            Visibility = Visibility.Visible;
        }

        private void Window_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                PressedPlay();
            }
        }
    }
}
