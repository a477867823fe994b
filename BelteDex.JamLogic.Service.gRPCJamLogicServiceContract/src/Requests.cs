/*
 * Declares the request and result messages exchanged with the JamLogic gRPC service, each
 * serialized by protobuf-net through its ProtoContract attribute. With ImplicitFields.AllPublic,
 * every public property becomes a wire field, and protobuf-net numbers those fields by sorting
 * member names. Adding, removing or renaming a public property can therefore renumber its
 * neighbours and break peers built against the earlier contract. The classes hold no logic: a
 * caller fills a request, the service answers with the matching result type, and most result types
 * wrap their payload in a single Result property. Most collection-valued members start as empty
 * lists, so a fresh message yields an empty sequence rather than null unless null is assigned.
 */
namespace BelteDex.JamLogic.Service.gRPCJamLogicServiceContract;

using ProtoBuf;
using System.Collections.Generic;
using System.Data;
using BelteDex.Utilities;
using BelteDex.JamLogic.Model;
using JamLogicModelConstants = BelteDex.JamLogic.Model.Constants;
using Containers = BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.SwzDesign;
using BelteDex.JamLogic.Model.WZDx.Database;
using BelteDex.JamLogic.Model.Security;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetUnusedWaitingServerInputRequest
{
  /// <summary>
  /// Selects the kind of communication input to query; left unset, it holds the enum's zero value.
  /// </summary>
  public JamLogicModelConstants.CommunicationInputType Type
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetUnusedWaitingServerInputResult
{
  /// <summary>
  /// Starts as an empty list so Result is non-null on a new instance. The setter stores the
  /// reference it is given without copying, including null or a deferred sequence, which is then
  /// enumerated only when the message is serialized.
  /// </summary>
  private IEnumerable<InputDeviceInfos> _result = new List<InputDeviceInfos>();
  public IEnumerable<InputDeviceInfos> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SendWelcomeMessageRequest
{
  public int UserId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetSecurityResult
{
  /// <summary>
  /// Single SecurityData payload, null when the service leaves it unset.
  /// </summary>
  public SecurityData Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class ResetPasswordRequest
{
  /// <summary>
  /// Identifies the account by user name rather than by the integer id that GetUserRequest uses.
  /// </summary>
  public string UserName
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class ResetPasswordResult
{
  public string Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SaveSecurityRequest
{
  /// <summary>
  /// Each entry bundles a User with two lists. Each list pairs an int with a System.Data
  /// DataRowState value such as Added, Modified or Deleted, so one request can describe per-item
  /// changes instead of a full replacement.
  /// </summary>
  private List<Triplet<User, List<Pair<DataRowState, int>>, List<Pair<DataRowState, int>>>> _users = new List<Triplet<User, List<Pair<DataRowState, int>>, List<Pair<DataRowState, int>>>>();
  public List<Triplet<User, List<Pair<DataRowState, int>>, List<Pair<DataRowState, int>>>> Users
  {
    set
    {
      _users = value;
    }
    get
    {
      return _users;
    }
  }

  /// <summary>
  /// Follows the same DataRowState/int tagging as Users, but each Enterprise carries only one list
  /// of pairs instead of two.
  /// </summary>
  private List<Pair<Enterprise, List<Pair<DataRowState, int>>>> _enterprises = new List<Pair<Enterprise, List<Pair<DataRowState, int>>>>();
  public List<Pair<Enterprise, List<Pair<DataRowState, int>>>> Enterprises
  {
    set
    {
      _enterprises = value;
    }
    get
    {
      return _enterprises;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetUserRequest
{
  public int UserId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetUserResult
{
  public User Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetUsersForOrganizationRequest
{
  public int OrganizationId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetUsersForOrganizationResult
{
  /// <summary>
  /// Returned as plain integers rather than User objects; the list starts empty, so an organization
  /// with no entries still yields a non-null list.
  /// </summary>
  private List<int> _result = new List<int>();
  public List<int> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class ChangePasswordRequest
{
  public string OldPassword
  {
    get; set;
  }
  public string NewPassword
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class ChangePasswordResult
{
  /// <summary>
  /// Reports the outcome only as a bool, so this message cannot tell a wrong old password apart
  /// from any other failure.
  /// </summary>
  public bool Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetHarAudioFilesResult
{
  private IEnumerable<string> _result = new List<string>();
  public IEnumerable<string> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetMaintenanceLogsRequest
{
  /// <summary>
  /// Declared without an access modifier, so it is private. ImplicitFields.AllPublic therefore
  /// serializes the public DeviceIds property, not this field.
  /// </summary>
  IEnumerable<int> _deviceIds = new List<int>();
  public IEnumerable<int> DeviceIds
  {
    set
    {
      _deviceIds = value;
    }
    get
    {
      return _deviceIds;
    }
  }

  /// <summary>
  /// Start and End together bound the time window. Nothing in this message checks that Start
  /// precedes End.
  /// </summary>
  public System.DateTime Start
  {
    get; set;
  }
  public System.DateTime End
  {
    get; set;
  }
  /// <summary>
  /// Free-form string; null means it was not set, and how it is matched is decided by the service.
  /// </summary>
  public string SearchPattern
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetMaintenanceLogsResult
{
  private IEnumerable<MaintenanceLog> _result = new List<MaintenanceLog>();
  public IEnumerable<MaintenanceLog> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SaveMaintenanceLogsRequest
{
  private IEnumerable<MaintenanceLog> _logs = new List<MaintenanceLog>();
  /// <summary>
  /// Takes a MaintenanceLog sequence; SaveMaintenanceLogsResult returns the same element type, so
  /// saved records can come back in the shape they were sent.
  /// </summary>
  public IEnumerable<MaintenanceLog> Logs
  {
    set
    {
      _logs = value;
    }
    get
    {
      return _logs;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SaveMaintenanceLogsResult
{
  private IEnumerable<MaintenanceLog> _result = new List<MaintenanceLog>();
  public IEnumerable<MaintenanceLog> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class DeleteMaintenanceLogsRequest
{
  private IEnumerable<int> _oldLogIds = new List<int>();
  /// <summary>
  /// Identifies logs to delete by integer id only. An empty list is a valid message that names
  /// nothing to delete.
  /// </summary>
  public IEnumerable<int> OldLogIds
  {
    set
    {
      _oldLogIds = value;
    }
    get
    {
      return _oldLogIds;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetLockedTemplatesResult
{
  private IEnumerable<int> _result = new List<int>();
  public IEnumerable<int> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetWazeCustomMessagesResult
{
  private IEnumerable<WazeBankMessage> _result = new List<WazeBankMessage>();
  public IEnumerable<WazeBankMessage> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SaveWazeCustomMessageRequest
{
  /// <summary>
  /// Unlike the other single-object payloads, Message starts as a new WazeBankMessage rather than
  /// null, so a fresh request always has an object to fill in.
  /// </summary>
  private WazeBankMessage _message = new WazeBankMessage();
  public WazeBankMessage Message
  {
    set
    {
      _message = value;
    }
    get
    {
      return _message;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SetLockedTemplatesRequest
{
  private List<int> _lockedTemplates = new List<int>();
  /// <summary>
  /// GetLockedTemplatesResult exposes IEnumerable&lt;int&gt; while this request takes
  /// List&lt;int&gt;. Both are repeated ints on the wire, so one's output can be passed here once
  /// it is materialized into a List.
  /// </summary>
  public List<int> LockedTemplates
  {
    set
    {
      _lockedTemplates = value;
    }
    get
    {
      return _lockedTemplates;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetAvailableLogsRequest
{
  /// <summary>
  /// DeviceId and LogType pick the log, and StartDate and EndDate bound the range. The matching
  /// result returns plain strings.
  /// </summary>
  public int DeviceId
  {
    get; set;
  }
  public JamLogicModelConstants.DeviceLogType LogType
  {
    get; set;
  }
  public System.DateTime StartDate
  {
    get; set;
  }
  public System.DateTime EndDate
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetAvailableLogsResult
{
  private IEnumerable<string> _result = new List<string>();
  public IEnumerable<string> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetLogRequest
{
  /// <summary>
  /// Single-date counterpart of GetLogsRequest, answered with one LogRow instead of a sequence.
  /// </summary>
  public int DeviceId
  {
    get; set;
  }
  public JamLogicModelConstants.DeviceLogType LogType
  {
    get; set;
  }
  public System.DateTime Date
  {
    get; set;
  }
  public bool IncludeLast
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetLogResult
{
  public LogRow Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetLogWithSubTypeRequest
{
  /// <summary>
  /// Adds SubType, SubTypeType and Idx to GetLogRequest's fields. The two int? members use null
  /// rather than 0 for unset, so 0 remains a valid sub type or index.
  /// </summary>
  public int DeviceId
  {
    get; set;
  }
  public JamLogicModelConstants.DeviceLogType LogType
  {
    get; set;
  }
  public int? SubType
  {
    get; set;
  }
  public string SubTypeType
  {
    get; set;
  }
  public int? Idx
  {
    get; set;
  }
  public System.DateTime Date
  {
    get; set;
  }
  public bool IncludeLast
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetLogWithSubTypeResult
{
  public LogRow Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetLogsRequest
{
  /// <summary>
  /// Range form of GetLogWithSubTypeRequest: StartDate and EndDate replace the single Date, and the
  /// answer is a LogRow sequence.
  /// </summary>
  public int DeviceId
  {
    get; set;
  }
  public JamLogicModelConstants.DeviceLogType LogType
  {
    get; set;
  }
  public int? SubType
  {
    get; set;
  }
  public string SubTypeType
  {
    get; set;
  }
  public int? Idx
  {
    get; set;
  }
  public System.DateTime StartDate
  {
    get; set;
  }
  public System.DateTime EndDate
  {
    get; set;
  }
  public bool IncludeLast
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetLogsResult
{
  private IEnumerable<LogRow> _result = new List<LogRow>();
  public IEnumerable<LogRow> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetPreviousLogsRequest
{
  public int DeviceId
  {
    get; set;
  }
  public JamLogicModelConstants.DeviceLogType LogType
  {
    get; set;
  }
  public int? SubType
  {
    get; set;
  }
  public string SubTypeType
  {
    get; set;
  }
  public int? Idx
  {
    get; set;
  }
  public System.DateTime Date
  {
    get; set;
  }
  /// <summary>
  /// Plain int count with no bound enforced by the message; a zero or negative value is passed
  /// through as is.
  /// </summary>
  public int Nbr
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetPreviousLogsResult
{
  private IEnumerable<LogRow> _result = new List<LogRow>();
  public IEnumerable<LogRow> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetMultipleLogsRequest
{
  /// <summary>
  /// Each Tuple packs one log query. Its first seven items match GetLogsRequest's DeviceId,
  /// LogType, SubType, SubTypeType, Idx, StartDate and EndDate in type and order. Because
  /// System.Tuple allows at most seven direct items, the bool matching IncludeLast sits in the
  /// nested Tuple&lt;bool&gt;, reached through Rest.Item1.
  /// </summary>
  private List<System.Tuple<int, JamLogicModelConstants.DeviceLogType, int?, string, int?, System.DateTime, System.DateTime, System.Tuple<bool>>> _parameters = new List<System.Tuple<int, JamLogicModelConstants.DeviceLogType, int?, string, int?, System.DateTime, System.DateTime, System.Tuple<bool>>>();
  public List<System.Tuple<int, JamLogicModelConstants.DeviceLogType, int?, string, int?, System.DateTime, System.DateTime, System.Tuple<bool>>> Parameters
  {
    set
    {
      _parameters = value;
    }
    get
    {
      return _parameters;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetMultipleLogsResult
{
  /// <summary>
  /// Reuses GetLogsResult as the element type, so each returned group keeps its own LogRow
  /// sequence.
  /// </summary>
  private IEnumerable<GetLogsResult> _result = new List<GetLogsResult>();
  public IEnumerable<GetLogsResult> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GenerateReportRequest
{
  public Containers.ReportSchema Parameters
  {
    get; set;
  }
  /// <summary>
  /// Nullable so a request can omit it; null is distinct from an id of 0.
  /// </summary>
  public int? GenerationId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GenerateWorkzoneHistoryReportRequest
{
  /// <summary>
  /// Mirrors GenerateReportRequest, with a WorkzoneHistoryExport in place of a ReportSchema and the
  /// same optional GenerationId.
  /// </summary>
  public WorkzoneHistoryExport Workzonehistoryexport
  {
    get; set;
  }
  public int? GenerationId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class InsertProgramScheduleRequest
{
  public int DeviceId
  {
    get; set;
  }
  public Containers.Schedule Schedule
  {
    get; set;
  }
  /// <summary>
  /// The bool flags default to false when unset. RetriesCount and SecondIdentifier are plain ints
  /// with no range checked here.
  /// </summary>
  public bool Back24H
  {
    get; set;
  }
  public int SecondIdentifier
  {
    get; set;
  }
  public int RetriesCount
  {
    get; set;
  }
  public bool UseDelayedChainTask
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class InsertProgramScheduleResult
{
  public bool Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class RemoveProgramScheduleRequest
{
  public int ProgramScheduleId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class RemoveProgramScheduleResult
{
  public bool Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class RemoveProgramScheduleForDeviceRequest
{
  public int DeviceId
  {
    get; set;
  }
  /// <summary>
  /// Lists which task types to remove for DeviceId. Because it starts empty, a request built
  /// without setting it names no task types.
  /// </summary>
  private IEnumerable<JamLogicModelConstants.TaskType> _taskTypes = new List<JamLogicModelConstants.TaskType>();
  public IEnumerable<JamLogicModelConstants.TaskType> TaskTypes
  {
    set
    {
      _taskTypes = value;
    }
    get
    {
      return _taskTypes;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class RemoveProgramScheduleForDeviceResult
{
  public bool Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class PublishProgramScheduledForEnterpriseRequest
{
  public int EnterpriseId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class ChangeSelectedLanguageRequest
{
  /// <summary>
  /// Plain string; the accepted language format is up to the service.
  /// </summary>
  public string Language
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetAvailableSwzTemplatesResult
{
  private IEnumerable<SwzTemplate> _result = new List<SwzTemplate>();
  public IEnumerable<SwzTemplate> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SaveLogicSheetsListRequest
{
  /// <summary>
  /// Despite the plural name, this holds one LogicSheet, not a collection;
  /// GetLogicSheetsListsResult is the message that carries several.
  /// </summary>
  public LogicSheet LogicSheets
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class DeleteLogicSheetsListRequest
{
  /// <summary>
  /// Like SaveLogicSheetsListRequest, this carries a single LogicSheet.
  /// </summary>
  public LogicSheet LogicSheets
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetLogicSheetsListsResult
{
  private IEnumerable<LogicSheet> _result = new List<LogicSheet>();
  public IEnumerable<LogicSheet> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class RebootPushDeviceRequest
{
  /// <summary>
  /// RebootPushDeviceRequest, SynchronizePushDeviceRequest and ResetGeofenceRequest each carry
  /// nothing but a device id.
  /// </summary>
  public int DeviceId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SynchronizePushDeviceRequest
{
  public int DeviceId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class UpdatePusherFirmwareRequest
{
  public int DeviceId
  {
    get; set;
  }
  /// <summary>
  /// Travels as a plain string alongside the device id; the message applies no format check.
  /// </summary>
  public string ServerAddress
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class ResetGeofenceRequest
{
  public int DeviceId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetFeedXmlForEnterpriseRequest
{
  public int EnterpriseId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetFeedXmlForEnterpriseResult
{
  private IEnumerable<WorkzoneFeed> _result = new List<WorkzoneFeed>();
  public IEnumerable<WorkzoneFeed> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetAllFeedXmlResult
{
  /// <summary>
  /// Same WorkzoneFeed sequence shape as GetFeedXmlForEnterpriseResult, but with no enterprise id
  /// involved.
  /// </summary>
  private IEnumerable<WorkzoneFeed> _result = new List<WorkzoneFeed>();
  public IEnumerable<WorkzoneFeed> Result
  {
    set
    {
      _result = value;
    }
    get
    {
      return _result;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SaveFeedListRequest
{
  /// <summary>
  /// Pairs each WorkzoneFeed with a DataRowState, the same change-tagging pattern
  /// SaveSecurityRequest uses, but holding the whole object rather than an int.
  /// </summary>
  private List<Pair<DataRowState, WorkzoneFeed>> _feeds = new List<Pair<DataRowState, WorkzoneFeed>>();
  public List<Pair<DataRowState, WorkzoneFeed>> Feeds
  {
    set
    {
      _feeds = value;
    }
    get
    {
      return _feeds;
    }
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class RegisterSerialNumberRequest
{
  public string SerialNumber
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class UnRegisterSerialNumberRequest
{
  public string SerialNumber
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetCameraImageRequest
{
  public int DeviceId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetCameraImageResult
{
  /// <summary>
  /// Raw image bytes, null when unset; the message records nothing about their encoding.
  /// </summary>
  public byte[] Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SaveContactInformationRequest
{
  /// <summary>
  /// Keyed by EntId, like GetContactInformationRequest, so saving and reading use the same integer
  /// key.
  /// </summary>
  public int EntId
  {
    get; set;
  }
  public ContactInformation ContactInformation
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetContactInformationRequest
{
  public int EntId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetContactInformationResult
{
  public ContactInformation Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SaveWorkzoneProjectRequest
{
  /// <summary>
  /// Uses the same EntId key as GetWorkzoneProjectRequest, pairing save and read for one
  /// WorkzoneProject per key.
  /// </summary>
  public int EntId
  {
    get; set;
  }
  public WorkzoneProject WorkzoneProject
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetWorkzoneProjectRequest
{
  public int EntId
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetWorkzoneProjectResult
{
  public WorkzoneProject Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetUkNtisLinkResult
{
  public IEnumerable<UkNtisLinksDefinition> Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetUkNtisLinkRequest
{
  /// <summary>
  /// Unlike most collections in this file, Delimiter and ListData have no initializer and start
  /// null, so they must be assigned before anything enumerates them.
  /// </summary>
  public IEnumerable<GpsPosition> Delimiter
  {
    get; set;
  }
  public List<string> ListData
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SaveWzdxActivityRequest
{
  public WzdxWorkzoneActivity WzdxActivity
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class GetSwzDesignResult
{
  /// <summary>
  /// The type is fully qualified here, because the imported namespace
  /// BelteDex.JamLogic.Model.SwzDesign has the same name as this type.
  /// </summary>
  public Model.SwzDesign.SwzDesign Result
  {
    get; set;
  }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public partial class SaveSwzDesignRequest
{
  /// <summary>
  /// Saves a SwzDesignInstance, while GetSwzDesignResult returns a SwzDesign; the two payloads are
  /// different types.
  /// </summary>
  public SwzDesignInstance SwzDesign
  {
    get; set;
  }
}
