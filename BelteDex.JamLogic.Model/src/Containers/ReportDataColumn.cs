using System;
using ProtoBuf;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.Containers;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class ReportDataColumn : ReportColumnBase
{
    public ReportDataColumn()
    {
    }

    /// <summary>
    /// Whether the column's values are printed, and whether a row needs a value in this column to
    /// be kept.
    /// </summary>
    public bool PrintValues { get; set; }
    public bool Mandatory { get; set; }

    /// <summary>
    /// The backing field is serialized implicitly. This setter notifies but does not mark anything
    /// dirty.
    /// </summary>
    private ReportDataSourceOperation _operation;
    public ReportDataSourceOperation Operation
    {
        get => _operation;
        set
        {
            if (_operation == value)
                return;

            _operation = value;
            this.RaisePropertyChanged();
        }
    }
}
