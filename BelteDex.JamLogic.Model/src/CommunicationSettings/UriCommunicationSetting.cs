/*
 * Communication setting holding a single Uri with change notification. It resolves the host
 * address either from that Uri or, for some camera-style addresses, from the device's image URL.
 */
using System;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Translate;
using BelteDex.JamLogic.Model.Utilities;
using BelteDex.Utilities;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.CommunicationSettings;

[Serializable]
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
[Revision("EPM", "1")]
[ProtoInclude(2000, typeof(AuthenticatedUriCommunicationSetting))]
public class UriCommunicationSetting : CommunicationSetting
{
    private string mUri;
    public UriCommunicationSetting() : base()
    {
    }

    [Revision("For0", "1")]
    public string Uri
    {
        get => mUri;
        set
        {
            if (Equals(mUri, value))
                return;
            mUri = value;
            OnPropertyChanged(nameof(Uri));
        }
    }

    [ProtoIgnore]
    public override CommunicationType Type => CommunicationType.Uri;

    public override String GetNetworkHostAddress(Device dev)
    {
        string uri = Uri;
        if (uri.ToLower().Contains("liveview") || uri.ToLower().Contains("streetsmart.hostedcloudvideo.com") || uri.ToLower().Contains("yoursix"))
            uri = dev.ImageUrl;

        return Network.CreateUri(uri);
    }
}
