using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskParams
{
    /// <summary>
    /// Updates the firmware of a device's VIP controller to the version the server holds.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class UpdateVipComponentTaskParam : TaskParam
    {
        public UpdateVipComponentTaskParam() { TaskType = TaskType.UpdateVipComponent; }
    }
}
