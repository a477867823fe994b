/*
 * Holds a formula-based report source: the formula text and a list of output filters. Each setter
 * calls MarkAsModified only when the value actually changes, and the constructor sets Type to
 * Formula.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract]
    public class ReportDataSourceFormula : ReportDataSource
    {
        #region Fields

        private string _formula = string.Empty;
        private List<ReportFilter> _outputFilters = new List<ReportFilter>();

        #endregion

        #region C'tors

        public ReportDataSourceFormula()
        {
            Type = ReportDataSourceType.Formula;
        }

        #endregion

        #region Properties

        [ProtoMember(1)]
        public string Formula
        {
            get { return _formula; }
            set
            {
                if (string.Equals(_formula, value))
                    return;

                _formula = value;
                MarkAsModified(nameof(Formula));
            }
        }

        /// <summary>
        /// OverwriteList makes deserialization replace the initial empty list, and the setter's
        /// Equals is reference equality, so in-place edits go unmarked.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        public List<ReportFilter> OutputFilters
        {
            get { return _outputFilters; }
            set
            {
                if (Equals(_outputFilters, value))
                    return;

                _outputFilters = value;
                MarkAsModified(nameof(OutputFilters));
            }
        }

        #endregion
    }
}
