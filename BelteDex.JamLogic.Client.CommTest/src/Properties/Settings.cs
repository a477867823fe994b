namespace BelteDex.JamLogic.Client.CommTest.Properties
{
    /// <summary>
    /// The window's application settings (app.config, else the defaults below). Both lists are
    /// absolute URIs separated by ';'. By default they point at the stand-in JamLogic server on
    /// this machine.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The JamLogic servers whose host is resolved and whose gRPC service is called.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("http://127.0.0.1:5100")]
        public string ServerList
        {
            get { return (string)this["ServerList"]; }
        }

        /// <summary>
        /// The hosts of the DNS and HTTP checks.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("http://127.0.0.1:5100")]
        public string TestUriList
        {
            get { return (string)this["TestUriList"]; }
        }
    }
}
