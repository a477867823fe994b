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
