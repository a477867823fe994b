/*
 * Models a regulator device that keeps a persisted list of integers to watch alongside a
 * runtime-only list of Device objects, each list raising its own notification when it is replaced.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.Json.Serialization;

#endregion

namespace BelteDex.JamLogic.Model.Containers;

[Serializable]
[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public sealed class RegulatorDevice : CommDevice
{
    #region Properties

    [ProtoBuf.ProtoIgnore]
    public override Constants.ContainerType Type => Constants.ContainerType.Regulator;

    public List<int> DevicesToWatch
    {
        get => devicesToWatch;
        set
        {
            // List<T> does not override Equals, so this check is reference identity. A new list
            // with the same items notifies, while adding to or removing from the current list in
            // place raises nothing.
            if (Equals(devicesToWatch, value))
            {
                return;
            }
            devicesToWatch = value;
            NotifyChanges(Notification.DevicesToWatch);
        }
    }

    /// <summary>
    /// Excluded from protobuf and JSON and hidden from property grids, so a deserialized instance
    /// has it null until something assigns it.
    /// </summary>
    [ProtoBuf.ProtoIgnore]
    [JsonIgnore]
    [Browsable(false)]
    public List<Device> DevToWatch
    {
        get => devToWatch;
        set
        {
            if (Equals(devToWatch, value))
            {
                return;
            }
            devToWatch = value;
            NotifyChanges(Notification.DevToWatch);
        }
    }

    [ProtoBuf.ProtoIgnore]
    private List<Device> devToWatch;

    #endregion

    #region Fields

    /// <summary>
    /// Starts as an empty list rather than null, so readers can enumerate it before any assignment.
    /// Its protobuf field number is 2; number 1 stays unused.
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    private List<int> devicesToWatch = new List<int>();

    #endregion
}
