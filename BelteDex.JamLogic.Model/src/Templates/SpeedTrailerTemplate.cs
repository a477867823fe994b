/*
 * Derives from VmsTemplate, so this constructor runs after VmsTemplate's, and its SpeedTrailer
 * value replaces whatever Type the base assigned.
 */
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Templates;

[Serializable, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SpeedTrailerTemplate : VmsTemplate
{
    public SpeedTrailerTemplate()
    {
        Type = Constants.ContainerType.SpeedTrailer;
    }
}
