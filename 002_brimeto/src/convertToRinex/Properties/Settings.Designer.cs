#pragma warning disable 1591

namespace brimeto.convertToRinex.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("input.dat")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string InputFile {
            get {
                return ((string)(this["InputFile"]));
            }
            set {
                this["InputFile"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public int OutputFileExt {
            get {
                return ((int)(this["OutputFileExt"]));
            }
            set {
                this["OutputFileExt"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public int OutputFileVersion {
            get {
                return ((int)(this["OutputFileVersion"]));
            }
            set {
                this["OutputFileVersion"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool LogClockOffset {
            get {
                return ((bool)(this["LogClockOffset"]));
            }
            set {
                this["LogClockOffset"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool LogSNR {
            get {
                return ((bool)(this["LogSNR"]));
            }
            set {
                this["LogSNR"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GNSS Observer")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string Observer {
            get {
                return ((string)(this["Observer"]));
            }
            set {
                this["Observer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Evvelio GCS")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string RunBy {
            get {
                return ((string)(this["RunBy"]));
            }
            set {
                this["RunBy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Evvelio")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string Agency {
            get {
                return ((string)(this["Agency"]));
            }
            set {
                this["Agency"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool LogDoppler {
            get {
                return ((bool)(this["LogDoppler"]));
            }
            set {
                this["LogDoppler"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool LogContinuousClock {
            get {
                return ((bool)(this["LogContinuousClock"]));
            }
            set {
                this["LogContinuousClock"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public int AntennaCorrection {
            get {
                return ((int)(this["AntennaCorrection"]));
            }
            set {
                this["AntennaCorrection"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool AntennaInMotion {
            get {
                return ((bool)(this["AntennaInMotion"]));
            }
            set {
                this["AntennaInMotion"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool LogOnlyGPS {
            get {
                return ((bool)(this["LogOnlyGPS"]));
            }
            set {
                this["LogOnlyGPS"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool OutputFolderIsGlobal {
            get {
                return ((bool)(this["OutputFolderIsGlobal"]));
            }
            set {
                this["OutputFolderIsGlobal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(".")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string OutputFolder {
            get {
                return ((string)(this["OutputFolder"]));
            }
            set {
                this["OutputFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(".")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string InputFolder {
            get {
                return ((string)(this["InputFolder"]));
            }
            set {
                this["InputFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool SuppressKinematicRecs {
            get {
                return ((bool)(this["SuppressKinematicRecs"]));
            }
            set {
                this["SuppressKinematicRecs"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool SuppressMarkerNumberRecs {
            get {
                return ((bool)(this["SuppressMarkerNumberRecs"]));
            }
            set {
                this["SuppressMarkerNumberRecs"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public int MetFileGeneration {
            get {
                return ((int)(this["MetFileGeneration"]));
            }
            set {
                this["MetFileGeneration"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool TruncateMarkerNames {
            get {
                return ((bool)(this["TruncateMarkerNames"]));
            }
            set {
                this["TruncateMarkerNames"] = value;
            }
        }
    }
}

#pragma warning restore 1591
