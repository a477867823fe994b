using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Data source of the devices' maintenance logs. The constructor fixes Type to MaintenanceLog.
/// </summary>
[Serializable]
[ProtoContract]
public class ReportDataSourceMaintenanceLog : ReportDataSource
{
    public ReportDataSourceMaintenanceLog()
    {
        Type = ReportDataSourceType.MaintenanceLog;
    }
}
