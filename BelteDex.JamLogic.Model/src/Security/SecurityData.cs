using System.Collections.Generic;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Security
{
    /// <summary>
    /// Everything the security screen edits, loaded in one call: organizations, users, groups and
    /// the trusts between organizations.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SecurityData
    {
        public List<Enterprise> Enterprises { get; set; } = new List<Enterprise>();
        public List<User> Users { get; set; } = new List<User>();
        public List<Group> Groups { get; set; } = new List<Group>();
        public List<RelEntTrust> RelEntTrusts { get; set; } = new List<RelEntTrust>();
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Group
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Organization OwnerId trusts organization TrustId.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RelEntTrust
    {
        public int OwnerId { get; set; }
        public int TrustId { get; set; }
    }
}
