using System.Collections.Generic;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Security
{
    /// <summary>
    /// An organization. TimeZone is a time zone id; TrustedEnterprises are the organizations this
    /// one trusts.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Enterprise
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string TimeZone { get; set; }
        public bool IsMember { get; set; }
        public bool CanUncheckCameraFiveMinute { get; set; }
        public EnterpriseOptions Options { get; set; } = new EnterpriseOptions();
        public List<Enterprise> TrustedEnterprises { get; set; } = new List<Enterprise>();
    }
}
