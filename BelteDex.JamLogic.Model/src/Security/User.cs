using System;
using System.Collections.Generic;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Security
{
    /// <summary>
    /// A user account as the security screens load and save it. SelectedEnterprises and
    /// SelectedGroups hold the ids of the organizations and groups the user belongs to.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class User
    {
        public int Id { get; set; }
        public string RealName { get; set; }
        public string Email { get; set; }
        public string DefaultLanguage { get; set; }
        public int DefaultFkEnterprise { get; set; }
        public bool Locked { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? LastLoginDate { get; set; }
        public DateTime? LastPasswordChangedDate { get; set; }
        public DateTime? LastLockoutDate { get; set; }
        public List<int> SelectedEnterprises { get; set; } = new List<int>();
        public List<int> SelectedGroups { get; set; } = new List<int>();
    }
}
