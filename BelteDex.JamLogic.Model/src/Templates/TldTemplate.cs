/*
 * Template subtype whose constructor fixes the container type to ContainerType.Tld. It adds no
 * members of its own.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Templates
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class TldTemplate : Template
    {
        public TldTemplate()
        {
            Type = ContainerType.Tld;
        }
    }
}
