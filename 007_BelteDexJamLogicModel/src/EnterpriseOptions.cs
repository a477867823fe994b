using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class EnterpriseOptions
    {
        public EnterpriseSpecialPerms SpecialPerms { get; set; }
    }
}
