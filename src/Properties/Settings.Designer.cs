#pragma warning disable 1591

namespace Mars.inPhoto.PS.Gui.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase, Core.Interfaces.IMainFormSettings {
        System.Drawing.Point Core.Interfaces.IMainFormSettings.MainFormLocation
        {
            get
            {
                return MainLocation;
            }
            set
            {
                MainLocation = value;
            }
        }

        System.Drawing.Size Core.Interfaces.IMainFormSettings.MainFormSize
        {
            get
            {
                return MainSize;
            }
            set
            {
                MainSize = value;
            }
        }

        System.Windows.Forms.FormWindowState Core.Interfaces.IMainFormSettings.MainFormWindowState
        {
            get
            {
                return MainWindowState;
            }
            set
            {
                MainWindowState = value;
            }
        }
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastCamera {
            get {
                return ((string)(this["LastCamera"]));
            }
            set {
                this["LastCamera"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Drawing.Point MainLocation {
            get {
                return ((global::System.Drawing.Point)(this["MainLocation"]));
            }
            set {
                this["MainLocation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("846, 588")]
        public global::System.Drawing.Size MainSize {
            get {
                return ((global::System.Drawing.Size)(this["MainSize"]));
            }
            set {
                this["MainSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SettingsVisible {
            get {
                return ((bool)(this["SettingsVisible"]));
            }
            set {
                this["SettingsVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point CameraControlsLocation {
            get {
                return ((global::System.Drawing.Point)(this["CameraControlsLocation"]));
            }
            set {
                this["CameraControlsLocation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point CameraInfoLocation {
            get {
                return ((global::System.Drawing.Point)(this["CameraInfoLocation"]));
            }
            set {
                this["CameraInfoLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InfoVisible {
            get {
                return ((bool)(this["InfoVisible"]));
            }
            set {
                this["InfoVisible"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public global::Mars.inPhoto.Core.Processors.Rotation LastRotation {
            get {
                return ((global::Mars.inPhoto.Core.Processors.Rotation)(this["LastRotation"]));
            }
            set {
                this["LastRotation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CPZoom {
            get {
                return ((int)(this["CPZoom"]));
            }
            set {
                this["CPZoom"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CPMeteringType {
            get {
                return ((string)(this["CPMeteringType"]));
            }
            set {
                this["CPMeteringType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CPResolution {
            get {
                return ((string)(this["CPResolution"]));
            }
            set {
                this["CPResolution"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CPImageQuality {
            get {
                return ((string)(this["CPImageQuality"]));
            }
            set {
                this["CPImageQuality"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CPWhiteBalance {
            get {
                return ((string)(this["CPWhiteBalance"]));
            }
            set {
                this["CPWhiteBalance"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CPISOSpeed {
            get {
                return ((string)(this["CPISOSpeed"]));
            }
            set {
                this["CPISOSpeed"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CPFocusingZone {
            get {
                return ((string)(this["CPFocusingZone"]));
            }
            set {
                this["CPFocusingZone"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CPFlashMode {
            get {
                return ((string)(this["CPFlashMode"]));
            }
            set {
                this["CPFlashMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ControlRecPause {
            get {
                return ((bool)(this["ControlRecPause"]));
            }
            set {
                this["ControlRecPause"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CPTV {
            get {
                return ((string)(this["CPTV"]));
            }
            set {
                this["CPTV"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CPAV {
            get {
                return ((string)(this["CPAV"]));
            }
            set {
                this["CPAV"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CPExpComp {
            get {
                return ((string)(this["CPExpComp"]));
            }
            set {
                this["CPExpComp"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CPFlashComp {
            get {
                return ((string)(this["CPFlashComp"]));
            }
            set {
                this["CPFlashComp"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState MainWindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["MainWindowState"]));
            }
            set {
                this["MainWindowState"] = value;
            }
        }
    }
}

#pragma warning restore 1591
