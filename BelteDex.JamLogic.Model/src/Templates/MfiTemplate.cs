/*
 * Template whose constructor stamps the Mfi container type; protobuf-net serializes its public
 * members implicitly.
 */
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Templates;

[Serializable, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class MfiTemplate : Template
{
    public MfiTemplate()
    {
        Type = Constants.ContainerType.Mfi;
    }
}
