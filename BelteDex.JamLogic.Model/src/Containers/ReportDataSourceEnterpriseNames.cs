using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Data source of the organisations' names. The constructor fixes Type to EnterpriseNames.
/// </summary>
[Serializable]
[ProtoContract]
public class ReportDataSourceEnterpriseNames : ReportDataSource
{
    public ReportDataSourceEnterpriseNames()
    {
        Type = ReportDataSourceType.EnterpriseNames;
    }
}
