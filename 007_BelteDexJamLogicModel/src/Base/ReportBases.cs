using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// A filter of a report; FilterType says which kind, and is set by each subclass. The
    /// ProtoInclude tags identify the subtype on the wire and must never be reused.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(ReportDateFilter))]
    [ProtoInclude(101, typeof(ReportNumericFilter))]
    [ProtoInclude(102, typeof(ReportStringFilter))]
    [ProtoInclude(103, typeof(ReportTimeSpanFilter))]
    public abstract class ReportFilter : NotifyingObject
    {
        [ProtoMember(1)]
        public ReportFilterType FilterType { get; set; }
    }

    /// <summary>
    /// Where the rows of a report come from; Type says which kind, and is set by each subclass.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(ReportDataSourceActionLog))]
    [ProtoInclude(101, typeof(ReportDataSourceContainer))]
    [ProtoInclude(102, typeof(ReportDataSourceDeviceLog))]
    [ProtoInclude(103, typeof(ReportDataSourceFormula))]
    public abstract class ReportDataSource : NotifyingObject
    {
        [ProtoMember(1)]
        public ReportDataSourceType Type { get; set; }
    }

    /// <summary>
    /// A column of a report.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(ReportDataColumn))]
    [ProtoInclude(101, typeof(ReportTitleColumn))]
    public abstract class ReportColumnBase : NotifyingObject
    {
    }
}
