/*
 * Abstract bases for communication settings that name a server by id; the remote variant adds a
 * network address and port. Each property setter skips unchanged values and raises a change
 * notification otherwise. The ProtoInclude tags register the derived types, so protobuf-net can
 * write and rebuild the concrete subtype from the wire.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Translate;
using BelteDex.JamLogic.Model.Utilities;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.CommunicationSettings;
[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[ProtoInclude(5000, typeof(InputCommunicationSetting))]
[ProtoInclude(5001, typeof(ServerIdRemoteCommunicationSetting))]
[Revision("EPM", "1")]
public abstract class ServerIdCommunicationSetting : GlobalCommunicationSetting
{
    private string mServerId;
    public ServerIdCommunicationSetting() : base()
    {
    }

    [Revision("For0", "1")]
    public string ServerId
    {
        get => mServerId;
        set
        {
            // Static object.Equals is null-safe and compares strings by value, so reassigning an
            // equal string raises nothing.
            if (Equals(mServerId, value))
                return;
            mServerId = value;
            OnPropertyChanged(nameof(ServerId));
        }
    }
}

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[ProtoInclude(8002, typeof(TcpServerCommunicationSetting))]
[Revision("EPM", "1")]
public abstract class ServerIdRemoteCommunicationSetting : ServerIdCommunicationSetting
{
    private string mNetworkAddress;
    private int mPort;
    public ServerIdRemoteCommunicationSetting() : base()
    {
    }
    public string NetworkAddress
    {
        get => mNetworkAddress;
        set
        {
            if (Equals(mNetworkAddress, value))
                return;
            mNetworkAddress = value;
            OnPropertyChanged(nameof(NetworkAddress));
        }
    }
    public int Port
    {
        get => mPort;
        set
        {
            // Any int is accepted; no port range is enforced here.
            if (mPort == value)
                return;
            mPort = value;
            OnPropertyChanged(nameof(Port));
        }
    }
}
