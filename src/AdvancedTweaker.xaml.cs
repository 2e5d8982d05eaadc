/*
 * Loads a catalogue of INI settings from an XML resource embedded in the assembly, lists it by
 * name, and lets the user view, overwrite or delete the selected setting. The first render parses
 * the XML into a static list and builds a dictionary that maps an INI file name to the IniFile
 * objects from MainWindow. Selecting an item looks up its first listed file in that dictionary.
 * The list found becomes _currentInIs, which Write then updates entry by entry before reloading
 * the display.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using Fallout4ConfigTool.Ini;

namespace Fallout4ConfigTool
{
    public partial class AdvancedTweaker
    {
        /// <summary>
        /// Maps an INI file name, as written in a setting's Files list, to the IniFile objects that
        /// a write for that file must touch.
        /// </summary>
        private readonly Dictionary<string, List<IniFile>> _iniDictionary = new Dictionary<string, List<IniFile>>();
        /// <summary>
        /// Set by TryGetValue in LoadItem; when the file name is not a key it becomes null, which
        /// Write checks before doing anything.
        /// </summary>
        private List<IniFile> _currentInIs = new List<IniFile>();
        /// <summary>
        /// Static, so the XML is parsed once per process and every later window reuses the sorted
        /// list.
        /// </summary>
        private static List<ItemInfo> _itemList = new List<ItemInfo>();

        public AdvancedTweaker()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            Overlay.Visibility = Visibility.Visible;
            // The list is parsed only while it is empty, so if parsing yields no items the XML is
            // read again on the next render.
            if (_itemList.Count < 1)
            {
                ParseXml();

                // Replaces the static list with a new sorted copy; ParseXml had filled it in
                // document order.
                _itemList = _itemList.OrderBy(x => x.Name).ToList();
            }
            CreateIniDictionary();

            Item.DisplayMemberPath = "Name";
            Item.ItemsSource = _itemList;
            Overlay.Visibility = Visibility.Hidden;

            // Setting index 0 raises SelectionChanged, which loads the first item into the detail
            // fields.
            if (Item.Items.Count > 0)
            {
                Item.SelectedIndex = 0;
            }
        }

        private void CreateIniDictionary()
        {
            _iniDictionary.Clear();
            // Because Write loops over the whole list, changes for this key go to both objects,
            // while LoadItem reads the current value from the first one only.
            _iniDictionary.Add("Fallout4.ini", new List<IniFile> {MainWindow.Fo4Cfg, MainWindow.Fo4Customcfg});
            _iniDictionary.Add("Fallout4Prefs.ini", new List<IniFile> {MainWindow.Fo4Prefcfg});
        }

        private bool ParseXml()
        {
            try
            {
                var thisExe = Assembly.GetExecutingAssembly();
                string xmlStr;
                using (Stream file = thisExe.GetManifestResourceStream("Fallout4ConfigTool.Fallout4.xml"))
                using (var reader = new StreamReader(file))
                {
                    xmlStr = reader.ReadToEnd();
                }
                var xDocument = XDocument.Parse(xmlStr);
                _itemList.Clear();
                // If the root element is missing, this throws, the outer catch shows the error and
                // false is returned; the caller ignores that result.
                foreach (var setting in xDocument.Element("Fallout4").Descendants("Setting"))
                {
                    // Each setting is wrapped separately, so one entry missing Name, Section,
                    // Description, DefaultValue or Files shows an error and is skipped while the
                    // rest still load.
                    try
                    {
                        var item = new ItemInfo
                        {
                            Name = setting.Element("Name").Value,
                            Section = setting.Element("Section").Value,
                            Description = setting.Element("Description").Value,
                            DefaultValue = setting.Element("DefaultValue").Value
                        };
                        foreach (var file in setting.Element("Files").Descendants("File"))
                        {
                            item.Files.Add(file.Value);
                        }

                        _itemList.Add(item);
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.ToString());
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
            return false;
        }

        private void Item_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = Item.SelectedItem as ItemInfo;
            if (item == null)
            {
                Category.Text = "Doesn't Exist";
                Description.Text = "Doesn't Exist";
                Description.ToolTip = "Doesn't Exist";
                Default.Text = "Doesn't Exist";
                Default.ToolTip = "Doesn't Exist";
                Filename.Text = "Doesn't Exist";
                Change.IsEnabled = false;
                Current.Text = "Doesn't Exist";
                return;
            }
            LoadItem(item);
        }

        private void LoadItem(ItemInfo item)
        {
            // Only the first listed file picks the INI objects; further entries appear in Filename
            // but play no part in the lookup.
            Change.IsEnabled = _iniDictionary.TryGetValue(item.Files[0], out _currentInIs);
            Category.Text = item.Section;
            Description.Text = string.IsNullOrWhiteSpace(item.Description) ? "No Description added for this item yet..." : item.Description;
            Description.ToolTip = Description.Text;
            Default.Text = item.DefaultValue;
            Default.ToolTip = string.IsNullOrWhiteSpace(Default.Text) ? "The default value is blank. To set the current value to blank, just enter a single space" : Default.Text;
            Filename.Text = string.Join(",", item.Files);
            Filename.ToolTip = string.IsNullOrWhiteSpace(Filename.Text) ? "No File Specified! Report this to Telsalor!" : Filename.Text;
            // Reads from the first IniFile in the list; the third argument is the text shown when
            // that lookup gives nothing.
            Current.Text = Change.IsEnabled ? _currentInIs[0].GetString(item.Section, item.Name, "Not Set in INI or is blank") : "Config File not found";
            Current.ToolTip = string.IsNullOrWhiteSpace(Current.Text) ? "Current Value is blank" : Current.Text;
            // Clearing the input keeps text typed for the previous item from being written to this
            // one.
            Input.Clear();
        }

        private void Change_Click(object sender, RoutedEventArgs e)
        {
            Write(false);
        }

        /// <summary>
        /// Writes the current value to the INI
        /// </summary>
        /// <param name="delete">Set to true to delete the value</param>
        private void Write(bool delete)
        {
            var item = Item.SelectedItem as ItemInfo;
            // Delete is not disabled along with Change, so this null check is what stops a delete
            // when no INI matched the item.
            if (item == null || _currentInIs == null)
            {
                return;
            }
            var target = item.Name;
            var section = item.Section;
            // The text is passed as typed, without trimming.
            var value = Input.Text;
            foreach (var ini in _currentInIs)
            {
                if (delete)
                {
                    ini.DeleteValue(section, target);
                }
                else
                {
                    ini.WriteValue(section, target, value);
                }
            }
            // Reloading reads the value back from the first INI and clears the input box.
            LoadItem(item);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Dragger_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            // Only a Yes answer deletes; any other result leaves the files unchanged.
            var result = MessageBox.Show(this, "Are you 100% sure you want to delete this from your INI? Deleting the wrong items could break your game!", "Confirm deletion!", MessageBoxButton.YesNo, MessageBoxImage.Hand);
            if (result == MessageBoxResult.Yes)
            {
                Write(true);
            }
        }

        /// <summary>
        /// One Setting element from the XML. Files is initialised here so that ParseXml can add to
        /// it at once.
        /// </summary>
        private class ItemInfo
        {
            public string Name { get; set; }
            public string Section { get; set; }
            public string Description { get; set; }
            public string DefaultValue { get; set; }
            public List<string> Files = new List<string>();
        }
    }
}
