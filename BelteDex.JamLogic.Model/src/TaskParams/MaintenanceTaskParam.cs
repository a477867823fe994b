/*
 * Selects which checks a Maintenance task runs, through six independent bool flags that are all
 * false on a new instance. Implicit numbering by name gives Fans 1, HumiditySensors 2,
 * LightSensors 3, Pixel 4, PowerStatus 5 and TemperatureSensors 6.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class MaintenanceTaskParam : TaskParam
    {
        public MaintenanceTaskParam()
        {
            TaskType = TaskType.Maintenance;
        }

        public bool ExecutePixelTest { get; set; }
        public bool ExecuteFansTest { get; set; }
        public bool ExecuteLightSensorsTest { get; set; }
        public bool ExecuteHumiditySensorsTest { get; set; }
        public bool ExecuteTemperatureSensorsTest { get; set; }
        public bool ExecutePowerStatusTest { get; set; }
    }
}
