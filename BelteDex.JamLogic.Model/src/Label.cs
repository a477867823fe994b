using ProtoBuf;

namespace BelteDex.JamLogic.Model
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Label
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A label put on a container: the id of the Label it names.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ContainerLabel
    {
        public int LabelId { get; set; }
    }
}
