/*
 * Template for the RadarDataLogger container type, which its constructor assigns to Type.
 */
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Templates;

[Serializable, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class RadarDataLoggerTemplate : Template
{
    public RadarDataLoggerTemplate()
    {
        Type = Constants.ContainerType.RadarDataLogger;
    }
}
