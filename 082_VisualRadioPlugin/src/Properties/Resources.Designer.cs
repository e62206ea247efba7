namespace VisualRadioPlugin.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   (Written for the build from the names the part uses; the part shipped without it.)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VisualRadioPlugin.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activate device preset.
        /// </summary>
        public static string ActivateDevicePreset {
            get {
                return ResourceManager.GetString("ActivateDevicePreset", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activate scene.
        /// </summary>
        public static string ActivateScene {
            get {
                return ResourceManager.GetString("ActivateScene", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add camera preset.
        /// </summary>
        public static string AddCameraPreset {
            get {
                return ResourceManager.GetString("AddCameraPreset", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add device config.
        /// </summary>
        public static string AddDeviceConfig {
            get {
                return ResourceManager.GetString("AddDeviceConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to After current scene source.
        /// </summary>
        public static string AfterCurrentSceneSource {
            get {
                return ResourceManager.GetString("AfterCurrentSceneSource", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Any element.
        /// </summary>
        public static string AnyElement {
            get {
                return ResourceManager.GetString("AnyElement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Audio detectors.
        /// </summary>
        public static string AudioDetectors {
            get {
                return ResourceManager.GetString("AudioDetectors", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cameras.
        /// </summary>
        public static string Cameras {
            get {
                return ResourceManager.GetString("Cameras", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close plan.
        /// </summary>
        public static string ClosePlan {
            get {
                return ResourceManager.GetString("ClosePlan", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Commercials.
        /// </summary>
        public static string Commercials {
            get {
                return ResourceManager.GetString("Commercials", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection error.
        /// </summary>
        public static string ConnectionError {
            get {
                return ResourceManager.GetString("ConnectionError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection established.
        /// </summary>
        public static string ConnectionEstablished {
            get {
                return ResourceManager.GetString("ConnectionEstablished", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete detector?.
        /// </summary>
        public static string DeleteDetectorQuestion {
            get {
                return ResourceManager.GetString("DeleteDetectorQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete device?.
        /// </summary>
        public static string DeleteDeviceQuestion {
            get {
                return ResourceManager.GetString("DeleteDeviceQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete mixer?.
        /// </summary>
        public static string DeleteMixerQuestion {
            get {
                return ResourceManager.GetString("DeleteMixerQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete preset?.
        /// </summary>
        public static string DeletePresetQuestion {
            get {
                return ResourceManager.GetString("DeletePresetQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete scene?.
        /// </summary>
        public static string DeleteSceneQuestion {
            get {
                return ResourceManager.GetString("DeleteSceneQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A device with the current connection settings already exists.
        /// </summary>
        public static string DeviceWithCurrentConnectionSettingsIsAlreadyExist {
            get {
                return ResourceManager.GetString("DeviceWithCurrentConnectionSettingsIsAlreadyExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit camera preset.
        /// </summary>
        public static string EditCameraPreset {
            get {
                return ResourceManager.GetString("EditCameraPreset", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit device config.
        /// </summary>
        public static string EditDeviceConfig {
            get {
                return ResourceManager.GetString("EditDeviceConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Emulation.
        /// </summary>
        public static string Emulation {
            get {
                return ResourceManager.GetString("Emulation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Execute.
        /// </summary>
        public static string Execute {
            get {
                return ResourceManager.GetString("Execute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to External actions.
        /// </summary>
        public static string ExternalActions {
            get {
                return ResourceManager.GetString("ExternalActions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to First element of block.
        /// </summary>
        public static string FirstElementOfBlock {
            get {
                return ResourceManager.GetString("FirstElementOfBlock", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to From begin.
        /// </summary>
        public static string FromBegin {
            get {
                return ResourceManager.GetString("FromBegin", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to From end.
        /// </summary>
        public static string FromEnd {
            get {
                return ResourceManager.GetString("FromEnd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to High.
        /// </summary>
        public static string High {
            get {
                return ResourceManager.GetString("High", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last element of block.
        /// </summary>
        public static string LastElementOfBlock {
            get {
                return ResourceManager.GetString("LastElementOfBlock", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        public static string Low {
            get {
                return ResourceManager.GetString("Low", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Music.
        /// </summary>
        public static string Music {
            get {
                return ResourceManager.GetString("Music", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name:.
        /// </summary>
        public static string NameDD {
            get {
                return ResourceManager.GetString("NameDD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New camera.
        /// </summary>
        public static string NewCamera {
            get {
                return ResourceManager.GetString("NewCamera", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New condition.
        /// </summary>
        public static string NewCondition {
            get {
                return ResourceManager.GetString("NewCondition", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New detector.
        /// </summary>
        public static string NewDetector {
            get {
                return ResourceManager.GetString("NewDetector", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New mixer.
        /// </summary>
        public static string NewMixer {
            get {
                return ResourceManager.GetString("NewMixer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New scene.
        /// </summary>
        public static string NewScene {
            get {
                return ResourceManager.GetString("NewScene", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to News.
        /// </summary>
        public static string News {
            get {
                return ResourceManager.GetString("News", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        public static string Normal {
            get {
                return ResourceManager.GetString("Normal", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not execute.
        /// </summary>
        public static string NotExecute {
            get {
                return ResourceManager.GetString("NotExecute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Off.
        /// </summary>
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to On.
        /// </summary>
        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Play mixer source.
        /// </summary>
        public static string PlayMixerSource {
            get {
                return ResourceManager.GetString("PlayMixerSource", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Play mixer source with texts.
        /// </summary>
        public static string PlayMixerSourceWithTexts {
            get {
                return ResourceManager.GetString("PlayMixerSourceWithTexts", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Plugin settings.
        /// </summary>
        public static string PluginSettings {
            get {
                return ResourceManager.GetString("PluginSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Program.
        /// </summary>
        public static string Program {
            get {
                return ResourceManager.GetString("Program", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save current state to preset?.
        /// </summary>
        public static string SaveCurrentStateToPresetQuestion {
            get {
                return ResourceManager.GetString("SaveCurrentStateToPresetQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string SceneSourceTransitionAction_None {
            get {
                return ResourceManager.GetString("SceneSourceTransitionAction_None", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set cut.
        /// </summary>
        public static string SceneSourceTransitionAction_SetCut {
            get {
                return ResourceManager.GetString("SceneSourceTransitionAction_SetCut", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set transition 2.
        /// </summary>
        public static string SceneSourceTransitionAction_SetTransitions2 {
            get {
                return ResourceManager.GetString("SceneSourceTransitionAction_SetTransitions2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set transition 3.
        /// </summary>
        public static string SceneSourceTransitionAction_SetTransitions3 {
            get {
                return ResourceManager.GetString("SceneSourceTransitionAction_SetTransitions3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set transition 4.
        /// </summary>
        public static string SceneSourceTransitionAction_SetTransitions4 {
            get {
                return ResourceManager.GetString("SceneSourceTransitionAction_SetTransitions4", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scenes.
        /// </summary>
        public static string Scenes {
            get {
                return ResourceManager.GetString("Scenes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send custom vMix command.
        /// </summary>
        public static string SendCustomVmixCommand {
            get {
                return ResourceManager.GetString("SendCustomVmixCommand", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set graphics mode.
        /// </summary>
        public static string SetGraphicsMode {
            get {
                return ResourceManager.GetString("SetGraphicsMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set lower third mode.
        /// </summary>
        public static string SetLowerThirdMode {
            get {
                return ResourceManager.GetString("SetLowerThirdMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set record mode.
        /// </summary>
        public static string SetRecordMode {
            get {
                return ResourceManager.GetString("SetRecordMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set scene auto mode.
        /// </summary>
        public static string SetSceneAutoMode {
            get {
                return ResourceManager.GetString("SetSceneAutoMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set stream mode.
        /// </summary>
        public static string SetStreamMode {
            get {
                return ResourceManager.GetString("SetStreamMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CrossZoom.
        /// </summary>
        public static string SourceTransition_CrossZoom {
            get {
                return ResourceManager.GetString("SourceTransition_CrossZoom", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cube.
        /// </summary>
        public static string SourceTransition_Cube {
            get {
                return ResourceManager.GetString("SourceTransition_Cube", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CubeZoom.
        /// </summary>
        public static string SourceTransition_CubeZoom {
            get {
                return ResourceManager.GetString("SourceTransition_CubeZoom", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        public static string SourceTransition_Cut {
            get {
                return ResourceManager.GetString("SourceTransition_Cut", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fade.
        /// </summary>
        public static string SourceTransition_Fade {
            get {
                return ResourceManager.GetString("SourceTransition_Fade", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fly.
        /// </summary>
        public static string SourceTransition_Fly {
            get {
                return ResourceManager.GetString("SourceTransition_Fly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FlyRotate.
        /// </summary>
        public static string SourceTransition_FlyRotate {
            get {
                return ResourceManager.GetString("SourceTransition_FlyRotate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Merge.
        /// </summary>
        public static string SourceTransition_Merge {
            get {
                return ResourceManager.GetString("SourceTransition_Merge", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Slide.
        /// </summary>
        public static string SourceTransition_Slide {
            get {
                return ResourceManager.GetString("SourceTransition_Slide", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SlideReverse.
        /// </summary>
        public static string SourceTransition_SlideReverse {
            get {
                return ResourceManager.GetString("SourceTransition_SlideReverse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VerticalSlide.
        /// </summary>
        public static string SourceTransition_VerticalSlide {
            get {
                return ResourceManager.GetString("SourceTransition_VerticalSlide", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VerticalSlideReverse.
        /// </summary>
        public static string SourceTransition_VerticalSlideReverse {
            get {
                return ResourceManager.GetString("SourceTransition_VerticalSlideReverse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VerticalWipe.
        /// </summary>
        public static string SourceTransition_VerticalWipe {
            get {
                return ResourceManager.GetString("SourceTransition_VerticalWipe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VerticalWipeReverse.
        /// </summary>
        public static string SourceTransition_VerticalWipeReverse {
            get {
                return ResourceManager.GetString("SourceTransition_VerticalWipeReverse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wipe.
        /// </summary>
        public static string SourceTransition_Wipe {
            get {
                return ResourceManager.GetString("SourceTransition_Wipe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to WipeReverse.
        /// </summary>
        public static string SourceTransition_WipeReverse {
            get {
                return ResourceManager.GetString("SourceTransition_WipeReverse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Zoom.
        /// </summary>
        public static string SourceTransition_Zoom {
            get {
                return ResourceManager.GetString("SourceTransition_Zoom", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to copy.
        /// </summary>
        public static string TheCopy {
            get {
                return ResourceManager.GetString("TheCopy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This detector is used in scenes:.
        /// </summary>
        public static string ThisDetectorIsUsedInScenesDD {
            get {
                return ResourceManager.GetString("ThisDetectorIsUsedInScenesDD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This device is used in external actions:.
        /// </summary>
        public static string ThisDeviceIsUsedInExternalActionsDD {
            get {
                return ResourceManager.GetString("ThisDeviceIsUsedInExternalActionsDD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This device is used in scenes:.
        /// </summary>
        public static string ThisDeviceIsUsedInScenesDD {
            get {
                return ResourceManager.GetString("ThisDeviceIsUsedInScenesDD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This preset is used in external actions:.
        /// </summary>
        public static string ThisPresetIsUsedInExternalActionsDD {
            get {
                return ResourceManager.GetString("ThisPresetIsUsedInExternalActionsDD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This preset is used in scenes:.
        /// </summary>
        public static string ThisPresetIsUsedInScenesDD {
            get {
                return ResourceManager.GetString("ThisPresetIsUsedInScenesDD", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to to test a bad connection enter.
        /// </summary>
        public static string ToTestABadConnectionEnter {
            get {
                return ResourceManager.GetString("ToTestABadConnectionEnter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Undefined.
        /// </summary>
        public static string Undefined {
            get {
                return ResourceManager.GetString("Undefined", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video mixers.
        /// </summary>
        public static string VideoMixers {
            get {
                return ResourceManager.GetString("VideoMixers", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VisualRadio settings.
        /// </summary>
        public static string VisualRadioSettings {
            get {
                return ResourceManager.GetString("VisualRadioSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wideshot plan.
        /// </summary>
        public static string WideshotPlan {
            get {
                return ResourceManager.GetString("WideshotPlan", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to With current scene source.
        /// </summary>
        public static string WithCurrentSceneSource {
            get {
                return ResourceManager.GetString("WithCurrentSceneSource", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close without saving?.
        /// </summary>
        public static string СloseWithoutSavingQuestion {
            get {
                return ResourceManager.GetString("СloseWithoutSavingQuestion", resourceCulture);
            }
        }
    }
}
