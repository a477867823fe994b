/*
 * Carries an optional From time; when it is null, protobuf-net writes no field and the server
 * reads null.
 */
using ProtoBuf;
using System;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class AutoCreationDeviceBatchToClientsOrgRequest
    {
        public DateTime? From { get; set; }
    }
}
