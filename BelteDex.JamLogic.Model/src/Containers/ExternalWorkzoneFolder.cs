using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// The folder of work zones that come from outside feeds; like AutoAssignDeviceFolder it adds
    /// no state of its own, only the reported container type differs from Folder (the client never
    /// lets it be dragged).
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    [Serializable]
    public class ExternalWorkzoneFolder : Folder
    {
        [ProtoIgnore]
        public override Constants.ContainerType Type => Constants.ContainerType.ExternalWorkzoneFolder;
    }
}
