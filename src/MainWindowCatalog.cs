/*
 * Loads setting definitions from an embedded XML resource, reads each setting's current value from
 * the IniFile objects mapped to its file name, and binds the resulting list to INIDataGrid.
 * Filtering installs a predicate on the grid's default collection view that combines a text match
 * with the description and modified checkboxes. A finished cell edit goes through Write, which
 * writes the value to every mapped file or deletes it there, clearing and restoring the read-only
 * flag around each file, and then calls ReadAll. CreateIniDictionary must fill the map before any
 * lookup, so ParseXml calls it first.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using System.IO;
using System.Xml.XPath;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Media.Effects;
using Fallout4ConfigTool.Ini;
using System.IO.Packaging;
using System.Windows.Data;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Fallout4ConfigTool
{
    public partial class MainWindow : Window
    {
        #region Data.

        /// <summary>
        /// Maps the file names used in the XML File elements to their IniFile objects; Fallout4.ini
        /// maps to two objects, so edits to those settings go to both files.
        /// </summary>
        private void CreateIniDictionary()
        {
            // Clearing first lets this run again without Add throwing on duplicate keys.
            _iniDictionary.Clear();
            _iniDictionary.Add("Fallout4.ini", new List<IniFile> { Fo4Cfg, Fo4Customcfg });
            _iniDictionary.Add("Fallout4Prefs.ini", new List<IniFile> { Fo4Prefcfg });
        }

        #endregion

        #region Parsing and Display.

        /// <summary>
        /// Returns true only when the whole pass completes; a failure outside the per-setting loop,
        /// such as malformed XML, is shown and yields false.
        /// </summary>
        private bool ParseXml()
        {
            try
            {
                CreateIniDictionary();

                _itemList = new List<ItemInfo>();

                string xml;

                var resource = Assembly.GetExecutingAssembly();
                // The resource name is the default namespace plus the file name; if no such
                // resource exists the stream is null, the StreamReader constructor throws, and the
                // outer handler reports it.
                using (var resourceStream = resource.GetManifestResourceStream("Fallout4ConfigTool.Fallout4.xml"))
                {
                    using (var streamReader = new StreamReader(resourceStream))
                    {
                        xml = streamReader.ReadToEnd();
                    }
                }

                var main = XDocument.Parse(xml);

                var settings = main.Element("Fallout4").Descendants("Setting");

                foreach (var setting in settings)
                {
                    // The inner handler lets one bad Setting element be reported and skipped while
                    // the remaining settings still load.
                    try
                    {
                        // Element(...).Value throws NullReferenceException when a child element is
                        // missing, which is caught by the inner handler.
                        var item = new ItemInfo
                        {
                            Name = setting.Element("Name").Value,
                            Section = setting.Element("Section").Value,

                            Details = setting.Element("Description").Value,
                            DefaultValue = setting.Element("DefaultValue").Value
                        };
                        if (string.IsNullOrEmpty(item.Details))
                        {
                            item.Details = "No Description was created for this item. Let me know what it is!";
                        }

                        // Only the first File element is used; if its name is not a dictionary
                        // key, TryGetValue sets Files to null and the read below throws, skipping
                        // the item. Files must stay a field because it is passed as an out
                        // argument.
                        foreach (var f in setting.Element("Files").Descendants("File"))
                        {
                            _iniDictionary.TryGetValue(f.Value, out item.Files);
                            break;
                        }

                        // The current value is read from the first file in the list, Fo4Cfg for
                        // Fallout4.ini settings, with DefaultValue passed as the fallback.
                        item.CurrentValue = item.Files[0].GetString(item.Section, item.Name, item.DefaultValue);

                        // The type is inferred from the name's first letter: a name starting with
                        // "i" becomes numerical if both values parse, while one starting with "b"
                        // stays text. An empty name throws here.
                        var firstChar = item.Name.ToLower()[0].ToString();
                        switch (firstChar)
                        {
                            case "f":
                            case "u":
                            case "i":
                                double result;
                                double defaultVal;

                                // Both values must parse, using the current culture; if either
                                // fails the item is treated as text and later compared as strings.
                                if (double.TryParse(item.CurrentValue, out result) &&
                                double.TryParse(item.DefaultValue, out defaultVal))
                                {
                                    item.DefaultValueF = defaultVal;
                                    item.CurrentValueF = result;
                                    item.IsNumerical = true;
                                    break;
                                }

                                item.IsNumerical = false;
                                break;

                            default:
                                item.IsNumerical = false;
                                break;
                        }

                        _itemList.Add(item);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                }

                INIDataGrid.ItemsSource = _itemList;

                FitToContent();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            return false;
        }

        private void FilterInput_TextChanged(object sender, TextChangedEventArgs e)
        {
            Filter(sender);
        }
        private void Filter(object Sender)
        {
            try
            {
                // The default view is shared with the grid, so setting its Filter changes which
                // rows are displayed.
                var cv = CollectionViewSource.GetDefaultView(INIDataGrid.ItemsSource);
                var filter = FilterInput.Text;

                // With no text and both checkboxes cleared, the filter is removed and every row
                // shows.
                if (string.IsNullOrEmpty(filter.Trim()) && Filter_Description.IsChecked == false &&
                    Filter_Modified.IsChecked == false)
                {
                    cv.Filter = null;
                    return;
                }

                // Conditions are checked in order and the first failure rejects the row; the text
                // is captured now, while checkbox states are read each time a row is evaluated.
                cv.Filter = o =>
                {
                    var p = o as ItemInfo;
                    if (p.Name == null) return false;
                    // Matching ignores case and checks both Name and Section, so the text
                    // "display" keeps rows whose section contains it.
                    var NameMatchesFilter = (string.IsNullOrEmpty(filter) || p.Name.ToUpper().Contains(filter.ToUpper()) || p.Section.ToUpper().Contains(filter.ToUpper()));
                    if (NameMatchesFilter == false) return false;

                    // Items loaded without a description carry the placeholder beginning "No
                    // Description", so they are hidden when this box is checked.
                    var HasValidDescription = (Filter_Description.IsChecked != true) || !p.Details.StartsWith("No Description");
                    if (HasValidDescription == false) return false;

                    var IsModified = (Filter_Modified.IsChecked != true) || CompareValues(p);
                    return IsModified;
                };
            }
            catch { }
        }


        /// <summary>
        /// Numerical items compare as doubles, so "1.0" and "1" count as unmodified; text items
        /// compare exact strings, so those would differ.
        /// </summary>
        private bool CompareValues(ItemInfo item)
        {
            if (item.IsNumerical)
            {
                return item.CurrentValueF != item.DefaultValueF;
            }
            return item.CurrentValue != item.DefaultValue;
        }
        private void FitToContent()
        {
        }

        #endregion

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var tabControl = sender as TabControl;
            if (tabControl == null) return;

            // Ignores selection events where the tab index has not actually changed.
            if (tabControl.SelectedIndex == _currentTabIndex)
                return;

            // Leaving or returning to the Main tab after edits there triggers ReadAll(true) and
            // clears the description filter.
            if (Main.IsSelected != _onMainTab && _changesWereMadeOnMain)
            {
                ReadAll(true);
                Filter_Description.IsChecked = false;
            }

            _currentTabIndex = tabControl.SelectedIndex;
            _changesWereMadeOnMain = false;
            _onMainTab = Main.IsSelected;
        }

        private void INIDataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            var editBox = e.EditingElement as TextBox;
            // Cancelled edits neither mark changes nor write anything.
            if (e.EditAction == DataGridEditAction.Cancel)
            {
                return;
            }
            // The flag is set before Write, so it stays set even when Write reports no change.
            _changesWereMadeOnMain = true;

            if (Write(editBox.Text, false))
            {
                this.ReadAll(false);
            }
        }

        #region Writing.

        /// <summary>
        /// Locates the selected row's item by Name and Section; returns false if no row matches or
        /// the value is unchanged, and true after writing to the files.
        /// </summary>
        private bool Write(string newValue, bool delete)
        {
            var selectedRow = INIDataGrid.SelectedItem as ItemInfo;
            var index = _itemList.FindIndex(x => x.Name == selectedRow.Name && x.Section == selectedRow.Section);
            if (index == -1)
            {
                return false;
            }

            var item = _itemList[index];
            if (item == null)
            {
                return false;
            }

            string name = item.Name;
            string section = item.Section;

            if (newValue == item.CurrentValue)
            {
                return false;
            }

            // When this setting is on, the delete argument is replaced: true only if the new value
            // equals the default.
            if (Properties.Settings.Default.DeleteIfDefault)
            {
                delete = newValue == item.DefaultValue;
            }

            foreach (var file in item.Files)
            {
                // Read-only is cleared before each file change and set again afterwards.
                RemoveReadOnly(file.Path);

                if (delete)
                {
                    file.DeleteValue(section, name);
                }
                else
                {
                    file.WriteValue(section, name, newValue);
                }
                SetReadOnly(file.Path);
            }

            // If a numerical item receives a value that does not parse, CurrentValue is updated
            // but CurrentValueF keeps its old number and true is still returned.
            _itemList[index].CurrentValue = newValue;
            if (item.IsNumerical)
            {
                double result;
                if (!double.TryParse(newValue, out result))
                {
                    return true;
                }
                _itemList[index].CurrentValueF = result;
                selectedRow.CurrentValueF = result;
            }

            return true;

        }
        #endregion

        private void ClearFilter_Click(object sender, RoutedEventArgs e)
        {
            FilterInput.Clear();
        }

        private void DeleteFromINI_Checked(object sender, RoutedEventArgs e)
        {
            // A null IsChecked counts as false, and the setting is saved at once.
            Fallout4ConfigTool.Properties.Settings.Default.DeleteIfDefault = this.DeleteFromINI.IsChecked ?? false;
            Fallout4ConfigTool.Properties.Settings.Default.Save();
        }

        private void Filter_Description_Checked(object sender, RoutedEventArgs e)
        {
            Filter(sender);
        }

        private void CopyDefault(object sender, ExecutedRoutedEventArgs e)
        {
            var item = INIDataGrid.SelectedItem as ItemInfo;
            if (item == null) return;

            Clipboard.SetText(item.DefaultValue);
        }

        private void CopyCurrent(object sender, ExecutedRoutedEventArgs e)
        {
            var item = INIDataGrid.SelectedItem as ItemInfo;
            if (item == null) return;

            Clipboard.SetText(item.CurrentValue);
        }

        private void CopySettings(object sender, ExecutedRoutedEventArgs e)
        {
            var item = INIDataGrid.SelectedItem as ItemInfo;
            if (item == null) return;

            Clipboard.SetText(item.Name);
        }

        private void Filter_Modified_Checked(object sender, RoutedEventArgs e)
        {
            Filter(sender);
        }

        private void InvalidateArchivesWarning_Checked(object sender, RoutedEventArgs e)
        {
            // Skipped during startup so that setting the checkbox's initial state does not write
            // back to the saved setting.
            if (_starting) return;

            Fallout4ConfigTool.Properties.Settings.Default.InvalidateArchivesWarning = this.InvalidateArchivesWarning.IsChecked ?? false;
            Fallout4ConfigTool.Properties.Settings.Default.Save();
        }

        private void DisplayResizeCursor(object sender, MouseEventArgs e)
        {
            var item = sender as System.Windows.Shapes.Rectangle;
            // Shows the resize rectangle while the pointer is over it; ResetCursor hides it again.
            item.Opacity = 100;
            windowResizer.displayResizeCursor(sender);
        }

        private void ResetCursor(object sender, MouseEventArgs e)
        {
            var item = sender as System.Windows.Shapes.Rectangle;
            item.Opacity = 00;
            windowResizer.resetCursor();
        }

        private void Resize(object sender, MouseButtonEventArgs e)
        {
            // The new size is persisted right after each resize.
            windowResizer.resizeWindow(sender);
            SaveSize();
        }

        private void SaveSize()
        {
            // Each dimension is assigned only when it differs, but Save runs every time.
            if (Fallout4ConfigTool.Properties.Settings.Default.Height != this.Height)
                Fallout4ConfigTool.Properties.Settings.Default.Height = this.Height;
            if (Fallout4ConfigTool.Properties.Settings.Default.Width != this.Width)
                Fallout4ConfigTool.Properties.Settings.Default.Width = this.Width;
            Fallout4ConfigTool.Properties.Settings.Default.Save();
        }

        private void Drag(object sender, MouseButtonEventArgs e)
        {
            // The move itself is done by windowResizer.
            windowResizer.dragWindow();
        }


    }
}
