/*
 * A RouteDevice with no added state whose only behaviour is reporting
 * ContainerType.BluetoothRoute, a value that is not serialized.
 */
using BelteDex.JamLogic.Model.Constants;
using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers;

[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
[Serializable]
public sealed class BluetoothRouteDevice : RouteDevice
{
    public BluetoothRouteDevice()
    {
    }

    [ProtoIgnore]
    public override ContainerType Type => ContainerType.BluetoothRoute;
}
