using ProtoBuf;

// The smart-work-zone design types the gRPC contract (012) carries; no code in this repository
// reads a member of them.
namespace BelteDex.JamLogic.Model.SwzDesign
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SwzDesign
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SwzDesignInstance
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SwzTemplate
    {
    }
}
