/*
 * Template whose constructor sets Type to Ptss, after the base Template constructor has run.
 */
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Templates;

[Serializable, ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class PtssTemplate : Template
{
    public PtssTemplate()
    {
        Type = Constants.ContainerType.Ptss;
    }
}
