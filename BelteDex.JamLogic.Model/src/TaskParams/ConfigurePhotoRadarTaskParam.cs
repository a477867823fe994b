/*
 * Carries a speed threshold and an error margin, both as SpeedUnit, for a ConfigurePhotoRadar
 * task. Implicit numbering by name makes SpeedErrorMargin field 1 and SpeedThreshold field 2.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ConfigurePhotoRadarTaskParam : TaskParam
    {
        public ConfigurePhotoRadarTaskParam()
        {
            TaskType = TaskType.ConfigurePhotoRadar;
        }

        public SpeedUnit SpeedThreshold { get; set; }
        public SpeedUnit SpeedErrorMargin { get; set; }
    }
}
