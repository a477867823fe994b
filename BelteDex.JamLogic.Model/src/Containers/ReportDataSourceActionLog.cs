/*
 * Holds the settings of an action-log report source: an include-automate flag, a property name, a
 * sort property name and a list of filters, each paired with a string. Each setter compares the
 * new value with the stored one and calls MarkAsModified with the property's name only when they
 * differ. The constructor sets Type to ActionLog, and protobuf tags 1 to 4 serialize the four
 * properties.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract]
    public class ReportDataSourceActionLog : ReportDataSource
    {
        #region Fields

        private bool _includeAutomate;
        private string _propertyName = string.Empty;
        private string _sortPropertyName = string.Empty;
        private List<Pair<string, ReportFilter>> _filters = new List<Pair<string, ReportFilter>>();

        #endregion

        #region C'tors

        public ReportDataSourceActionLog()
        {
            Type = ReportDataSourceType.ActionLog;
        }

        #endregion

        #region Properties

        [ProtoMember(1)]
        public bool IncludeAutomate
        {
            get { return _includeAutomate; }
            set
            {
                if (_includeAutomate == value)
                    return;

                _includeAutomate = value;
                MarkAsModified(nameof(IncludeAutomate));
            }
        }

        [ProtoMember(2)]
        public string PropertyName
        {
            get { return _propertyName; }
            set
            {
                // string.Equals is ordinal and accepts null, so assigning null over the empty
                // default counts as a change and stores null.
                if (string.Equals(_propertyName, value))
                    return;

                _propertyName = value;
                MarkAsModified(nameof(PropertyName));
            }
        }

        [ProtoMember(3)]
        public string SortPropertyName
        {
            get { return _sortPropertyName; }
            set
            {
                if (string.Equals(_sortPropertyName, value))
                    return;

                _sortPropertyName = value;
                MarkAsModified(nameof(SortPropertyName));
            }
        }

        /// <summary>
        /// OverwriteList makes deserialization replace the list built by the field initializer
        /// rather than append the stored pairs to it.
        /// </summary>
        [ProtoMember(4, OverwriteList = true)]
        public List<Pair<string, ReportFilter>> Filters
        {
            get { return _filters; }
            set
            {
                // Lists compare by reference here, so assigning a new list with identical contents
                // still marks the change, while Add or Remove on the list from the getter never
                // does.
                if (Equals(_filters, value))
                    return;

                _filters = value;
                MarkAsModified(nameof(Filters));
            }
        }

        #endregion
    }
}
