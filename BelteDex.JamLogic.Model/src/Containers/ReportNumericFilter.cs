/*
 * Holds a numeric report filter: a comparison kind and a double operand. The constructor sets
 * FilterType to Numeric.
 */
using ProtoBuf;
using System;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ReportNumericFilter : ReportFilter
    {
        #region Fields

        private ReportNumericFilterType _type;
        private double _value;

        #endregion

        #region C'tors

        public ReportNumericFilter()
        {
            FilterType = ReportFilterType.Numeric;
        }

        #endregion

        #region Properties

        public ReportNumericFilterType Type
        {
            get { return _type; }
            set
            {
                if (_type == value)
                    return;

                _type = value;
                MarkAsModified(nameof(Type));
            }
        }

        public double Value
        {
            get { return _value; }
            set
            {
                // Because NaN never equals itself, assigning NaN again marks the property each
                // time, while switching between 0.0 and -0.0 is ignored.
                if (_value == value)
                    return;

                _value = value;
                MarkAsModified(nameof(Value));
            }
        }

        #endregion
    }
}
