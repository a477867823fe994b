using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Data source of the rows' times. The constructor fixes Type to Time.
/// </summary>
[Serializable]
[ProtoContract]
public class ReportDataSourceTime : ReportDataSource
{
    public ReportDataSourceTime()
    {
        Type = ReportDataSourceType.Time;
    }
}
