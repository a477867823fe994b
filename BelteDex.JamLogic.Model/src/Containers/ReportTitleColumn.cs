/*
 * Title column type that adds no members of its own to ReportColumnBase.
 */
using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class ReportTitleColumn : ReportColumnBase
{
    public ReportTitleColumn()
    {
    }
}
