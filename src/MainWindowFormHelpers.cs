/*
 * Attaches a ConfigData record to the Tag of each settings control on the main window. Each record
 * names an INI section, one key or several, the default text, and the group of IniFile objects
 * that entry targets. Four file groups are built first from the window's IniFile fields, and the
 * preference group is widened when the OverwritePrefs user setting is on. Every entry then points
 * at one of these shared arrays. The method only assigns data and touches no file. It needs the
 * IniFile fields and the named controls already set when it runs, and it reads the setting once,
 * so a later change to OverwritePrefs takes effect only after another call.
 */
using Fallout4ConfigTool.Ini;
using Fallout4ConfigTool.Properties;

namespace Fallout4ConfigTool
{
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Each call replaces every Tag listed here with a new ConfigData and builds new group
        /// arrays. Calling it twice is harmless but discards the earlier records. If any control
        /// field here is still null, reading its Tag throws NullReferenceException and the
        /// assignments after it are skipped.
        /// </summary>
        private void SetTags()
        {
            // The arrays hold the references the four fields contain at this moment. If a field is
            // reassigned later, every entry built here keeps the old IniFile, and a field that is
            // null now stays null inside the array. The order Fo4Cfg, Fo4Prefcfg,
            // Fo4GameDirPrefCfg, Fo4Customcfg fixes the position of each file for any code that
            // indexes Files.
            IniFile[] allFiles = { Fo4Cfg, Fo4Prefcfg, Fo4GameDirPrefCfg, Fo4Customcfg };
            // The custom group never contains either preference file, so entries tagged with it
            // target only Fo4Cfg and Fo4Customcfg, in that order.
            IniFile[] customFiles = { Fo4Cfg, Fo4Customcfg };
            // The preference group starts with Fo4Prefcfg alone and never holds Fo4Cfg or
            // Fo4Customcfg. Fo4GameDirPrefCfg joins it only through the branch below.
            IniFile[] prefFiles = { Fo4Prefcfg };
            // Settings.Default is read once per call. With OverwritePrefs false, prefFiles has
            // Length 1. With it true, prefFiles has Length 2 and Fo4Prefcfg stays at index 0.
            if (Settings.Default.OverwritePrefs)
            {
                // C# arrays have a fixed length, so the variable is pointed at a new array rather
                // than extended. Every preference entry below shares whichever array prefFiles
                // holds after this branch. For example, ResY's Files holds one element with the
                // setting off and two with it on.
                prefFiles = new[] { Fo4Prefcfg, Fo4GameDirPrefCfg };
            }

            // Each Tag gets its own ConfigData, but Files is the same array instance across a
            // group. Changing an element of allFiles through one entry would show in all six
            // entries that use it: this one, IntroVideo_disable, bPlayMainmenuMusic, NumHWThreads,
            // uGrids and uExteriorCellBuffer.
            VsyncMode.Tag = new ConfigData { Section = "Display", Key = "iPresentInterval", Default = "1", Files = allFiles, ComboBox = true };
            // The key text contains a space and is passed exactly as written. ResY is tagged
            // before ResX, and the order has no effect because each assignment stands alone.
            ResY.Tag = new ConfigData { Section = "Display", Key = "iSize H", Default = "1080", Files = prefFiles };
            ResX.Tag = new ConfigData { Section = "Display", Key = "iSize W", Default = "1920", Files = prefFiles };
            // This is the first entry combining Checkbox, DeleteIfZero and DeleteState true.
            // DisableScanlines, bApplyCameraNodeAnimations, bBorderRegionsEnabled, bShowTutorials
            // and bUseCompanionWarping use the same combination. FixSensitivity, bPipboyDisableFX,
            // AllKillable and AlwaysActive pair DeleteIfZero with DeleteState false instead.
            IntroVideo_disable.Tag = new ConfigData { Section = "General", Key = "SIntroSequence", Default = "1", Files = allFiles, Checkbox = true, DeleteIfZero = true, DeleteState = true };
            bPlayMainmenuMusic.Tag = new ConfigData { Section = "General", Key = "bPlayMainmenuMusic", Default = "1", Files = allFiles, Checkbox = true };
            ConsoleEnabled.Tag = new ConfigData { Section = "General", Key = "bAllowConsole", Default = "1", Files = customFiles, Checkbox = true };
            // DeleteIfZero is set here without Checkbox or DeleteValue. NumHWThreads follows the
            // same pattern, and both use Default "0".
            ADS_Value.Tag = new ConfigData { Section = "Main", Key = "fIronSightsFOVRotateMult", Default = "0", Files = customFiles, DeleteIfZero = true };
            Gamepad.Tag = new ConfigData { Section = "General", Key = "bGamepadEnable", Default = "1", Files = prefFiles, Checkbox = true };
            GamepadRumble.Tag = new ConfigData { Section = "Controls", Key = "bGamePadRumble", Default = "1", Files = prefFiles, Checkbox = true };
            GPHeading.Tag = new ConfigData { Section = "Controls", Key = "fGamepadHeadingSensitivity", Default = "0.6667", Files = prefFiles };
            MouseHeading.Tag = new ConfigData { Section = "Controls", Key = "fMouseHeadingSensitivity", Default = "0.0300", Files = prefFiles };
            InvertY.Tag = new ConfigData { Section = "Controls", Key = "bInvertYValues", Default = "0", Files = customFiles, Checkbox = true };
            Yaxis_Value.Tag = new ConfigData { Section = "Controls", Key = "fMouseHeadingYScale", Default = "0.021", Files = customFiles };
            Xaxis_value.Tag = new ConfigData { Section = "Controls", Key = "fMouseHeadingXScale", Default = "0.021", Files = customFiles };
            isBorderless.Tag = new ConfigData { Section = "Display", Key = "bBorderless", Default = "0", Files = prefFiles, Checkbox = true };
            FullScreen.Tag = new ConfigData { Section = "Display", Key = "bFull Screen", Default = "0", Files = prefFiles, Checkbox = true };
            Maximize.Tag = new ConfigData { Section = "Display", Key = "bMaximizeWindow", Default = "0", Files = prefFiles, Checkbox = true };
            TopMost.Tag = new ConfigData { Section = "Display", Key = "bTopMostWindow", Default = "0", Files = prefFiles, Checkbox = true };
            // Keys is set instead of Key, so one checkbox carries two key names in a single
            // record. FixSensitivity, SafeZ_X and SafeZ_Y are the only entries that use Keys. The
            // multi-line layout changes nothing; it is the same object initializer as the one-line
            // entries.
            FixSensitivity.Tag = new ConfigData
            {
                Section = "Controls",
                Keys = new[] { "fIronSightsPitchSpeedRatio", "fPitchSpeedRatio" },
                Default = "0",
                Files = customFiles,
                Checkbox = true,
                DeleteIfZero = true,
                DeleteState = false
            };
            GodRayQuality.Tag = new ConfigData { Section = "Display", Key = "iVolumetricLightingQuality", Default = "2", Files = prefFiles, ComboBox = true };
            VolumetricLighting.Tag = new ConfigData { Section = "Display", Key = "bVolumetricLightingEnable", Default = "1", Files = prefFiles, Checkbox = true };
            GodRays.Tag = new ConfigData { Section = "Display", Key = "bNvGodraysEnable", Default = "1", Files = customFiles, Checkbox = true };
            // NumHWThreads is one of the six allFiles entries and reuses the ADS_Value pattern of
            // DeleteIfZero with Default "0" and no DeleteValue.
            NumHWThreads.Tag = new ConfigData { Section = "General", Key = "iNumHWThreads", Default = "0", Files = allFiles, DeleteIfZero = true };
            DOF.Tag = new ConfigData { Section = "Imagespace", Key = "bDoDepthOfField", Default = "1", Files = prefFiles, Checkbox = true };
            Bokeh.Tag = new ConfigData { Section = "Imagespace", Key = "bScreenSpaceBokeh", Default = "1", Files = prefFiles, Checkbox = true };
            ShadowResolution.Tag = new ConfigData { Section = "Display", Key = "iShadowMapResolution", Default = "2048", Files = prefFiles };
            ShadowDrawDistance.Tag = new ConfigData { Section = "Display", Key = "fShadowDistance", Default = "3000", Files = prefFiles };
            DirShadows.Tag = new ConfigData { Section = "Display", Key = "fDirShadowDistance", Default = "3000", Files = prefFiles };
            ShadowLOD.Tag = new ConfigData { Section = "Display", Key = "fBlendSplitDirShadow", Default = "48", Files = prefFiles };
            fSunShadowUpdateTime.Tag = new ConfigData { Section = "Display", Key = "fSunShadowUpdateTime", Default = "1.0", Files = customFiles };
            fSunUpdateThreshold.Tag = new ConfigData { Section = "Display", Key = "fSunUpdateThreshold", Default = "0.5000", Files = customFiles };
            AA.Tag = new ConfigData { Section = "Display", Key = "sAntiAliasing", Default = "", Files = prefFiles, ComboBox = true };
            AF.Tag = new ConfigData { Section = "Display", Key = "iMaxAnisotropy", Default = "16", Files = prefFiles, ComboBox = true };
            AmbientOcclusion.Tag = new ConfigData { Section = "Display", Key = "bSAOEnable", Default = "1", Files = prefFiles, Checkbox = true };
            RainOcclusion.Tag = new ConfigData { Section = "Display", Key = "bEnableRainOcclusion", Default = "1", Files = prefFiles, Checkbox = true };
            Wetness.Tag = new ConfigData { Section = "Display", Key = "bEnableWetnessMaterials", Default = "1", Files = prefFiles, Checkbox = true };
            ScreenSpaceReflection.Tag = new ConfigData { Section = "LightingShader", Key = "bScreenSpaceReflections", Default = "1", Files = prefFiles, Checkbox = true };
            MotionBlur.Tag = new ConfigData { Section = "Imagespace", Key = "bMBEnable", Default = "1", Files = prefFiles, Checkbox = true };
            RadialBlur.Tag = new ConfigData { Section = "Imagespace", Key = "bDoRadialBlur", Default = "1", Files = customFiles, Checkbox = true };
            LensFlare.Tag = new ConfigData { Section = "Imagespace", Key = "bLensFlare", Default = "1", Files = prefFiles, Checkbox = true };
            uGrids.Tag = new ConfigData { Section = "General", Key = "uGridsToLoad", Default = "5", Files = allFiles, ComboBox = true };
            // The key contains spaces and is passed unchanged. It shares allFiles with uGrids, so
            // both reach Fo4GameDirPrefCfg whatever OverwritePrefs holds, unlike the preference
            // entries.
            uExteriorCellBuffer.Tag = new ConfigData { Section = "General", Key = "uExterior Cell Buffer", Default = "47", Files = allFiles };
            Particles.Tag = new ConfigData { Section = "Particles", Key = "iMaxDesired", Default = "750", Files = prefFiles };
            DisableScanlines.Tag = new ConfigData { Section = "Pipboy", Key = "fBlurRadiusPipboy", Default = "1", Files = prefFiles, Checkbox = true, DeleteIfZero = true, DeleteState = true };
            // Three key names go to one control with a single Default, "64". SafeZ_Y below lists
            // its keys in the same Wide, plain, Wide16x10 order with Y in place of X, so the two
            // entries line up position by position.
            SafeZ_X.Tag = new ConfigData
            {
                Section = "Interface",
                Keys = new[] { "fSafeZoneXWide", "fSafeZoneX", "fSafeZoneXWide16x10" },
                Default = "64",
                Files = customFiles
            };
            // This mirrors SafeZ_X with Default "36" and the same custom group. Any key added to
            // one of the pair has no counterpart in the other unless it is added there too.
            SafeZ_Y.Tag = new ConfigData
            {
                Section = "Interface",
                Keys = new[] { "fSafeZoneYWide", "fSafeZoneY", "fSafeZoneYWide16x10" },
                Default = "36",
                Files = customFiles
            };
            GrassDensity.Tag = new ConfigData { Section = "Grass", Key = "iMinGrassSize", Default = "20", Files = customFiles };
            WaterReflection.Tag = new ConfigData { Section = "Water", Key = "bUseWaterReflections", Default = "1", Files = prefFiles, Checkbox = true };
            // Slider is set on ten entries, the four fade controls here and the six audio sliders
            // further down. All ten use prefFiles and none sets DeleteIfZero.
            ObjectFadeSlider.Tag = new ConfigData { Section = "LOD", Key = "fLODFadeOutMultObjects", Default = "5", Files = prefFiles, Slider = true };
            ItemFadeSlider.Tag = new ConfigData { Section = "LOD", Key = "fLODFadeOutMultItems", Default = "1.5000", Files = prefFiles, Slider = true };
            ActorFadeSlider.Tag = new ConfigData { Section = "LOD", Key = "fLODFadeOutMultActors", Default = "15.0000", Files = prefFiles, Slider = true };
            GrassFadeSlider.Tag = new ConfigData { Section = "Grass", Key = "fGrassStartFadeDistance", Default = "3500", Files = prefFiles, Slider = true };
            // The section name is written as "MAIN" here and as "Main" in the ADS_Value entry, and
            // each entry passes its string as written.
            SkyCellFade.Tag = new ConfigData { Section = "MAIN", Key = "fSkyCellRefFadeDistance", Default = "150000", Files = prefFiles };
            FOV_World.Tag = new ConfigData { Section = "Display", Key = "fDefaultWorldFOV", Default = "70", Files = customFiles };
            FOV_FP.Tag = new ConfigData { Section = "Display", Key = "fDefault1stPersonFOV", Default = "80", Files = customFiles };
            ADSFOV.Tag = new ConfigData { Section = "Camera", Key = "f3rdPersonAimFOV", Default = "70", Files = customFiles };
            // DeleteValue is given as text. In every entry that sets it, it matches Default
            // character for character, for example "150" here and "0.0750" two lines down. A
            // Default edited in this block no longer matches its DeleteValue unless both strings
            // change together.
            fVanityModeMaxDist.Tag = new ConfigData { Section = "Camera", Key = "fVanityModeMaxDist", Default = "150", Files = customFiles, DeleteIfZero = true, DeleteValue = "150" };
            fVanityModeMinDist.Tag = new ConfigData { Section = "Camera", Key = "fVanityModeMinDist", Default = "0", Files = customFiles, DeleteIfZero = true, DeleteValue = "0" };
            fPitchZoomOutMaxDist.Tag = new ConfigData { Section = "Camera", Key = "fPitchZoomOutMaxDist", Default = "100", Files = customFiles, DeleteIfZero = true, DeleteValue = "100" };
            fMouseWheelZoomSpeed.Tag = new ConfigData { Section = "Camera", Key = "fMouseWheelZoomSpeed", Default = "3", Files = customFiles, DeleteIfZero = true, DeleteValue = "3" };
            fMouseWheelZoomIncrement.Tag = new ConfigData { Section = "Camera", Key = "fMouseWheelZoomIncrement", Default = "0.0750", Files = customFiles, DeleteIfZero = true, DeleteValue = "0.0750" };
            // The eight over-shoulder entries from here down all use Default "0" with DeleteValue
            // "0". Their keys vary only in the Melee or Combat part, the AddY, PosZ or PosX part,
            // or both.
            fOverShoulderMeleeCombatAddY.Tag = new ConfigData { Section = "Camera", Key = "fOverShoulderMeleeCombatAddY", Default = "0", Files = customFiles, DeleteIfZero = true, DeleteValue = "0" };
            fOverShoulderMeleeCombatPosZ.Tag = new ConfigData { Section = "Camera", Key = "fOverShoulderMeleeCombatPosZ", Default = "0", Files = customFiles, DeleteIfZero = true, DeleteValue = "0" };
            fOverShoulderMeleeCombatPosX.Tag = new ConfigData { Section = "Camera", Key = "fOverShoulderMeleeCombatPosX", Default = "0", Files = customFiles, DeleteIfZero = true, DeleteValue = "0" };
            fOverShoulderCombatAddY.Tag = new ConfigData { Section = "Camera", Key = "fOverShoulderCombatAddY", Default = "0", Files = customFiles, DeleteIfZero = true, DeleteValue = "0" };
            fOverShoulderCombatPosZ.Tag = new ConfigData { Section = "Camera", Key = "fOverShoulderCombatPosZ", Default = "0", Files = customFiles, DeleteIfZero = true, DeleteValue = "0" };
            fOverShoulderCombatPosX.Tag = new ConfigData { Section = "Camera", Key = "fOverShoulderCombatPosX", Default = "0", Files = customFiles, DeleteIfZero = true, DeleteValue = "0" };
            fOverShoulderPosZ.Tag = new ConfigData { Section = "Camera", Key = "fOverShoulderPosZ", Default = "0", Files = customFiles, DeleteIfZero = true, DeleteValue = "0" };
            fOverShoulderPosX.Tag = new ConfigData { Section = "Camera", Key = "fOverShoulderPosX", Default = "0", Files = customFiles, DeleteIfZero = true, DeleteValue = "0" };
            // This is a checkbox among numeric camera entries. It uses DeleteState true rather
            // than a DeleteValue, like the other checkboxes that set DeleteIfZero.
            bApplyCameraNodeAnimations.Tag = new ConfigData { Section = "Camera", Key = "bApplyCameraNodeAnimations", Default = "1", Files = customFiles, Checkbox = true, DeleteIfZero = true, DeleteState = true };
            // HUD color channels use whole-number defaults, while the Pipboy and VATS color
            // entries below use decimal text such as "0.0900". Each string is kept exactly as
            // written.
            Hud_R.Tag = new ConfigData { Section = "Interface", Key = "iHUDColorR", Default = "18", Files = prefFiles };
            Hud_G.Tag = new ConfigData { Section = "Interface", Key = "iHUDColorG", Default = "255", Files = prefFiles };
            Hud_B.Tag = new ConfigData { Section = "Interface", Key = "iHUDColorB", Default = "21", Files = prefFiles };
            // The Pipboy channels are tagged in B, G, R order. Every assignment is independent, so
            // the order has no effect.
            Pip_B.Tag = new ConfigData { Section = "Pipboy", Key = "fPipboyEffectColorB", Default = "0.0900", Files = prefFiles };
            Pip_G.Tag = new ConfigData { Section = "Pipboy", Key = "fPipboyEffectColorG", Default = "1.0000", Files = prefFiles };
            Pip_R.Tag = new ConfigData { Section = "Pipboy", Key = "fPipboyEffectColorR", Default = "0.0800", Files = prefFiles };
            VColorR.Tag = new ConfigData { Section = "VATS", Key = "fModMenuEffectColorR", Default = "0.4200", Files = prefFiles };
            VColorG.Tag = new ConfigData { Section = "VATS", Key = "fModMenuEffectColorG", Default = "0.9900", Files = prefFiles };
            VColorB.Tag = new ConfigData { Section = "VATS", Key = "fModMenuEffectColorB", Default = "0.4900", Files = prefFiles };
            VHighlightR.Tag = new ConfigData { Section = "VATS", Key = "fModMenuEffectHighlightColorR", Default = "0.0706", Files = prefFiles };
            VHighlightG.Tag = new ConfigData { Section = "VATS", Key = "fModMenuEffectHighlightColorG", Default = "1.0000", Files = prefFiles };
            VHighlightB.Tag = new ConfigData { Section = "VATS", Key = "fModMenuEffectHighlightColorB", Default = "0.0824", Files = prefFiles };
            VHPAR.Tag = new ConfigData { Section = "VATS", Key = "fModMenuEffectHighlightPAColorR", Default = "1.0000", Files = prefFiles };
            VHPAG.Tag = new ConfigData { Section = "VATS", Key = "fModMenuEffectHighlightPAColorG", Default = "0.8200", Files = prefFiles };
            VHPAB.Tag = new ConfigData { Section = "VATS", Key = "fModMenuEffectHighlightPAColorB", Default = "0.4100", Files = prefFiles };
            // IndexToReadFrom is set only on these three entries. customFiles holds Fo4Cfg at
            // index 0 and Fo4Customcfg at index 1, so 1 is the last valid position in the array
            // these entries use. Default and DeleteValue are both "-1".
            VPAR.Tag = new ConfigData { Section = "Pipboy", Key = "fPAEffectColorR", Default = "-1", Files = customFiles, DeleteIfZero = true, DeleteValue = "-1", IndexToReadFrom = 1 };
            VPAG.Tag = new ConfigData { Section = "Pipboy", Key = "fPAEffectColorG", Default = "-1", Files = customFiles, DeleteIfZero = true, DeleteValue = "-1", IndexToReadFrom = 1 };
            VPAB.Tag = new ConfigData { Section = "Pipboy", Key = "fPAEffectColorB", Default = "-1", Files = customFiles, DeleteIfZero = true, DeleteValue = "-1", IndexToReadFrom = 1 };
            fPipboyScreenEmitIntensity.Tag = new ConfigData { Section = "Display", Key = "fPipboyScreenEmitIntensity", Default = "1.2500", Files = customFiles };
            fPipboyScreenDiffuseIntensity.Tag = new ConfigData { Section = "Display", Key = "fPipboyScreenDiffuseIntensity", Default = "0.150", Files = customFiles };
            fPipboyScreenEmitIntensityPA.Tag = new ConfigData { Section = "Display", Key = "fPipboyScreenEmitIntensityPA", Default = "3.000", Files = customFiles };
            fPipboyScreenDiffuseIntensityPA.Tag = new ConfigData { Section = "Display", Key = "fPipboyScreenDiffuseIntensityPA", Default = "1.0000", Files = customFiles };
            // This is a checkbox with DeleteIfZero and DeleteState false, the same combination as
            // FixSensitivity and AlwaysActive.
            bPipboyDisableFX.Tag = new ConfigData { Section = "Pipboy", Key = "bPipboyDisableFX", Default = "0", Files = customFiles, Checkbox = true, DeleteIfZero = true, DeleteState = false };
            DisableGore.Tag = new ConfigData { Section = "General", Key = "bDisableAllGore", Default = "0", Files = customFiles, Checkbox = true };
            // InvertBool appears on only two entries, this one and AllKillable. Both checkboxes
            // have Default "1".
            BloodSplatter.Tag = new ConfigData { Section = "ScreenSplatter", Key = "bBloodSplatterEnabled", Default = "1", Files = customFiles, Checkbox = true, InvertBool = true };
            Compass.Tag = new ConfigData { Section = "Interface", Key = "bShowCompass", Default = "1", Files = prefFiles, Checkbox = true };
            SaveInterval.Tag = new ConfigData { Section = "SaveGame", Key = "fAutosaveEveryXMins", Default = "10.0000", Files = prefFiles };
            Difficulty.Tag = new ConfigData { Section = "GamePlay", Key = "iDifficulty", Default = "2", Files = prefFiles, ComboBox = true };
            // AllKillable is the only entry that sets InvertBool together with DeleteIfZero and
            // DeleteState false.
            AllKillable.Tag = new ConfigData { Section = "GamePlay", Key = "bEssentialTakeNoDamage", Default = "1", Files = customFiles, Checkbox = true, DeleteIfZero = true, DeleteState = false, InvertBool = true };
            MipMapTex.Tag = new ConfigData { Section = "Display", Key = "iTexMipMapSkip", Default = "-1", Files = prefFiles, ComboBox = true };
            AlwaysActive.Tag = new ConfigData { Section = "General", Key = "bAlwaysActive", Default = "0", Files = customFiles, Checkbox = true, DeleteIfZero = true, DeleteState = false };
            PipResX.Tag = new ConfigData { Section = "Display", Key = "uPipboyTargetWidth", Default = "876", Files = prefFiles };
            PipResY.Tag = new ConfigData { Section = "Display", Key = "uPipboyTargetHeight", Default = "700", Files = prefFiles };
            // The escaped literal yields STRINGS followed by one backslash character.
            ModFolderList.Tag = new ConfigData { Section = "Archive", Key = "sResourceDataDirsFinal", Default = "STRINGS\\", Files = customFiles };
            InvalidateArchives.Tag = new ConfigData { Section = "Archive", Key = "bInvalidateOlderFiles", Default = "0", Files = customFiles, Checkbox = true };
            ModSupport.Tag = new ConfigData { Section = "Launcher", Key = "bEnableFileSelection", Default = "0", Files = prefFiles, Checkbox = true };
            fVATSRangedLongDistance.Tag = new ConfigData { Section = "VATS", Key = "fVATSRangedLongDistance", Default = "2500", Files = customFiles };
            fCrosshairAlphaPercent.Tag = new ConfigData { Section = "Interface", Key = "fCrosshairAlphaPercent", Default = "100", Files = customFiles };
            Dialogue_Subtitles.Tag = new ConfigData { Section = "Interface", Key = "bDialogueSubtitles", Default = "1", Files = prefFiles, Checkbox = true };
            General_Subtitles.Tag = new ConfigData { Section = "Interface", Key = "bGeneralSubtitles", Default = "1", Files = prefFiles, Checkbox = true };
            Dialogue_Camera.Tag = new ConfigData { Section = "Interface", Key = "bDialogueCameraEnable", Default = "1", Files = prefFiles, Checkbox = true };
            pipboyCompanion.Tag = new ConfigData { Section = "General", Key = "bPipboyCompanionEnabled", Default = "0", Files = prefFiles, Checkbox = true };
            // Crosshair uses the same uppercase section text as SkyCellFade.
            Crosshair.Tag = new ConfigData { Section = "MAIN", Key = "bCrosshairEnabled", Default = "0", Files = prefFiles, Checkbox = true };
            AlwaysRun.Tag = new ConfigData { Section = "Controls", Key = "bAlwaysRunByDefault", Default = "0", Files = prefFiles, Checkbox = true };
            Floating_Quest_Marker.Tag = new ConfigData { Section = "GamePlay", Key = "bShowFloatingQuestMarkers", Default = "1", Files = prefFiles, Checkbox = true };
            Quest_Marker.Tag = new ConfigData { Section = "GamePlay", Key = "bShowQuestMarkers", Default = "1", Files = prefFiles, Checkbox = true };
            // The five delay entries from here down all target customFiles and use four-decimal
            // default text.
            fEnterWorkshopDelay.Tag = new ConfigData { Section = "Controls", Key = "fEnterWorkshopDelay", Default = "1.5000", Files = customFiles };
            fPipboyLightDelay.Tag = new ConfigData { Section = "Controls", Key = "fPipboyLightDelay", Default = "0.3000", Files = customFiles };
            fZKeyDelay.Tag = new ConfigData { Section = "Controls", Key = "fZKeyDelay", Default = "0.2000", Files = customFiles };
            fThrowDelay.Tag = new ConfigData { Section = "Controls", Key = "fThrowDelay", Default = "0.3000", Files = customFiles };
            fPowerArmorExitDelay.Tag = new ConfigData { Section = "Controls", Key = "fPowerArmorExitDelay", Default = "0.4000", Files = customFiles };
            // NPCShadows and AIUseAmmo differ only in section, key and file group: preference
            // files here, custom files for AIUseAmmo.
            NPCShadows.Tag = new ConfigData { Section = "Display", Key = "bAllowShadowcasterNPCLights", Default = "0", Files = prefFiles, Checkbox = true };
            AIUseAmmo.Tag = new ConfigData { Section = "Combat", Key = "bForceNPCsUseAmmo", Default = "0", Files = customFiles, Checkbox = true };
            // The section is spelled "Gameplay" here but "GamePlay" in the Difficulty, AllKillable
            // and quest marker entries. Each string is passed as it stands.
            AIHealthBar.Tag = new ConfigData { Section = "Gameplay", Key = "bHealthBarShowing", Default = "0", Files = customFiles, Checkbox = true };
            // This entry and the three after it use the custom group, but only the three that
            // follow set DeleteIfZero.
            bWorkshopEnableGridBasedSnapping.Tag = new ConfigData { Section = "Workshop", Key = "bWorkshopEnableGridBasedSnapping", Default = "0", Files = customFiles, Checkbox = true };
            bBorderRegionsEnabled.Tag = new ConfigData { Section = "General", Key = "bBorderRegionsEnabled", Default = "1", Files = customFiles, Checkbox = true, DeleteIfZero = true, DeleteState = true };
            bShowTutorials.Tag = new ConfigData { Section = "Interface", Key = "bShowTutorials", Default = "1", Files = customFiles, Checkbox = true, DeleteIfZero = true, DeleteState = true };
            bUseCompanionWarping.Tag = new ConfigData { Section = "Pathfinding", Key = "bUseCompanionWarping", Default = "1", Files = customFiles, Checkbox = true, DeleteIfZero = true, DeleteState = true };
            // These two numeric Interface entries follow the camera pattern, with DeleteValue
            // repeating Default, "11" and "1000".
            uConfirmContainerTakeAllMinimumItems.Tag = new ConfigData { Section = "Interface", Key = "uConfirmContainerTakeAllMinimumItems", Default = "11", Files = customFiles, DeleteIfZero = true, DeleteValue = "11" };
            fBookOpenTime.Tag = new ConfigData { Section = "Interface", Key = "fBookOpenTime", Default = "1000", Files = customFiles, DeleteIfZero = true, DeleteValue = "1000" };
            // The audio keys after the master volume are numbered fVal0 to fVal4, each bound to a
            // separate slider with Default "1.0000". Which slider gets which number rests only on
            // these assignments.
            MasterSlider.Tag = new ConfigData { Section = "AudioMenu", Key = "fAudioMasterVolume", Default = "1.0000", Files = prefFiles, Slider = true };
            VoiceSlider.Tag = new ConfigData { Section = "AudioMenu", Key = "fVal0", Default = "1.0000", Files = prefFiles, Slider = true };
            MusicSlider.Tag = new ConfigData { Section = "AudioMenu", Key = "fVal1", Default = "1.0000", Files = prefFiles, Slider = true };
            EffectsSlider.Tag = new ConfigData { Section = "AudioMenu", Key = "fVal2", Default = "1.0000", Files = prefFiles, Slider = true };
            FootstepSlider.Tag = new ConfigData { Section = "AudioMenu", Key = "fVal3", Default = "1.0000", Files = prefFiles, Slider = true };
            RadioSlider.Tag = new ConfigData { Section = "AudioMenu", Key = "fVal4", Default = "1.0000", Files = prefFiles, Slider = true };
            TexForceUpdate.Tag = new ConfigData { Section = "General", Key = "bForceUpdateDiffuseOnly", Default = "1", Files = customFiles, Checkbox = true };
            // The texture distance entries come in degrade and upgrade pairs for indexes 0 and 1.
            // All four use the custom group with whole-number defaults.
            TexDegrade0.Tag = new ConfigData { Section = "General", Key = "iTextureDegradeDistance0", Default = "800", Files = customFiles };
            TexDegrade1.Tag = new ConfigData { Section = "General", Key = "iTextureDegradeDistance1", Default = "1500", Files = customFiles };
            TexUpgrade0.Tag = new ConfigData { Section = "General", Key = "iTextureUpgradeDistance0", Default = "600", Files = customFiles };
            TexUpgrade1.Tag = new ConfigData { Section = "General", Key = "iTextureUpgradeDistance1", Default = "1200", Files = customFiles };
            fDecalLifetime.Tag = new ConfigData { Section = "Display", Key = "fDecalLifetime", Default = "30.0000", Files = customFiles };
            fDecalLOD0.Tag = new ConfigData { Section = "Display", Key = "fDecalLOD0", Default = "800.0000", Files = customFiles };
            bDecals.Tag = new ConfigData { Section = "Decals", Key = "bDecals", Default = "1", Files = customFiles, Checkbox = true };
            bSkinnedDecals.Tag = new ConfigData { Section = "Decals", Key = "bSkinnedDecals", Default = "1", Files = customFiles, Checkbox = true };
            // uMaxDecals uses prefFiles while the other Decals entries use customFiles. The same
            // split holds for the Display entries around it, where iMaxDecalsPerFrame is a
            // preference entry and fDecalLifetime and fDecalLOD0 are custom entries.
            uMaxDecals.Tag = new ConfigData { Section = "Decals", Key = "uMaxDecals", Default = "100", Files = prefFiles };
            uMaxSkinDecals.Tag = new ConfigData { Section = "Decals", Key = "uMaxSkinDecals", Default = "100", Files = customFiles };
            uMaxSkinDecalPerActor.Tag = new ConfigData { Section = "Decals", Key = "uMaxSkinDecalPerActor", Default = "25", Files = customFiles };
            // This is the final assignment, and nothing after it checks the records. A control not
            // named in this method keeps whatever Tag it had before the call.
            iMaxDecalsPerFrame.Tag = new ConfigData { Section = "Display", Key = "iMaxDecalsPerFrame", Default = "40", Files = prefFiles };
        }
    }
}
