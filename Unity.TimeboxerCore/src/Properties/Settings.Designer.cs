namespace Unity.TimeboxerCore.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Timebox Creation Failed")]
        public string msgTimeboxCreationFailed {
            get {
                return ((string)(this["msgTimeboxCreationFailed"]));
            }
            set {
                this["msgTimeboxCreationFailed"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Task Import Failed")]
        public string msgImportFailure {
            get {
                return ((string)(this["msgImportFailure"]));
            }
            set {
                this["msgImportFailure"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Resource Creation Failed")]
        public string msgResourceCreationFailed {
            get {
                return ((string)(this["msgResourceCreationFailed"]));
            }
            set {
                this["msgResourceCreationFailed"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Failed To Close Timebox")]
        public string msgTimeboxClosureFailed {
            get {
                return ((string)(this["msgTimeboxClosureFailed"]));
            }
            set {
                this["msgTimeboxClosureFailed"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Timebox Update Failed")]
        public string msgTimeboxUpdateFailed {
            get {
                return ((string)(this["msgTimeboxUpdateFailed"]));
            }
            set {
                this["msgTimeboxUpdateFailed"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source={0};UTF8Encoding=True;Version=3")]
        public string ConnectionStringMask {
            get {
                return ((string)(this["ConnectionStringMask"]));
            }
            set {
                this["ConnectionStringMask"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("normal.tbx")]
        public string DefaultDatabase {
            get {
                return ((string)(this["DefaultDatabase"]));
            }
            set {
                this["DefaultDatabase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("select value from Metadata where property=\'Version\'")]
        public string VersionCheck {
            get {
                return ((string)(this["VersionCheck"]));
            }
            set {
                this["VersionCheck"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string UserPermissionLevel {
            get {
                return ((string)(this["UserPermissionLevel"]));
            }
            set {
                this["UserPermissionLevel"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Permissions{0}.xml")]
        public string UserPermissionConfigMask {
            get {
                return ((string)(this["UserPermissionConfigMask"]));
            }
            set {
                this["UserPermissionConfigMask"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string MentorLevel {
            get {
                return ((string)(this["MentorLevel"]));
            }
            set {
                this["MentorLevel"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Mentor{0}.xml")]
        public string MentorConfigMask {
            get {
                return ((string)(this["MentorConfigMask"]));
            }
            set {
                this["MentorConfigMask"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayErrors {
            get {
                return ((bool)(this["DisplayErrors"]));
            }
            set {
                this["DisplayErrors"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogErrors {
            get {
                return ((bool)(this["LogErrors"]));
            }
            set {
                this["LogErrors"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogMessages {
            get {
                return ((bool)(this["LogMessages"]));
            }
            set {
                this["LogMessages"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int AllowedPeriodBetweenActuals {
            get {
                return ((int)(this["AllowedPeriodBetweenActuals"]));
            }
            set {
                this["AllowedPeriodBetweenActuals"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("nhibernate.cfg.xml")]
        public string NHibernateConfigFile {
            get {
                return ((string)(this["NHibernateConfigFile"]));
            }
            set {
                this["NHibernateConfigFile"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.5")]
        public double MinTaskDurationForEstimates {
            get {
                return ((double)(this["MinTaskDurationForEstimates"]));
            }
            set {
                this["MinTaskDurationForEstimates"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\Sample Vendor\\Timebox Manager")]
        public string AppDataFolderRelativePath {
            get {
                return ((string)(this["AppDataFolderRelativePath"]));
            }
        }
    }
}
