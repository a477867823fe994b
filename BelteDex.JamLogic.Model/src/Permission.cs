using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Security.Rights;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// One grant of the logged-in user: the bits of Rights belong to the rights enum that
    /// RightsType names; ContainerType says which containers a container grant covers.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Permission
    {
        public RightsType RightsType { get; set; }
        public long Rights { get; set; }
        public ContainerType ContainerType { get; set; }
    }
}
