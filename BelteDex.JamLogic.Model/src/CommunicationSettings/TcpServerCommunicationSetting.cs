/*
 * TCP server setting whose computed, unserialized Type reports TcpServer.
 */
using System;
using BelteDex.JamLogic.Model.Constants;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.CommunicationSettings;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[ProtoInclude(8000, typeof(TcpSerialServerCommunicationSetting))]
public class TcpServerCommunicationSetting : ServerIdRemoteCommunicationSetting
{
    public TcpServerCommunicationSetting()
    {
    }

    [ProtoIgnore]
    public override CommunicationType Type => CommunicationType.TcpServer;
}
