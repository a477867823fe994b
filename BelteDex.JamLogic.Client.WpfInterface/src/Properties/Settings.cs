/*
 * Declares per-user settings on ApplicationSettingsBase. Each property reads and writes the base
 * indexer under its own name, and when nothing is stored, the attribute's default string is
 * converted to the property's type. Default is one shared instance wrapped by Synchronized, so
 * access through it is serialized across threads.
 */
using System.Collections.Specialized;
using System.Configuration;

namespace BelteDex.JamLogic.Client.WpfInterface.Properties
{
    /// <summary>
    /// The user's client settings, kept between runs by ApplicationService. Servers lists the
    /// JamLogic servers to connect to; the default is the stand-in server on this machine.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Stored as XML because a StringCollection has no plain string form. The default is a
        /// serialized string array holding a single server entry.
        /// </summary>
        [UserScopedSetting]
        [SettingsSerializeAs(SettingsSerializeAs.Xml)]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><string>http://127.0.0.1:5100</string></ArrayOfString>")]
        public StringCollection Servers
        {
            // The indexer returns object, so each getter casts to its declared type. A stored
            // value of another type throws InvalidCastException.
            get => (StringCollection)this[nameof(Servers)];
            // Setting a value changes only the in-memory copy, which persists once Save is called
            // on the settings.
            set => this[nameof(Servers)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool AutoChooseServer
        {
            get => (bool)this[nameof(AutoChooseServer)];
            set => this[nameof(AutoChooseServer)] = value;
        }

        /// <summary>
        /// An empty default means readers of LastSelectedServer, LastUserLanguage and LastLogin get
        /// an empty string, not null, until something is saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastSelectedServer
        {
            get => (string)this[nameof(LastSelectedServer)];
            set => this[nameof(LastSelectedServer)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastUserLanguage
        {
            get => (string)this[nameof(LastUserLanguage)];
            set => this[nameof(LastUserLanguage)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool LastCompatibilityMode
        {
            get => (bool)this[nameof(LastCompatibilityMode)];
            set => this[nameof(LastCompatibilityMode)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastLogin
        {
            get => (string)this[nameof(LastLogin)];
            set => this[nameof(LastLogin)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseNetNamedPipes
        {
            get => (bool)this[nameof(UseNetNamedPipes)];
            set => this[nameof(UseNetNamedPipes)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowToolbar
        {
            get => (bool)this[nameof(ShowToolbar)];
            set => this[nameof(ShowToolbar)] = value;
        }

        /// <summary>
        /// The folder of the SWZ workflow templates (name.py) that the workflow editor's engines
        /// load; a relative path is taken from the folder of the executable.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("SwzTemplates")]
        public string SwzTemplatePath
        {
            // The getter returns the stored string as is, so the caller must resolve a relative
            // path against the executable's folder.
            get => (string)this[nameof(SwzTemplatePath)];
            set => this[nameof(SwzTemplatePath)] = value;
        }
    }
}
