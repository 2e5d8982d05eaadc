/*
 * Builds the main window's whole visual tree in code. InitializeComponent fills each tab through
 * helper calls that only set presentation properties on the window's control fields and return
 * them, so the calls nest. It then stacks a title bar, the tabs and a command row in a three-row
 * grid, with resize handles and a dimming overlay spanning all rows. ConnectLayout is called last,
 * after every control is placed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Grid = System.Windows.Controls.Grid;

namespace Fallout4ConfigTool
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Set on the first InitializeComponent call, so later calls return without adding the
		/// controls twice.
		/// </summary>
		private bool _contentLoaded;

		/// <summary>
		/// Places the controls declared in MainWindowControls.cs in the window, then wires them once through
		/// ConnectLayout.
		/// </summary>
		public void InitializeComponent()
		{
			if (_contentLoaded) return;
			_contentLoaded = true;

			WindowStyle = WindowStyle.None;
			Width = 980;
			Height = 680;

			Main.Header = "Main";
			Main.Content = new DockPanel
			{
				Children =
				{
					Docked(Line(Caption("Filter:", double.NaN), FilterInput, Push(ClearFilter, "Clear"),
						Toggle(Filter_Description, "Only with description"), Toggle(Filter_Modified, "Only modified")), Dock.Top),
					INIDataGrid
				}
			};
			FilterInput.Width = 220;
			INIDataGrid.AutoGenerateColumns = false;
			INIDataGrid.CanUserAddRows = false;
			INIDataGrid.SelectionMode = DataGridSelectionMode.Single;
			INIDataGrid.Columns.Add(new DataGridTextColumn { Header = "Name", Binding = new Binding("Name"), IsReadOnly = true });
			INIDataGrid.Columns.Add(new DataGridTextColumn { Header = "Section", Binding = new Binding("Section"), IsReadOnly = true });
			INIDataGrid.Columns.Add(new DataGridTextColumn { Header = "Current Value", Binding = new Binding("CurrentValue") });
			INIDataGrid.Columns.Add(new DataGridTextColumn { Header = "Default Value", Binding = new Binding("DefaultValue"), IsReadOnly = true });
			INIDataGrid.Columns.Add(new DataGridTextColumn { Header = "Description", Binding = new Binding("Details"), IsReadOnly = true, Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
			INIDataGrid.ContextMenu = new ContextMenu
			{
				Items =
				{
					new MenuItem { Header = "Copy default value", Command = CopyDefaultCommand },
					new MenuItem { Header = "Copy current value", Command = CopyCurrentCommand },
					new MenuItem { Header = "Copy setting name", Command = CopySettingsCommand }
				}
			};

			Tab(TweaksTab, "Tweaks",
				Toggle(ConsoleEnabled, "Console enabled"),
				Toggle(IntroVideo_disable, "Intro video"),
				Toggle(AlwaysActive, "Keep running in the background"),
				Toggle(Mouse_Smoothing, "Mouse smoothing"),
				Toggle(ModSupport, "Mod support"),
				Toggle(DisableScanlines, "Pip-Boy scanlines and blur"),
				Line(Caption(ModFolderListLabel, "Archive folders:"), ModFolderList),
				Group(GamepadGrid,
					Line(Caption("Gamepad look sensitivity"), GPHeading),
					Toggle(Gamepad, "Gamepad enabled"),
					Toggle(GamepadAcceleration, "Gamepad acceleration"),
					Toggle(GamepadRumble, "Gamepad rumble"),
					Toggle(InvertY, "Invert Y axis")),
				Group(ResControlGrid,
					Line(Caption(X_Copy2, "Resolution"), ResX, Caption(X_Copy1, "x", double.NaN), ResY),
					Toggle(isBorderless, "Borderless"),
					Toggle(Maximize, "Maximized window"),
					Toggle(TopMost, "Always on top"),
					Toggle(FullScreen, "Full screen")),
				Toggle(EnableSection, "Edit resolution and window mode"),
				Toggle(Mouse_Accelleration, "Mouse acceleration"),
				Group(MouseGrid,
					Line(Caption(YAxis_label, "Mouse Y axis scale"), Yaxis_Value),
					Line(Caption(XAxis_Label, "Mouse X axis scale"), Xaxis_value),
					Line(Caption("Aim down sights turn rate"), ADS_Value),
					Line(Caption("Mouse sensitivity"), MouseHeading)),
				Toggle(ConsoleCommands, "Run AutoExec.txt commands at start"),
				Toggle(FixSensitivity, "Equal vertical and horizontal mouse speed"),
				Push(AddCommands, "Edit AutoExec.txt"),
				Toggle(InvalidateArchives, "Invalidate older archives"),
				Toggle(bPlayMainmenuMusic, "Main menu music"));
			ModFolderList.Width = 150;
			AddCommands.Visibility = Visibility.Hidden;

			Tab(PerformanceTab, "Performance",
				Toggle(DOF, "Depth of field"),
				Toggle(Bokeh, "Bokeh"),
				Toggle(HighPriority, "High CPU priority"),
				Line(Caption("Hardware threads (0 = all)"), NumHWThreads),
				CoreCounter,
				Line(Caption("Max particles"), Particles),
				Group(ShadowGrid,
					Line(Caption("Shadow map resolution"), ShadowResolution),
					Line(Caption("Shadow distance"), ShadowDrawDistance),
					Line(Caption("Shadow split distance"), ShadowLOD),
					Line(Caption("Sun shadow update time"), fSunShadowUpdateTime),
					Line(Caption("Sun shadow update threshold"), fSunUpdateThreshold),
					Line(Caption("Directional shadow distance"), DirShadows)),
				Toggle(EnableShadows, "Shadows"),
				Group(GodRayGrid,
					Line(Caption("God ray quality"), Choices(GodRayQuality, "0", "1", "2", "3")),
					Toggle(GodRays, "God rays")),
				Toggle(VolumetricLighting, "Volumetric lighting"),
				Line(Caption("Anti-aliasing"), Choices(AA, "", "FXAA", "TAA")),
				Line(Caption("Anisotropic filtering"), Choices(AF, "0", "2", "4", "8", "16")),
				Line(Caption("V-sync (present interval)"), Choices(VsyncMode, "0", "1")),
				Line(Caption("Grids to load"), Choices(uGrids, "5", "7", "9", "11")),
				Line(Caption("Sky cell fade distance"), SkyCellFade),
				Toggle(AmbientOcclusion, "Ambient occlusion"),
				Line(Caption("Object fade"), Range(ObjectFadeSlider, 1, 30, ObjectFadeBox), ObjectFadeBox),
				Line(Caption("Item fade"), Range(ItemFadeSlider, 1, 15, ItemFadeBox), ItemFadeBox),
				Line(Caption("Actor fade"), Range(ActorFadeSlider, 1, 20, ActorFadeBox), ActorFadeBox),
				Line(Caption("Grass fade distance"), Range(GrassFadeSlider, 0, 7000, GrassFadeBox), GrassFadeBox),
				Line(Caption("Minimum grass size"), GrassDensity),
				Toggle(Wetness, "Wetness"),
				Toggle(RainOcclusion, "Rain occlusion"),
				Toggle(LensFlare, "Lens flare"),
				Toggle(ScreenSpaceReflection, "Screen space reflections"),
				Toggle(MotionBlur, "Motion blur"),
				Toggle(NPCShadows, "Shadows from NPC lights"),
				Toggle(WaterReflection, "Water reflections"),
				Line(Caption("Texture mip levels skipped"), Choices(MipMapTex, "-1", "0", "1", "2", "3")),
				Line(Caption("Exterior cell buffer"), uExteriorCellBuffer),
				Toggle(RadialBlur, "Radial blur"));

			Tab(CameraTab, "Camera",
				Group(FOVGrid,
					Line(Caption("World field of view"), FOV_World),
					Line(Caption("First person field of view"), FOV_FP),
					Line(Caption("Third person aim field of view"), ADSFOV)),
				Line(Caption("Vanity camera max distance"), fVanityModeMaxDist),
				Line(Caption("Vanity camera min distance"), fVanityModeMinDist),
				Line(Caption("Zoom out max distance"), fPitchZoomOutMaxDist),
				Line(Caption("Mouse wheel zoom speed"), fMouseWheelZoomSpeed),
				Line(Caption("Mouse wheel zoom step"), fMouseWheelZoomIncrement),
				Line(Caption("Melee camera offset X"), fOverShoulderMeleeCombatPosX),
				Line(Caption("Melee camera offset Y"), fOverShoulderMeleeCombatAddY),
				Line(Caption("Melee camera offset Z"), fOverShoulderMeleeCombatPosZ),
				Line(Caption("Combat camera offset X"), fOverShoulderCombatPosX),
				Line(Caption("Combat camera offset Y"), fOverShoulderCombatAddY),
				Line(Caption("Combat camera offset Z"), fOverShoulderCombatPosZ),
				Line(Caption("Camera offset X"), fOverShoulderPosX),
				Line(Caption("Camera offset Z"), fOverShoulderPosZ),
				Toggle(bApplyCameraNodeAnimations, "Camera node animations"),
				Push(ResetCamera, "Reset third person camera"),
				Line(Caption("Texture upgrade distance (x1200)"), Choices(TexturePop, "1", "2", "3", "4")),
				Group(TextureLoadingGrid,
					Toggle(TexForceUpdate, "Update diffuse textures only"),
					Line(Caption("Texture degrade distance 0"), TexDegrade0),
					Line(Caption("Texture degrade distance 1"), TexDegrade1),
					Line(Caption("Texture upgrade distance 0"), TexUpgrade0),
					Line(Caption("Texture upgrade distance 1"), TexUpgrade1),
					Line(Push(ResetTexLoading, "Game defaults"), Push(TexLoadingRecommended, "Recommended"))),
				Group(DecalGrid,
					Line(Caption("Decal lifetime"), fDecalLifetime),
					Line(Caption("Decal distance"), fDecalLOD0),
					Line(Caption("Max decals"), uMaxDecals),
					Line(Caption("Max skin decals"), uMaxSkinDecals),
					Line(Caption("Max skin decals per actor"), uMaxSkinDecalPerActor),
					Line(Caption("Max decals per frame"), iMaxDecalsPerFrame)),
				Toggle(bDecals, "Decals"),
				Toggle(bSkinnedDecals, "Skinned decals"));

			Tab(UITab, "UI",
				Line(Caption("Pip-Boy width"), PipResX),
				Line(Caption("Pip-Boy height"), PipResY),
				Caption("Pip-Boy color"),
				Line(Caption(PipRed, "Red"), Pip_R),
				Line(Caption(PipGreen, "Green"), Pip_G),
				Line(Caption(PipBlue, "Blue"), Pip_B),
				PipPicker,
				Toggle(bPipboyDisableFX, "Disable Pip-Boy effects"),
				Group(HUDGrid,
					Caption("HUD color"),
					Line(Caption(PipRed1, "Red"), Hud_R),
					Line(Caption(PipGreen1, "Green"), Hud_G),
					Line(Caption(PipBlue1, "Blue"), Hud_B),
					HudPicker,
					Line(Caption("HUD safe zone Y"), SafeZ_Y),
					Line(Caption("HUD safe zone X"), SafeZ_X),
					Line(Caption("HUD opacity (%)"), HUD_Opacity)),
				Line(Caption("Pip-Boy screen brightness"), fPipboyScreenEmitIntensity),
				Line(Caption("Pip-Boy screen diffuse"), fPipboyScreenDiffuseIntensity),
				Colour(PipRed_Copy, "VATS color", PipRed_Copy1, VColorR, PipRed_Copy2, VColorG, PipRed_Copy3, VColorB, VatsColorPicker),
				Colour(PipRed_Copy4, "VATS highlight color", PipRed_Copy5, VHighlightR, PipRed_Copy6, VHighlightG, PipRed_Copy7, VHighlightB, VatsHighlightPicker),
				Colour(PipRed_Copy8, "Power armor color", PipRed_Copy9, VPAR, PipRed_Copy10, VPAG, PipRed_Copy11, VPAB, PowerArmorPicker),
				Colour(PipRed_Copy12, "Power armor highlight color", PipRed_Copy13, VHPAR, PipRed_Copy14, VHPAG, PipRed_Copy15, VHPAB, PAHighlightPicker),
				Line(Caption(PipRed_Copy16, "Power armor screen brightness"), fPipboyScreenEmitIntensityPA),
				Line(Caption("Power armor screen diffuse"), fPipboyScreenDiffuseIntensityPA),
				Push(PreviewColors, "Preview Colors"));

			Tab(GameplayTab, "Gameplay",
				Line(Caption("Difficulty (0 very easy, 5 survival)"), Choices(Difficulty, "0", "1", "2", "3", "4", "5")),
				Group(InputDelayGrid,
					Line(Caption("Workshop key hold time"), fEnterWorkshopDelay),
					Line(Caption("Pip-Boy light hold time"), fPipboyLightDelay),
					Line(Caption("Grab key delay"), fZKeyDelay),
					Line(Caption("Grenade throw hold time"), fThrowDelay),
					Line(Caption("Power armor exit hold time"), fPowerArmorExitDelay)),
				Toggle(AllKillable, "Every NPC can be killed"),
				Toggle(Dialogue_Subtitles, "Dialogue subtitles"),
				Toggle(General_Subtitles, "General subtitles"),
				Toggle(Dialogue_Camera, "Dialogue camera"),
				Toggle(Floating_Quest_Marker, "Floating quest markers"),
				Toggle(Quest_Marker, "Quest markers"),
				Toggle(pipboyCompanion, "Pip-Boy companion app"),
				Toggle(Crosshair, "Crosshair"),
				Toggle(DisableGore, "Disable gore"),
				Toggle(Compass, "Compass"),
				Toggle(AlwaysRun, "Always run"),
				Line(Caption("Autosave every (minutes)"), SaveInterval),
				Toggle(BloodSplatter, "No blood on the screen"),
				Toggle(AIUseAmmo, "NPCs use ammo"),
				Toggle(AIHealthBar, "Enemy health bars"),
				Line(Caption("VATS ranged distance"), fVATSRangedLongDistance),
				Line(Caption("Crosshair opacity (%)"), fCrosshairAlphaPercent),
				Toggle(bWorkshopEnableGridBasedSnapping, "Workshop grid snapping"),
				Toggle(bBorderRegionsEnabled, "World border regions"),
				Toggle(bShowTutorials, "Tutorials"),
				Toggle(bUseCompanionWarping, "Companions warp to you"),
				Line(Caption("Confirm take all from (items)"), uConfirmContainerTakeAllMinimumItems),
				Line(Caption("Book open time"), fBookOpenTime));

			Tab(AudioTab, "Audio",
				Line(Caption("Master volume"), Range(MasterSlider, 0, 1, MasterVolumeInput), MasterVolumeInput),
				Line(Caption("Music volume"), Range(MusicSlider, 0, 1, MusicVolumeInput), MusicVolumeInput),
				Line(Caption("Effects volume"), Range(EffectsSlider, 0, 1, EffectsVolumeInput), EffectsVolumeInput),
				Line(Caption("Voice volume"), Range(VoiceSlider, 0, 1, VoiceVolumeInput), VoiceVolumeInput),
				Line(Caption("Radio volume"), Range(RadioSlider, 0, 1, RadioVolumeInput), RadioVolumeInput),
				Line(Caption("Footstep volume"), Range(FootstepSlider, 0, 1, FootstepVolumeInput), FootstepVolumeInput));

			Tab(SettingsTab, "Settings",
				Push(INIBrowse, "Change INI folder"),
				Line(Caption("INI folder:"), Location),
				Push(BrowseGameDir, "Change game folder"),
				Line(Caption("Game folder:"), GameLocation),
				Toggle(SetINIReadOnly, "Make the INI files read-only"),
				Push(RestoreINI, "Restore INI backup"),
				Push(Cleanup_INI, "Clean up INI"),
				Toggle(CloseWhenPlayIsPressed, "Close when Play is pressed"),
				Push(DefaultLauncher, "Set as the default Launcher"),
				Push(Browse_Game_Binary, "Change game binary"),
				Line(Caption("Game binary:"), GameBinaryFile),
				Toggle(ShowSaveCompleteMsg, "Show a message after saving"),
				Push(ChangeBackground, "Change launcher background"),
				Push(ResetBackground, "Reset launcher background"),
				Toggle(OverwritePrefs, "Also write the game folder's Fallout4Prefs.ini"),
				Line(Caption("Tooltip duration (ms)"), TooltipDuration),
				Toggle(DeleteFromINI, "Delete values set to their default"),
				Toggle(InvalidateArchivesWarning, "Warn when invalidate archives is off"),
				Link(Donate, "Donate"),
				Link(CheckUpdates, "Check for updates"),
				Link(Need_Help, "Need help?"));
			foreach (var path in new[] { Location, GameLocation, GameBinaryFile })
			{
				path.Width = 150;
				path.TextTrimming = TextTrimming.CharacterEllipsis;
			}

			TabController.Items.Add(Main);
			TabController.Items.Add(TweaksTab);
			TabController.Items.Add(PerformanceTab);
			TabController.Items.Add(CameraTab);
			TabController.Items.Add(UITab);
			TabController.Items.Add(GameplayTab);
			TabController.Items.Add(AudioTab);
			TabController.Items.Add(SettingsTab);

			ThemeSwitcher.Items.Add("Metro Dark");
			ThemeSwitcher.Items.Add("Metro Light");
			ThemeSwitcher.Items.Add("Metro Dark, check boxes");
			ThemeSwitcher.Items.Add("Metro Light, check boxes");
			ThemeSwitcher.Width = 170;
			var commands = Line(Push(Save, "Save"), Push(Refresh, "Refresh"), Push(EditLauncher, "Edit Launcher"),
				Push(EditINIs, "Edit INIs"), Push(AdvancedTweaker, "Advanced Tweaker"), CoverUpper, Push(Play, "Play"),
				Push(EditPlugins, "Edit Plugins"), Caption("Theme", double.NaN), ThemeSwitcher);

			var titleBar = new Grid { Height = 30 };
			Dragger.Fill = Brushes.Gray;
			Dragger.Opacity = 0;
			var title = Line(TitleName, LoadedProfileName);
			title.IsHitTestVisible = false;
			var windowButtons = Line(Push(Minimize, "-"), Push(Close, "X"));
			windowButtons.HorizontalAlignment = HorizontalAlignment.Right;
			titleBar.Children.Add(Dragger);
			titleBar.Children.Add(title);
			titleBar.Children.Add(windowButtons);

			Overlay.Background = new SolidColorBrush(Color.FromArgb(0xAA, 0, 0, 0));
			Overlay.Visibility = Visibility.Hidden;
			WaitingLabel.Foreground = Brushes.White;
			WaitingLabel.FontSize = 20;
			var waiting = new StackPanel { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
			waiting.Children.Add(WaitingLabel);
			waiting.Children.Add(Push(StopWaiting, "Stop waiting"));
			Overlay.Children.Add(waiting);

			var root = new Grid();
			root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			root.RowDefinitions.Add(new RowDefinition());
			root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			Grid.SetRow(TabController, 1);
			Grid.SetRow(commands, 2);
			root.Children.Add(titleBar);
			root.Children.Add(TabController);
			root.Children.Add(commands);
			root.Children.Add(Handle(right, 5, double.NaN, HorizontalAlignment.Right, VerticalAlignment.Stretch));
			root.Children.Add(Handle(bottom, double.NaN, 5, HorizontalAlignment.Stretch, VerticalAlignment.Bottom));
			root.Children.Add(Handle(bottomRight, 10, 10, HorizontalAlignment.Right, VerticalAlignment.Bottom));
			Grid.SetRowSpan(Overlay, 3);
			root.Children.Add(Overlay);
			Content = root;

			DeleteFromINI.IsChecked = Properties.Settings.Default.DeleteIfDefault;

			ConnectLayout();
		}

		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			// Only marks the content loaded; no connection id is handled here.
			_contentLoaded = true;
		}

		private static void Tab(TabItem tab, string header, params UIElement[] children)
		{
			tab.Header = header;
			// Vertical wrapping with vertical scrolling disabled makes the panel fill columns 360
			// units wide from top to bottom, then spill rightwards under the horizontal scroll
			// bar.
			var panel = new WrapPanel { Orientation = Orientation.Vertical, ItemWidth = 360, Margin = new Thickness(6) };
			foreach (var child in children)
				panel.Children.Add(child);
			tab.Content = new ScrollViewer
			{
				Content = panel,
				HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
				VerticalScrollBarVisibility = ScrollBarVisibility.Disabled
			};
		}

		private static Grid Group(Grid grid, params UIElement[] children)
		{
			var panel = new StackPanel();
			foreach (var child in children)
				panel.Children.Add(child);
			grid.Children.Add(panel);
			return grid;
		}

		/// <summary>
		/// Lays out a row; text boxes, combo boxes and sliders without a width of their own get one.
		/// </summary>
		private static StackPanel Line(params FrameworkElement[] children)
		{
			var line = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
			foreach (var child in children)
			{
				// NaN means no width has been set yet. Widths assigned after this call, as for
				// FilterInput, replace these.
				if (double.IsNaN(child.Width) && (child is TextBox || child is ComboBox))
					child.Width = 70;
				if (double.IsNaN(child.Width) && child is Slider)
					child.Width = 100;
				// Every child's alignment and margin are overwritten here, including the margin of
				// 4 that Toggle sets.
				child.VerticalAlignment = VerticalAlignment.Center;
				child.Margin = new Thickness(2);
				line.Children.Add(child);
			}
			return line;
		}

		private static Panel Docked(Panel panel, Dock dock)
		{
			DockPanel.SetDock(panel, dock);
			return panel;
		}

		/// <summary>
		/// A width of 170 lines the captions up as a column; double.NaN lets the text size itself.
		/// </summary>
		private static TextBlock Caption(string text, double width = 170)
		{
			return Caption(new TextBlock(), text, width);
		}

		private static TextBlock Caption(TextBlock block, string text, double width = 170)
		{
			block.Text = text;
			block.Width = width;
			return block;
		}

		private static ToggleButton Toggle(ToggleButton toggle, string content)
		{
			toggle.Content = content;
			toggle.Margin = new Thickness(4);
			toggle.HorizontalAlignment = HorizontalAlignment.Left;
			return toggle;
		}

		private static Button Push(Button button, string content)
		{
			button.Content = content;
			button.Padding = new Thickness(8, 2, 8, 2);
			return button;
		}

		private static Label Link(Label label, string content)
		{
			label.Content = content;
			label.Cursor = System.Windows.Input.Cursors.Hand;
			return label;
		}

		/// <summary>
		/// Editable, so any value read from a file stays in the box as it is, and Text gives back what it shows.
		/// </summary>
		private static ComboBox Choices(ComboBox box, params string[] values)
		{
			box.IsEditable = true;
			foreach (var value in values)
				box.Items.Add(value);
			return box;
		}

		/// <summary>
		/// The paired box shows the slider's starting value, as ValueChanged only fills it once the value moves.
		/// </summary>
		private Slider Range(Slider slider, double minimum, double maximum, TextBox box)
		{
			slider.Minimum = minimum;
			slider.Maximum = maximum;
			SetTextFromSlider(slider.Value, box);
			return slider;
		}

		private static StackPanel Colour(TextBlock heading, string text, TextBlock red, TextBox r, TextBlock green, TextBox g,
			TextBlock blue, TextBox b, UIElement picker)
		{
			var panel = new StackPanel();
			panel.Children.Add(Caption(heading, text));
			panel.Children.Add(Line(Caption(red, "Red"), r));
			panel.Children.Add(Line(Caption(green, "Green"), g));
			panel.Children.Add(Line(Caption(blue, "Blue"), b));
			panel.Children.Add(picker);
			return panel;
		}

		private static System.Windows.Shapes.Rectangle Handle(System.Windows.Shapes.Rectangle handle, double width, double height,
			HorizontalAlignment horizontal, VerticalAlignment vertical)
		{
			handle.Width = width;
			handle.Height = height;
			handle.HorizontalAlignment = horizontal;
			handle.VerticalAlignment = vertical;
			handle.Fill = Brushes.Gray;
			// Opacity 0 hides the handle, while its Fill keeps it hit-testable so it still gets
			// mouse events.
			handle.Opacity = 0;
			// Spanning all three rows of the root grid lets the right and corner handles reach the
			// full height of the window.
			Grid.SetRowSpan(handle, 3);
			return handle;
		}
	}
}
