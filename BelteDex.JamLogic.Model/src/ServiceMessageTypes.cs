using ProtoBuf;

// Types the gRPC contract (012) carries but no code in this repository reads a member of. They are
// protobuf contracts so every operation of the contract can be bound; members come with their
// first reader.
namespace BelteDex.JamLogic.Model
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class MaintenanceLog
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public System.DateTime Date { get; set; } = System.DateTime.Now;
        public string Author { get; set; }
        public string Description { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WorkzoneFeed
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class MailingList
    {
        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The e-mail addresses the list sends to.
        /// </summary>
        public List<string> Emails { get; set; } = new();
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LogicSheet
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class License
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ContainerMapModel
    {
        /// <summary>
        /// The kind of container shown on the map (the client picks its marker and icon by it).
        /// </summary>
        public Constants.ContainerType Type { get; set; }

        /// <summary>
        /// Where the container stands; null when it has no position.
        /// </summary>
        public GpsPosition Position { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ContactInformation
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WorkzoneProject
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WorkzoneHistoryExport
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class UkNtisLinksDefinition
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class InputDeviceInfos
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ScheduledTaskConfig
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ScheduledDeviceTaskResults
    {
        public int DeviceId { get; set; }
        public BelteDex.JamLogic.Model.Constants.TaskType TaskType { get; set; }
        public BelteDex.JamLogic.Model.Constants.ScheduledTaskStatus TaskResult { get; set; }
        public BelteDex.JamLogic.Model.Constants.UserScheduledDeviceTaskStatus UserResult { get; set; }
        public DateTime Lastupdate { get; set; }
        public float Progress { get; set; }
        public string Text { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActionLog
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class AdvancedSearchDTO
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SearchParameters
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class AdvancedSearchParameters
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ComponentQuery
    {
    }
}
