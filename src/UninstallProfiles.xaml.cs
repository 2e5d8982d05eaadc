/*
 * Window that lists the profile folders under the user directory's Profiles folder and restores
 * the selected one. RefreshList fills the list and sets _profileDir; it runs when the window first
 * renders and on Refresh. Restore_Click relies on that path. It checks that the profile has Saves
 * and Configs subfolders and that the current Saves folder holds Profile.dat. It then moves the
 * current Saves folder aside as a uniquely named backup, rebuilds Saves from the profile's
 * top-level files, copies the profile's .ini files into the user directory and deletes the profile
 * marker files.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Fallout4ConfigTool {
  /// <summary>
  /// Interaction logic for UninstallProfiles.xaml
  /// </summary>
  public partial class UninstallProfiles: Window {
    /// <summary>
    /// Set by RefreshList; Restore_Click combines it with the selected name, so a refresh must have
    /// run first.
    /// </summary>
    string _profileDir = null;
    /// <summary>
    /// Only the Close button sets this to true; a successful restore or closing from the title bar
    /// leaves it false.
    /// </summary>
    public bool WasCancelled;
    public UninstallProfiles() {
      InitializeComponent();
    }

    private void Window_ContentRendered(object sender, EventArgs e) {
      RefreshList();
    }

    void RefreshList() {
      _profileDir = Path.Combine(MainWindow.Fo4UserDir, "Profiles");
      if (ProfileList != null) {
        ProfileList.Items.Clear();
      }

      // A missing Profiles folder gives an empty list instead of an exception; only folder names,
      // not full paths, are listed.
      foreach (var dir in Directory.Exists(_profileDir) ? Directory.GetDirectories(_profileDir) : new string[0]) {
        ProfileList.Items.Add(new DirectoryInfo(dir).Name);
      }
      // With no profiles, Restore is disabled and nothing is selected; otherwise the first profile
      // is preselected.
      Restore.IsEnabled = ProfileList.Items.Count > 0;
      ProfileList.SelectedIndex = Restore.IsEnabled ? 0 : -1;

    }

    private void Restore_Click(object sender, RoutedEventArgs e) {
      try {
        if (ProfileList.SelectedIndex==-1) {
          return;
        }

        var profileDir = Path.Combine(_profileDir, ProfileList.Text);
        var profileSaves = Path.Combine(profileDir, "Saves");
        var profileConfigs = Path.Combine(profileDir, "Configs");

        if (!Directory.Exists(profileDir)) {
          throw new Exception(string.Format("Selected profile ({0}) does not exist!", ProfileList.Text));
        }

        if (!Directory.Exists(profileSaves)) {
          throw new Exception("Selected Profile Save directory does not exist!");
        }

        if (!Directory.Exists(profileConfigs)) {
          throw new Exception("Selected Profile Config Directory does not exist!");
        }

        // Restoring is only allowed when the current Saves folder carries the Profile.dat marker.
        if (!File.Exists(Path.Combine(MainWindow.Fo4SaveDir, "Profile.dat"))) {
          throw new Exception("Your currently loaded saves are not from a profile.");
        }

        //Re-name the current saves folder as a guid, so we have a backup to re-store in case something went pear shaped.
        Directory.Move(MainWindow.Fo4SaveDir, Path.Combine(MainWindow.Fo4UserDir, "Saves_Pre_Restore_" + Guid.NewGuid()));

        if (Directory.Exists(MainWindow.Fo4SaveDir)) {
          //if the directory exists; it means that the code above must have did not rename; so bail out to prevent deletion.
          throw new Exception("Was unable to move your profile save directory. Aborting restore to prevent unwanted deletion of your save games.");
        }

        // The old Saves folder has already been moved away, so this recreates it and fills it only
        // with the profile's top-level save files.
        CopyTopDirectoryFiles(profileSaves, MainWindow.Fo4SaveDir); //Copy save files over from profile. 
        foreach (string file in Directory.GetFiles(profileConfigs, "*.ini", SearchOption.TopDirectoryOnly)) {
          // Read-only flags are cleared on both files before the destination is deleted;
          // File.Delete does nothing if the user directory has no such .ini yet.
          MainWindow.RemoveReadOnly(file);
          string source_file_name = Path.GetFileName(file);
          string dest_file = Path.Combine(MainWindow.Fo4UserDir, source_file_name);
          MainWindow.RemoveReadOnly(dest_file);
          File.Delete(dest_file);
          File.Copy(file, dest_file, true);
        }

        //remove profile files from profile
        if (File.Exists(Path.Combine(MainWindow.Fo4UserDir, "isProfile.dat"))) {
          File.Delete(Path.Combine(MainWindow.Fo4UserDir, "isProfile.dat"));
        }

        // Removes the Profile.dat marker from the rebuilt Saves folder, if the profile copy
        // brought one along.
        if (File.Exists(Path.Combine(MainWindow.Fo4UserDir, "Saves\\Profile.dat"))) {
          File.Delete(Path.Combine(MainWindow.Fo4UserDir, "Saves\\Profile.dat"));
        }

        MessageBox.Show("Profile Restore Completed!");
        base.Close();

      }
      catch (Exception ax) {
        // Any failed check or I/O error lands here and the window stays open; steps already done
        // remain, including the Saves_Pre_Restore_ backup folder.
        MessageBox.Show(ax.Message + "\n\nAborting restore to prevent unwanted deletion of save games.\n\nPlease restore manually by copy and pasting the saves you want into your Saves folder.");
      }
    }

    /// <summary>
    /// Replaces destDir with a new folder that holds copies of sourceDir's top-level files only;
    /// subfolders are skipped and any earlier destDir content is deleted recursively.
    /// </summary>
    private void CopyTopDirectoryFiles(string sourceDir, string destDir) {
      if (Directory.Exists(destDir)) {
        Directory.Delete(destDir, true);
      }
      Directory.CreateDirectory(destDir);
      foreach (string file in Directory.GetFiles(sourceDir, "*.*", SearchOption.TopDirectoryOnly)) {
        string source_file_name = Path.GetFileName(file);
        string dest_file = Path.Combine(destDir, source_file_name);
        File.Copy(file, dest_file, true);
      }
    }

    private void Close_Click(object sender, RoutedEventArgs e) {
      WasCancelled = true;
      base.Close();
    }

    private void Refresh_Click(object sender, RoutedEventArgs e) {
      RefreshList();
    }
  }
}
