using ProtoBuf;
using System.Collections.Generic;
using BelteDex.JamLogic.Model;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    /// <summary>
    /// The components of the requested type, in the same row type that GetComponentsGridBlazor
    /// pages through.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetComponentsResult
    {
        IEnumerable<ComponentQuery> _result = new List<ComponentQuery>();
        public IEnumerable<ComponentQuery> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }
}
