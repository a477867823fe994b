/*
 * Sends grid query key/value pairs and component filters to GetComponentsGridBlazor, which answers
 * with a page of ComponentQuery items.
 */
using ProtoBuf;
using GridShared.Utility;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    /// <summary>
    /// Implicit tags follow member names alphabetically, so DifferentThanVersion is 1 and Type is
    /// 5; renaming a property shifts them.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetComponentsGridBlazorRequest
    {
        public QueryDictionary<string> Query { get; set; }
        public ComponentType Type { get; set; }
        public string FileName { get; set; }
        public string DifferentThanVersion { get; set; }
        public bool ShowAllConfig { get; set; }
    }
}
