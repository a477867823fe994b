/*
 * Holds a string report filter: a match kind, the name of the property to test and the text to
 * compare against. The constructor sets FilterType to String, and each setter marks a change only
 * on a differing value.
 */
using ProtoBuf;
using System;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ReportStringFilter : ReportFilter
    {
        #region Fields

        private ReportStringFilterType _type;
        private string _propertyName = string.Empty;
        private string _value = string.Empty;

        #endregion

        #region C'tors

        public ReportStringFilter()
        {
            FilterType = ReportFilterType.String;
        }

        #endregion

        #region Properties

        public ReportStringFilterType Type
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

        public string PropertyName
        {
            get { return _propertyName; }
            set
            {
                // The == operator compares strings by ordinal value, so changing only the letter
                // case still counts as a change.
                if (_propertyName == value)
                    return;

                _propertyName = value;
                MarkAsModified(nameof(PropertyName));
            }
        }

        public string Value
        {
            get { return _value; }
            set
            {
                if (_value == value)
                    return;

                _value = value;
                MarkAsModified(nameof(Value));
            }
        }

        #endregion
    }
}
