/*
 * Describes a date-based report filter: a filter kind, a start and end, a day of the week and a
 * local-time flag. The constructor sets FilterType to DateTime. Each setter returns early on an
 * equal value and otherwise stores it and calls MarkAsModified with the property name. Start and
 * End default to DateTime.MinValue until set.
 */
using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract]
    public class ReportDateFilter : ReportFilter
    {
        #region Fields

        private ReportDateFilterType _dateFilterType;
        private DateTime _start;
        private DateTime _end;
        private DayOfWeek _dayOfWeek = DayOfWeek.Monday;
        private bool _isLocalTime;

        #endregion

        #region C'tors

        public ReportDateFilter()
        {
            FilterType = ReportFilterType.DateTime;
        }

        #endregion

        #region Properties

        [ProtoMember(1)]
        public ReportDateFilterType DateFilterType
        {
            get { return _dateFilterType; }
            set
            {
                if (_dateFilterType == value)
                    return;

                _dateFilterType = value;
                MarkAsModified(nameof(DateFilterType));
            }
        }

        [ProtoMember(2)]
        public DateTime Start
        {
            get { return _start; }
            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind is treated as unchanged and is not stored.
                if (Equals(_start, value))
                    return;

                _start = value;
                MarkAsModified(nameof(Start));
            }
        }

        [ProtoMember(3)]
        public DateTime End
        {
            get { return _end; }
            set
            {
                if (Equals(_end, value))
                    return;

                _end = value;
                MarkAsModified(nameof(End));
            }
        }

        /// <summary>
        /// Without IsRequired, protobuf-net skips the zero enum value, so Sunday would be left out
        /// of the stream. On load, the field initializer would then leave Monday in place. Writing
        /// the value always lets Sunday survive a round trip.
        /// </summary>
        [ProtoMember(4, IsRequired = true)]
        public DayOfWeek DayOfWeek
        {
            get { return _dayOfWeek; }
            set
            {
                if (_dayOfWeek == value)
                    return;

                _dayOfWeek = value;
                MarkAsModified(nameof(DayOfWeek));
            }
        }

        [ProtoMember(5)]
        public bool IsLocalTime
        {
            get { return _isLocalTime; }
            set
            {
                if (_isLocalTime == value)
                    return;

                _isLocalTime = value;
                MarkAsModified(nameof(IsLocalTime));
            }
        }

        #endregion
    }
}
