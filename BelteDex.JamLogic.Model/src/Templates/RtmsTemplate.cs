/*
 * Rtms variant of Template; its constructor sets Type, so a new instance already carries its
 * container type.
 */
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Templates;

[Serializable, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class RtmsTemplate : Template
{
    public RtmsTemplate()
    {
        Type = Constants.ContainerType.Rtms;
    }
}
