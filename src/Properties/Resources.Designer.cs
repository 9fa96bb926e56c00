namespace Mars.inPhoto.PS.Gui.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Mars.inPhoto.PS.Gui.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AfModeAuto {
            get {
                return ResourceManager.GetString("AfModeAuto", resourceCulture);
            }
        }
        
        internal static string AfOff {
            get {
                return ResourceManager.GetString("AfOff", resourceCulture);
            }
        }
        
        internal static string AfOn {
            get {
                return ResourceManager.GetString("AfOn", resourceCulture);
            }
        }
        
        internal static string Camera_Blocked {
            get {
                return ResourceManager.GetString("Camera_Blocked", resourceCulture);
            }
        }
        
        internal static string Camera_CaptureError {
            get {
                return ResourceManager.GetString("Camera_CaptureError", resourceCulture);
            }
        }
        
        internal static string Camera_FatalError {
            get {
                return ResourceManager.GetString("Camera_FatalError", resourceCulture);
            }
        }
        
        internal static string Camera_PropertyNoInfo {
            get {
                return ResourceManager.GetString("Camera_PropertyNoInfo", resourceCulture);
            }
        }
        
        internal static string Camera_Settings {
            get {
                return ResourceManager.GetString("Camera_Settings", resourceCulture);
            }
        }
        
        internal static string Camera_WrongPropValue {
            get {
                return ResourceManager.GetString("Camera_WrongPropValue", resourceCulture);
            }
        }
        
        internal static string CameraSelect_SelectCamera {
            get {
                return ResourceManager.GetString("CameraSelect_SelectCamera", resourceCulture);
            }
        }
        
        internal static string CameraStatusAutofocusFailed {
            get {
                return ResourceManager.GetString("CameraStatusAutofocusFailed", resourceCulture);
            }
        }
        
        internal static string Common_Error {
            get {
                return ResourceManager.GetString("Common_Error", resourceCulture);
            }
        }
        
        internal static string Common_Info {
            get {
                return ResourceManager.GetString("Common_Info", resourceCulture);
            }
        }
        
        internal static string Common_Question {
            get {
                return ResourceManager.GetString("Common_Question", resourceCulture);
            }
        }
        
        internal static string Common_Warning {
            get {
                return ResourceManager.GetString("Common_Warning", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap dropper {
            get {
                object obj = ResourceManager.GetObject("dropper", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static byte[] dropper_cursor {
            get {
                object obj = ResourceManager.GetObject("dropper_cursor", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static global::System.Drawing.Icon inphotocapture {
            get {
                object obj = ResourceManager.GetObject("inphotocapture", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon inphotoid {
            get {
                object obj = ResourceManager.GetObject("inphotoid", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string LiveViewSurface_LiveViewUnavailable {
            get {
                return ResourceManager.GetString("LiveViewSurface_LiveViewUnavailable", resourceCulture);
            }
        }
        
        internal static string Main_BatteryDC {
            get {
                return ResourceManager.GetString("Main_BatteryDC", resourceCulture);
            }
        }
        
        internal static string Main_BatteryLevelFmt {
            get {
                return ResourceManager.GetString("Main_BatteryLevelFmt", resourceCulture);
            }
        }
        
        internal static string Main_btnCameraSettings {
            get {
                return ResourceManager.GetString("Main_btnCameraSettings", resourceCulture);
            }
        }
        
        internal static string Main_btnCaptureFile {
            get {
                return ResourceManager.GetString("Main_btnCaptureFile", resourceCulture);
            }
        }
        
        internal static string Main_btnCaptureTWAIN {
            get {
                return ResourceManager.GetString("Main_btnCaptureTWAIN", resourceCulture);
            }
        }
        
        internal static string Main_btnFaceSettings {
            get {
                return ResourceManager.GetString("Main_btnFaceSettings", resourceCulture);
            }
        }
        
        internal static string Main_btnRotateLeft {
            get {
                return ResourceManager.GetString("Main_btnRotateLeft", resourceCulture);
            }
        }
        
        internal static string Main_btnRotateRight {
            get {
                return ResourceManager.GetString("Main_btnRotateRight", resourceCulture);
            }
        }
        
        internal static string Main_btnUpdateAeAf {
            get {
                return ResourceManager.GetString("Main_btnUpdateAeAf", resourceCulture);
            }
        }
        
        internal static string Main_CameraShutDown {
            get {
                return ResourceManager.GetString("Main_CameraShutDown", resourceCulture);
            }
        }
        
        internal static string Main_Capturing {
            get {
                return ResourceManager.GetString("Main_Capturing", resourceCulture);
            }
        }
        
        internal static string Main_ConfigSaveFailed {
            get {
                return ResourceManager.GetString("Main_ConfigSaveFailed", resourceCulture);
            }
        }
        
        internal static string Main_ConnectedTo {
            get {
                return ResourceManager.GetString("Main_ConnectedTo", resourceCulture);
            }
        }
        
        internal static string Main_FatalError {
            get {
                return ResourceManager.GetString("Main_FatalError", resourceCulture);
            }
        }
        
        internal static string Main_IncorrectCameraMode {
            get {
                return ResourceManager.GetString("Main_IncorrectCameraMode", resourceCulture);
            }
        }
        
        internal static string Main_IncorrectCameraModeExt {
            get {
                return ResourceManager.GetString("Main_IncorrectCameraModeExt", resourceCulture);
            }
        }
        
        internal static string Main_InitializingCamera {
            get {
                return ResourceManager.GetString("Main_InitializingCamera", resourceCulture);
            }
        }
        
        internal static string Main_Loading {
            get {
                return ResourceManager.GetString("Main_Loading", resourceCulture);
            }
        }
        
        internal static string Main_NewCameraInit {
            get {
                return ResourceManager.GetString("Main_NewCameraInit", resourceCulture);
            }
        }
        
        internal static string Main_NoCamera {
            get {
                return ResourceManager.GetString("Main_NoCamera", resourceCulture);
            }
        }
        
        internal static string Main_NoCameraToolTip {
            get {
                return ResourceManager.GetString("Main_NoCameraToolTip", resourceCulture);
            }
        }
        
        internal static string Main_NoFreeDiskSpace {
            get {
                return ResourceManager.GetString("Main_NoFreeDiskSpace", resourceCulture);
            }
        }
        
        internal static string Main_NoHelpFile {
            get {
                return ResourceManager.GetString("Main_NoHelpFile", resourceCulture);
            }
        }
        
        internal static string Main_NotSupportedLiveViewMode {
            get {
                return ResourceManager.GetString("Main_NotSupportedLiveViewMode", resourceCulture);
            }
        }
        
        internal static string Main_OldCameraConnected {
            get {
                return ResourceManager.GetString("Main_OldCameraConnected", resourceCulture);
            }
        }
        
        internal static string Main_StatusIncorrectMode {
            get {
                return ResourceManager.GetString("Main_StatusIncorrectMode", resourceCulture);
            }
        }
        
        internal static string Main_StatusNoFreeSpace {
            get {
                return ResourceManager.GetString("Main_StatusNoFreeSpace", resourceCulture);
            }
        }
        
        internal static string Main_WrongPassword {
            get {
                return ResourceManager.GetString("Main_WrongPassword", resourceCulture);
            }
        }
        
        internal static string Options_LanguageSelected {
            get {
                return ResourceManager.GetString("Options_LanguageSelected", resourceCulture);
            }
        }
        
        internal static string Options_ResetDefault {
            get {
                return ResourceManager.GetString("Options_ResetDefault", resourceCulture);
            }
        }
        
        internal static string Options_WrongPrefix {
            get {
                return ResourceManager.GetString("Options_WrongPrefix", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap ProgressMessageClock {
            get {
                object obj = ResourceManager.GetObject("ProgressMessageClock", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap zoom_in_24 {
            get {
                object obj = ResourceManager.GetObject("zoom_in_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap zoom_out_24 {
            get {
                object obj = ResourceManager.GetObject("zoom_out_24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
