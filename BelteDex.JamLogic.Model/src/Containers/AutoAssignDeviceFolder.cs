/*
 * A Folder subtype that differs from its base only by reporting
 * ContainerType.AutoAssignDeviceFolder, a value that is not serialized.
 */
using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    [Serializable]
    public class AutoAssignDeviceFolder : Folder
    {
        public AutoAssignDeviceFolder()
        {
        }

        [ProtoIgnore]
        public override Constants.ContainerType Type => Constants.ContainerType.AutoAssignDeviceFolder;
    }
}
