using ProtoBuf;

// Types the gRPC contract (012) carries but no code in this repository reads a member of. They are
// protobuf contracts so every operation of the contract can be bound; members come with their
// first reader.
namespace BelteDex.JamLogic.Model
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class MaintenanceLog
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WorkzoneFeed
    {
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class MailingList
    {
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
