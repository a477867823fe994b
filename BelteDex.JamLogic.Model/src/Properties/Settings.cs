using System.Configuration;

namespace BelteDex.JamLogic.Model.Properties
{
    /// <summary>
    /// The model's user settings, kept per user by the .NET settings provider (user.config).
    /// BridgeApiBaseUrl is the address of the bridge REST API that BelteDexBridgeApiHelper calls;
    /// the default is the stand-in on this machine (stubs/BridgeApi).
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8086/api")]
        public string BridgeApiBaseUrl
        {
            get => (string)this[nameof(BridgeApiBaseUrl)];
            set => this[nameof(BridgeApiBaseUrl)] = value;
        }
    }
}
