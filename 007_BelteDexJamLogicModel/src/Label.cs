using ProtoBuf;

namespace BelteDex.JamLogic.Model
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Label
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
