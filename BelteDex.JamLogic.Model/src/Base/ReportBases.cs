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
    [ProtoInclude(104, typeof(ReportDataSourceEnterpriseNames))]
    [ProtoInclude(105, typeof(ReportDataSourceMaintenanceLog))]
    [ProtoInclude(106, typeof(ReportDataSourceTime))]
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
        /// <summary>
        /// Where the column's values come from.
        /// </summary>
        [ProtoMember(1)]
        public ReportDataSource Data { get; set; }

        /// <summary>
        /// The keys (container, organisation, time) a value must share with a row to go in it.
        /// </summary>
        [ProtoMember(2)]
        public ReportLinkKeys LinkKeys { get; set; }

        /// <summary>
        /// How the column's values are grouped into rows; null for no grouping.
        /// </summary>
        [ProtoMember(3)]
        public ReportGrouping Grouping { get; set; }

        /// <summary>
        /// How a value's time is matched to a row's time when LinkKeys holds DateTime.
        /// </summary>
        [ProtoMember(4)]
        public ReportDateLinkModeCompare DateLinkModeCompare { get; set; }
    }

    /// <summary>
    /// How the values of a column are grouped into rows; Type tells the kind.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(ReportEqualityGrouping))]
    [ProtoInclude(101, typeof(ReportNumericGrouping))]
    [ProtoInclude(102, typeof(ReportTimeGrouping))]
    [ProtoInclude(103, typeof(ReportDateTimeGrouping))]
    public abstract class ReportGrouping
    {
        public abstract ReportGroupingType Type { get; }
    }

    /// <summary>
    /// One row per distinct value.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ReportEqualityGrouping : ReportGrouping
    {
        public override ReportGroupingType Type => ReportGroupingType.Equality;
    }

    /// <summary>
    /// One row per numeric range.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ReportNumericGrouping : ReportGrouping
    {
        public override ReportGroupingType Type => ReportGroupingType.NumericRange;
    }

    /// <summary>
    /// One row per time range: intervals of TimeRange, or months or years.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ReportTimeGrouping : ReportGrouping
    {
        public override ReportGroupingType Type => ReportGroupingType.TimeRange;

        [ProtoMember(1)]
        public ReportGroupingTimeRangeType TimeGroupingType { get; set; }

        [ProtoMember(2)]
        public TimeSpan TimeRange { get; set; }
    }

    /// <summary>
    /// One row per date and time.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ReportDateTimeGrouping : ReportGrouping
    {
        public override ReportGroupingType Type => ReportGroupingType.DateTime;
    }
}
