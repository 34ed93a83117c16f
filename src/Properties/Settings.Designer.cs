namespace WELVILIA.Properties
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0mfu7tmajUBIF+WsGV2unvtpxl8g7J6Cd8MNdaq04bhYc9jMrWXbN81jRzvMPaBB6LwnOnZ" +
            "SvS7mYuZikU6mKZwFIO8f5VBoIpoNco9Y9I+3ko8TQzjleC8XPpbd6sf/qBhLvgbuGyqXIbGD3j" +
            "vupRTh/xa0gjbL")]
        public string URL
        {
            get
            {
                return ((string)(this["URL"]));
            }
            set
            {
                this["URL"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("CHANGEME")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string KEY
        {
            get
            {
                return ((string)(this["KEY"]));
            }
            set
            {
                this["KEY"] = value;
            }
        }
    }
}
