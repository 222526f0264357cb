namespace Alnonix.SftTreeNET.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public Settings(System.ComponentModel.IComponent ctrl) {
        }
        
        public Settings() {
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point PropertyForm_Location {
            get {
                return ((global::System.Drawing.Point)(this["PropertyForm_Location"]));
            }
            set {
                this["PropertyForm_Location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PropertyForm_Maximized {
            get {
                return ((bool)(this["PropertyForm_Maximized"]));
            }
            set {
                this["PropertyForm_Maximized"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Alphabetical")]
        public global::System.Windows.Forms.PropertySort PropertyForm_PropertySort {
            get {
                return ((global::System.Windows.Forms.PropertySort)(this["PropertyForm_PropertySort"]));
            }
            set {
                this["PropertyForm_PropertySort"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int Maintenance_Interval {
            get {
                return ((int)(this["Maintenance_Interval"]));
            }
            set {
                this["Maintenance_Interval"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size PropertyForm_Size {
            get {
                return ((global::System.Drawing.Size)(this["PropertyForm_Size"]));
            }
            set {
                this["PropertyForm_Size"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point CellEditForm_Location {
            get {
                return ((global::System.Drawing.Point)(this["CellEditForm_Location"]));
            }
            set {
                this["CellEditForm_Location"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PropertyForm_GridLinesRaw {
            get {
                return ((bool)(this["PropertyForm_GridLinesRaw"]));
            }
            set {
                this["PropertyForm_GridLinesRaw"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Alphabetical")]
        public global::System.Windows.Forms.PropertySort CellEditForm_PropertySort {
            get {
                return ((global::System.Windows.Forms.PropertySort)(this["CellEditForm_PropertySort"]));
            }
            set {
                this["CellEditForm_PropertySort"] = value;
            }
        }
    }
}
