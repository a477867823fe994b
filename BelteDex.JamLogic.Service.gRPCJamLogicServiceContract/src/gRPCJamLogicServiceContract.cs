/*
 * Defines protobuf-serialized message classes that carry the arguments and return values of a
 * remote service. Types named with Request hold call arguments, and types named with Result wrap a
 * return value in one public Result member. Every class uses ImplicitFields.AllPublic, so
 * protobuf-net numbers the public properties by ordinal name order, not declaration order; private
 * backing fields are never put on the wire. Renaming, adding or removing a public property can
 * therefore renumber its neighbours and break compatibility with a peer built from the older
 * class.
 */
using ProtoBuf;
using ProtoBuf.Grpc;
using System.Collections.Generic;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Security.Rights;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.Templates;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract
{
    /// <summary>
    /// Password sorts before UserName, so Password is field 1 and UserName is field 2, although
    /// UserName is declared first.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LoginRequest
    {
        /// <summary>
        /// A string left unset stays null; protobuf-net writes nothing for a null string, so the
        /// receiver also sees null rather than an empty string.
        /// </summary>
        public string UserName { get; set; }

        public string Password { get; set; }
    }


    /// <summary>
    /// Ordinal name order gives Language 1, SelectedOrganization 2, Token 3, UserId 4 and UserName
    /// 5.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LoginResult
    {

        public string Token { get; set; }

        public string Language { get; set; }

        public string SelectedOrganization { get; set; }

        /// <summary>
        /// UserId precedes UserName because 'I' sorts before 'N'. Adding a property named Role
        /// would take slot 2, after Language, and push SelectedOrganization through UserName up by
        /// one each.
        /// </summary>
        public int UserId { get; set; }

        public string UserName { get; set; }

    }


    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class CancelTaskRequest
    {
        public int TaskId { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class CancelTaskResult
    {
        public bool Result { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetContainersRequest
    {
        /// <summary>
        /// Being private, the backing field is skipped by AllPublic; only Ids is serialized. The
        /// initializer means a newly constructed request holds an empty list rather than null, but
        /// the setter still accepts null.
        /// </summary>
        List<int> _ids = new();
        public List<int> Ids
        {
            get { return _ids; }
            set { _ids = value; }
        }
        /// <summary>
        /// Ids sorts before IncludeDeleted (ordinal order), so Ids is field 1 and IncludeDeleted is
        /// field 2.
        /// </summary>
        public bool IncludeDeleted { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetContainersResult
    {
        /// <summary>
        /// The declared type is IEnumerable, but the initial value is an empty List, so reading
        /// Result on a fresh object yields no items instead of null.
        /// </summary>
        IEnumerable<ContainerBase> _result = new List<ContainerBase>();
        public IEnumerable<ContainerBase> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetContainersIdsByLabelsRequest
    {
        List<int> _labelIds = new();
        public List<int> LabelIds
        {
            get { return _labelIds; }
            set { _labelIds = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetContainersIdsByLabelsResult
    {
        IEnumerable<int> _result = new List<int>();
        public IEnumerable<int> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetRootContainersResult
    {
        IEnumerable<ContainerBase> _result = new List<ContainerBase>();
        public IEnumerable<ContainerBase> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetContainersByTypeEnterpriseWideRequest
    {
        public long Type { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetContainersByTypeEnterpriseWideResult
    {
        /// <summary>
        /// Each element pairs a container with an int through the Pair type; its own field layout
        /// comes from Pair's contract, not from this class.
        /// </summary>
        IEnumerable<Pair<ContainerBase, int>> _result = new List<Pair<ContainerBase, int>>();
        public IEnumerable<Pair<ContainerBase, int>> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetContainersChildOfByTypeEnterpriseWideRequest
    {
        /// <summary>
        /// ParentId is field 1 and Type is field 2.
        /// </summary>
        public int ParentId { get; set; }
        public long Type { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetContainersChildOfByTypeEnterpriseWideResult
    {
        IEnumerable<ContainerBase> _result = new List<ContainerBase>();
        public IEnumerable<ContainerBase> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    /// <summary>
    /// Container is field 1 and Options is field 2. SaveLibraryRequest has the same two property
    /// names, so both classes have the same wire layout.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SaveContainerRequest
    {
        public ContainerBase Container { get; set; }
        public SaveContainerOptions Options { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SaveContainerResult
    {
        public int Result { get; set; }
    }

    /// <summary>
    /// Numbering follows the property names, so DeviceId is field 1 and MessageOverride is field 2;
    /// the property's type name, Override, plays no part.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SaveOverrideRequest
    {
        public int DeviceId { get; set; }
        public Override MessageOverride { get; set; }
    }


    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DeleteContainerRequest
    {
        public int ContainerId { get; set; }
    }

    /// <summary>
    /// Ordinal order gives ContainerId 1, DeleteOnly 2 and NewParentId 3, which differs from the
    /// declaration order, where NewParentId comes second.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SaveRelationRequest
    {
        public int ContainerId { get; set; }
        public int NewParentId { get; set; }
        public bool DeleteOnly { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SaveSharesRequest
    {
        public int ContainerId { get; set; }
        public int ParentId { get; set; }
        /// <summary>
        /// Shares is a list of pairs, not a dictionary, so the same int key can appear more than
        /// once and the order of entries is kept.
        /// </summary>
        List<KeyValuePair<int, SharePermission>> _shares = new();
        public List<KeyValuePair<int, SharePermission>> Shares
        {
            get { return _shares; }
            set { _shares = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SaveLibraryRequest
    {
        public ContainerBase Container { get; set; }
        public SaveContainerOptions Options { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SaveLibraryResult
    {
        public int Result { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ChangeOwnershipRequest
    {
        public int ContainerId { get; set; }
        public int NewEnterprise { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ChangeSelectedEnterpriseRequest
    {
        public int Id { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetVersionResult
    {
        public string Result { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetLabelsResult
    {
        IEnumerable<Label> _result = new List<Label>();
        public IEnumerable<Label> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    /// <summary>
    /// DeletedLabels sorts before Labels, so DeletedLabels is field 1 and Labels is field 2.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SaveLabelsRequest
    {
        List<string> _labels = new();
        public List<string> Labels
        {
            get { return _labels; }
            set { _labels = value; }
        }
        /// <summary>
        /// This backing field is named _result but belongs to DeletedLabels; only the public
        /// property name decides the field number.
        /// </summary>
        List<int> _result = new();
        public List<int> DeletedLabels
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    /// <summary>
    /// Ordinal order gives DeletedLabels 1, DeviceIds 2 and SavedLabels 3.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SetLabelsRequest
    {
        List<int> _savedLabels = new();
        public List<int> SavedLabels
        {
            get { return _savedLabels; }
            set { _savedLabels = value; }
        }
        List<int> _deletedLabels = new();
        public List<int> DeletedLabels
        {
            get { return _deletedLabels; }
            set { _deletedLabels = value; }
        }

        List<int> _deviceIds = new();
        public List<int> DeviceIds
        {
            get { return _deviceIds; }
            set { _deviceIds = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LaunchTaskRequest
    {
        public TaskParam Param { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetActionLogsRequest
    {
        public ActionLogsQuery QueryParameters { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetActionLogsResult
    {
        IEnumerable<ActionLog> _result = new List<ActionLog>();
        public IEnumerable<ActionLog> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetAllEnterprisesForUserResult
    {
        /// <summary>
        /// The element type is written with its partial namespace Model.Security, because only
        /// Model.Security.Rights is imported by a using directive.
        /// </summary>
        IEnumerable<Model.Security.Enterprise> _result = new List<Model.Security.Enterprise>();
        public IEnumerable<Model.Security.Enterprise> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetPermissionsRequest
    {
        public bool RefreshCookies { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetPermissionsResult
    {
        IEnumerable<Permission> _result = new List<Permission>();
        public IEnumerable<Permission> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetContainersForMapResult
    {
        IEnumerable<ContainerMapModel> _result = new List<ContainerMapModel>();
        public IEnumerable<ContainerMapModel> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    /// <summary>
    /// Page sorts before Skip, so Page is field 1 and Skip is field 2.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetDeletedContainerRequest
    {
        public int Skip { get; set; }
        public int Page { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetDeletedContainerResult
    {
        IEnumerable<ContainerBase> _result = new List<ContainerBase>();
        public IEnumerable<ContainerBase> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetLibraryByDimensionsRequest
    {
        /// <summary>
        /// The property has the same name as its type, ContainerType; it is field 1, followed by
        /// Height 2 and Width 3.
        /// </summary>
        public ContainerType ContainerType { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetLibraryByDimensionsResult
    {
        IEnumerable<ContainerBase> _result = new List<ContainerBase>();
        public IEnumerable<ContainerBase> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    /// <summary>
    /// Ordinal order interleaves the pairs: ContainerType 1, Height1 2, Height2 3, Width1 4, Width2
    /// 5. Height1 and Width1 are therefore not adjacent on the wire.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetLibraryByMultipleDimensionsRequest
    {
        public ContainerType ContainerType { get; set; }
        public int Height1 { get; set; }
        public int Width1 { get; set; }
        public int Height2 { get; set; }
        public int Width2 { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetLibraryByMultipleDimensionsResult
    {
        IEnumerable<ContainerBase> _result = new List<ContainerBase>();
        public IEnumerable<ContainerBase> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    /// <summary>
    /// Language is field 1 and Type is field 2.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetLibraryByTypeRequest
    {
        public ContainerType Type { get; set; }
        public string Language { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetLibraryByTypeResult
    {
        IEnumerable<ContainerBase> _result = new List<ContainerBase>();
        public IEnumerable<ContainerBase> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetAllLibraryRequest
    {
        public string Language { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetAllLibraryResult
    {
        IEnumerable<ContainerBase> _result = new List<ContainerBase>();
        public IEnumerable<ContainerBase> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetMailingListsResult
    {
        IEnumerable<MailingList> _result = new List<MailingList>();
        public IEnumerable<MailingList> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SaveMailingListsRequest
    {
        /// <summary>
        /// MailingList is both the property name and the element type name; the list is serialized
        /// as field 1.
        /// </summary>
        List<MailingList> _mailingList = new();
        public List<MailingList> MailingList
        {
            get { return _mailingList; }
            set { _mailingList = value; }
        }
    }

    /// <summary>
    /// Here IncludeDeleted sorts before Type, so IncludeDeleted is field 1, whereas in
    /// GetContainersRequest the same flag is field 2 because Ids sorts first.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetContainersByTypeRequest
    {
        public long Type { get; set; }
        public bool IncludeDeleted { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetContainersByTypeResult
    {
        IEnumerable<ContainerBase> _result = new List<ContainerBase>();
        public IEnumerable<ContainerBase> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetDevicesBySerialNumberRequest
    {
        public string SerialNumber { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetDevicesBySerialNumberResult
    {
        /// <summary>
        /// Each element pairs a CommDevice with a bool through Pair; the bool's meaning is not set
        /// by this class.
        /// </summary>
        IEnumerable<Pair<CommDevice, bool>> _result = new List<Pair<CommDevice, bool>>();
        public IEnumerable<Pair<CommDevice, bool>> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetDevicesWithSameCommSettingRequest
    {
        public CommDevice CommDevice { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetDevicesWithSameCommSettingResult
    {
        IEnumerable<CommDevice> _result = new List<CommDevice>();
        public IEnumerable<CommDevice> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SearchRequest
    {
        /// <summary>
        /// SearchRequest and AdvancedSearchRequest both carry a single Parameters property at field
        /// 1, but with different parameter types, so one cannot be read as the other.
        /// </summary>
        public SearchParameters Parameters { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class AdvancedSearchRequest
    {
        public AdvancedSearchParameters Parameters { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SearchResult
    {
        IEnumerable<int> _result = new List<int>();
        public IEnumerable<int> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class AdvancedSearchResult
    {
        /// <summary>
        /// SearchResult returns plain int values, while this result carries AdvancedSearchDTO
        /// objects.
        /// </summary>
        IEnumerable<AdvancedSearchDTO> _result = new List<AdvancedSearchDTO>();
        public IEnumerable<AdvancedSearchDTO> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetLicensesResult
    {
        IEnumerable<License> _result = new List<License>();
        public IEnumerable<License> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SaveLicensesRequest
    {
        /// <summary>
        /// Licenses is declared as IEnumerable rather than List, and starts as an empty List, so a
        /// request built without setting it sends no licenses.
        /// </summary>
        IEnumerable<License> _licenses = new List<License>();
        public IEnumerable<License> Licenses
        {
            get { return _licenses; }
            set { _licenses = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetTemplatesInfosResult
    {
        IEnumerable<KeyValuePair<int, string>> _result = new List<KeyValuePair<int, string>>();
        public IEnumerable<KeyValuePair<int, string>> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetTemplatesResult
    {
        IEnumerable<Template> _result = new List<Template>();
        public IEnumerable<Template> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    /// <summary>
    /// Start sorts before WorkflowId, so Start is field 1 and WorkflowId is field 2.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActivateWorkflowRequest
    {
        public int WorkflowId { get; set; }
        public bool Start { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetScheduledDeviceTaskResultsByIdsRequest
    {
        /// <summary>
        /// DeviceIds sorts before TaskType, so DeviceIds is field 1 and TaskType is field 2,
        /// although TaskType is declared first.
        /// </summary>
        public TaskType TaskType { get; set; }
        List<int> _deviceIds = new ();
        public List<int> DeviceIds
        {
            get { return _deviceIds; }
            set { _deviceIds = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetScheduledDeviceTaskResultsByIdsResult
    {
        IEnumerable<ScheduledDeviceTaskResults> _result = new List<ScheduledDeviceTaskResults>();
        public IEnumerable<ScheduledDeviceTaskResults> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SendScheduledDeviceTasksRequest
    {
        /// <summary>
        /// Each entry pairs a ScheduledTaskConfig with a TaskParam. Because the collection is a
        /// list, the same config or param may appear in several entries.
        /// </summary>
        List<Pair<ScheduledTaskConfig, TaskParam>> _scheduledTasks = new();
        public List<Pair<ScheduledTaskConfig, TaskParam>> ScheduledTasks
        {
            get { return _scheduledTasks; }
            set { _scheduledTasks = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetAvailableTmgFirmwaresResult
    {
        /// <summary>
        /// Result is exposed as List&lt;string&gt; rather than IEnumerable, so callers can add to
        /// or index it directly; it starts empty.
        /// </summary>
        List<string> _result = new List<string>();
        public List<string> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetAllWaitingServerInputTypesResult
    {
        /// <summary>
        /// The result holds CommunicationInputType values. An object built with its default
        /// constructor returns an empty list rather than null.
        /// </summary>
        IEnumerable<CommunicationInputType> _result = new List<CommunicationInputType>();
        public IEnumerable<CommunicationInputType> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

}
