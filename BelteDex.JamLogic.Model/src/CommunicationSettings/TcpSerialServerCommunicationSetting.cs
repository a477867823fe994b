/*
 * Most-derived TCP setting, adding a one-byte drop address with change notification. Type is a
 * computed override marked ProtoIgnore, so it is never serialized and always reports
 * TcpSerialServer.
 */
using System;
using BelteDex.JamLogic.Model.Constants;
using ProtoBuf;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.CommunicationSettings;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[Revision("EPM", "1")]
[Revision("EPM", "2")]
[Revision("EPM", "3")]
public sealed class TcpSerialServerCommunicationSetting : TcpServerCommunicationSetting
{
    /// <summary>
    /// Being a byte, it is limited to 0 through 255.
    /// </summary>
    private byte mDropAddress;

    public TcpSerialServerCommunicationSetting()
    { }

    /// <summary>
    /// Computed from the class itself, so a deserialized instance reports the right type without
    /// storing it.
    /// </summary>
    [ProtoIgnore]
    public override CommunicationType Type => CommunicationType.TcpSerialServer;

    [Revision("For158", "1")]
    [Revision("For0", "2")]
    public byte DropAddress
    {
        get => mDropAddress;
        set
        {
            if (mDropAddress == value)
                return;
            mDropAddress = value;
            OnPropertyChanged(nameof(DropAddress));
        }
    }
}
