/*
 * Result of a Maintenance task that holds MultiParameters, a sequence of Module and a
 * VmsMaintenance. It shares TaskType.Maintenance with MaintenanceTaskParam. TaskResult registers
 * it under tag 118, and implicit numbering gives Maintenance 1, Modules 2 and MultiParameters 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Managers;
using BelteDex.JamLogic.Model.Properties;
using BelteDex.JamLogic.Model.TaskParams;

namespace BelteDex.JamLogic.Model.TaskResults
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class MaintenanceResult : TaskResult
    {
        public MaintenanceResult()
        {
            TaskType = TaskType.Maintenance;
        }

        public MultiParameters MultiParameters { get; set; }
        public IEnumerable<Module> Modules { get; set; }
        public VmsMaintenance Maintenance { get; set; }
    }
}
