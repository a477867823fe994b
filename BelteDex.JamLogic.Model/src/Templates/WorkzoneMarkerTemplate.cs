/*
 * Template subtype whose constructor sets ContainerType.WorkzoneMarker. It adds no members, and
 * protobuf-net runs the constructor when deserializing.
 */
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Templates
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class WorkzoneMarkerTemplate : Template
    {
        public WorkzoneMarkerTemplate()
        {
            Type = ContainerType.WorkzoneMarker;
        }
    }
}
