/*
 * Dialog that asks for a new profile name. Create rejects blank names, names with invalid
 * file-name characters and case-insensitive matches in InvalidNames, shows the error and keeps the
 * dialog open. A valid name goes into ReturnValue, with the checkbox state in MoveCurrentSaves,
 * before the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Fallout4ConfigTool {
  /// <summary>
  /// Interaction logic for UserInput.xaml
  /// </summary>
  public partial class UserInput: Window {
    public UserInput() {
      InitializeComponent();
    }

    /// <summary>
    /// Stays empty unless Create succeeds, so cancelling leaves an empty string.
    /// </summary>
    public string ReturnValue = string.Empty;
    public bool MoveCurrentSaves = false;

    public List<string> InvalidNames = new List<string>();

    private void Cancel_Click(object sender, RoutedEventArgs e) {
      Close();
    }

    private void Create_Click(object sender, RoutedEventArgs e) {
      try {
        if (string.IsNullOrWhiteSpace(Input.Text)) {
          throw new Exception("Profile name cannot be empty! Try again.");
        }
        // The Any check detects an invalid character; the loop then reports the first one in
        // GetInvalidFileNameChars order.
        if (Path.GetInvalidFileNameChars().Any(c => Input.Text.Contains(c))) {
          foreach (var c in Path.GetInvalidFileNameChars()) {
            if (Input.Text.Contains(c)) {
              throw new Exception(string.Format("Profile name cannot contain the character: {0}", c));
            }
          }
        }
        foreach (var item in InvalidNames) {
          // Both sides are lowercased, so "Vault" matches an existing "vault".
          if (item.ToLower()==Input.Text.ToLower()) {
            throw new Exception("This profile already exists! Try again!");
          }
        }
        ReturnValue = Input.Text;
        MoveCurrentSaves = Import_Existing_Saves.IsChecked ?? false;
        this.Close();
      }
      catch (Exception ax) {
        MessageBox.Show(ax.Message, "ERROR!");
      }

    }
  }
}
