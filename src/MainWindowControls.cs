/*
 * Declares the main window's controls as fields built in code, each with a Name equal to its field
 * name, and connects them to their handlers in ConnectLayout. Typed text first passes a
 * preview-input filter that decides which characters reach the box. Sliders are paired with boxes
 * that report back on focus loss. Each color's three channel boxes share one text-changed handler,
 * while that color's picker has a handler of its own. Three routed commands are bound on the
 * window itself. ConnectLayout needs the fields built, which the field initializers ensure, and
 * must run before the window first renders.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;
using Grid = System.Windows.Controls.Grid;

namespace Fallout4ConfigTool
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// These routed commands are static and owned by MainWindow, so all instances share them.
		/// The string is only a display name used by WPF, not a lookup key. On their own they do
		/// nothing: they take effect once ConnectLayout adds window-level CommandBindings that map
		/// them to CopyDefault, CopyCurrent and CopySettings.
		/// </summary>
		private static readonly RoutedCommand CopyDefaultCommand = new RoutedCommand("CopyDefault", typeof(MainWindow));
		private static readonly RoutedCommand CopyCurrentCommand = new RoutedCommand("CopyCurrent", typeof(MainWindow));
		private static readonly RoutedCommand CopySettingsCommand = new RoutedCommand("CopySettings", typeof(MainWindow));

		/// <summary>
		/// Each control is created by its field initializer, which runs before any constructor
		/// body, so every object exists by the time ConnectLayout subscribes to it. Setting Name in
		/// an object initializer only sets the property. It does not register the element in a name
		/// scope, so FindName will not find these controls unless they are registered separately;
		/// the field itself is the handle.
		/// </summary>
		internal TabControl TabController = new TabControl { Name = "TabController" };
		internal TabItem Main = new TabItem { Name = "Main" };
		internal DataGrid INIDataGrid = new DataGrid { Name = "INIDataGrid" };
		internal TextBox FilterInput = new TextBox { Name = "FilterInput" };
		internal CheckBox Filter_Description = new CheckBox { Name = "Filter_Description" };
		internal Button ClearFilter = new Button { Name = "ClearFilter" };
		internal CheckBox Filter_Modified = new CheckBox { Name = "Filter_Modified" };
		internal TabItem TweaksTab = new TabItem { Name = "TweaksTab" };
		/// <summary>
		/// ToggleButton has two states unless IsThreeState is set, so Checked and Unchecked
		/// together cover every click. Where ConnectLayout wires only Checked, switching the
		/// control off raises no handler.
		/// </summary>
		internal ToggleButton ConsoleEnabled = new ToggleButton { Name = "ConsoleEnabled" };
		internal ToggleButton IntroVideo_disable = new ToggleButton { Name = "IntroVideo_disable" };
		internal ToggleButton AlwaysActive = new ToggleButton { Name = "AlwaysActive" };
		internal CheckBox Mouse_Smoothing = new CheckBox { Name = "Mouse_Smoothing" };
		internal ToggleButton ModSupport = new ToggleButton { Name = "ModSupport" };
		internal ToggleButton DisableScanlines = new ToggleButton { Name = "DisableScanlines" };
		internal TextBlock ModFolderListLabel = new TextBlock { Name = "ModFolderListLabel" };
		internal TextBox ModFolderList = new TextBox { Name = "ModFolderList" };
		internal Grid GamepadGrid = new Grid { Name = "GamepadGrid" };
		internal TextBox GPHeading = new TextBox { Name = "GPHeading" };
		internal ToggleButton Gamepad = new ToggleButton { Name = "Gamepad" };
		internal ToggleButton GamepadAcceleration = new ToggleButton { Name = "GamepadAcceleration" };
		internal ToggleButton GamepadRumble = new ToggleButton { Name = "GamepadRumble" };
		internal ToggleButton InvertY = new ToggleButton { Name = "InvertY" };
		internal Grid ResControlGrid = new Grid { Name = "ResControlGrid" };
		internal TextBox ResX = new TextBox { Name = "ResX" };
		internal TextBox ResY = new TextBox { Name = "ResY" };
		internal TextBlock X_Copy1 = new TextBlock { Name = "X_Copy1" };
		internal TextBlock X_Copy2 = new TextBlock { Name = "X_Copy2" };
		internal ToggleButton isBorderless = new ToggleButton { Name = "isBorderless" };
		internal ToggleButton Maximize = new ToggleButton { Name = "Maximize" };
		internal ToggleButton TopMost = new ToggleButton { Name = "TopMost" };
		internal ToggleButton FullScreen = new ToggleButton { Name = "FullScreen" };
		internal ToggleButton EnableSection = new ToggleButton { Name = "EnableSection" };
		internal ToggleButton Mouse_Accelleration = new ToggleButton { Name = "Mouse_Accelleration" };
		internal Grid MouseGrid = new Grid { Name = "MouseGrid" };
		internal TextBlock YAxis_label = new TextBlock { Name = "YAxis_label" };
		internal TextBox Yaxis_Value = new TextBox { Name = "Yaxis_Value" };
		internal TextBlock XAxis_Label = new TextBlock { Name = "XAxis_Label" };
		internal TextBox Xaxis_value = new TextBox { Name = "Xaxis_value" };
		internal TextBox ADS_Value = new TextBox { Name = "ADS_Value" };
		internal TextBox MouseHeading = new TextBox { Name = "MouseHeading" };
		internal ToggleButton ConsoleCommands = new ToggleButton { Name = "ConsoleCommands" };
		internal ToggleButton FixSensitivity = new ToggleButton { Name = "FixSensitivity" };
		internal Button AddCommands = new Button { Name = "AddCommands" };
		internal ToggleButton InvalidateArchives = new ToggleButton { Name = "InvalidateArchives" };
		internal ToggleButton bPlayMainmenuMusic = new ToggleButton { Name = "bPlayMainmenuMusic" };
		internal TabItem PerformanceTab = new TabItem { Name = "PerformanceTab" };
		internal ToggleButton DOF = new ToggleButton { Name = "DOF" };
		internal ToggleButton Bokeh = new ToggleButton { Name = "Bokeh" };
		internal ToggleButton HighPriority = new ToggleButton { Name = "HighPriority" };
		internal TextBox NumHWThreads = new TextBox { Name = "NumHWThreads" };
		internal TextBlock CoreCounter = new TextBlock { Name = "CoreCounter" };
		internal TextBox Particles = new TextBox { Name = "Particles" };
		internal Grid ShadowGrid = new Grid { Name = "ShadowGrid" };
		internal TextBox ShadowResolution = new TextBox { Name = "ShadowResolution" };
		internal TextBox ShadowDrawDistance = new TextBox { Name = "ShadowDrawDistance" };
		internal TextBox ShadowLOD = new TextBox { Name = "ShadowLOD" };
		internal TextBox fSunShadowUpdateTime = new TextBox { Name = "fSunShadowUpdateTime" };
		internal TextBox fSunUpdateThreshold = new TextBox { Name = "fSunUpdateThreshold" };
		internal TextBox DirShadows = new TextBox { Name = "DirShadows" };
		internal ToggleButton EnableShadows = new ToggleButton { Name = "EnableShadows" };
		internal Grid GodRayGrid = new Grid { Name = "GodRayGrid" };
		internal ComboBox GodRayQuality = new ComboBox { Name = "GodRayQuality" };
		internal ToggleButton GodRays = new ToggleButton { Name = "GodRays" };
		internal ToggleButton VolumetricLighting = new ToggleButton { Name = "VolumetricLighting" };
		internal ComboBox AA = new ComboBox { Name = "AA" };
		internal ComboBox AF = new ComboBox { Name = "AF" };
		internal ComboBox VsyncMode = new ComboBox { Name = "VsyncMode" };
		internal ComboBox uGrids = new ComboBox { Name = "uGrids" };
		internal TextBox SkyCellFade = new TextBox { Name = "SkyCellFade" };
		internal ToggleButton AmbientOcclusion = new ToggleButton { Name = "AmbientOcclusion" };
		/// <summary>
		/// Each fade slider sits beside a text box. ConnectLayout wires the slider's ValueChanged
		/// and the box's LostFocus, so the two directions of syncing go through separate handlers.
		/// </summary>
		internal Slider ObjectFadeSlider = new Slider { Name = "ObjectFadeSlider" };
		internal TextBox ObjectFadeBox = new TextBox { Name = "ObjectFadeBox" };
		internal Slider ItemFadeSlider = new Slider { Name = "ItemFadeSlider" };
		internal TextBox ItemFadeBox = new TextBox { Name = "ItemFadeBox" };
		internal Slider ActorFadeSlider = new Slider { Name = "ActorFadeSlider" };
		internal TextBox ActorFadeBox = new TextBox { Name = "ActorFadeBox" };
		internal Slider GrassFadeSlider = new Slider { Name = "GrassFadeSlider" };
		internal TextBox GrassFadeBox = new TextBox { Name = "GrassFadeBox" };
		internal TextBox GrassDensity = new TextBox { Name = "GrassDensity" };
		internal ToggleButton Wetness = new ToggleButton { Name = "Wetness" };
		internal ToggleButton RainOcclusion = new ToggleButton { Name = "RainOcclusion" };
		internal ToggleButton LensFlare = new ToggleButton { Name = "LensFlare" };
		internal ToggleButton ScreenSpaceReflection = new ToggleButton { Name = "ScreenSpaceReflection" };
		internal ToggleButton MotionBlur = new ToggleButton { Name = "MotionBlur" };
		internal ToggleButton NPCShadows = new ToggleButton { Name = "NPCShadows" };
		internal ToggleButton WaterReflection = new ToggleButton { Name = "WaterReflection" };
		internal ComboBox MipMapTex = new ComboBox { Name = "MipMapTex" };
		internal TextBox uExteriorCellBuffer = new TextBox { Name = "uExteriorCellBuffer" };
		internal ToggleButton RadialBlur = new ToggleButton { Name = "RadialBlur" };
		internal TabItem CameraTab = new TabItem { Name = "CameraTab" };
		internal Grid FOVGrid = new Grid { Name = "FOVGrid" };
		internal TextBox FOV_World = new TextBox { Name = "FOV_World" };
		internal TextBox FOV_FP = new TextBox { Name = "FOV_FP" };
		internal TextBox ADSFOV = new TextBox { Name = "ADSFOV" };
		internal TextBox fVanityModeMaxDist = new TextBox { Name = "fVanityModeMaxDist" };
		internal TextBox fVanityModeMinDist = new TextBox { Name = "fVanityModeMinDist" };
		internal TextBox fPitchZoomOutMaxDist = new TextBox { Name = "fPitchZoomOutMaxDist" };
		internal TextBox fMouseWheelZoomSpeed = new TextBox { Name = "fMouseWheelZoomSpeed" };
		internal TextBox fMouseWheelZoomIncrement = new TextBox { Name = "fMouseWheelZoomIncrement" };
		internal TextBox fOverShoulderMeleeCombatPosX = new TextBox { Name = "fOverShoulderMeleeCombatPosX" };
		internal TextBox fOverShoulderMeleeCombatAddY = new TextBox { Name = "fOverShoulderMeleeCombatAddY" };
		internal TextBox fOverShoulderMeleeCombatPosZ = new TextBox { Name = "fOverShoulderMeleeCombatPosZ" };
		internal TextBox fOverShoulderCombatPosX = new TextBox { Name = "fOverShoulderCombatPosX" };
		internal TextBox fOverShoulderCombatAddY = new TextBox { Name = "fOverShoulderCombatAddY" };
		internal TextBox fOverShoulderCombatPosZ = new TextBox { Name = "fOverShoulderCombatPosZ" };
		internal TextBox fOverShoulderPosX = new TextBox { Name = "fOverShoulderPosX" };
		internal TextBox fOverShoulderPosZ = new TextBox { Name = "fOverShoulderPosZ" };
		internal ToggleButton bApplyCameraNodeAnimations = new ToggleButton { Name = "bApplyCameraNodeAnimations" };
		internal Button ResetCamera = new Button { Name = "ResetCamera" };
		internal ComboBox TexturePop = new ComboBox { Name = "TexturePop" };
		internal Grid TextureLoadingGrid = new Grid { Name = "TextureLoadingGrid" };
		internal ToggleButton TexForceUpdate = new ToggleButton { Name = "TexForceUpdate" };
		internal TextBox TexDegrade0 = new TextBox { Name = "TexDegrade0" };
		internal TextBox TexDegrade1 = new TextBox { Name = "TexDegrade1" };
		internal TextBox TexUpgrade0 = new TextBox { Name = "TexUpgrade0" };
		internal TextBox TexUpgrade1 = new TextBox { Name = "TexUpgrade1" };
		internal Button ResetTexLoading = new Button { Name = "ResetTexLoading" };
		internal Button TexLoadingRecommended = new Button { Name = "TexLoadingRecommended" };
		internal Grid DecalGrid = new Grid { Name = "DecalGrid" };
		internal TextBox fDecalLifetime = new TextBox { Name = "fDecalLifetime" };
		internal TextBox fDecalLOD0 = new TextBox { Name = "fDecalLOD0" };
		internal TextBox uMaxDecals = new TextBox { Name = "uMaxDecals" };
		internal TextBox uMaxSkinDecals = new TextBox { Name = "uMaxSkinDecals" };
		internal TextBox uMaxSkinDecalPerActor = new TextBox { Name = "uMaxSkinDecalPerActor" };
		internal TextBox iMaxDecalsPerFrame = new TextBox { Name = "iMaxDecalsPerFrame" };
		internal ToggleButton bDecals = new ToggleButton { Name = "bDecals" };
		internal ToggleButton bSkinnedDecals = new ToggleButton { Name = "bSkinnedDecals" };
		internal TabItem UITab = new TabItem { Name = "UITab" };
		internal TextBox PipResX = new TextBox { Name = "PipResX" };
		internal TextBox PipResY = new TextBox { Name = "PipResY" };
		internal TextBlock PipRed = new TextBlock { Name = "PipRed" };
		internal TextBox Pip_R = new TextBox { Name = "Pip_R" };
		internal TextBlock PipGreen = new TextBlock { Name = "PipGreen" };
		internal TextBox Pip_G = new TextBox { Name = "Pip_G" };
		internal TextBlock PipBlue = new TextBlock { Name = "PipBlue" };
		internal TextBox Pip_B = new TextBox { Name = "Pip_B" };
		/// <summary>
		/// The picker type is written with its full toolkit namespace because no using directive
		/// brings that namespace in.
		/// </summary>
		internal Xceed.Wpf.Toolkit.ColorPicker PipPicker = new Xceed.Wpf.Toolkit.ColorPicker { Name = "PipPicker" };
		internal ToggleButton bPipboyDisableFX = new ToggleButton { Name = "bPipboyDisableFX" };
		internal Grid HUDGrid = new Grid { Name = "HUDGrid" };
		internal TextBlock PipRed1 = new TextBlock { Name = "PipRed1" };
		internal TextBlock PipGreen1 = new TextBlock { Name = "PipGreen1" };
		internal TextBox Hud_G = new TextBox { Name = "Hud_G" };
		internal TextBlock PipBlue1 = new TextBlock { Name = "PipBlue1" };
		internal TextBox Hud_B = new TextBox { Name = "Hud_B" };
		internal Xceed.Wpf.Toolkit.ColorPicker HudPicker = new Xceed.Wpf.Toolkit.ColorPicker { Name = "HudPicker" };
		internal TextBox Hud_R = new TextBox { Name = "Hud_R" };
		internal TextBox SafeZ_Y = new TextBox { Name = "SafeZ_Y" };
		internal TextBox SafeZ_X = new TextBox { Name = "SafeZ_X" };
		internal TextBox HUD_Opacity = new TextBox { Name = "HUD_Opacity" };
		internal TextBox fPipboyScreenEmitIntensity = new TextBox { Name = "fPipboyScreenEmitIntensity" };
		internal TextBox fPipboyScreenDiffuseIntensity = new TextBox { Name = "fPipboyScreenDiffuseIntensity" };
		internal TextBox VColorR = new TextBox { Name = "VColorR" };
		internal TextBox VColorG = new TextBox { Name = "VColorG" };
		internal TextBox VColorB = new TextBox { Name = "VColorB" };
		internal TextBlock PipRed_Copy = new TextBlock { Name = "PipRed_Copy" };
		internal TextBlock PipRed_Copy1 = new TextBlock { Name = "PipRed_Copy1" };
		internal TextBlock PipRed_Copy2 = new TextBlock { Name = "PipRed_Copy2" };
		internal TextBlock PipRed_Copy3 = new TextBlock { Name = "PipRed_Copy3" };
		internal TextBox VHighlightR = new TextBox { Name = "VHighlightR" };
		internal TextBox VHighlightG = new TextBox { Name = "VHighlightG" };
		internal TextBox VHighlightB = new TextBox { Name = "VHighlightB" };
		internal TextBlock PipRed_Copy4 = new TextBlock { Name = "PipRed_Copy4" };
		internal TextBlock PipRed_Copy5 = new TextBlock { Name = "PipRed_Copy5" };
		internal TextBlock PipRed_Copy6 = new TextBlock { Name = "PipRed_Copy6" };
		internal TextBlock PipRed_Copy7 = new TextBlock { Name = "PipRed_Copy7" };
		internal TextBox VPAR = new TextBox { Name = "VPAR" };
		internal TextBox VPAG = new TextBox { Name = "VPAG" };
		internal TextBox VPAB = new TextBox { Name = "VPAB" };
		internal TextBlock PipRed_Copy8 = new TextBlock { Name = "PipRed_Copy8" };
		internal TextBlock PipRed_Copy9 = new TextBlock { Name = "PipRed_Copy9" };
		internal TextBlock PipRed_Copy10 = new TextBlock { Name = "PipRed_Copy10" };
		internal TextBlock PipRed_Copy11 = new TextBlock { Name = "PipRed_Copy11" };
		internal TextBox VHPAR = new TextBox { Name = "VHPAR" };
		internal TextBox VHPAG = new TextBox { Name = "VHPAG" };
		internal TextBox VHPAB = new TextBox { Name = "VHPAB" };
		internal TextBlock PipRed_Copy12 = new TextBlock { Name = "PipRed_Copy12" };
		internal TextBlock PipRed_Copy13 = new TextBlock { Name = "PipRed_Copy13" };
		internal TextBlock PipRed_Copy14 = new TextBlock { Name = "PipRed_Copy14" };
		internal TextBlock PipRed_Copy15 = new TextBlock { Name = "PipRed_Copy15" };
		internal Xceed.Wpf.Toolkit.ColorPicker VatsColorPicker = new Xceed.Wpf.Toolkit.ColorPicker { Name = "VatsColorPicker" };
		internal Xceed.Wpf.Toolkit.ColorPicker VatsHighlightPicker = new Xceed.Wpf.Toolkit.ColorPicker { Name = "VatsHighlightPicker" };
		internal Xceed.Wpf.Toolkit.ColorPicker PowerArmorPicker = new Xceed.Wpf.Toolkit.ColorPicker { Name = "PowerArmorPicker" };
		internal Xceed.Wpf.Toolkit.ColorPicker PAHighlightPicker = new Xceed.Wpf.Toolkit.ColorPicker { Name = "PAHighlightPicker" };
		internal TextBlock PipRed_Copy16 = new TextBlock { Name = "PipRed_Copy16" };
		internal TextBox fPipboyScreenEmitIntensityPA = new TextBox { Name = "fPipboyScreenEmitIntensityPA" };
		internal TextBox fPipboyScreenDiffuseIntensityPA = new TextBox { Name = "fPipboyScreenDiffuseIntensityPA" };
		internal Button PreviewColors = new Button { Name = "PreviewColors" };
		internal TabItem GameplayTab = new TabItem { Name = "GameplayTab" };
		internal ComboBox Difficulty = new ComboBox { Name = "Difficulty" };
		internal Grid InputDelayGrid = new Grid { Name = "InputDelayGrid" };
		internal TextBox fEnterWorkshopDelay = new TextBox { Name = "fEnterWorkshopDelay" };
		internal TextBox fPipboyLightDelay = new TextBox { Name = "fPipboyLightDelay" };
		internal TextBox fZKeyDelay = new TextBox { Name = "fZKeyDelay" };
		internal TextBox fThrowDelay = new TextBox { Name = "fThrowDelay" };
		internal TextBox fPowerArmorExitDelay = new TextBox { Name = "fPowerArmorExitDelay" };
		internal ToggleButton AllKillable = new ToggleButton { Name = "AllKillable" };
		internal ToggleButton Dialogue_Subtitles = new ToggleButton { Name = "Dialogue_Subtitles" };
		internal ToggleButton General_Subtitles = new ToggleButton { Name = "General_Subtitles" };
		internal ToggleButton Dialogue_Camera = new ToggleButton { Name = "Dialogue_Camera" };
		internal ToggleButton Floating_Quest_Marker = new ToggleButton { Name = "Floating_Quest_Marker" };
		internal ToggleButton Quest_Marker = new ToggleButton { Name = "Quest_Marker" };
		internal ToggleButton pipboyCompanion = new ToggleButton { Name = "pipboyCompanion" };
		internal ToggleButton Crosshair = new ToggleButton { Name = "Crosshair" };
		internal ToggleButton DisableGore = new ToggleButton { Name = "DisableGore" };
		internal ToggleButton Compass = new ToggleButton { Name = "Compass" };
		internal ToggleButton AlwaysRun = new ToggleButton { Name = "AlwaysRun" };
		internal TextBox SaveInterval = new TextBox { Name = "SaveInterval" };
		internal ToggleButton BloodSplatter = new ToggleButton { Name = "BloodSplatter" };
		internal ToggleButton AIUseAmmo = new ToggleButton { Name = "AIUseAmmo" };
		internal ToggleButton AIHealthBar = new ToggleButton { Name = "AIHealthBar" };
		internal TextBox fVATSRangedLongDistance = new TextBox { Name = "fVATSRangedLongDistance" };
		internal TextBox fCrosshairAlphaPercent = new TextBox { Name = "fCrosshairAlphaPercent" };
		internal ToggleButton bWorkshopEnableGridBasedSnapping = new ToggleButton { Name = "bWorkshopEnableGridBasedSnapping" };
		internal ToggleButton bBorderRegionsEnabled = new ToggleButton { Name = "bBorderRegionsEnabled" };
		internal ToggleButton bShowTutorials = new ToggleButton { Name = "bShowTutorials" };
		internal ToggleButton bUseCompanionWarping = new ToggleButton { Name = "bUseCompanionWarping" };
		internal TextBox uConfirmContainerTakeAllMinimumItems = new TextBox { Name = "uConfirmContainerTakeAllMinimumItems" };
		internal TextBox fBookOpenTime = new TextBox { Name = "fBookOpenTime" };
		internal TabItem AudioTab = new TabItem { Name = "AudioTab" };
		internal Slider MasterSlider = new Slider { Name = "MasterSlider" };
		internal TextBox MasterVolumeInput = new TextBox { Name = "MasterVolumeInput" };
		internal Slider MusicSlider = new Slider { Name = "MusicSlider" };
		internal TextBox MusicVolumeInput = new TextBox { Name = "MusicVolumeInput" };
		internal Slider EffectsSlider = new Slider { Name = "EffectsSlider" };
		internal TextBox EffectsVolumeInput = new TextBox { Name = "EffectsVolumeInput" };
		internal Slider VoiceSlider = new Slider { Name = "VoiceSlider" };
		internal TextBox VoiceVolumeInput = new TextBox { Name = "VoiceVolumeInput" };
		internal Slider RadioSlider = new Slider { Name = "RadioSlider" };
		internal TextBox RadioVolumeInput = new TextBox { Name = "RadioVolumeInput" };
		internal Slider FootstepSlider = new Slider { Name = "FootstepSlider" };
		internal TextBox FootstepVolumeInput = new TextBox { Name = "FootstepVolumeInput" };
		internal TabItem SettingsTab = new TabItem { Name = "SettingsTab" };
		internal Button INIBrowse = new Button { Name = "INIBrowse" };
		internal TextBlock Location = new TextBlock { Name = "Location" };
		internal Button BrowseGameDir = new Button { Name = "BrowseGameDir" };
		internal TextBlock GameLocation = new TextBlock { Name = "GameLocation" };
		internal ToggleButton SetINIReadOnly = new ToggleButton { Name = "SetINIReadOnly" };
		internal Button RestoreINI = new Button { Name = "RestoreINI" };
		internal Button Cleanup_INI = new Button { Name = "Cleanup_INI" };
		internal ToggleButton CloseWhenPlayIsPressed = new ToggleButton { Name = "CloseWhenPlayIsPressed" };
		internal Button DefaultLauncher = new Button { Name = "DefaultLauncher" };
		internal Button Browse_Game_Binary = new Button { Name = "Browse_Game_Binary" };
		internal TextBlock GameBinaryFile = new TextBlock { Name = "GameBinaryFile" };
		internal ToggleButton ShowSaveCompleteMsg = new ToggleButton { Name = "ShowSaveCompleteMsg" };
		internal Button ChangeBackground = new Button { Name = "ChangeBackground" };
		internal Button ResetBackground = new Button { Name = "ResetBackground" };
		internal ToggleButton OverwritePrefs = new ToggleButton { Name = "OverwritePrefs" };
		internal TextBox TooltipDuration = new TextBox { Name = "TooltipDuration" };
		internal ToggleButton DeleteFromINI = new ToggleButton { Name = "DeleteFromINI" };
		internal ToggleButton InvalidateArchivesWarning = new ToggleButton { Name = "InvalidateArchivesWarning" };
		/// <summary>
		/// Label has no Click event, so ConnectLayout hooks MouseLeftButtonUp on these three labels
		/// to make them respond to a click.
		/// </summary>
		internal Label Donate = new Label { Name = "Donate" };
		internal Label CheckUpdates = new Label { Name = "CheckUpdates" };
		internal Label Need_Help = new Label { Name = "Need_Help" };
		internal Button Save = new Button { Name = "Save" };
		internal Button Refresh = new Button { Name = "Refresh" };
		internal Button EditLauncher = new Button { Name = "EditLauncher" };
		internal Button EditINIs = new Button { Name = "EditINIs" };
		internal Button AdvancedTweaker = new Button { Name = "AdvancedTweaker" };
		internal TextBlock CoverUpper = new TextBlock { Name = "CoverUpper" };
		internal Button Play = new Button { Name = "Play" };
		internal Button EditPlugins = new Button { Name = "EditPlugins" };
		internal ComboBox ThemeSwitcher = new ComboBox { Name = "ThemeSwitcher" };
		internal Grid Overlay = new Grid { Name = "Overlay" };
		internal TextBlock WaitingLabel = new TextBlock { Name = "WaitingLabel" };
		internal Button StopWaiting = new Button { Name = "StopWaiting" };
		/// <summary>
		/// The new modifier makes this Button field hide the Window.Close method inside this class.
		/// Within MainWindow, a bare Close refers to the button, so closing the window from here
		/// needs base.Close() or a cast to Window.
		/// </summary>
		internal new Button Close = new Button { Name = "Close" };
		internal Button Minimize = new Button { Name = "Minimize" };
		internal TextBlock TitleName = new TextBlock { Name = "TitleName" };
		internal TextBlock LoadedProfileName = new TextBlock { Name = "LoadedProfileName" };
		/// <summary>
		/// These four rectangles act as window-chrome hit areas. Dragger gets a left-button
		/// handler, while right, bottom and bottomRight all route their presses to Resize.
		/// </summary>
		internal Rectangle Dragger = new Rectangle { Name = "Dragger" };
		internal Rectangle right = new Rectangle { Name = "right" };
		internal Rectangle bottom = new Rectangle { Name = "bottom" };
		internal Rectangle bottomRight = new Rectangle { Name = "bottomRight" };

		/// <summary>
		/// Subscribes every handler listed here in one pass. An event += adds a new subscription
		/// each time it runs, so a second call would make each handler fire twice per event. It
		/// would also add a duplicate CommandBinding for each of the three commands.
		/// </summary>
		private void ConnectLayout()
		{
			// ContentRendered is raised after the window's content has been rendered. The
			// subscription therefore has to exist before the first render to be seen, and the
			// handler runs when layout has already produced real sizes.
			ContentRendered += Window_ContentRendered;

			// Each binding supplies only an Executed handler. When a CanExecute query for one of
			// these commands reaches the window, such a binding answers true. So the commands
			// count as enabled for any source inside the window that routes them up.
			CommandBindings.Add(new CommandBinding(CopyDefaultCommand, CopyDefault));
			CommandBindings.Add(new CommandBinding(CopyCurrentCommand, CopyCurrent));
			CommandBindings.Add(new CommandBinding(CopySettingsCommand, CopySettings));

			// SelectionChanged is a bubbling routed event. This handler therefore also receives
			// selection changes from any Selector placed inside the tab control, such as a
			// ComboBox or a DataGrid, not just tab switches. The event args' OriginalSource tells
			// these apart.
			TabController.SelectionChanged += TabControl_SelectionChanged;
			// CellEditEnding fires before the edited value is committed to the row item, so the
			// item still holds the old value and the editing element holds the new one. It also
			// fires when an edit is cancelled; e.EditAction tells Commit from Cancel, and setting
			// e.Cancel keeps the cell in edit mode.
			INIDataGrid.CellEditEnding += INIDataGrid_CellEditEnding;
			// TextChanged fires on every change to Text, including assignments made from code, so
			// the filter handler runs once per keystroke rather than once per finished entry.
			FilterInput.TextChanged += FilterInput_TextChanged;
			// Both transitions of each filter checkbox go to one handler, so that handler has to
			// read IsChecked to learn the new state instead of assuming it was just switched on.
			Filter_Description.Checked += Filter_Description_Checked;
			Filter_Description.Unchecked += Filter_Description_Checked;
			ClearFilter.Click += ClearFilter_Click;
			Filter_Modified.Checked += Filter_Modified_Checked;
			Filter_Modified.Unchecked += Filter_Modified_Checked;

			// Four gamepad toggles share Gamepad_Checked, and only their Checked event is wired.
			// The handler needs the sender to know which toggle changed, and it is not called when
			// any of them is switched off.
			GPHeading.PreviewTextInput += TextInput_PreviewTextInput;
			Gamepad.Checked += Gamepad_Checked;
			GamepadAcceleration.Checked += Gamepad_Checked;
			GamepadRumble.Checked += Gamepad_Checked;
			InvertY.Checked += Gamepad_Checked;
			// FOV_Input_PreviewTextInput is used as the filter for integer-like fields such as
			// resolution, thread count and shadow sizes, while TextInput_PreviewTextInput filters
			// the decimal fields. Which filter a box gets decides the characters it accepts.
			ResX.PreviewTextInput += FOV_Input_PreviewTextInput;
			ResY.PreviewTextInput += FOV_Input_PreviewTextInput;
			// EnableSection routes both Checked and Unchecked to one handler, which must read
			// IsChecked to act on the new state.
			EnableSection.Checked += EnableSection_Checked;
			EnableSection.Unchecked += EnableSection_Checked;
			// The mouse sensitivity boxes and the heading box get the decimal filter that blocks
			// disallowed characters before they reach the text.
			Yaxis_Value.PreviewTextInput += TextInput_PreviewTextInput;
			Xaxis_value.PreviewTextInput += TextInput_PreviewTextInput;
			ADS_Value.PreviewTextInput += TextInput_PreviewTextInput;
			MouseHeading.PreviewTextInput += TextInput_PreviewTextInput;
			// ConsoleCommands reports both transitions to one handler. AddCommands is a plain
			// button whose Click starts its own action.
			ConsoleCommands.Checked += ConsoleCommands_Checked;
			ConsoleCommands.Unchecked += ConsoleCommands_Checked;
			AddCommands.Click += AddCommands_Click;
			// InvalidateArchives reports both of its states to its handler.
			// InvalidateArchivesWarning, wired further down, has a separate handler.
			InvalidateArchives.Checked += InvalidateArchives_Checked;
			InvalidateArchives.Unchecked += InvalidateArchives_Checked;

			// HighPriority_Checked is wired to the Checked event only, and WaterReflection shares
			// it further down. It runs only when one of those two toggles is turned on, and must
			// use the sender to tell which one.
			HighPriority.Checked += HighPriority_Checked;
			// Thread count, particle count and shadow sizes all go through
			// FOV_Input_PreviewTextInput, while the two sun timing boxes below use the decimal
			// filter.
			NumHWThreads.PreviewTextInput += FOV_Input_PreviewTextInput;
			Particles.PreviewTextInput += FOV_Input_PreviewTextInput;
			ShadowResolution.PreviewTextInput += FOV_Input_PreviewTextInput;
			ShadowDrawDistance.PreviewTextInput += FOV_Input_PreviewTextInput;
			ShadowLOD.PreviewTextInput += FOV_Input_PreviewTextInput;
			fSunShadowUpdateTime.PreviewTextInput += TextInput_PreviewTextInput;
			fSunUpdateThreshold.PreviewTextInput += TextInput_PreviewTextInput;
			DirShadows.PreviewTextInput += FOV_Input_PreviewTextInput;
			// EnableShadows sends both its on and off transitions to one handler.
			EnableShadows.Checked += EnableShadows_Checked;
			EnableShadows.Unchecked += EnableShadows_Checked;
			// Both transitions of VolumetricLighting are routed to GodRays_Checked. That handler
			// runs whenever this toggle changes, so its logic has to hold for this sender.
			VolumetricLighting.Checked += GodRays_Checked;
			VolumetricLighting.Unchecked += GodRays_Checked;
			SkyCellFade.PreviewTextInput += TextInput_PreviewTextInput;
			// Each fade setting pairs a slider with a box. ValueChanged fires on every slider
			// change, including drag steps and values set from code. The box reports only on
			// LostFocus, so typed text reaches its handler once focus leaves the box, not per
			// keystroke.
			ObjectFadeSlider.ValueChanged += ObjectFadeSlider_ValueChanged;
			ObjectFadeBox.PreviewTextInput += TextInput_PreviewTextInput;
			ObjectFadeBox.LostFocus += ObjectFadeBox_LostFocus;
			ItemFadeSlider.ValueChanged += ItemFadeSlider_ValueChanged;
			ItemFadeBox.PreviewTextInput += TextInput_PreviewTextInput;
			ItemFadeBox.LostFocus += ItemFadeBox_LostFocus;
			ActorFadeSlider.ValueChanged += ActorFadeSlider_ValueChanged;
			ActorFadeBox.PreviewTextInput += TextInput_PreviewTextInput;
			ActorFadeBox.LostFocus += ActorFadeBox_LostFocus;
			GrassFadeSlider.ValueChanged += GrassFadeSlider_ValueChanged;
			GrassFadeBox.PreviewTextInput += TextInput_PreviewTextInput;
			GrassFadeBox.LostFocus += GrassFadeBox_LostFocus;
			// GrassDensity and uExteriorCellBuffer use the FOV filter, unlike the fade boxes next
			// to them, which use the decimal filter.
			GrassDensity.PreviewTextInput += FOV_Input_PreviewTextInput;
			WaterReflection.Checked += HighPriority_Checked;
			uExteriorCellBuffer.PreviewTextInput += FOV_Input_PreviewTextInput;

			// The three field-of-view boxes use FOV_Input_PreviewTextInput. The zoom distance and
			// speed boxes use the decimal filter, except fVanityModeMinDist, which shares the
			// negative-capable filter with the shoulder offsets.
			FOV_World.PreviewTextInput += FOV_Input_PreviewTextInput;
			FOV_FP.PreviewTextInput += FOV_Input_PreviewTextInput;
			ADSFOV.PreviewTextInput += FOV_Input_PreviewTextInput;
			fVanityModeMaxDist.PreviewTextInput += TextInput_PreviewTextInput;
			fVanityModeMinDist.PreviewTextInput += TextInputNegative_PreviewTextInput;
			fPitchZoomOutMaxDist.PreviewTextInput += TextInput_PreviewTextInput;
			fMouseWheelZoomSpeed.PreviewTextInput += TextInput_PreviewTextInput;
			fMouseWheelZoomIncrement.PreviewTextInput += TextInput_PreviewTextInput;
			// Every over-the-shoulder position and offset box uses
			// TextInputNegative_PreviewTextInput, the filter these camera offsets share with
			// fVanityModeMinDist.
			fOverShoulderMeleeCombatPosX.PreviewTextInput += TextInputNegative_PreviewTextInput;
			fOverShoulderMeleeCombatAddY.PreviewTextInput += TextInputNegative_PreviewTextInput;
			fOverShoulderMeleeCombatPosZ.PreviewTextInput += TextInputNegative_PreviewTextInput;
			fOverShoulderCombatPosX.PreviewTextInput += TextInputNegative_PreviewTextInput;
			fOverShoulderCombatAddY.PreviewTextInput += TextInputNegative_PreviewTextInput;
			fOverShoulderCombatPosZ.PreviewTextInput += TextInputNegative_PreviewTextInput;
			fOverShoulderPosX.PreviewTextInput += TextInputNegative_PreviewTextInput;
			fOverShoulderPosZ.PreviewTextInput += TextInputNegative_PreviewTextInput;
			// ResetCamera's Click handler is the only camera-tab button wired here.
			ResetCamera.Click += ResetCamera_Click;
			// The four texture degrade and upgrade boxes use the FOV filter. Their two buttons,
			// one for reset and one for the recommended values, each have their own Click handler.
			TexDegrade0.PreviewTextInput += FOV_Input_PreviewTextInput;
			TexDegrade1.PreviewTextInput += FOV_Input_PreviewTextInput;
			TexUpgrade0.PreviewTextInput += FOV_Input_PreviewTextInput;
			TexUpgrade1.PreviewTextInput += FOV_Input_PreviewTextInput;
			ResetTexLoading.Click += ResetTexLoading_Click;
			TexLoadingRecommended.Click += TexLoadingRecommended_Click;
			// The two decal float boxes take the decimal filter, and the four decal count boxes
			// take the FOV filter.
			fDecalLifetime.PreviewTextInput += TextInput_PreviewTextInput;
			fDecalLOD0.PreviewTextInput += TextInput_PreviewTextInput;
			uMaxDecals.PreviewTextInput += FOV_Input_PreviewTextInput;
			uMaxSkinDecals.PreviewTextInput += FOV_Input_PreviewTextInput;
			uMaxSkinDecalPerActor.PreviewTextInput += FOV_Input_PreviewTextInput;
			iMaxDecalsPerFrame.PreviewTextInput += FOV_Input_PreviewTextInput;
			// bDecals and bSkinnedDecals each route both transitions to their own handler, so each
			// handler reads IsChecked for the new state.
			bDecals.Checked += bDecals_Checked;
			bDecals.Unchecked += bDecals_Checked;
			bSkinnedDecals.Checked += bSkinnedDecals_Checked;
			bSkinnedDecals.Unchecked += bSkinnedDecals_Checked;

			// PipResX and PipResY use the decimal filter, unlike ResX and ResY on the tweaks tab,
			// which use the FOV filter.
			PipResX.PreviewTextInput += TextInput_PreviewTextInput;
			PipResY.PreviewTextInput += TextInput_PreviewTextInput;
			// The three Pip-Boy channel boxes share Pip_R_TextChanged, and the picker reports
			// through PipPicker_SelectedColorChanged. TextChanged also fires when code assigns
			// Text, so any update that writes channel values into these boxes re-enters the box
			// handler as well.
			Pip_R.PreviewTextInput += TextInput_PreviewTextInput;
			Pip_R.TextChanged += Pip_R_TextChanged;
			Pip_G.PreviewTextInput += TextInput_PreviewTextInput;
			Pip_G.TextChanged += Pip_R_TextChanged;
			Pip_B.PreviewTextInput += TextInput_PreviewTextInput;
			Pip_B.TextChanged += Pip_R_TextChanged;
			PipPicker.SelectedColorChanged += PipPicker_SelectedColorChanged;
			// The HUD channel boxes are wired in G, B, R order with the picker in between. That
			// order does not matter, because each subscription belongs to a different control. All
			// three boxes share Hud_R_TextChanged.
			Hud_G.PreviewTextInput += TextInput_PreviewTextInput;
			Hud_G.TextChanged += Hud_R_TextChanged;
			Hud_B.PreviewTextInput += TextInput_PreviewTextInput;
			Hud_B.TextChanged += Hud_R_TextChanged;
			HudPicker.SelectedColorChanged += HudPicker_SelectedColorChanged;
			Hud_R.PreviewTextInput += TextInput_PreviewTextInput;
			Hud_R.TextChanged += Hud_R_TextChanged;
			// Safe-zone, opacity and Pip-Boy intensity boxes get only the decimal filter. No
			// change handler is attached to them here.
			SafeZ_Y.PreviewTextInput += TextInput_PreviewTextInput;
			SafeZ_X.PreviewTextInput += TextInput_PreviewTextInput;
			HUD_Opacity.PreviewTextInput += TextInput_PreviewTextInput;
			fPipboyScreenEmitIntensity.PreviewTextInput += TextInput_PreviewTextInput;
			fPipboyScreenDiffuseIntensity.PreviewTextInput += TextInput_PreviewTextInput;
			// The VATS color boxes share VColorR_TextChanged, and the VATS highlight boxes share
			// VHighlightR_TextChanged. Each color group therefore has one handler that reads all
			// three of its channels.
			VColorR.PreviewTextInput += TextInput_PreviewTextInput;
			VColorR.TextChanged += VColorR_TextChanged;
			VColorG.PreviewTextInput += TextInput_PreviewTextInput;
			VColorG.TextChanged += VColorR_TextChanged;
			VColorB.PreviewTextInput += TextInput_PreviewTextInput;
			VColorB.TextChanged += VColorR_TextChanged;
			VHighlightR.PreviewTextInput += TextInput_PreviewTextInput;
			VHighlightR.TextChanged += VHighlightR_TextChanged;
			VHighlightG.PreviewTextInput += TextInput_PreviewTextInput;
			VHighlightG.TextChanged += VHighlightR_TextChanged;
			VHighlightB.PreviewTextInput += TextInput_PreviewTextInput;
			VHighlightB.TextChanged += VHighlightR_TextChanged;
			// The VPA channel boxes are the only color boxes filtered by VPA_PreviewTextInput
			// rather than the decimal filter. They share VPAR_TextChanged for syncing.
			VPAR.PreviewTextInput += VPA_PreviewTextInput;
			VPAR.TextChanged += VPAR_TextChanged;
			VPAG.PreviewTextInput += VPA_PreviewTextInput;
			VPAG.TextChanged += VPAR_TextChanged;
			VPAB.PreviewTextInput += VPA_PreviewTextInput;
			VPAB.TextChanged += VPAR_TextChanged;
			// The VHPA channel boxes go back to the decimal filter and share VHPAR_TextChanged.
			VHPAR.PreviewTextInput += TextInput_PreviewTextInput;
			VHPAR.TextChanged += VHPAR_TextChanged;
			VHPAG.PreviewTextInput += TextInput_PreviewTextInput;
			VHPAG.TextChanged += VHPAR_TextChanged;
			VHPAB.PreviewTextInput += TextInput_PreviewTextInput;
			VHPAB.TextChanged += VHPAR_TextChanged;
			// Each of the four VATS and power-armor pickers has its own SelectedColorChanged
			// handler, separate from the handler of its channel boxes.
			VatsColorPicker.SelectedColorChanged += VatsColorPicker_SelectedColorChanged;
			VatsHighlightPicker.SelectedColorChanged += VatsHighlightPicker_SelectedColorChanged;
			PowerArmorPicker.SelectedColorChanged += PowerArmorPicker_SelectedColorChanged;
			PAHighlightPicker.SelectedColorChanged += PAHighlightPicker_SelectedColorChanged;
			// The power-armor intensity boxes take the decimal filter. PreviewColors is a plain
			// button with its own Click handler.
			fPipboyScreenEmitIntensityPA.PreviewTextInput += TextInput_PreviewTextInput;
			fPipboyScreenDiffuseIntensityPA.PreviewTextInput += TextInput_PreviewTextInput;
			PreviewColors.Click += PreviewColors_Click;

			// AllKillable subscribes to Checked only, so its handler runs when the toggle is
			// turned on and never when it is turned off.
			AllKillable.Checked += AllKillable_Checked;
			// The save interval, take-all minimum and book open time boxes take the decimal
			// filter.
			SaveInterval.PreviewTextInput += TextInput_PreviewTextInput;
			uConfirmContainerTakeAllMinimumItems.PreviewTextInput += TextInput_PreviewTextInput;
			fBookOpenTime.PreviewTextInput += TextInput_PreviewTextInput;

			// Each volume channel follows the fade-slider pattern. The slider reports every value
			// change, and its input box reports on LostFocus after passing the decimal filter.
			MasterSlider.ValueChanged += MasterSlider_ValueChanged;
			MasterVolumeInput.PreviewTextInput += TextInput_PreviewTextInput;
			MasterVolumeInput.LostFocus += MasterVolumeInput_LostFocus;
			MusicSlider.ValueChanged += MusicSlider_ValueChanged;
			MusicVolumeInput.PreviewTextInput += TextInput_PreviewTextInput;
			MusicVolumeInput.LostFocus += MusicVolumeInput_LostFocus;
			EffectsSlider.ValueChanged += EffectsSlider_ValueChanged;
			EffectsVolumeInput.PreviewTextInput += TextInput_PreviewTextInput;
			EffectsVolumeInput.LostFocus += EffectsVolumeInput_LostFocus;
			VoiceSlider.ValueChanged += VoiceSlider_ValueChanged;
			VoiceVolumeInput.PreviewTextInput += TextInput_PreviewTextInput;
			VoiceVolumeInput.LostFocus += VoiceVolumeInput_LostFocus;
			RadioSlider.ValueChanged += RadioSlider_ValueChanged;
			RadioVolumeInput.PreviewTextInput += TextInput_PreviewTextInput;
			RadioVolumeInput.LostFocus += RadioVolumeInput_LostFocus;
			FootstepSlider.ValueChanged += FootstepSlider_ValueChanged;
			FootstepVolumeInput.PreviewTextInput += TextInput_PreviewTextInput;
			FootstepVolumeInput.LostFocus += FootstepVolumeInput_LostFocus;

			// The two browse buttons each have their own Click handler. The paths they pick appear
			// in the Location and GameLocation text blocks declared above.
			INIBrowse.Click += INIBrowse_Click;
			BrowseGameDir.Click += BrowseGameDir_Click;
			// Each settings toggle from here to InvalidateArchivesWarning routes both Checked and
			// Unchecked to one handler, which has to read IsChecked.
			SetINIReadOnly.Checked += SetINIReadOnly_Checked;
			SetINIReadOnly.Unchecked += SetINIReadOnly_Checked;
			RestoreINI.Click += RestoreINI_Click;
			Cleanup_INI.Click += Cleanup_INI_Click;
			CloseWhenPlayIsPressed.Checked += CloseWhenPlayIsPressed_Checked;
			CloseWhenPlayIsPressed.Unchecked += CloseWhenPlayIsPressed_Checked;
			DefaultLauncher.Click += DefaultLauncher_Click;
			Browse_Game_Binary.Click += Browse_Game_Binary_Click;
			ShowSaveCompleteMsg.Checked += ShowSaveCompleteMsg_Checked;
			ShowSaveCompleteMsg.Unchecked += ShowSaveCompleteMsg_Checked;
			ChangeBackground.Click += ChangeBackground_Click;
			ResetBackground.Click += ResetBackground_Click;
			OverwritePrefs.Checked += OverwritePrefs_Checked;
			OverwritePrefs.Unchecked += OverwritePrefs_Checked;
			// TooltipDuration combines the FOV filter with a TextChanged handler. That handler
			// sees every intermediate text, including an empty string while the user clears the
			// box.
			TooltipDuration.PreviewTextInput += FOV_Input_PreviewTextInput;
			TooltipDuration.TextChanged += TooltipDuration_TextChanged;
			DeleteFromINI.Checked += DeleteFromINI_Checked;
			DeleteFromINI.Unchecked += DeleteFromINI_Checked;
			InvalidateArchivesWarning.Checked += InvalidateArchivesWarning_Checked;
			InvalidateArchivesWarning.Unchecked += InvalidateArchivesWarning_Checked;
			// These labels respond on left-button release, which is the closest a Label gets to a
			// click.
			Donate.MouseLeftButtonUp += Donate_MouseLeftButtonUp;
			CheckUpdates.MouseLeftButtonUp += CheckUpdates_MouseLeftButtonUp;
			Need_Help.MouseLeftButtonUp += Need_Help_MouseLeftButtonUp;

			// Window-wide action buttons, each with its own Click handler.
			Save.Click += Save_Click;
			Refresh.Click += Refresh_Click;
			EditLauncher.Click += EditLauncher_Click;
			EditINIs.Click += EditINIs_Click;
			AdvancedTweaker.Click += AdvancedTweaker_Click;
			Play.Click += Play_Click;
			EditPlugins.Click += EditPlugins_Click;
			// ThemeSwitcher's SelectionChanged also fires when its selection is set from code, not
			// only when the user picks a theme.
			ThemeSwitcher.SelectionChanged += ThemeSwitcher_SelectionChanged;
			StopWaiting.Click += StopWaiting_Click;
			// Close here is the Button field, not Window.Close, because of the new field declared
			// above.
			Close.Click += Close_Click;
			Minimize.Click += Minimize_Click;

			// Dragger takes the tunnelling PreviewMouseLeftButtonDown, so its handler sees a left
			// press before the rectangle's own handlers, and a right press is ignored. Dragger
			// also shares the cursor enter and leave handlers with the resize edges.
			Dragger.PreviewMouseLeftButtonDown += Dragger_PreviewMouseLeftButtonDown;
			Dragger.MouseEnter += DisplayResizeCursor;
			Dragger.MouseLeave += ResetCursor;
			// The right edge, the bottom edge and the corner share DisplayResizeCursor,
			// ResetCursor and Resize, so those handlers have to use the sender to know which edge
			// is involved. PreviewMouseDown fires for any mouse button, unlike Dragger's left-only
			// event.
			right.MouseEnter += DisplayResizeCursor;
			right.MouseLeave += ResetCursor;
			right.PreviewMouseDown += Resize;
			bottom.MouseEnter += DisplayResizeCursor;
			bottom.MouseLeave += ResetCursor;
			bottom.PreviewMouseDown += Resize;
			bottomRight.MouseEnter += DisplayResizeCursor;
			bottomRight.MouseLeave += ResetCursor;
			bottomRight.PreviewMouseDown += Resize;
		}
	}
}
