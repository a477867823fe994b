/*
 * Carries an Animation and free-text ActivationInformation for an ActivateAnimation task.
 * protobuf-net numbers implicit members in name order, so ActivationInformation is field 1 and
 * Animation is field 2, and renaming either changes the wire format.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActivateAnimationTaskParam : TaskParam
    {
        public ActivateAnimationTaskParam() { TaskType = TaskType.ActivateAnimation; }

        public Animation Animation { get; set; }
        public string ActivationInformation { get; set; }
    }
}
