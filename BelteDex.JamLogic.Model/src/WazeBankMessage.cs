using ProtoBuf;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// A stored custom message for the Waze feed; Id is null until the server has saved it.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WazeBankMessage
    {
        public int? Id { get; set; }
        public string Message { get; set; }
    }
}
