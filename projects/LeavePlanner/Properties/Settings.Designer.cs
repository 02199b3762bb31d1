namespace LeavePlanner.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool chk1Januar {
            get {
                return ((bool)(this["chk1Januar"]));
            }
            set {
                this["chk1Januar"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool chk2Januar {
            get {
                return ((bool)(this["chk2Januar"]));
            }
            set {
                this["chk2Januar"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool chkKarfreitag {
            get {
                return ((bool)(this["chkKarfreitag"]));
            }
            set {
                this["chkKarfreitag"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool chkOstersonntag {
            get {
                return ((bool)(this["chkOstersonntag"]));
            }
            set {
                this["chkOstersonntag"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool chkOstermontag {
            get {
                return ((bool)(this["chkOstermontag"]));
            }
            set {
                this["chkOstermontag"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool chk1Mai {
            get {
                return ((bool)(this["chk1Mai"]));
            }
            set {
                this["chk1Mai"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool chkAuffahrt {
            get {
                return ((bool)(this["chkAuffahrt"]));
            }
            set {
                this["chkAuffahrt"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool chkPfingstsamstag {
            get {
                return ((bool)(this["chkPfingstsamstag"]));
            }
            set {
                this["chkPfingstsamstag"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool chkPfingstsonntag {
            get {
                return ((bool)(this["chkPfingstsonntag"]));
            }
            set {
                this["chkPfingstsonntag"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool chkPfingstmontag {
            get {
                return ((bool)(this["chkPfingstmontag"]));
            }
            set {
                this["chkPfingstmontag"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool chkFronleichnam {
            get {
                return ((bool)(this["chkFronleichnam"]));
            }
            set {
                this["chkFronleichnam"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool chkNationalfeiertag {
            get {
                return ((bool)(this["chkNationalfeiertag"]));
            }
            set {
                this["chkNationalfeiertag"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool chkMariaHimmelfahrt {
            get {
                return ((bool)(this["chkMariaHimmelfahrt"]));
            }
            set {
                this["chkMariaHimmelfahrt"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool chkAllerheiligen {
            get {
                return ((bool)(this["chkAllerheiligen"]));
            }
            set {
                this["chkAllerheiligen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool chkMariaEmpfängnis {
            get {
                return ((bool)(this["chkMariaEmpfängnis"]));
            }
            set {
                this["chkMariaEmpfängnis"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool chk24Dezember {
            get {
                return ((bool)(this["chk24Dezember"]));
            }
            set {
                this["chk24Dezember"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool chk25Dezember {
            get {
                return ((bool)(this["chk25Dezember"]));
            }
            set {
                this["chk25Dezember"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool chk26Dezember {
            get {
                return ((bool)(this["chk26Dezember"]));
            }
            set {
                this["chk26Dezember"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool chk31Dezember {
            get {
                return ((bool)(this["chk31Dezember"]));
            }
            set {
                this["chk31Dezember"] = value;
            }
        }
    }
}
