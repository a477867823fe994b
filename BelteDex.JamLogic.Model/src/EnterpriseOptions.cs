/*
 * Carries an organization's options over protobuf-net: its special permissions and, optionally,
 * its own external map and routing API keys.
 */
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// With ImplicitFields.AllPublic, protobuf-net numbers the public members alphabetically, so
    /// adding or renaming one can shift the tags of stored data.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class EnterpriseOptions
    {
        public EnterpriseSpecialPerms SpecialPerms { get; set; }
        /// <summary>
        /// The organization's own map/routing API keys; null when it uses the server's.
        /// </summary>
        public ExternalApiKeys CustomApiKeys { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ExternalApiKeys
    {
        public string CustomGoogleApiKey { get; set; }
        public string CustomHereApiKey { get; set; }
        public string CustomHereAppCode { get; set; }
        public string CustomTomTomApiKey { get; set; }
        /// <summary>
        /// Null means the choice was not set.
        /// </summary>
        public bool? UseHereRoutingApiV7 { get; set; }
    }
}
