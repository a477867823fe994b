namespace BelteDex.JamLogic.MultiEngine.Properties
{
    /// <summary>
    /// The engine's user settings, kept per user by the .NET settings provider (user.config).
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool AutoFontEnabled
        {
            get { return (bool)this["AutoFontEnabled"]; }
            set { this["AutoFontEnabled"] = value; }
        }
    }
}
