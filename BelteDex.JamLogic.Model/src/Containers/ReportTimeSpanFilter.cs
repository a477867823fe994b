/*
 * Holds a duration report filter that pairs a numeric comparison kind with a TimeSpan operand. The
 * constructor sets FilterType to TimeSpan.
 */
using ProtoBuf;
using System;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ReportTimeSpanFilter : ReportFilter
    {
        #region Fields

        private ReportNumericFilterType _timeFilterType;
        private TimeSpan _value;

        #endregion

        #region C'tors

        public ReportTimeSpanFilter()
        {
            FilterType = ReportFilterType.TimeSpan;
        }

        #endregion

        #region Properties

        public ReportNumericFilterType TimeFilterType
        {
            get { return _timeFilterType; }
            set
            {
                if (_timeFilterType == value)
                    return;

                _timeFilterType = value;
                MarkAsModified(nameof(TimeFilterType));
            }
        }

        public TimeSpan Value
        {
            get { return _value; }
            set
            {
                // TimeSpan compares by ticks, so re-assigning the same duration leaves the object
                // unmarked.
                if (Equals(_value, value))
                    return;

                _value = value;
                MarkAsModified(nameof(Value));
            }
        }

        #endregion
    }
}
