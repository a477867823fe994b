/*
 * Template whose constructor sets Type to the SegmentInputDevice container type.
 */
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Templates;

[Serializable, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SegmentInputTemplate : Template
{
    public SegmentInputTemplate()
    {
        Type = Constants.ContainerType.SegmentInputDevice;
    }
}
